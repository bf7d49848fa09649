/*
 * Opens the training notice main page. Every request sets the banner title. Only the first request
 * runs the CheckDog check, which sends the user to the error page and stops Page_Load when it
 * throws.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
    public class TrainNoticeMain : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainNoticeMain));
            this.MyBanner1.text = HRResource.GetResource("培训征集", "009039045926"); 

            if (!IsPostBack)
            {
                try
                {
                    SystemManager.LoginLib.CheckDog("px");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
            }
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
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
