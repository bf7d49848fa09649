/*
 * Code-behind for a page whose only logic is preparing resources and localizing its close button.
 * The constructor hooks Page_Init, which calls InitializeComponent. That method attaches Page_Load
 * and sets the button text from a resource key.
 */
namespace HrWebUIV92.SysManage
{
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    ///	UserChangePassword_Sucess 的摘要说明。
    /// </summary>
    public class UserChangePassword_Sucess : KDBasePage
    {
        protected KDErpButton btn_close_1;

        public UserChangePassword_Sucess()
        {
            // Page refers to this same instance here, so the constructor subscribes to its own
            // Init event before the page lifecycle starts.
            Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(UserChangePassword_Sucess));
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_close_1.Text = HRResource.GetResource("关闭", "009019027624");
        }

        #endregion
    }
}
