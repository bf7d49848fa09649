/*
 * Hosts a page with no logic of its own: OnInit wires Page_Load to the Load event, and Page_Load
 * only loads localized resources for this page type.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.Common;

namespace HR_APPWeb
{
    // {C00D63AC-61B3-432d-9C26-476DDB6B7D1C}
    public class APObjectiveGroupFrame : Kingdee.HR.Base.KDBasePage
    {
        #region 页面事件

        /// <summary>
        /// Runs on every request, postbacks included, because it does not check IsPostBack.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(APObjectiveGroupFrame));
        }
        #endregion

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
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
