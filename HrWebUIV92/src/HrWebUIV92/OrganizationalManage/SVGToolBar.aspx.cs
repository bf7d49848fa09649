/*
 * Toolbar code-behind for the chart page whose only work is loading the page's localized resources
 * on each request.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.BusinessFacade.WorkFlowEngine;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common.Util.FlowChart;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.NeptuneChart;

namespace HrWebUIV92.OrganizationalManage
{
    public class SVGToolBar : KDBasePage
    {
        protected System.Web.UI.WebControls.Xml XmlWfProcDef;
        protected string Arrow;
        protected string BlueLine;
        protected string RedLine;
        protected string Move;
        protected string ZoomIn;
        protected string ZoomOut;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SVGToolBar));
        }

        /// <summary>
        /// Wires Page_Load through InitializeComponent, so resources are prepared only when the
        /// Init event reaches this handler.
        /// </summary>
        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
