/*
 * Lets an operator set a new login password or mobile query password for one or more users. On the
 * first request, Page_Load reads a comma-separated list of user GUIDs from the "UserID" query
 * string or the posted "hdParam" field and keeps it in ViewState. On every load it uses the first
 * user's entry type and the system profile to decide which input pair and which Save button stay
 * enabled, and it reads the safe-password settings. imgBtnSave_Click checks the new password, then
 * handles each selected user. For each one it sets the password, may send mail or SMS, and writes
 * password and event logs, sorting the outcome into result lists. Finally it registers a client
 * script that shows the summary and closes the window.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Security;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common.CommonTypes;
using Kingdee.ERP.HRMS.SystemFrameworks;
namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// Runs on KDBasePage, which supplies PrepareResources and UserName used below. Page_Load must
	/// run before imgBtnSave_Click so that the fields it fills are current.
	/// </summary>
	public class UserChangePassword : KDBasePage
	{		
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton  imgBtnCancel;	
		protected System.Web.UI.WebControls.TextBox  txtcpwd;
		protected System.Web.UI.WebControls.TextBox  txtpwd;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton  imgBtnSave;
		protected System.Web.UI.WebControls.TextBox  txtMobilePassword;
		protected System.Web.UI.WebControls.TextBox  txtMobilePwdConfirm;
		protected System.Web.UI.WebControls.Label  lblPWD;
		protected System.Web.UI.WebControls.Label  lblComfirmPWD;
		protected System.Web.UI.WebControls.Label  lblMobilePWD;
		protected System.Web.UI.WebControls.Label  lblMobileComfirmPWD;
		protected System.Web.UI.WebControls.Literal  ltscript;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdFlag;
		#region 安全性控制约束
		/// <summary>
		/// Set on every Page_Load from the "IsUseSafePassword" profile, so on a postback it is
		/// fresh when the Save handler reads it.
		/// </summary>
		protected bool _isSecurityCtrl;
		#endregion
		#region 密码策略控制约束
		#region 系统管理员自动生成强密码
		protected bool IsAutoGenPWD
		{
			get
			{
				// The first read caches the negated profile check in ViewState, and later
				// postbacks reuse the cached value without asking BaseInfo again.
				if (ViewState["IsAutoGenPWD"] == null)
				{
					ViewState["IsAutoGenPWD"] = !BaseInfo.IsSystemProfileSetTrue("GenPWDMethod", "0");
				}
				return (bool)ViewState["IsAutoGenPWD"];
			}
		}
		#endregion
		#region 允许系统管理员修改密码
		/// <summary>
		/// 能够修改密码按钮是否可用的标记
		/// </summary>
		protected bool IsAllowManualPWD
		{
			get
			{
				// Cached in ViewState the same way as IsAutoGenPWD, so the value from the first
				// read holds for the life of the page.
				if (ViewState["IsAllowManualPWD"] == null)
				{
					ViewState["IsAllowManualPWD"] = BaseInfo.IsSystemProfileSetTrue("AllowManualPWD", "1");
				}
				return (bool)ViewState["IsAllowManualPWD"];
			}
		}
		#endregion
		#endregion


		#region "属性集"
		protected CompareValidator CompareValidator1;
		protected CompareValidator CompareValidator2;
		protected CompareValidator CompareValidator3;
		protected CompareValidator CompareValidator4;
		/// <summary>
		/// Raw text of the "UseSafePasswordMinLength" FValue, read in Page_Load and parsed to an
		/// int in imgBtnSave_Click.
		/// </summary>
		protected string _passwordLength;
		#region 
		protected int EntryType
		{
			// 0 means the first selected user uses user-password entry, and 1 means any other
			// entry type. Reading it before Page_Load assigns it unboxes a null and throws.
			get{return (int)ViewState["EntryType"];}
			set{ViewState["EntryType"]=value;}
		}
		#endregion
		#region 
		protected string SelectedUsers
		{
			// Comma-separated user GUIDs; it returns an empty string when nothing has been stored.
			get{return (string)(ViewState["SelectedUsers"]??string.Empty);}
			set{ViewState["SelectedUsers"]=value;}
		}
		/// <summary>
		/// "1" when the query string carries "Type", which lifts the manual-password restriction in
		/// Page_Load.
		/// </summary>
		protected string _isSA;
		#endregion

		#endregion
		#region Web 窗体设计器生成的代码
		public UserChangePassword()
		{
			// Init fires before Load, so InitializeComponent attaches the Load and Click handlers
			// before those events are raised.
			this.Page.Init += new System.EventHandler(this.Page_Init);
		}
		/// <summary>
		/// 设置本页面的编辑状态
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(UserChangePassword));
            // Computed on every request, postbacks included, because it is a plain field and is
            // not kept in ViewState.
            _isSA = Page.Request.QueryString["Type"] == null ? "0" : "1";
			if (!IsPostBack)
			{
				lblPWD.Text = HRResource.GetResource("密码", "009019028159");
				lblComfirmPWD.Text = HRResource.GetResource("确认密码", "009019028161");
				lblMobilePWD.Text = HRResource.GetResource("手机查询密码", "009019028373");
				lblMobileComfirmPWD.Text = HRResource.GetResource("确认密码", "009019028161");
				CompareValidator1.ErrorMessage = HRResource.GetResource("密码不一致", "009019028162");
				CompareValidator2.ErrorMessage = HRResource.GetResource("需要填写确认密码", "009019028163");
				CompareValidator3.ErrorMessage = HRResource.GetResource("密码不一致", "009019028162");
				CompareValidator4.ErrorMessage = HRResource.GetResource("需要填写确认密码", "009019028163");
				//修改当前用户密码时
				if(Request.QueryString["UserID"]!=null)
				{
					// Single-user mode: the list holds just the one ID passed in the URL.
					SelectedUsers = Request.QueryString["UserID"];
				}
					//修改用户或角色密码时
				else 
				{
					#region 批量用户密码设置
					// Batch mode: the caller posts the comma-separated IDs in the "hdParam" field.
					SelectedUsers = Request.Params["hdParam"];
					#endregion
				}
			}
			string users = SelectedUsers;
			// Only the first ID decides the page mode; for "a,b" it takes "a". An empty list
			// yields "" and fails the Guid parse below.
			string UserID = users.Split(',')[0];
			Guid uid;
			try
			{
				uid = new Guid(UserID);
			}
			catch
			{
				// Turns on page tracing and rethrows with the unparsed ID text as the message, so
				// the request fails here.
				Trace.IsEnabled = true;
				throw(new Exception(UserID));
			}
		    

            
			User u1 = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(uid);
		    
			// Users later in the batch whose entry type differs from this one are not changed in
			// the Save handler; they are listed as ignored instead.
			if(u1.EntryType == EntryTypeEnum.User)
			{
				EntryType = 0;
			}
			else
			{
				EntryType = 1;
			}
			#region 当用户验证方式不是用户密码方式，或者禁止手工修改密码时，不能修改用户密码
			if(EntryType==1 
				|| (UserName.ToLower()!="administrator"
					&& IsAutoGenPWD
					&& !IsAllowManualPWD
				&& _isSA != "1"
				))
			{
				lblPWD.Enabled = false;
				lblComfirmPWD.Enabled = false;
				txtpwd.Enabled = false;
				txtcpwd.Enabled = false;
				CompareValidator1.Enabled = false;
				CompareValidator2.Enabled = false;
				CompareValidator3.Enabled = false;
				CompareValidator4.Enabled = false;
			}

			#endregion
			#region 当用户验证方式不是手机密码方式时，手机查询密码不可用
			// In user-password mode the mobile pair is disabled, so exactly one of the two input
			// pairs can be active.
			if(EntryType == 0)
			{
				lblMobileComfirmPWD.Enabled = false;
				lblMobilePWD.Enabled = false;
				txtMobilePassword.Enabled = false;
				txtMobilePwdConfirm.Enabled = false;
			}
			#endregion
			#region 安全性控制
			_isSecurityCtrl = BaseInfo.IsSystemProfileSetTrue("IsUseSafePassword");
			DataTable dtPasswordLength = BaseInfo.GetSysParamValue("UseSafePasswordMinLength");
			// Takes the first row's FValue and expects the parameter table to hold at least one
			// row.
			DataRow dtMinPasswordLength = dtPasswordLength.Rows[0];
			_passwordLength = dtMinPasswordLength["FValue"].ToString().Trim();
			#endregion

			// With every input disabled there is nothing to save, so the Save button is turned off
			// too.
			if(!txtpwd.Enabled && !txtcpwd.Enabled && !txtMobilePassword.Enabled && !txtMobilePwdConfirm.Enabled)
			{
				imgBtnSave.Enabled=false;
			}
		}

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
			this.imgBtnSave.Click += new System.EventHandler(this.imgBtnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnCancel.Text=HRResource.GetResource("取消","009019027595");
			this.imgBtnSave.Text=HRResource.GetResource("保存","009019027658");
		}
		#endregion

		
		private void imgBtnSave_Click(object sender, System.EventArgs e)
		{
			#region 安全性控制
			int minLength;
			// If the text does not parse, minLength stays 0.
			int.TryParse(_passwordLength, out minLength);
			//在服务器端校验新密码：至少minLength位的字母和数字组合
			string newPwd = txtpwd.Enabled ? txtpwd.Text.Trim() : txtMobilePassword.Text;
			if(_isSecurityCtrl && !Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.IsSafePassword(newPwd, minLength))
			{
				//弹出安全性工具提示 
				ltscript.Text = string.Format("alert('{0}');",HRResource.GetResource("密码设置不符合系统要求，请确认新密码是否符合使用安全密码、定期不重复的系统条件.","009019028379"));
				// Returns before any user is touched, so a rejected password changes nothing.
				return;
			}
			#endregion
			// Clears any alert script left from an earlier rejected attempt.
			ltscript.Text = "";
			StringBuilder strSuccessResult = new StringBuilder(); //成功修改密码且成功发送邮件
			StringBuilder strRepeatedFailResult = new StringBuilder();//修改密码操作失败（密码不符合系统重复设置）
			StringBuilder strFailResult = new StringBuilder();//邮件发送失败
			StringBuilder strNoEmainResult = new StringBuilder(); //成功修改密码但因用户无Email，导致发送邮件失败
			StringBuilder strChangeManual = new StringBuilder();//成功修改密码并且程序自动从“导入停用”状态变为“正常使用”
			StringBuilder strMsg= new StringBuilder();//结果
			StringBuilder strNotLinkUsers = new StringBuilder();//以下用户因未与职员关联，未能将密码发送到用户邮箱
			StringBuilder strNoMobile = new StringBuilder();//以下用户因未与职员关联，无法将手机查询密码发送到手机中
			StringBuilder strMemeberNoMobile = new StringBuilder();//以下职员因未设置手机号码，无法将手机查询密码发送到手机中
			StringBuilder strNotLinkEmployeeUsers = new StringBuilder();//以下用户验证方式不符，修改密码操作忽略

			int failedEmailCount=0;
			// Mail is sent only when the "MailPWD" parameter is "1". It can be switched off inside
			// the loop when no admin email is set, so that failure is reported once.
			var pwdMail=Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("MailPWD").Rows[0]["FValue"].ToString() == "1";
			Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.MailPWDTemplate.GetCurrentLanguage(Session["CurrentLanguage"].ToString());

			string users = SelectedUsers;
			// The Guid parse here sits outside the try, so a malformed ID ends the whole handler
			// instead of being recorded as a failure.
			foreach(string _user in users.Split(','))
			{
				#region 初始化
				User u = null;
				if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Exists(new Guid(_user)))
				{
					  u = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(_user));
				    
				}
				// IDs that no longer exist are skipped without appearing in any result list.
				if(u == null) continue;
				Employee emp = u.Owner;
				// Gates the event-log entry after the try block. It is set only once a password
				// has actually been written.
				bool passwordChanged = false;
				#endregion
				try
				{
				if(u.EntryType == EntryTypeEnum.User)
				{
						
						// A user-password account while the page is in mobile mode is left
						// unchanged and listed as ignored.
						if(EntryType == 1)
						{
							if(emp != null)
								strNotLinkEmployeeUsers.Append(u.Account + "  " + emp.Name + "\n");
							else
								strNotLinkEmployeeUsers.Append(u.Account + "\n");
							continue;

						}
						//检验是否通过密码重用校验
						if(BaseInfo.IsSystemProfileSetTrue("IsPasswordNotRepetitionPeriod")) 
						{
							//检验失败，输出错误消息
							bool pwdIsValid = PasswordLog.IsPasswordValid(u.ID,Cryptography.GetHashValue(txtpwd.Text));
							// Under the repetition-period profile, the hash of the new password is
							// checked through PasswordLog.IsPasswordValid. On failure the user is
							// listed and skipped, with no change and no log.
							if (! pwdIsValid)
							{
							if(u.UserType == UserTypeEnum.GeneralUser)
							{
								if(emp != null)
									strRepeatedFailResult.Append(u.Account + "  " + emp.Name + "\n");
								else
									strRepeatedFailResult.Append(u.Account + "\n");
							}
							else
								strRepeatedFailResult.Append(u.Account + "\n");
							continue;
							}

						}
						//修改密码
						u.SetPassword(txtpwd.Text.ToString().Trim());
						passwordChanged = true;

						//修复用户首次登陆后修改密码显示不正确
						u.setLoginMustEditPWD(false);

						#region 发送加入停用中的用户邮件密码,修改成功进入正常使用状态
						//发送加入停用中的用户密码为新的密码修改成功进入正常使用状态
						if(u.IsStop == 2)
						{
							
							// Accounts with IsStop 2 are returned to the Normal state and reported
							// in strChangeManual.
							u.setAccountStop(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.UserState.Normal);
							if(u.UserType == UserTypeEnum.GeneralUser)
							{
								if(emp != null)
									strChangeManual.Append(u.Account + "  " + emp.Name + "\n");
								else
									strChangeManual.Append(u.Account + "\n");
							}
							else
								strChangeManual.Append(u.Account + "\n");
						}
						#endregion
						#region 发送密码邮件
						// Non-admin users with no linked employee go to strNotLinkUsers. Admin
						// users without an employee get no mail and no list entry.
						if(pwdMail==true)
						{
							//非系统管理员用户没有关联职员，那么不发送邮件
							if (emp == null && u.UserType != UserTypeEnum.AdminUser) 
							{
								strNotLinkUsers.Append(u.Account + "\n");
							}
							//发送一般用户邮件
							else if(u.UserType == UserTypeEnum.GeneralUser)
							{
								//如果系统管理员邮箱没有指定，失败
								if(NoticeSettings.AdminEmail == string.Empty || NoticeSettings.AdminEmail==null)
								{
									strFailResult.Append(HRResource.GetResource("系统管理员邮箱为空，无法将密码发送到用户邮箱。","009019028246").ToString());
									// Disables mail for the remaining users, so the
									// missing-admin-email message is appended only once.
									pwdMail=false;
								}
								else
								{
									//在职员没有Email的时候跳过发送密码邮件
									if (emp.EMail==string.Empty ||emp.EMail==null) 
									{
										// The count feeds the summary headline and matches the
										// number of lines in strNoEmainResult.
										failedEmailCount++;
										strNoEmainResult.Append(u.Account + "  " + emp.Name + "\n");
									}
									else{
									// The user is listed as a success before SendPWDMail runs. If
									// the send throws, the catch also adds the user to
									// strFailResult and the PasswordLog record below is not saved.
									strSuccessResult.Append(u.Account + "  " + emp.Name + "\n");
									MailPWDTemplate.SendPWDMail(u.ID,u.Name,txtpwd.Text.ToString(),emp.EMail,MailPWDTemplate.PWDMailType.AuditAdd,MailPWDTemplate.GetCurrentLanguage(Session["CurrentLanguage"].ToString()));
									}
								}
							}
						}
						#endregion
						#region 记录密码修改事件
						// Records who made the change (the current web user), when, and the hash
						// of the trimmed new password.
						User admin = WebUtils.CurrentUser;
						PasswordLog log = new PasswordLog();
						log.FID = Guid.NewGuid();
						log.FUserID = u.ID;
						log.FActorId = admin.ID;
						log.FPWDUpdateTime = System.DateTime.Now;
						log.FPasswordHashValue = Cryptography.GetHashValue(txtpwd.Text.ToString().Trim());
						log.Save();
						#endregion
					}
					else
				{
					// A mobile-entry account while the page is in user-password mode is left
					// unchanged and listed as ignored.
					if(EntryType==0)
					{
						if(emp !=null)
							strNotLinkEmployeeUsers.Append(u.Account+"  "+emp.Name+"\n");
						else
							strNotLinkEmployeeUsers.Append(u.Account + "\n");
						continue;
					}
					else
					{
						// 手机密码验证方式
					
						u.SetMobileQueryPassword(txtMobilePassword.Text);
						passwordChanged = true;
						//发信
						if(emp !=null)
						{
							string mobile = u.Owner.Mobile;
							if(mobile!=null && mobile.Trim()!="")
							{
								//发信内容
								string _msg = txtMobilePassword.Text;
								// An empty mobile password is still set, but the SMS shows the
								// localized word for "empty" in its place.
								if(_msg==null ||_msg.Length==0) _msg = HRResource.GetResource("空","009019028906");
								string message = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("您好,您的手机查询密码为{0},请妥善保管,下次登录人力资源系统请先发送:DL#查询密码,以获取登录密码!","009019028902"),_msg);
								// The SMS goes to the linked employee's mobile number with the
								// formatted notice text.
								Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.SynSendToSmsTask task = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.SynSendToSmsTask(mobile,message,true);
								task.SendSms();
							}
							else
							{
							
								strMemeberNoMobile.Append(u.Account +"  "+emp.Name+"\n");//以下用户关联的职员未设置手机号码，无法将手机查询密码发送到手机中：
								// The mobile password is already set at this point, but continue
								// also skips the event-log block below.
								continue;
							}

						}
						else
							strNoMobile.Append(u.Account+"\n");//以下用户因未与职员关联，无法将手机查询密码发送到手机中：
					}
						

					}
				}
				catch (Exception ex)
				{
					// Any exception records the account and its message, and the loop goes on. If
					// the password was already set, passwordChanged stays true and the event is
					// still logged.
					strFailResult.Append(u.Account + "  " + ex.Message + "\n");
				}
				
				#region 录入日志
				// Only general users get an event-log entry, and the Source and Message wording
				// depends on which password kind was changed.
				if(passwordChanged && u.UserType == UserTypeEnum.GeneralUser)
				{
				
					LogApp _log = new LogApp(LogType.UserOperate);
					// The log records the authenticated web identity, not the account being
					// changed.
					_log.UserAccount=System.Web.HttpContext.Current.User.Identity.Name;
					if(u.EntryType == EntryTypeEnum.User)
					{
						_log.Source = HRResource.GetResource("用户管理－修改用户密码","009019028897");
						_log.Message = string.Format(HRResource.GetResource("修改用户密码。用户名：{0}；职员姓名：{1}","009019028898"),u.Account,emp!=null?emp.Name:"");
					}
					else
					{
						_log.Source = HRResource.GetResource("用户管理－修改手机查询密码","009019028904");
						_log.Message = string.Format(HRResource.GetResource("修改手机查询密码。用户名：{0}；职员姓名：{1}","009019028905"),u.Account,emp!=null?emp.Name:"");
					}
					_log.MessageType = EventLogEntryType.Information;
					_log.WriteEventLog();
				}
				#endregion
			}
								
			// If any result list holds text, a detailed report is built; otherwise a plain success
			// line is used. For example, one user mailed successfully gives the "提示" header plus
			// the success section.
			if(strSuccessResult.ToString().Length+strRepeatedFailResult.ToString().Length+strFailResult.ToString().Length+strNoEmainResult.ToString().Length +
				strChangeManual.ToString().Length+strNoMobile.ToString().Length+strNotLinkEmployeeUsers.ToString().Length+strMemeberNoMobile.ToString().Length+strNotLinkUsers.ToString().Length>0)
			{
				strMsg.AppendFormat("{0}\n",HRResource.GetResource("提示","009019028248").ToString());
				if(strNoEmainResult.ToString().Trim()!= string.Empty)
				{
					// Places the count of users without email ahead of the detailed sections, and
					// their names are listed again further down.
					strMsg.AppendFormat(Kingdee.ERP.HRMS.Common.HRResource.GetResource("共有{0}人因Email地址为空，导致发送密码邮件失败！","009019028256")+"\n\n",failedEmailCount);
				}
				if(strRepeatedFailResult.ToString()!= string.Empty)
				{
					strMsg.AppendFormat("{0}\n{1}\n",HRResource.GetResource("以下用户因密码不符合他的重复周期，修改密码操作跳过：","009019028907").ToString(),strRepeatedFailResult.ToString());
				}
				if(strFailResult.ToString() != string.Empty)
				{
					strMsg.AppendFormat("{0}\n",strFailResult.ToString());
				}
				if(strSuccessResult.ToString() != string.Empty)
				{
					strMsg.AppendFormat("{0}\n{1}\n",HRResource.GetResource("成功将密码发送到以下用户邮箱：","009019028251").ToString(),strSuccessResult.ToString());
				}
				if(strNoEmainResult.ToString() != string.Empty)
				{
					strMsg.AppendFormat("{0}\n{1}\n",HRResource.GetResource("未检测到以下用户的Email地址，未能将密码发送到用户邮箱：","009019028908").ToString(),strNoEmainResult.ToString());
				}
				if (strChangeManual.ToString() != string.Empty)
				{
					strMsg.AppendFormat("{0}\n{1}\n",HRResource.GetResource("以下用户密码修改成功并且“导入停用”状态自动变更为“正常使用”状态：","009019028250"),strChangeManual.ToString());
				}
				if (strNotLinkUsers.ToString().Length!=0)
				{
					strMsg.AppendFormat("{0}\n{1}\n",HRResource.GetResource("以下用户因未与职员关联，未能将密码发送到用户邮箱：","009019028913").ToString(),strNotLinkUsers.ToString());
				}
				if (strNoMobile.ToString().Length!=0)//以下用户因未与职员关联，未能将密码发送到手机中：
				{
					strMsg.AppendFormat("{0}\n{1}\n",HRResource.GetResource("以下用户因未与职员关联，无法将手机查询密码发送到手机中：","009019028914").ToString(),strNoMobile.ToString());
				}
				if (strMemeberNoMobile.ToString().Length!=0)//以下职员因未设置手机号码，无法将手机查询密码发送到手机中：
				{
					strMsg.AppendFormat("{0}\n{1}\n",HRResource.GetResource("以下用户关联的职员未设置手机号码，无法将手机查询密码发送到手机中：","009019028915").ToString(),strMemeberNoMobile.ToString());
				}
				if(strNotLinkEmployeeUsers.ToString().Length != 0)
				{
					// The wording depends on the page mode: in mode 0 the ignored users are
					// mobile-entry accounts, and in mode 1 they are user-password accounts.
					if(EntryType == 0)
						strMsg.AppendFormat("{0}\n{1}\n",HRResource.GetResource("以下用户为手机密码验证方式，修改密码操作忽略：","009019028916").ToString(),strNotLinkEmployeeUsers.ToString());
					else
						strMsg.AppendFormat("{0}\n{1}\n",HRResource.GetResource("以下用户为用户密码验证方式，修改手机查询密码操作忽略：","009019028917").ToString(),strNotLinkEmployeeUsers.ToString());
				}

					
			}
			else
			{
				strMsg.AppendFormat("{0}\n\n",HRResource.GetResource("修改密码操作成功！","009019028912"));
			}
			// Registers the script under the "OprationLog" key. It shows a short completion notice
			// with strMsg as the details and closes the window.
			Page.ClientScript.RegisterClientScriptBlock(this.GetType(),"OprationLog",ShowMessage.ShowMsgCloseWindow("notice",HRResource.GetResource("修改密码操作完成，详细请查看高级信息！","009019028909").ToString(),strMsg.ToString()));
}


	}
}
