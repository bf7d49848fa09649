/*
 * Links an existing user to an SSO account name. On first load the page looks up the user from the
 * UserID query value and shows that user's account. When the confirm button is clicked, the page
 * first checks that the typed SSO name equals that account and that no other user already has it.
 * It then stores the link and writes a script into ltscript that closes the window. Every message
 * and close action reaches the browser as script text in ltscript.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.SysManage
{
	public class ReflectSSOUser : KDBasePage
	{		
		protected System.Web.UI.WebControls.TextBox  txtUser;
		protected System.Web.UI.WebControls.ImageButton  imgBtnSure;
		protected System.Web.UI.WebControls.TextBox  txtSSOUser;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页面的用户代码
			PrepareResources(typeof(ReflectSSOUser));
			// Clearing the literal on every request stops an alert or close script set on an
			// earlier request from being sent again.
			ltscript.Text ="";
			if(!this.Page.IsPostBack)
			{
				string UserID = Request.QueryString["UserID"];
				
				// A missing or malformed UserID makes the Guid constructor throw, so this page
				// cannot load without a valid id.
				Guid uid = new Guid(UserID);
				User u = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(uid);
				txtUser.Text = u.Account ;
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
			this.imgBtnSure.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// “确定”按钮事件。绑定SSOUser
		/// </summary>
		private void imgBtnSure_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The comparison is exact and case-sensitive, so the SSO name must match the shown
			// account character for character.
			if(txtSSOUser.Text != txtUser.Text )
			{
				ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 只能绑定同名SSO用户，请重新选择！ ","009019028470") +"');";
				return;
			}
			string UserID = Request.QueryString["UserID"];
			Guid uid = new Guid(UserID);
			SSOUserInfo ssoUserInfo = new SSOUserInfo();
			if(ssoUserInfo.ExistSSOUser(txtSSOUser.Text))
			{
				// The user's SSO text is JavaScript-encoded before it goes inside the quoted alert
				// string.
				ltscript.Text = "alert('"+HttpUtility.JavaScriptStringEncode(txtSSOUser.Text)+ Kingdee.ERP.HRMS.Common.HRResource.GetResource("已经被别的用户绑定，请选择其他SSO用户！ ","009019028471") +"');";
				return;
			}
             
			// SetSSOUser is reached only after both checks pass, and the close script is written
			// only after it returns.
			ssoUserInfo.SetSSOUser(uid,txtSSOUser.Text);
			WindowClose();
		}
		//窗口复位
		private void WindowClose()
		{
			// Sets the client variable m_dictReturn to true and closes the window.
			ltscript.Text="m_dictReturn = true;window.close();";
		}

	}
}
