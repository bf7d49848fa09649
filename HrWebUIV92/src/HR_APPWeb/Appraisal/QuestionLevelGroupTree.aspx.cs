/*
 * Binds localized resources on each load and does nothing else. The tree view, the refresh link
 * and SelectedID are declared for the markup, and no handler is attached to them in this class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;

namespace HR_APPWeb.Appraisal
{
    public class QuestionLevelGroupTree : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;

        /// <summary>
        /// Empty by default and never assigned in this class.
        /// </summary>
        protected string SelectedID = "";
        private void Page_Load(object sender, System.EventArgs e)
        {

            //绑定资源
            #region 绑定资源
            PrepareResources(typeof(QuestionLevelGroupTree));
            #endregion
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached before the load
        /// event fires.
        /// </summary>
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
