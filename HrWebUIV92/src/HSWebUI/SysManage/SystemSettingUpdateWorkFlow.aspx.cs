/*
 * Code-behind for a page whose server code only loads the page's localized resources; the Load
 * handler is attached in InitializeComponent, which OnInit calls before passing control to the
 * base class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.InterViewSystem;

using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStructureDataControl;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.WebUI;


namespace HSWebUI.SysManage
{
    /// <summary>
    /// SystemSettingUpdateWorkflow 的摘要说明。
    /// </summary>
    public class SystemSettingUpdateWorkflow : Kingdee.HR.Base.KDBasePage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included, because nothing here checks IsPostBack.
            PrepareResources(typeof(SystemSettingUpdateWorkflow));
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }

}
