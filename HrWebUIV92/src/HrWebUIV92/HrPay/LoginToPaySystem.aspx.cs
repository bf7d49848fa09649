 /*
  * Fills the hidden fields that this page renders for signing in to the pay system, and does so
  * only on the first request. A request with SubSys set to "parptonly" is first redirected to an
  * error page unless the user holds a fixed permission. A non-SSO user gets the account name, a
  * value read from t_user.FSID and decoded, the database name joined to the workstation, the
  * database id and the culture name. An SSO user gets only the EASParams session value and AlgID
  * "2".
  */
 using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.HrPay
{
	/// <summary>
	/// 功能描述:登陆到帐套
	/// 创建时间：2004-09-08
	/// </summary>
	public class LoginToPaySystem : KDBasePage
	{
		
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUser;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtPass;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAcctName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selAcct;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtAccount;

		/************************新增加EAS参数传递表示************************/

		protected System.Web.UI.HtmlControls.HtmlInputHidden EASParams;

		protected System.Web.UI.HtmlControls.HtmlInputHidden AlgID;

		/************************新增加语言************************/
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtLanguage;
			

		/// <summary>
		/// 页面功能:登陆
		/// 开始时间:2004-09-05
		/// 完成时间:2004-09-05
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(LoginToPaySystem));
			if (!IsPostBack)
			{
				//如果是单点进入工资系统，先判断该用户是否允许进入
				if(Request["SubSys"] != null && Request["SubSys"] != "" &&
					Request["SubSys"].ToLower() == "parptonly" && !WebUtils.ValidatePermission(new Guid("96B75DC0-732A-420F-AC81-653E67A2E136")))
				{
					// The resource text is URL-encoded before it is appended, so spaces and
					// non-ASCII characters survive in the ErrorText query value.
					string ErrorUrl = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
					ErrorUrl += Server.UrlEncode(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009019032766"));
					Response.Redirect(ErrorUrl);
				}

				//把本系统用户登录名保存到变量中，然后获取人力资源登录名、密码和数据库标识
				String admin = System.Web.HttpContext.Current.User.Identity.Name;
				User hrUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(admin);
				String account = admin;
				String pass;

				try
				{
					// The user name is bound to the "?" placeholder as an nvarchar parameter of
					// length 50, not spliced into the text.
					string sql = "select FSID from t_user Where FName= ?";
										
					// 获取当前登录的SID
					pass = LoginLib.Decode(DbUtils.GetStringValue(DbUtils.RunScalarCommand(sql, DbUtils.MakeNVarCharInParam("FName",account,50))));
				}
				catch
				{
					// Any failure in the lookup or in LoginLib.Decode leaves the password empty,
					// so the page still renders.
					pass = "";
				}
				
				SSOUserInfo _ssouser = new SSOUserInfo();
				// account is the identity name; only a null name reaches the redirect below.
				if(account!=null)
				{
					if(!_ssouser.IsSSOUser(account))
					{
						this.txtAccount.Value = System.Web.HttpContext.Current.User.Identity.Name; 
						this.txtUser.Value = account;
						this.txtPass.Value = pass;
						// This throws if Session["HrDbName"] is missing; the result looks like
						// "HRDB!PC01" when the workstation value is "PC01".
						this.txtAcctName.Value = Session["HrDbName"].ToString() + "!" + Session["workstation"];
						this.selAcct.Value = Session["HrDbID"].ToString();
						// 传递语言
						this.txtLanguage.Value = this.CultureName.ToLower();
					}
					else
					{
						// The SSO branch sets only these two fields, and the other hidden fields
						// keep whatever the markup gives them.
						this.EASParams.Value = Session["EASParams"].ToString();
						this.AlgID.Value = "2";			
					}
				}
				else
				{
					// This redirect runs when there is no identity name to sign in with.
					Response.Redirect("../ErrHandle/ErrorInfo.aspx?ErrorText=" + HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是你没有对应的工资系统账号）", "009019032765"));
				}

			}
		}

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
			this.Load += new System.EventHandler(this.Page_Load);
		}

	}
}
