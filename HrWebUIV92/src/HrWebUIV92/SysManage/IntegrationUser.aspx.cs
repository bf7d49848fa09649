/*
 * Lets the "administrator" account view and change the system integration user's account name and
 * password. On first load it localizes the validator messages and shows the current integration
 * account. It also saves that name in view state as oldAccount and disables the inputs for every
 * other user. Saving checks the user again and rejects a new name that another user already has.
 * It then updates the record, logs the old and new names as an info event, and reports the outcome
 * through a script alert placed in ltscript.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.SysManage
{
	public class IntegrationUserList : Kingdee.HR.Base.KDBasePage
	{
        protected TextBox txtAccount;
        protected HtmlInputText txtPassword;
        protected CompareValidator CompareValidator1;
        protected CompareValidator CompareValidator2;
        protected LinkButton lbSave;
        protected HtmlInputText txtConfirmPassword;
        protected Literal ltscript;

        /// <summary>
        /// A "true"/"false" string for the markup, which is "false" until a value is set.
        /// </summary>
        protected string IsAdmin
        {
            get
            {
                if (ViewState["IsAdmin"] == null)
                {
                    return "false";
                }
                else
                {
                    return ViewState["IsAdmin"].ToString();
                }
            }
            set
            {
                ViewState["IsAdmin"] = value;
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(HrWebUIV92.SysManage.IntegrationUserList));
            ltscript.Text = "";

            if (!IsPostBack )
			{
                this.CompareValidator1.ErrorMessage = HRResource.GetResource("密码不一致", "009019028162");
                this.CompareValidator2.ErrorMessage = HRResource.GetResource("需要填写确认密码", "009019028163");

                // The account name is lowercased first, so any casing of administrator counts.
                if (WebUtils.CurrentUser.Account.ToLower() != "administrator")
                {
                    txtPassword.Disabled = true;
                    txtConfirmPassword.Disabled = true;
                    txtAccount.Enabled = false;
                    IsAdmin = "false";
                }
                else
                {
                    IsAdmin = "true";
                }
                
                IntegrationUser user = IntegrationUser.GetIntegrationUser();
                txtAccount.Text = user.Account;
                // Remembered so that Save can tell whether the name changed. Without it, saving an
                // unchanged name would find itself in the Exists check and be rejected.
                ViewState["oldAccount"] = user.Account;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void lbSave_Click(object sender, System.EventArgs e)
		{
            // Checked again on the server, because the first-load step only disables the rendered
            // inputs.
            if (WebUtils.CurrentUser.Account.ToLower() != "administrator")
            {
                return;
            }

			string account = txtAccount.Text;
			string password = txtPassword.Value;
            try
            {
                // Exists is consulted only when the name differs from oldAccount, which is set on
                // the first load and carried in view state on postbacks.
                if (account != ViewState["oldAccount"].ToString() && Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Exists(account))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("该用户已经存在，请重新输入！", "009019027763") + "');";
                    return;
                }
                IntegrationUser user = IntegrationUser.GetIntegrationUser();
                // Captured before Update so the log entry can show both the old and the new name.
                string oldAccount = user.Account;
                user.Update(account, password);

                Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp logApp = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Info);
                logApp.UserAccount = HttpContext.Current.User.Identity.Name;
                logApp.Source = HRResource.GetResource("系统集成用户修改", "009019028165");
                logApp.Message = string.Format(HRResource.GetResource("系统集成用户修改。修改前用户名：{0}；修改后用户名：{1}", "009019028166"), oldAccount, account);
                logApp.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Success;
                logApp.WriteEventLog();
            }
            catch (Exception ex)
            {
                // Any exception from the duplicate check, the update or the logging ends up here.
                // Its message is appended to the failure alert, and the success alert is skipped.
                ltscript.Text = "alert('" + HRResource.GetResource(" 保存失败！", "009019028164") + ex.Message + "');";
                return;
            }

            // Reached only when there was no duplicate name and no exception.
            ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功！ ", "009019027653") + "');";
		}
	}
}
