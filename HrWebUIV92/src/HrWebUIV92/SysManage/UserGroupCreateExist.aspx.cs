/*
 * Code-behind for a page that only prepares resources and localizes its cancel button. The
 * constructor hooks Page_Init, which calls InitializeComponent. That method attaches Page_Load and
 * sets the button text from a resource key.
 */
namespace HrWebUIV92.SysManage
{
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    ///	UserGroupCreateExistErr 的摘要说明。
    /// </summary>
    public class UserGroupCreateExistErr : KDBasePage
    {
        protected KDErpButton imgBtnCancel;

        public UserGroupCreateExistErr()
        {
            // Page refers to this same instance here, so the constructor subscribes to its own
            // Init event before the page lifecycle starts.
            Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(UserGroupCreateExistErr));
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
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
        }

        #endregion
    }
}
