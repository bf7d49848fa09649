/*
 * Loads the target allocation scheme setting page and, on the first request only, runs
 * LoginLib.CheckDog before the page is used. The key it passes is "gr" when the query string
 * framebasename equals "targetallocateschema". Otherwise it passes the session's SystemKey. Any
 * exception from either call goes to RedirectErrorPage. A non-empty framebasename is also written
 * to ViewState through FramebaseName.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.WebSalary
{
    /// <summary>
    /// 页面名称：目标分配方案设置。
    /// </summary>
    public class HrTargetAllocateSchemaSetting : KDBasePage
    {
        /// <summary>
        /// FramebaseName = "TargetAllocateSetting"
        /// </summary>
        protected string FramebaseName
        {
            // Assignments are stored in ViewState under "framebasename".
            set { this.ViewState["framebasename"] = value; }
            // The getter returns this fixed string and does not read ViewState.
            get { return "TargetAllocateSetting"; }
        }

        #region 窗体加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrTargetAllocateSchemaSetting));
            // Postbacks skip both the ViewState write and the CheckDog call.
            if (!IsPostBack)
            {
                // A null or empty framebasename is skipped, and ViewState keeps whatever it held.
                if (Request.QueryString["framebasename"] != null && Request.QueryString["framebasename"] != "")
                {
                    FramebaseName = Request.QueryString["framebasename"].ToString();
                }
                try
                {
                    // The comparison is exact and case-sensitive, so "TargetAllocateSchema" takes
                    // the SystemKey branch.
                    if (Request.QueryString["framebasename"] != null && Request.QueryString["framebasename"] == "targetallocateschema")
                    {
                        LoginLib.CheckDog("gr");
                    }
                    else
                        LoginLib.CheckDog(Session["SystemKey"].ToString());
                }
                catch (Exception ex)
                {
                    // A missing Session["SystemKey"] makes ToString throw inside the try, so that
                    // case also ends up here.
                    RedirectErrorPage(this, ex);
                }
            }
        }
        #endregion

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
