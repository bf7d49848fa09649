/*
 * Loads this page's localized resources on every request and does nothing else. OnInit attaches
 * Page_Load to the Load event through InitializeComponent, and Page_Load calls PrepareResources
 * with this page's type.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Workflow.Enactment;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common;

namespace HRWebUI.WorkflowEnactment
{
    public class CreateProcessGuid : KDBasePage
    {
        /// <summary>
        /// 创建流程代理页面，未做权限控制。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(CreateProcessGuid));
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load handler is already attached
            // when the page reaches its load phase.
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
