/*
 * Code-behind for a page with no controls of its own, which only prepares resources for its type
 * when it loads. OnInit calls InitializeComponent, which attaches Page_Load to the Load event, and
 * only then passes control to the base class.
 */
namespace HrWebUIV92.RCManage
{
    using Kingdee.HR.Base;
    using Kingdee.ERP.Web.UI.WebControls;    
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Workflow.Task.Client;
    using System.Workflow.Runtime.Hosting;
    using System.Workflow.Runtime;
    using Kingdee.ERP.HRMS.BusinessFacade;
    using System.Workflow.Activities;
    using Kingdee.ERP.HRMS.BusinessFacade.WFHumanAdapter;
    using System.Workflow.Task;
    using Kingdee.HR.Base.EnactmentServices;
    using Kingdee.ERP.HRMS.BusinessFacade.WFCommon;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.BusinessFacade.WFHumanPortfolios;
    
    public class ReviewManage : KDBasePage
    {
        /// <summary>
        /// Passing true to PrepareResources matches the call on the summary trace page.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.RCManage.ReviewManage), true);
            
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// The handler has to be attached here, before base.OnInit, or Page_Load would never be
        /// called.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
