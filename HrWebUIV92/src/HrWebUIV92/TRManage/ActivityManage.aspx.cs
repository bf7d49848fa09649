/*
 * Code-behind for a page that sets its banner text from a resource and checks, on the first
 * request only, that LoginLib.CheckDog accepts "px". The constructor hooks Page_Init to the Init
 * event, Page_Init attaches Page_Load to Load, and Page_Load does the work. If the check throws,
 * the user is sent to the error page.
 */
namespace HrWebUIV92.TRManage
{
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class ActivityManage : KDBasePage
    {
        protected framebase MyBanner1;
        protected HtmlInputHidden CompanyCode;

        /// <summary>
        /// OnInit is not overridden here, so the Init subscription made in the constructor is what
        /// gets InitializeComponent to run.
        /// </summary>
        public ActivityManage()
        {
            base.Page.Init += new EventHandler(this.Page_Init);
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
        }

        private void Page_Init(object sender, EventArgs e)
        {
            this.InitializeComponent();
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(ActivityManage));
            this.MyBanner1.text = HRResource.GetResource("培训活动管理", "009039044243");
            // Postbacks skip the check, so it runs once each time the page is opened.
            if (!base.IsPostBack)
            {
                try
                {
                    LoginLib.CheckDog("px");
                }
                catch (Exception exception)
                {
                    KDBasePage.RedirectErrorPage(this, exception);
                }
            }
        }
    }
}
