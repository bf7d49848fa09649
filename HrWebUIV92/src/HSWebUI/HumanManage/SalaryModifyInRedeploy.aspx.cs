/*
 * Sets the multilingual banner title of a page that edits an employee's post salary during
 * redeployment; the page has no other server-side logic. Page_Load loads the page's resources
 * first, and the banner text is read from them.
 */
#region 引用命名空间

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.HR.Base;
#endregion 引用命名空间
namespace HSWebUI.HumanManage
{
	/// <summary>
	/// 概述：修改职员在调岗过程中的岗位工资
	/// </summary>
	public class SalaryModifyInRedeploy : KDBasePage
	{
		protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
		private void Page_Load(object sender, System.EventArgs e)
		{
            //定义多语言对象
            PrepareResources(typeof(SalaryModifyInRedeploy));
            // The banner title is read after PrepareResources has run for this page type, so the
            // lookup uses this page's resource set.
            this.MyBanner1.text = HRResource.GetResource("维护职员薪酬", "009019032702");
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
		}
		#endregion
	}
}
