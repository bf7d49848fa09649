/*
 * Generic confirmation dialog. Its title comes from the title request value, or a default resource
 * string when that is empty, and its two button texts are set from resources during Init.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Public
{
    /// <summary>
    /// APDialogInfo 的摘要说明。
    /// </summary>
    public class APDialogInfo : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;

        ////页面标题
        protected string _theTitle;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(APDialogInfo));

            // Both null and empty title values fall back to the default resource text.
            if (!string.IsNullOrEmpty(Request["title"]))
            {
                _theTitle = Request["title"];
            }
            else
            {
                _theTitle = HRResource.GetResource("确认信息", "009036040952");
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
            this.Load += new System.EventHandler(Page_Load);

            this.btnOK.Text = HRResource.GetResource("确定", "009036040171");
            this.btnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion
    }
}
