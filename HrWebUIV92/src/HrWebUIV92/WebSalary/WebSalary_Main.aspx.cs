/*
 * Entry page of the web salary area. On the first request only, it records the requested frame
 * name and runs a license check before rendering. The check uses the key "gr" when the
 * framebasename query value is "TargetSetting", and otherwise the key held in
 * Session["SystemKey"]. Any exception from the check sends the user to the error page. Postbacks
 * skip both steps.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using Kingdee.ERP.HRMS.WebForms;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.Common.DataOpr;



namespace HrWebUIV92.WebSalary
{
    /// <summary>
    /// WebSalary_Main 的摘要说明。
    /// </summary>
    public class WebSalary_Main : KDBasePage
    {
        protected String FramebaseName
        {
            // The getter returns the constant "TargetSetting" and does not read ViewState; the
            // setter only writes ViewState.
            get
            {
                return "TargetSetting";
            }
            set
            {
                ViewState["framebasename"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {

            PrepareResources(typeof(WebSalary_Main));
            if (!IsPostBack)
            {
                // A missing or empty query value leaves the frame name untouched.
                if (Request.QueryString["framebasename"] != null && Request.QueryString["framebasename"] != "")
                {
                    FramebaseName = Request.QueryString["framebasename"].ToString();
                }
                //进行狗检查
                try
                {
               
                    if (Request.QueryString["framebasename"] != null && Request.QueryString["framebasename"] == "TargetSetting")
                    {
                        LoginLib.CheckDog("gr");
                    }
                    else
                    {
                        // If SystemKey is missing from the session, ToString throws inside the try
                        // and the user is redirected to the error page.
                        LoginLib.CheckDog(Session["SystemKey"].ToString());//登录系统的时候查狗
                    }
                }
                catch (Exception  ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }

            }

           
        }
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
