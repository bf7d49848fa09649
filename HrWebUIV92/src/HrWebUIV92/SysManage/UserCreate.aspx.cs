/*
 * Adds a user account from a form: on first load it may prefill the account name from the Account
 * query parameter, and on confirm it checks for an existing account, creates one with the entered
 * password, logs the addition twice, then emits script to close the window. The constructor hooks
 * Page_Init, whose InitializeComponent call attaches the Load and confirm-click handlers.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.K3.HR.Common;
using System.Web.UI.WebControls;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// UserCreate 
	/// 功能描述：
	/// 新增用户
	/// </summary>
	public class UserCreate : KDBasePage
	{
		#region 控件的定义
		protected KDErpButton imgBtnCancel;
		protected TextBox txtUser;
		protected TextBox txtDescription;
		protected TextBox txtpwd;
		protected TextBox txtcpwd;
		protected CompareValidator CompareValidator1;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.TextBox txtRange;
		protected RequiredFieldValidator RequiredFieldValidator2;
		protected KDErpButton imgBtnSure;
		#endregion

		public UserCreate()
		{
			// Without this hook InitializeComponent never runs, so neither Page_Load nor
			// imgBtnSure_Click would be attached.
			this.Page.Init += new System.EventHandler(this.Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(UserCreate));
			RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("用户名不可以为空！", "009019028925");
			CompareValidator1.ErrorMessage = HRResource.GetResource("密码不一致！", "009019028542");
			// The prefill happens only on the first request, so a postback keeps what the user
			// typed.
			if(!IsPostBack)
			{
				string account = this.Request.QueryString["Account"];
				if(account != null)
				{
					txtUser.Text = account;
				}
			}
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
		}

		#region Web Form Designer generated code
		private void InitializeComponent()
		{
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			imgBtnCancel.Text = HRResource.GetResource("取消","009019027595");
			imgBtnSure.Text = HRResource.GetResource("确定","009019027594");
		}
		#endregion
		
		#region 公共方法
		private void WindowClose()
		{
			// The literal renders this script into the response, so the window closes only once
			// the postback page reaches the browser.
			ltscript.Text = "m_dictReturn = true;window.close();";
		}
		#endregion

		#region 按钮事件
		private void imgBtnSure_Click(object sender, System.EventArgs e) 
		{
			string Account = this.txtUser.Text;
			string pwd = this.txtpwd.Text;
		
			if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Exists(Account))
			{
				string msg = "UserCreateExistErr.aspx?Account="+Account;
				// Redirect with one argument ends the response, so for an existing account the
				// creation and logging below are not reached.
				this.Response.Redirect( msg );
			}

			Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User u = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.CreateUser(Account,pwd);
			
			// A null result surfaces as an exception rather than a message on the page.
			if (u == null)
			{
				throw new Exception(HRResource.GetResource("添加用户出错！","009019028926"));
			}

			Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp log = new  Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.Write);
			// The entry records the signed-in operator's identity, not the new account.
			log.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
			log.Source = HRResource.GetResource("用户管理－添加用户","009019028927");
			log.Message = HRResource.GetResource("添加用户：","009019028928")+u.Name+HRResource.GetResource("，用户名：","009019028929")+u.Account;
			log.MessageType	= Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
			Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00076", string.Format(HRResource.GetResource("新增用户：{0}", "009004054860"), Account));
			log.WriteEventLog();

			this.WindowClose();
		}
		#endregion

	}
}
