/*
 * Mail server settings page. Each load works out the login system kind from the session and clears
 * the script literal. On first load it also localizes the labels and fills the boxes from the
 * stored MailSetting, the stored mail link, and the flag for whether links are shown. On every
 * load the link box is enabled only while its check box is ticked, is never left empty, and is
 * restyled when a login system kind was found. lbsave_Click builds a new MailSetting from the
 * form, caches it per connection string, and saves the link parameters and the setting. It then
 * copies the values into Message's fields and writes an application log entry before calling
 * f_savesucceed in the browser.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;


namespace HrWebUIV92.SysManage
{
    /// <summary>
	///		邮件服务器设置。
	/// </summary>
    public class SystemSettingEmail : Kingdee.HR.Base.KDBasePage
	{
      #region Web 窗体设计器生成的代码
      // 按钮 
      protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sendemail_1;
      protected System.Web.UI.WebControls.LinkButton lbtsave;
      protected System.Web.UI.WebControls.TextBox txtmailaddr;
      protected System.Web.UI.WebControls.CheckBox ckIsAuthen;
      protected System.Web.UI.WebControls.CheckBox chkIsSenderAuthen;
      protected System.Web.UI.WebControls.CheckBox chkIsISO;
      protected System.Web.UI.WebControls.CheckBox ckIsUseAdminMailAddress;
      protected System.Web.UI.WebControls.TextBox txtAuthenAccount;
      protected System.Web.UI.WebControls.TextBox txtAuthenPassword;
      protected System.Web.UI.WebControls.TextBox txtAdminEmail;
      protected System.Web.UI.WebControls.CheckBox ckToMail;
      protected System.Web.UI.WebControls.LinkButton lbsave;
      protected System.Web.UI.WebControls.Literal ltscript;
      // 验证
      protected System.Web.UI.WebControls.RegularExpressionValidator emailFamatValidate;
      // 控件 
      protected Kingdee.ERP.HRMS.Common.LoginSystemEnum LoginSystem;
      protected System.Web.UI.WebControls.CheckBox ckIsMailDisplayLink;
      protected System.Web.UI.WebControls.TextBox txtMailDispayLink;

		#endregion

		/// <summary>
		/// Each branch needs a session value. With no value, or a value outside the three kinds,
		/// LoginSystem keeps its default, and the restyling below is then skipped.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(SystemSettingEmail));

            //预先取到当前登陆的系统版本
            if (Session["LoginSystemNumber"] != null && (LoginSystemEnum)Session["LoginSystemNumber"] == LoginSystemEnum.Class_HR)
            {
                LoginSystem = LoginSystemEnum.Class_HR;
            }
            else if (Session["LoginSystemNumber"] != null && (LoginSystemEnum)Session["LoginSystemNumber"] == LoginSystemEnum.Class_Profession)
            {
                LoginSystem = LoginSystemEnum.Class_Profession;
            }
            else if (Session["LoginSystemNumber"] != null && (LoginSystemEnum)Session["LoginSystemNumber"] == LoginSystemEnum.Class_CrossCompany)
            {
                LoginSystem = LoginSystemEnum.Class_CrossCompany;
            }

            // Cleared on every load so script from an earlier postback is not emitted again.
            ltscript.Text = "";
            int _iStart = SystemManager.K3Log.LogStart(this);
			if (!IsPostBack)
			{
                // 控件文本初始化
                ckToMail.Text = HRResource.GetResource("消息和任务发送到邮件", "009019055758");
                ckIsAuthen.Text = HRResource.GetResource("SMTP服务需要认证", "009019028586");
                chkIsSenderAuthen.Text = HRResource.GetResource("提供发件人的邮件地址、SMTP账号和SMTP密码", "009019028604");
                chkIsISO.Text = HRResource.GetResource("ISO编码邮件头", "009019028608");
                ckIsUseAdminMailAddress.Text = HRResource.GetResource("当发件人SMTP账号或密码验证不通过时，使用系统管理员邮箱发送邮件", "009019055636");
                ckIsMailDisplayLink.Text = HRResource.GetResource("消息和任务发送到邮件时显示链接", "009019056513");
                emailFamatValidate.ErrorMessage = HRResource.GetResource("系统管理员的邮箱格式不正确", "009019028603");

                MailSetting info = NoticeSettings.GetMailSettingInfo ();
                txtmailaddr.Text = info.SMTPADDRESS ;
                txtAuthenAccount.Text = info.SMTP_Account;
                txtAuthenPassword.Text = info.SMTP_Password;
                txtAdminEmail.Text = info.AdminEmail;
                ckIsAuthen.Checked = info.SMTP_AuthenType ;
                ckToMail.Checked = info.IsSendEmail ;
                chkIsSenderAuthen.Checked = info.SMTP_SenderAuthen;
                chkIsISO.Checked = info.SMTP_ISOTitle;
                ckIsUseAdminMailAddress.Checked = info.IsUseAdminMail;

                string sValue = NoticeSettings.GetSysParamValue();
                if (string.IsNullOrEmpty(sValue))
                {
                    txtMailDispayLink.Text = "http://";
                }
                else
                {
                    txtMailDispayLink.Text = sValue;
                }

                // 启用邮件链接
                bool b = NoticeSettings.IsSystemProfileSetTrue();
                ckIsMailDisplayLink.Checked = b;
                // This value is set again just below by the same rule, which also covers
                // postbacks.
                txtMailDispayLink.Enabled = b;
            }

            // Recomputed on every request from the check box's current state, so the box follows
            // the tick after each postback.
            txtMailDispayLink.Enabled = ckIsMailDisplayLink.Checked;
            if (string.IsNullOrEmpty(txtMailDispayLink.Text))
            {
                txtMailDispayLink.Text = "http://";
            }

            // default(LoginSystemEnum) is the enum's zero value. A matched kind other than that
            // value switches the boxes to the alternative CSS classes.
            if (LoginSystem != default(LoginSystemEnum))
            {
                txtmailaddr.CssClass = "CRMtext1";
                txtAuthenAccount.CssClass = "CRMtext2";
                txtAuthenPassword.CssClass = "CRMtext2";
                txtAdminEmail.CssClass = "CRMtext1";
                txtMailDispayLink.CssClass = "CRMtext1";
            }
            SystemManager.K3Log.LogEnd(_iStart, 0);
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
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.btn_sendemail_1.Text = HRResource.GetResource("测试发送邮件", "009019028601");
		}
		#endregion

        #region 事件
        /// <summary>
        /// 保存邮件设置：放入Cache中，同时保存到数据库，并更新消息发送使用的邮件参数
        /// </summary>
        /// <param name="sender">发送</param>
        /// <param name="e">事件参数</param>
        private void lbsave_Click(object sender, System.EventArgs e)
        {
            // A fresh MailSetting, so any field not assigned below keeps its default.
            MailSetting oInfo = new MailSetting();
            // Sending to mail requires an administrator address. Without one, f_alert runs in the
            // browser and nothing is saved.
            if (ckToMail.Checked && txtAdminEmail.Text.Trim() == "")
            {
                ltscript.Text = "f_alert();";
                return;
            }

            string sValue = txtmailaddr.Text.Trim();
            oInfo.SMTPADDRESS = sValue;

            oInfo.SMTP_Account = txtAuthenAccount.Text.Trim();
            oInfo.SMTP_Password = txtAuthenPassword.Text.Trim();
            oInfo.AdminEmail = txtAdminEmail.Text.Trim();
            oInfo.SMTP_AuthenType = ckIsAuthen.Checked;
            oInfo.IsSendEmail = ckToMail.Checked;
            oInfo.SMTP_ISOTitle = chkIsISO.Checked;
            oInfo.IsUseAdminMail = ckIsUseAdminMailAddress.Checked;
            // SMS sending is not on this form, so the stored value is carried over; otherwise the
            // fresh object's default would be saved.
            oInfo.IsSendSms = NoticeSettings.GetMailSettingInfo().IsSendSms;

            //放入Cache中
            Page.Cache[Session["ConnectionString"].ToString().ToLower() + "_" + "mailSetting"] = oInfo;

            // 邮件链接
            string sLink;
            // result is saved as IsMailDisplayLink: "1" when links are shown and "0" otherwise.
            // MailDispayLink is saved only when the box is ticked, so unticking leaves the earlier
            // link stored.
            string result = "0";
            if (ckIsMailDisplayLink.Checked)
            {
                result = "1";
                sLink = txtMailDispayLink.Text;
                if (sLink.ToLower() == "http://")
                {
                    sLink = "";
                }
                NoticeSettings.SaveSysParamValue("HRMS", "MailDispayLink", sLink);
            }
            NoticeSettings.SaveSysParamValue("HRMS", "IsMailDisplayLink", result);

            // Sender authentication is kept only while SMTP authentication is on; otherwise it is
            // forced off.
            if (ckIsAuthen.Checked)
            {
                oInfo.SMTP_SenderAuthen = chkIsSenderAuthen.Checked;
            }
            else
            {
                oInfo.SMTP_SenderAuthen = false;
            }

            // Saved only after SMTP_SenderAuthen has been resolved above.
            NoticeSettings.SaveNoticeSettingInfo (oInfo);


            //将管理员邮箱设置保存到缓存中
            Message.m_stmp = oInfo.SMTPADDRESS;
            // These assignments give the Message type the new values, so mail sent after this save
            // uses them.
            Message.m_account = oInfo.SMTP_Account;
            Message.m_password = oInfo.SMTP_Password;
            Message.m_authenType = oInfo.SMTP_AuthenType;
            Message.m_sendemai = oInfo.IsSendEmail;
            Message.m_sendsms = oInfo.IsSendSms;
            Message.m_adminEmail = oInfo.AdminEmail;
            Message.m_senderAuthen = oInfo.SMTP_SenderAuthen;
            Message.m_isotitle = oInfo.SMTP_ISOTitle ;


            // The entry records the current user's account as an informational event, with
            // localized source and message texts.
            LogApp log = new LogApp(LogType.Application);	//写日志
            log.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
            log.MessageType = EventLogEntryType.Information;
            log.Source = HRResource.GetResource("邮件服务器地址", "009019028595");
            log.Message = HRResource.GetResource("修改邮件服务器地址", "009019028596");
            log.WriteEventLog();
            
            // f_savesucceed runs in the browser after the postback returns, and only after every
            // save step above completed.
            ltscript.Text = "f_savesucceed();";
        }

        #endregion
	}
}
