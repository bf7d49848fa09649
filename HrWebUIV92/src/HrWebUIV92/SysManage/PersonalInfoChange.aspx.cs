/*
 * Lets the signed-in user rename their account, edit its description and change either the web
 * login password or the mobile query password, depending on how they entered. Page_Load runs on
 * every request: it reads the safe-password settings, decides whether the password can be edited,
 * and enables only the matching boxes. ASP.NET raises Load before postback events, so
 * imgBtnChangePassword_Click always sees isPasswordEditable, _isSecurityCtrl and _passwordLength
 * as just set. The click handler checks the old password, applies the password rules, updates the
 * user, then writes a security log and web password history. Across postbacks the old password is
 * kept in Session, and every outcome reaches the browser as script written into ltPwdChangeInfo.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Security;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// PersonalInfoChange 的摘要说明。
	/// </summary>
    public class PersonalInfoChange : Kingdee.HR.Base.KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner2;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.TextBox txtPwdConfirm;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected System.Web.UI.WebControls.Literal ltPwdChangeInfo;
        protected System.Web.UI.WebControls.Literal ltInfo;
        protected System.Web.UI.WebControls.LinkButton imgBtnChangePassword;
        protected System.Web.UI.WebControls.LinkButton lbCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtAccount;
        protected System.Web.UI.HtmlControls.HtmlInputHidden currentAccountName;
        protected System.Web.UI.WebControls.TextBox txtOldPassword;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStatus;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOldPwd;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFlag;
        protected System.Web.UI.WebControls.TextBox txtMobileOldPassword;
        protected System.Web.UI.WebControls.TextBox txtMobilePassword;
        protected System.Web.UI.WebControls.TextBox txtMobilePwdConfirm;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator3;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator4;
        protected System.Web.UI.WebControls.Label labTitleDesc;

        /// <summary>
        /// Recomputed in Page_Load on every request. It is true when the page was reached from a
        /// forced-change login flow, or when user.isPasswordEditable() allows editing.
        /// </summary>
        protected bool isPasswordEditable = false;
        protected bool _isSecurityCtrl = false; 
        /// <summary>
        /// The raw minimum-length text from the first row of the UseSafePasswordMinLength
        /// parameter. It is parsed only when the new password is checked.
        /// </summary>
        protected string _passwordLength;

        /// <summary>
        /// Stored in ViewState so the value survives postbacks. Returns an empty string until it is
        /// set on the first request.
        /// </summary>
        protected string RandomPassword
        {
            get
            {
                if (this.ViewState["RandomPassword"] != null)
                {
                    return this.ViewState["RandomPassword"].ToString();
                }
                return "";
            }
            set
            {
                this.ViewState["RandomPassword"] = value;
            }
        }

        /// <summary>
        /// Hooks Page_Init here so that InitializeComponent wires the button and Load handlers
        /// before the Load stage runs.
        /// </summary>
        public PersonalInfoChange()
        {
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }
		
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(PersonalInfoChange));
			MyBanner2.text=HRResource.GetResource("个人用户管理","009019028355");
			User user = WebUtils.CurrentUser;
			this.currentAccountName.Value=user.Account;

            _isSecurityCtrl = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsUseSafePassword");

            DataTable dtPLength = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("UseSafePasswordMinLength");
            // Assumes the parameter table has at least one row. An empty table makes Rows[0] throw
            // before any control is set up.
            DataRow tempRow = dtPLength.Rows[0];
            _passwordLength = tempRow["FValue"].ToString().Trim();

            //如果是从登录页面转过来的（登录须改密码，或密码过期且不允许登录），那么密码编辑状态为可编辑状态
            if (Request["source"] == "expiredandnotallowlogin")
            {
                // Runs before the condition below reads user.PWDDeadStatus for the same source
                // value.
                user.ConfirmPasswordDead();
            }
            // && binds tighter than ||, so there are two alternatives: source "login" with the web
            // must-edit flag, or source "expiredandnotallowlogin" with the expired-and-blocked
            // status. A source value whose status does not match falls back to the user's own
            // editability.
            if (Request["source"] != null && (Request["source"] == "login" && user.LoginMustEditPWD == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.LoginMustEditPWDType.WEB_LoginMustEditPWD
                || Request["source"] == "expiredandnotallowlogin" && user.PWDDeadStatus == PWDDeadEnum.ExpiredAndNotAllowLogin))
            {
                isPasswordEditable = true;
            }
            else
            {
                //判断当前登录用户的密码是否可编辑
                isPasswordEditable = user.isPasswordEditable();                
            }
            // Web-entry users always lose the mobile boxes, and they lose the web boxes, account
            // and description as well when editing is not allowed. Other entry types lose only the
            // web password boxes, so the mobile boxes and the account stay usable.
            if (user.EntryType == EntryTypeEnum.Web)
            {
                if (!isPasswordEditable)
                {
                    txtAccount.Enabled = false;
                    txtDescription.Enabled = false;
                    txtOldPassword.Enabled = false;
                    txtPassword.Enabled = false;
                    txtPwdConfirm.Enabled = false;
                }

                txtMobileOldPassword.Enabled = false;
                txtMobilePassword.Enabled = false;
                txtMobilePwdConfirm.Enabled = false;
            }
            else 
            {
                txtOldPassword.Enabled = false;
                txtPassword.Enabled = false;
                txtPwdConfirm.Enabled = false;
            }

            // The mobile-verification caption stays visible only for users who did not enter
            // through the web.
            if (user.EntryType == EntryTypeEnum.Web)
                this.labTitleDesc.Visible = false;

			if (! Page.IsPostBack)
			{
				RequiredFieldValidator1.ErrorMessage=HRResource.GetResource("用户名不能为空","009019028358");
				CompareValidator1.ErrorMessage=HRResource.GetResource("密码不一致","009019028162");
				CompareValidator2.ErrorMessage=HRResource.GetResource("需要填写确认密码","009019028163");
                Comparevalidator3.ErrorMessage = HRResource.GetResource("密码不一致", "009019028162");
                Comparevalidator4.ErrorMessage = HRResource.GetResource("需要填写确认密码", "009019028163");
                labTitleDesc.Text = HRResource.GetResource("当前用户为手机密码验证","009019028376");
                
				this.txtAccount.Text=user.Account;
				this.txtDescription.Text = user.Description;
                // The first 8 characters of a GUID string, which in its default format are 8 hex
                // digits before the first hyphen.
                this.RandomPassword = System.Guid.NewGuid().ToString().Substring(0, 8);
				this.ltPwdChangeInfo.Text="";

                // The explanatory text depends on the source query value. Any source other than
                // the two handled values leaves ltInfo unchanged.
                if (Request["source"] != null)
                {
                    //如果是从登录页面转过来的，那么密码编辑状态为可编辑状态
                    if (Request["source"] == "login")
                    {
                        ltInfo.Text = HRResource.GetResource("说明：为了您的用户安全，系统要求在使用系统自动生成的密码登录时，用户必须手工修改密码。请修改登录密码后再登录！", "009019028381");
                    }
                    else if (Request["source"] == "expiredandnotallowlogin")//密码过期且不允许登录
                    {
                        ltInfo.Text = HRResource.GetResource("说明：您的密码已经过期，不允许登录系统！请修改密码后重新登录！", "009019054796");
                    }
                }
                else
                {
                    ltInfo.Text = HRResource.GetResource("说明：1、如果Administrator将用户密码验证方式设置为手机密码验证，系统会发送初始的手机密码到当前用户手机，发送\"DL#查询密码\"到人力资源系统，使用系统返回的手机密码登录人力资源系统。\\n2、建议初次登录系统后进入|个人用户管理|即当前页面修改初始手机查询密码。","009019028375");
                }					

				// Built-in users cannot rename themselves or change their description, but their
				// password boxes follow the rules above.
				if (user.BuiltIn) 
				{
					this.txtAccount.Enabled =false;
					this.txtDescription.Enabled =false;
				}
                string securityMsg;

                if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsUseSafePassword"))
                {     
                    DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("UseSafePasswordMinLength");
                    // Re-reads the same parameter as Page_Load, passing "3" as the default to
                    // DbUtils.GetStringValue. With FValue "8", the stored hint asks for an
                    // 8-character mix of letters and digits.
                    securityMsg = DbUtils.GetStringValue(dt.Rows[0]["FValue"], "3");
                    ViewState["PwdInfo"] = string.Format(HRResource.GetResource("*密码必须是{0}位的字母和数字组合", "009019050325"), securityMsg);
                }
                else
                {
                    ViewState["PwdInfo"] = "";
                }
			}
		}

		#region Web 窗体设计器生成的代码
		private void Page_Init(object sender, EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.imgBtnChangePassword.Click += new System.EventHandler(this.imgBtnChangePassword_Click);
            this.lbCancel.Click += new System.EventHandler(this.lbCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

            imgBtnSure.Text = HRResource.GetResource("保存", "009019027658");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009019027756");
		}
		#endregion


		/// <summary>
		/// Each failed check writes an alert script and returns early, so the update, log, history
		/// and sign-out steps run only after all checks pass. The rename path can leave the request
		/// through Server.Transfer.
		/// </summary>
		private void imgBtnChangePassword_Click(object sender, System.EventArgs e)
		{
            User user = WebUtils.CurrentUser;

            String userAccount = txtAccount.Text.Trim();
            // Admin status is judged from the account name typed into the box, not from the
            // current user's stored account.
            bool isAdmin = SysManager.IsAdmin(userAccount);
            UserInfo ui = new Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserInfo();
			string oldAccount = user.Account;
            bool isWebEntry = user.EntryType == EntryTypeEnum.Web;
			
            // Users who may not edit get an alert. Non-admins are also sent on by
            // f_redirectMsgPage().
            if (isWebEntry && !isPasswordEditable)
            {
                if (isAdmin)
                {
                    ltPwdChangeInfo.Text = "alert('" + HRResource.GetResource("当前用户没有更改密码的权限！", "009019028368") + "');";
                }
                else
                {
                    ltPwdChangeInfo.Text = "alert('" + HRResource.GetResource("当前用户没有更改密码的权限！", "009019028368") + "');" + "f_redirectMsgPage();";
                }
                return;
            }

            bool bPass;
            //旧密码存在服务器端（Session），不回传到页面；保留原密码时新密码即此旧密码
            if (isWebEntry)
            {
                // When hdStatus is "true" the user keeps the current password: the new-password
                // box is filled from the Session copy, so SetPassword later writes the same value.
                // Otherwise the typed old password is stored in Session, trimmed here but taken as
                // typed in the mobile branch below.
                if (hdStatus.Value != "true")
                {
                    Session["PersonalInfoChangeOldPwd"] = this.txtOldPassword.Text.ToString().Trim();
                }                        
                else
                {
                    this.txtPassword.Text = Convert.ToString(Session["PersonalInfoChangeOldPwd"]);
                }
                // The old password is always verified against the Session value, so in keep mode
                // it is the value stored on an earlier postback.
                bPass = user.isCurrentPassword(Convert.ToString(Session["PersonalInfoChangeOldPwd"]));
            }
            else
            {
                if (hdStatus.Value != "true")
                {
                    Session["PersonalInfoChangeOldPwd"] = txtMobileOldPassword.Text;
                }
                else
                {
                    this.txtMobilePassword.Text = Convert.ToString(Session["PersonalInfoChangeOldPwd"]);
                }
                bPass = user.IsCurrentMobileQueryPassword(Convert.ToString(Session["PersonalInfoChangeOldPwd"]));
            }

            if (!bPass)
            {
                ltPwdChangeInfo.Text = "alert('" + HRResource.GetResource("旧密码输入不正确！", "009019028370") + "');" + "f_redirectPersonalInfoChangePage();";
                return;
            }

            bool result;

            // The strength, history and emptiness checks apply only when a new password is
            // entered, not in keep mode.
            if (hdStatus.Value != "true")
            {
                if (_isSecurityCtrl)
                {
                    int minLength;
                    // If the stored length is not an integer, TryParse leaves minLength at 0.
                    int.TryParse(_passwordLength, out minLength);
                    //在服务器端校验新密码：至少minLength位的字母和数字组合
                    string newPwd = isWebEntry ? this.txtPassword.Text.Trim() : this.txtMobilePassword.Text;
                    if (!Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.IsSafePassword(newPwd, minLength))
                    {
                        ltPwdChangeInfo.Text = "alert('" + HRResource.GetResource("密码设置不符合系统要求，请确认新密码是否符合使用安全密码、定期不重复的系统条件.", "009019028379") + "');" + "f_redirectPersonalInfoChangePage();";
                        return;
                    }
                }

                if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsPasswordNotRepetitionPeriod"))
                {//检查重复性和定期性
                    //在无修改页面修改密码时,判断密码是否重复或非定期,如果为第一次修改则不作判断
                    result = PasswordLog.IsPasswordValid(user.ID, Cryptography.GetHashValue(this.txtPassword.Text.ToString().Trim()));
                    if (!result)
                    {
                        ltPwdChangeInfo.Text = "alert('" + HRResource.GetResource("密码设置不符合系统要求，请确认新密码是否符合使用安全密码、定期不重复的系统条件.", "009019028379") + "');" + "f_redirectPersonalInfoChangePage();";
                        return;
                    }
                }
                // 判断输入密码框是否为空
                if (isWebEntry)
                {
                    // This runs after the strength and history checks. Empty input produces the
                    // client call f_Confirm() instead of an alert.
                    if (txtPassword.Text.Trim() == "" || this.txtPwdConfirm.Text.Trim() == "")
                    {
                        ltPwdChangeInfo.Text = "f_Confirm();";
                        return;
                    }
                }
                else if (txtMobilePassword.Text.Trim() == "" || this.txtMobilePwdConfirm.Text.Trim() == "")
                {
                    ltPwdChangeInfo.Text = "f_Confirm();";
                    return;
                }
            }
            
            // 如果不更改账号则只更改描述字段
            if (user.Account == txtAccount.Text)
            {
                // 修改前后的描述字段相同则无需改动
                if (user.Description != txtDescription.Text)
                    user.Update(txtAccount.Text, txtDescription.Text);

                if (isWebEntry)
                {   
                    // The auth cookie is reissued for the unchanged account before the password is
                    // stored.
                    FormsAuthentication.SetAuthCookie(user.Account, false);
                    user.SetPassword(this.txtPassword.Text.ToString().Trim());

                    // The forced-change flag is cleared only after a web password has been set, so
                    // the next login is not sent back here.
                    if (user.LoginMustEditPWD == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.LoginMustEditPWDType.WEB_LoginMustEditPWD)
                    {
                        user.setLoginMustEditPWD(false);
                    }
                }
                else
                {
                    user.SetMobileQueryPassword(this.txtMobilePassword.Text);
                }

                if (isAdmin)
                {
                    if ((LoginSystemEnum)Session["LoginSystemNumber"] == LoginSystemEnum.Mobile)
                    {
                        ltPwdChangeInfo.Text = "alert('" + HRResource.GetResource(" 密码修改成功！ ", "009019028361") + "');" + "f_redirectMsgPage();";
                    }
                    else
                    {
                        ltPwdChangeInfo.Text = "alert('" + HRResource.GetResource(" 密码修改成功！ ", "009019028361") + "');";
                    }
                }
                else
                {
                    // Non-admins are always redirected after success. Admins are redirected only
                    // when the session's login system is Mobile.
                    ltPwdChangeInfo.Text = "alert('" + HRResource.GetResource(" 密码修改成功！ ", "009019028361") + "');" + "f_redirectMsgPage();";
                }
            }
            else
            {
                // An account name that is empty after trimming is rejected before any existence
                // check.
                if (txtAccount.Text.Trim() == "")
                {
                    ltPwdChangeInfo.Text = "alert('" + HRResource.GetResource(" 用户名不能为空！ ", "009019028362") + "');";
                    return;
                }
                if (user != null)
                {
                    try
                    {
                        if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Exists(txtAccount.Text))
                        {
                            // The typed name goes through JavaScriptStringEncode so that quotes in
                            // it cannot break the alert string.
                            ltPwdChangeInfo.Text = "alert('" + string.Format(HRResource.GetResource("用户名{0}已经存在，请重新输入!", "009019028363"), HttpUtility.JavaScriptStringEncode(this.txtAccount.Text)) + "');";
                            txtAccount.Focus();
                            return;
                        }
                        else
                        {
                            // When the trimmed name differs from the current account, SetSSOUser
                            // is called with an empty string before the rename.
                            if (user.Account != txtAccount.Text.Trim())
                            {
                                SSOUserInfo ssoUserInfo = new SSOUserInfo();
                                ssoUserInfo.SetSSOUser(user.ID, "");//删除sso对应关系 
                            }
                            user.Update(txtAccount.Text.Trim(), txtDescription.Text.Trim());

                            if (isWebEntry)
                            {   
                                user.SetPassword(this.txtPassword.Text.ToString().Trim());

                                if (user.LoginMustEditPWD == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.LoginMustEditPWDType.WEB_LoginMustEditPWD)
                                {
                                    user.setLoginMustEditPWD(false);
                                }
                            }
                            else
                            {
                                user.SetMobileQueryPassword(this.txtMobilePassword.Text);
                            }

                            // After a rename the user is told to log in again, and the grandparent
                            // frame navigates to Logoff.aspx.
                            ltPwdChangeInfo.Text = "alert('" + HRResource.GetResource("用户修改成功，请用新用户重新登录！", "009019028367") + "');" + "parent.parent.navigate('../Logoff.aspx');";
                        }
                    }
                    catch
                    {
                        //捕获异常并按照用户名是否扩大显示错误界面
                        //判断当前错误是否是因为用户名过长
                        string transferUrl = "UserInfoModifyErr.aspx";
                        // On any failure in the rename block, the current query string is copied
                        // onto the error page URL and IsFromPersonal=true is added. Keys and
                        // values are copied without re-encoding.
                        bool noQueryString = true;
                        for (int i = 0; i < Request.QueryString.Count; i++)
                        {
                            if (i == 0)
                            {
                                transferUrl += "?";
                                noQueryString = false;
                            }
                            else
                            {
                                transferUrl += "&";
                            }
                            transferUrl += Request.QueryString.AllKeys[i];
                            transferUrl += "=";
                            transferUrl += Request.QueryString[i];
                        }

                        if (noQueryString)
                        {
                            // No query string gives "UserInfoModifyErr.aspx?IsFromPersonal=true".
                            // "source=login" gives
                            // "UserInfoModifyErr.aspx?source=login&IsFromPersonal=true".
                            transferUrl += "?IsFromPersonal=true";
                        }
                        else
                        {
                            transferUrl += "&IsFromPersonal=true";
                        }

                        // Server.Transfer(string) ends the current response, so the logging below
                        // does not run for this request.
                        Server.Transfer(transferUrl);
                    }
                }
            }

            LogApp lg = new LogApp(LogType.SecurityLog);
            // The log records the authenticated identity name, which need not match the newly
            // typed account.
            lg.UserAccount = HttpContext.Current.User.Identity.Name;
            lg.Source = HRResource.GetResource("用户管理－修改用户", "009019028364");
            string employeeName = "";
            // The log falls back to the account name when the user has no linked owner.
            if (user.Owner != null)
            {
                employeeName = user.Owner.Name;
            }
            else
            {
                employeeName = user.Account;
            }
            // oldAccount was captured before user.Update, so the message shows the account names
            // before and after the change.
            lg.Message = string.Format(HRResource.GetResource("修改用户属性。修改前用户名：{0}；修改后用户名：{1}；职员姓名：{2}", "009019028365"), oldAccount, txtAccount.Text, employeeName);
            lg.MessageType = EventLogEntryType.Information;
            lg.WriteEventLog();

            // Password history is written only for web entry. It holds the hash of the trimmed
            // txtPassword, which in keep mode is the unchanged old password.
            if (isWebEntry)
            {
                PasswordLog password = new PasswordLog();
                password.FID = System.Guid.NewGuid();
                password.FUserID = user.ID;
                password.FActorId = user.ID;
                password.FPWDUpdateTime = System.DateTime.Now;
                password.FPasswordHashValue = Cryptography.GetHashValue(this.txtPassword.Text.ToString().Trim());

                password.Save();
            }

            // After a forced change from a login flow, the user is signed out and the session is
            // abandoned, which also drops the stored old password, so the next login uses the new
            // one.
            if (Request["source"] != null && (Request["source"] == "login" || Request["source"] == "expiredandnotallowlogin"))
            {
                //要求修改密码，而后紧接推出
                FormsAuthentication.SignOut();
                Session.Abandon();
            }
        }
        /// <summary>
        /// 关闭并退出登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbCancel_Click(object sender, EventArgs e)
        {
            // Ends the forms login and the session before redirecting. Response.Redirect(string)
            // stops the rest of the request.
            FormsAuthentication.SignOut();
            Session.Abandon();            
            Response.Redirect("../login.aspx");  
        }
				
	}
}
