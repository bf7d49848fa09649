/*
 * Builds the filter dialog for process definitions by name, description and creation date range.
 * Page_Load runs the same fixed sequence as the other filter pages. Of its steps, only
 * InitializeMultiLanguageResource has any effect: it prepares resources and sets WindowTitle. The
 * field labels and button captions are localized during Init in InitializeComponent. No code here
 * reads the text boxes or date pickers.
 */
using System;
using Kingdee.ERP.HRMS.Common;
namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	///<<流程定义-经理人视窗-过滤窗体>> 的摘要说明。
	/// </summary>
	public class WfQueryFilterProcessDef : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Label LabelProcessName;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxProcessName;
		protected System.Web.UI.WebControls.Label LabelProcessDesc;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxProcessDesc;
		protected System.Web.UI.WebControls.Label LabelCreationDateStart;
		protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCreationDateStart;
		protected System.Web.UI.WebControls.Label LabelCreationDateEnd;
		protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCreationDateEnd;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton KDButtonQuery;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton KDButtonQuit;
		/// <summary>
		/// Protected so the page class generated from the markup can read it; it stays null until
		/// InitializeMultiLanguageResource runs during Load.
		/// </summary>
		protected string WindowTitle;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The calls run in the same order as in WfQueryFilterRole, so the two dialogs share
			// one load pattern.
			CheckRight();
			InitializeMultiLanguageResource();
			GetTransferParameter();
			InitializeInterface();
		}


		private void GetTransferParameter()
		{
		}

		/// <summary>
		/// WfQueryFilterProcessDef.aspxのMultiLanguageResource化を行う。
		/// </summary>
		private void InitializeMultiLanguageResource()
		{
			//画面タイトルを設定
			base.PrepareResources(typeof(WfQueryFilterProcessDef), true); 
			// Assigned after PrepareResources so the lookup uses resources prepared for this page
			// type.
			WindowTitle = HRResource.GetResource("流程定义表","009001025170");
		}

		/// <summary>
		/// UserControlの初期表示処理
		/// </summary>
		private void InitializeInterface()
		{
			//初期表示処理
		}

		private void CheckRight()
		{
		}

		#region Web フォーム デザイナで生成されたコード
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: この呼び出しは、ASP.NET Web フォーム デザイナに必要です。
			//
			InitializeComponent();
			// The captions, including the "到:" label reused with the same key across the filter
			// pages, are set here before base Init processing and before Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を、
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.KDButtonQuery.Text =HRResource.GetResource("确定","009001024343");
			this.KDButtonQuit.Text =HRResource.GetResource("取消","009001024344");
			this.LabelProcessName.Text = HRResource.GetResource("流程名称:","009001025161");
			this.LabelProcessDesc.Text = HRResource.GetResource("说明:","009001025122");
			this.LabelCreationDateStart.Text = HRResource.GetResource("创建日期从:","009001025171");
			this.LabelCreationDateEnd.Text = HRResource.GetResource("到:","009001025165");
		}
		#endregion
	}
}
