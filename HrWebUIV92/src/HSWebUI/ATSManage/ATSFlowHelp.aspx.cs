/*
 * Shows the usage help for one of two attendance approval flows. On the first request the
 * ServiceType request value picks either the leave text or the business-trip text, sets the banner
 * title to match, and hides the other description label.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Common.ValueObject;

namespace HSWebUI.ATSManage
{
    /// <summary>
    /// ATSFlowHelp 的摘要说明。
    /// </summary>
    public class ATSFlowHelp : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.Label lblHolidayDescription;
        protected System.Web.UI.WebControls.Label lblTripDescription;
        protected System.Web.UI.WebControls.Literal ltscript;

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // 设计器支持所必需的
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <remarks>
        /// 设计器支持所需的方法。
        /// </remarks>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ATSFlowHelp));
            if (!IsPostBack)
            {
                // Only "1" (leave) and "2" (trip) are handled. A missing or other value leaves the
                // banner text and label visibility as the markup declares them. Request[...] looks
                // in the query string, the form, cookies and server variables.
                switch (Request["ServiceType"])
                {
                    case "1":
                        // Each case shows one label and hides the other, so exactly one
                        // description is visible. The banner gets the localized title for that
                        // flow.
                        this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员考勤假期申请审批流程使用说明", "009019052075");
                        this.lblHolidayDescription.Visible = true;
                        this.lblTripDescription.Visible = false;
                        break;
                    case "2":
                        this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员考勤出差申请审批流程使用说明", "009019051950");
                        this.lblHolidayDescription.Visible = false;
                        this.lblTripDescription.Visible = true;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
