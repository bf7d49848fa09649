/*
 * Code-behind only loads the page's localized resources on each request. OnInit wires Page_Load to
 * the Load event before the base initialization runs, so the handler fires for every request,
 * postbacks included.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks.WorkFlowService;
using Kingdee.ERP.HRMS.SystemFrameworks.WorkFlowService.WorkFlow;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 考核结果综合查询的循环日期页面
    /// </summary>
    public class AppraisalResult_IndividualQuestionary : KDBasePage
    {
        private void Page_Load(object sender, EventArgs e)
        {
            // Called on every load, with no IsPostBack check.
            PrepareResources(typeof(HrWebUIV92.Appraisal.AppraisalResult_IndividualQuestionary));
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
