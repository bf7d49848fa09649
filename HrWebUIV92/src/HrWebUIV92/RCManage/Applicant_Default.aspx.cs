/*
 * Code-behind for the applicant information page: each load sets the banner caption from a
 * resource and copies the flag and pageflag request values into protected fields that the page
 * markup can read.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
    public class Applicant_Default : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden SelectedType;
        /// <summary>
        /// These are null when the request lacks the value, and they are reassigned on every
        /// request, postbacks included.
        /// </summary>
        protected string flag, pageflag;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(Applicant_Default));
            MyBanner1.text = HRResource.GetResource("应聘人员信息", "009039046228");
            flag = Request["flag"];
            pageflag = Request["pageflag"];
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
    }
}
