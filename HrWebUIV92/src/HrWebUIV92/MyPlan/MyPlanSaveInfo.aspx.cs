/*
 * Shows a fixed page whose only code-driven content is the close button's caption, localized in
 * InitializeComponent. Page_Load only prepares the page's resources and reads no input.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// MyPlanSaveInfo 的摘要说明。
	/// </summary>
    public class MyPlanSaveInfo : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_close;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(MyPlanSaveInfo));//准备资源
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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

            this.btn_close.Text = HRResource.GetResource("关闭","009036039599");
        }
		#endregion
	}
}
