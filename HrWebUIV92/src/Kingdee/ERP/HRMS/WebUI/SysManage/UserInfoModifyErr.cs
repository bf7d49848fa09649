/**用户信息修改失败页面**/
namespace Kingdee.ERP.HRMS.WebUI.SysManage
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Common;

    public class UserInfoModifyErr : KDBasePage
    {
        /// <summary>
        /// Page_Init is subscribed here, so InitializeComponent runs during the page's Init stage
        /// and attaches Page_Load before the Load event fires.
        /// </summary>
        public UserInfoModifyErr()
        {
            Page.Init += new System.EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources are prepared for this page's own type on every load.
            this.PrepareResources(typeof(UserInfoModifyErr));
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            
            InitializeComponent();
        }

        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_back_1.Text = HRResource.GetResource("返回","009019029019");
        }
        /// <summary>
        /// Protected so that the button declared in the page markup can be bound to this field.
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_back_1;
        
    }
}
