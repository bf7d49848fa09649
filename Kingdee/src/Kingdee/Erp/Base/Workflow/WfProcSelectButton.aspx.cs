/*
 * Code-behind for a page holding only OK and Cancel buttons: it loads localized resources on each
 * request and sets the two button captions.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfProcSelectButton 的摘要说明。
	/// </summary>
	public class WfProcSelectButton : KDBasePage
	{
		protected KDErpButton btnCancel;
		protected KDErpButton btnOk;
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(WfProcSelectButton),true);
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first, so the button captions are assigned before the base
			// initialization continues.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.btnCancel.Text=HRResource.GetResource("取消","009001024344");
			this.btnOk.Text=HRResource.GetResource("确定","009001024343");
		}
		#endregion
	}
}
