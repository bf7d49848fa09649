/*
 * Final page of the process-creation wizard: it sets the close button text at init and loads page
 * resources, with no server-side event handling.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace Kingdee.Erp.Base.Workflow
{
	public class CreateProcessWizard_Finish : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_close_1;
		protected TextBox txtName;
		protected TextBox Textbox1;
		protected TextBox Textbox2;
		protected TextBox Textbox3;

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.btn_close_1.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("关闭", "009001024393");
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// There is no IsPostBack guard, so resources are prepared on every request.
			this.PrepareResources(typeof(CreateProcessWizard_Finish), true);			
		}
	}
}
