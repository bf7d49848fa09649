/*
 * Shows the training system's landing page. Every request sets the banner title. Only on the first
 * request, LoginLib.CheckDog is called with "px", and if it throws, the user is sent to the error
 * page with that exception.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 培训体系类
    /// </summary>
    public class TrainSystemMain : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainSystemMain));

            MyBanner1.text = HRResource.GetResource("培训体系", "009039046102");

            if (!IsPostBack)
            {
                try
                {
                    // Not repeated on postbacks, so the check runs once per page visit.
                    LoginLib.CheckDog("px");
                }
                catch (System.Exception exc)
                {
                    // No return follows, but nothing else in Page_Load comes after this block.
                    KDBasePage.RedirectErrorPage(this, exc);
                }
            }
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
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
