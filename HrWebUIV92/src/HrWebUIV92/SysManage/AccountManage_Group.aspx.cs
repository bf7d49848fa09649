/*
 * Loads the page resources and sets the banner control's title to the localized user-management
 * text.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.LoginSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUIResource;
using Kingdee.ERP.HRMS.SystemFrameworks.LogSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.QuerySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// AccountManage_Group 的摘要说明。
	/// </summary>
    public class AccountManage_Group : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(AccountManage_Group)); 
            // Set on every request, postbacks included, because it is not guarded by IsPostBack.
            MyBanner1.text = HRResource.GetResource("用户管理", "009019027728"); ;
		}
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
		}

      }
}
