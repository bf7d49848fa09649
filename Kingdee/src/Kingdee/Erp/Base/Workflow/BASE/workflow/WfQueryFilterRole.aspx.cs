/*
 * Builds the filter dialog for querying workflow tasks by handler, status, activity and process
 * definition, and three date ranges. Page_Load runs a fixed sequence: the rights hook, the
 * localized-string setup, parameter intake, and interface setup. The localized status captions
 * live in protected fields that InitializeMultiLanguageResource fills and InitializeInterface
 * reads, so those two calls must keep this order. The status list is rebuilt on every request, not
 * only the first. Field labels and button captions are set during Init by InitializeComponent.
 */
using System;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow.BASE.workflow
{
	public class WfQueryFilterRole : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Label LabelResource;
		protected System.Web.UI.WebControls.Label LabelStatus;
		protected System.Web.UI.WebControls.Label LabelActivityDef;
		protected System.Web.UI.WebControls.Label LabelCreationDateTimeStart;
		protected System.Web.UI.WebControls.Label LabelCreationDateTimeEnd;
		protected System.Web.UI.WebControls.Label LabelFromDateTimeStart;
		protected System.Web.UI.WebControls.Label LabelFromDateTimeEnd;
		protected System.Web.UI.WebControls.Label LabelCompleteDateTimeStart;
		protected System.Web.UI.WebControls.Label LabelCompleteDateTimeEnd;
		protected System.Web.UI.WebControls.Label LabelProcessDef;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxResource;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxActivityDef;
		protected Kingdee.ERP.Web.UI.WebControls.KDDropDownList KDDropDownListStatus;
		protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCreationDateTimeStart;
		protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCreationDateTimeEnd;
		protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerFromDateTimeStart;
		protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCompleteDateTimeStart;
		protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerCompleteDateTimeEnd;
		protected Kingdee.ERP.Web.UI.WebControls.KDTextBox KDTextBoxProcessDef;
		protected Kingdee.ERP.Web.UI.WebControls.KDDatePicker KDDatePickerFromDateTimeEnd;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton KDButtonQuery;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton KDButtonQuit;
		/// <summary>
		/// Protected so the page class generated from the markup can read it; it is assigned only
		/// in InitializeMultiLanguageResource.
		/// </summary>
		protected string WindowTitle;

		/// <summary>
		/// These are null until InitializeMultiLanguageResource runs. If InitializeInterface ran
		/// first, the dropdown would get items with null captions.
		/// </summary>
		protected string RoleStatusAssigned;
		protected string RoleStatusAccepted;
		protected string RoleStatusCompleted;
		protected string RoleStatusDelegated;
		protected string RoleStatusCanceled;
		protected string RoleStatusRejected;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The order matters: the resources must be prepared and the status captions set before
			// InitializeInterface adds them to the list.
			CheckRight();
			InitializeMultiLanguageResource();
			GetTransferParameter();
			InitializeInterface();
		}

		private void GetTransferParameter()
		{
		}
		private void InitializeMultiLanguageResource()
		{
			//画面タイトルを設定
			base.PrepareResources(typeof(WfQueryFilterRole), true); 
			// The remaining six strings supply the dropdown captions; only WindowTitle is used
			// outside this class's own code.
			WindowTitle = HRResource.GetResource("所有任务表","009001025186");
			RoleStatusAssigned = HRResource.GetResource("已分配","009001025182");
			RoleStatusAccepted = HRResource.GetResource("已接受","009001025183");
			RoleStatusCompleted = HRResource.GetResource("已完成","009001025167");
			RoleStatusDelegated = HRResource.GetResource("被代理","009001025184");
			RoleStatusCanceled = HRResource.GetResource("取消","009001024344");
			RoleStatusRejected = HRResource.GetResource("拒绝","009001025185");
		}

		/// <summary>
		/// The list is cleared first so repeated Page_Load calls on postbacks do not append
		/// duplicate entries.
		/// </summary>
		private void InitializeInterface()
		{
			//初期表示処理
			this.KDDropDownListStatus.Items.Clear();
			
			// A blank caption with an empty value leads the list, so the default selection carries
			// no status code.
			this.KDDropDownListStatus.Items.Add(" " , "");
            // The captions follow the current language, but the values stay fixed at 0 to 5;
            // choosing the Completed caption posts "2" whatever the language.
            this.KDDropDownListStatus.Items.Add(RoleStatusAssigned , "0");
			this.KDDropDownListStatus.Items.Add(RoleStatusAccepted , "1");
			this.KDDropDownListStatus.Items.Add(RoleStatusCompleted , "2");
			this.KDDropDownListStatus.Items.Add(RoleStatusDelegated , "3");
			this.KDDropDownListStatus.Items.Add(RoleStatusCanceled , "4");
			this.KDDropDownListStatus.Items.Add(RoleStatusRejected , "5");
			
		}


		private void CheckRight()
		{
		}

		#region Web フォーム デザイナで生成されたコード
		/// <summary>
		/// InitializeComponent attaches Page_Load and sets all captions before base Init
		/// processing, so the labels are localized before Load runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: この呼び出しは、ASP.NET Web フォーム デザイナに必要です。
			//
			InitializeComponent();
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
			this.LabelResource.Text = HRResource.GetResource("任务处理者:","009001025175");
			this.LabelStatus.Text = HRResource.GetResource("任务状态:","009001025181");
			this.LabelActivityDef.Text = HRResource.GetResource("活动定义:","009001025176");
			this.LabelCreationDateTimeStart.Text = HRResource.GetResource("任务创建时间从:","009001025177");
			this.LabelCreationDateTimeEnd.Text = HRResource.GetResource("到:","009001025165");
			this.LabelFromDateTimeStart.Text = HRResource.GetResource("任务下达时间从:","009001025178");
			this.LabelFromDateTimeEnd.Text = HRResource.GetResource("到:","009001025165");
			this.LabelCompleteDateTimeStart.Text = HRResource.GetResource("任务完成时间从:","009001025179");
			this.LabelCompleteDateTimeEnd.Text = HRResource.GetResource("到:","009001025165");
			this.LabelProcessDef.Text = HRResource.GetResource("流程定义:","009001025180");
		}
		#endregion
	}
}
