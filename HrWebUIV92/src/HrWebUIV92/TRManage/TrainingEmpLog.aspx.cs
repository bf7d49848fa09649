/*
 * A page whose only work is to prepare localized resources for its own type when Load fires;
 * InitializeComponent hooks that handler before the base OnInit runs, and the page binds no data.
 */
namespace HrWebUIV92.TRManage
{
    using Kingdee.ERP.HRMS.Common;
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
    using Kingdee.ERP.HRMS.WebControls;
    using Kingdee.Web.UI.WebControls;

    public class TrainingEmpLog : Kingdee.HR.Base.KDBasePage
    {
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(TrainingEmpLog));
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
