/*
 * Sets the localized attendance-settings banner. On the first request it stops with an alert
 * script when the session has no ConnectionString. Otherwise it calls LoginLib.CheckDog with "rs"
 * and sends any exception to the shared error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Attendance
{
    public class AttendanceSetMain : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(AttendanceSetMain));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考勤设置", "009019033013");
            if (!this.Page.IsPostBack)
            {
                // This check comes before CheckDog, so a lost session ends the response with only
                // the alert script.
                if (Session.Contents["ConnectionString"] == null)
                {
                    string strScript = "<script>alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("数据库连接已断开，请重新连接！", "009019031029") + "');</script>";
                    Response.Write(strScript);
                    Response.End();
                    return;
                }
                try
                {
                    LoginLib.CheckDog("rs");
                }
                catch (Exception err)
                {
                    // Any exception from CheckDog is passed to the error page instead of rising
                    // out of Page_Load.
                    KDBasePage.RedirectErrorPage(this, err);
                }
            }
        }
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached before the Load
        /// event fires.
        /// </summary>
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
    }
}
