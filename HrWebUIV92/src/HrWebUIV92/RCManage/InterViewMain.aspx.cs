/*
 * Shows the main page of the interview area. Every request sets the banner caption. The first
 * request also runs LoginLib.CheckDog("zp") and, if that passes, copies the CompanyCode query
 * value into a hidden field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
    public class InterViewMain : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected HtmlInputHidden CompanyCode;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(InterViewMain), true);
            MyBanner1.text = HRResource.GetResource("甄选录用", "009039046999");
            if (!IsPostBack)
            {
                try
                {
                    // Any exception here sends the user to the shared error page and stops the
                    // load, so CompanyCode is then never filled in.
                    LoginLib.CheckDog("zp");
                }
                catch (Exception ex)
                {
                    KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }
                this.CompanyCode.Value = Request["CompanyCode"];
            }
        }

        #region Web 窗体设计器生成的代码/
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so that Page_Load is attached before the
            // Load event can fire.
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
