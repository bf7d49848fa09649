/*
 * Frame page for the process definition list. On every load, postbacks included, it prepares the
 * page's resources and sets sTitle to the localised process-definition caption.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

 
 
using System.EnterpriseServices;

using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Workflow.ServiceDAO;
using Kingdee.Workflow.DAO;
using Kingdee.Workflow.Engine;
using Kingdee.Workflow.Engine.Factory;
using Kingdee.Workflow.Engine.DataParticipantHandlers;
using Kingdee.Workflow.Server.Engine;
using Kingdee.Workflow.Base.ProcessDefine;
using Kingdee.Workflow.Base.RelationControl;
using Kingdee.Workflow.Base.ActivityDefine;
using Kingdee.Workflow.Base.ModelUtility;
using Kingdee.Workflow.Base.DataMapping;
using Kingdee.Erp.Base.Workflow.ServiceAPI;
using Kingdee.Erp.Base.Workflow.Client.Lib;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.UIUtils;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.Erp.Base.Workflow
{
    public partial class WfProcDefListFrame : KDBasePage
    {
        /// <summary>
        /// Starts empty and is filled from the resource lookup in Page_Load on each request.
        /// </summary>
        private string sTitle = "";
        public WfProcDefListFrame()
        {
        }
		
		
        #region Web 窗体设计器生成的代码
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfProcDefListFrame), true);
            // Set on every request rather than only the first, so the title does not depend on any
            // state kept between requests.
            sTitle = Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程定义","009001025088");
        }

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
