/*
 * Code-behind for a page that declares a grid and a text box, and on load only calls the base
 * resource preparation for this page type.
 */
namespace HrWebUIV92.RCManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.RecruitManage;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ReqSummaryTrace : KDBasePage
    {
        protected KDXGrid KDXGrid1;
        protected TextBox txtToHandle;

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(ReqSummaryTrace), true);
          
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler is attached before the
        /// Load event is raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
    }
}
