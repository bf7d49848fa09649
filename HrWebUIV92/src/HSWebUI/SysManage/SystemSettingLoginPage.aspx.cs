using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HSWebUI.SysManage
{
    public class SystemSettingLoginPage : Kingdee.HR.Base.KDBasePage
    {

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SystemSettingLoginPage));
            ltscript.Text = "";

            this.chkIsLoginToMyMessagePage.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户登录显示第一页面为\"我的消息\"页面", "009019028620");

            if (!IsPostBack)
            {
               

                if (BaseInfo.IsSystemProfileSetTrue("IsLoginToMyMessagePage"))
                {
                    chkIsLoginToMyMessagePage.Checked = true;
                }
                else
                {
                    chkIsLoginToMyMessagePage.Checked = false;
                }
            }
        }

        private void lbnsave_Click(object sender, System.EventArgs e)
        {

            
            
            try
            {
                if (chkIsLoginToMyMessagePage.Checked)
                {
                    BaseInfo.SaveSystemParamSetting("HRMS", "IsLoginToMyMessagePage", "1");
                }
                else
                {
                    BaseInfo.SaveSystemParamSetting("HRMS", "IsLoginToMyMessagePage", "0");
                }
            }
            catch
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败!", "009019028625") + "');";
                return;
            }
            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功!", "009019028624") + "');";
            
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
        #endregion
        protected CheckBox chkIsLoginToMyMessagePage;
        protected RadioButton rbnNotAutoShow;
        protected Literal ltscript;
        protected LinkButton lbnsave;

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbnsave.Click += new System.EventHandler(this.lbnsave_Click);
        }
    }
}
