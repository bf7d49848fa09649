/*
 * Code-behind for a page that shows a localized banner title on every request and, on the first
 * request only, calls LoginLib.CheckDog with "rs"; if that call throws, the user is sent to the
 * shared error page instead.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base.Utility;

using Kingdee.HR.Base; 

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.HumanManage
{
    public class Main : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(Main));

            this.MyBanner1.text = HRResource.GetResource("合同管理", "009019031189");
            // Postbacks skip the check, so it runs only when the page is first requested, not on
            // every round trip.
            if (!this.IsPostBack)
            {
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                }
            }
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
