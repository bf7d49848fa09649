using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.HR.Base;

namespace HrWebUIV92
{
	/// <summary>
	/// 登录页面：选择账套和语言，以用户名和密码经 LoginInfo 登录，成功后转到主页面
	/// </summary>
	public partial class Login : KDBasePage
	{
		protected DropDownList ddlAccount;
		protected TextBox txtUserName;
		protected TextBox txtPassword;
		protected DropDownList ddlLanguage;
		protected Button btnLogin;
		protected Label lblMessage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				// 账套列表由登录中间层提供
				AccountCollection accounts = new LoginLib().GetAccts("", "");
				foreach (Account account in accounts)
				{
					ddlAccount.Items.Add(new ListItem(account.Name, account.ID.ToString()));
				}
			}
		}

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			if (ddlAccount.SelectedItem == null)
			{
				lblMessage.Text = HttpUtility.HtmlEncode(HRResource.GetResource("找不到数据库连接串。", "009004026730"));
				return;
			}
			bool success = false;
			string message = string.Empty;
			string workstation = Request.ServerVariables["REMOTE_ADDR"] + "_" + Session.SessionID;
			SignIn(txtUserName.Text.Trim(), txtPassword.Text, int.Parse(ddlAccount.SelectedValue),
				ddlLanguage.SelectedValue, workstation, Server.MapPath("~/bin/"), ref success, ref message);
			if (success)
			{
				FormsAuthentication.SetAuthCookie(txtUserName.Text.Trim(), false);
				Response.Redirect("Default.aspx", true);
			}
			lblMessage.Text = HttpUtility.HtmlEncode(message);
		}

		/// <summary>
		/// 登录（login.signin.cs）
		/// </summary>
		partial void SignIn(string userAccount, string password, int accountSetID, string language,
			string workstation, string binPath, ref bool success, ref string message);

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
		}
		#endregion
	}
}
