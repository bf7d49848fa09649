/*
 * Exposes notice settings kept in the database. Instance properties read or write one settings
 * record identified by the constructor's Guid. Static properties handle values kept without an ID:
 * the SMTP address, account, password and authentication flag, the admin e-mail and the send
 * switches. No value is cached: every get creates a NoticeSettingsDBInfo and queries it, and every
 * set creates a NoticeSettingsDBUpdate and writes at once. GetSettings looks up the record Guid
 * for a company code, which can then be passed to the constructor.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{	
	/// <summary>
	/// 邮件提醒/短信通知设置将提醒发送者，发送方式
	/// 子提供的方法有：写入，读取供短信息、邮件信息计划任务查询使用。
	/// </summary>
	public class NoticeSettings
    {
		/// <summary>
		/// The record key and the only state an instance holds, so two instances with the same ID
		/// see the same stored values.
		/// </summary>
		private Guid m_id;
		/// <summary>
		/// Only stores the ID; nothing is read until a property is used.
		/// </summary>
		public NoticeSettings(Guid ID)
		{
			m_id = ID;
		}
		
		/// <summary>
		/// 获取设置信息ID
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_id;
			}
		}
		/// <summary>
		/// SMTP服务器名称
		/// </summary>
		public string MailSMTP_IP
		{
			get
			{
                // Distinct from the static SMTPADDRESS: this value is looked up per record by
                // m_id.
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetMailSMTP(m_id);
			}			
			set 
			{
                // Each setter writes immediately, so setting several properties makes one separate
                // update per property.
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetMailSMTP(m_id, value);
			}
		}

		/// <summary>
		/// 通知者邮箱
		/// </summary>
		public string NoticeSender
        {
            get
            {
                // Reading twice queries twice, so a value changed by another writer between reads
                // shows on the second read.
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetNoticeSender(m_id);
            }
            set
            {
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetNoticeSender(m_id, value);
            }
		}

		/// <summary>
		/// 邮件主题内容(即邮件签名)
		/// </summary>
		public string NoticeFooter
        {
            get
            {
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetNoticeFooter(m_id);
            }
            set
            {
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetNoticeFooter(m_id, value);
            }
		}
		/// <summary>
		/// 联系人
		/// </summary>
		public string ContactPerson
        {
            get
            {
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetContactPerson(m_id);
            }
            set
            {
                // Person and phone are written through separate calls and stored as separate
                // values.
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetContactPerson(m_id, value);
            }
		}
        /// <summary>
        /// 联系电话
        /// </summary>
        public string ContactPhone
        {
            get
            {
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetContactPhone(m_id);
            }
            set
            {
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetContactPhone(m_id, value);
            }
        }

		#region//添加邮件设置SMTP

		/// <summary>
		/// SMTP服务器名称
		/// </summary>
        public static string SMTPADDRESS
        {
            // Takes no ID, so every caller reads and writes the same value whichever record it
            // works with.
            get
            {
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetSMTPAddress();
            }
            set
            {
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetSMTPAddress(value);
            }
        }
		/// <summary>
        /// SMTP登陆账号
		/// </summary>
        public static string SMTP_Account
        {
            get
            {
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetAuthenAccount();
            }
            set
            {

                // Account and password are set by separate calls; the password is passed to
                // SetAuthenPassword as given.
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetAuthenAccount(value);
            }
        }

        /// <summary>
        /// SMTP登陆密码
        /// </summary>
        public static string SMTP_Password
        {
            get
            {
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetAuthenPassword();
            }
            set
            {
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetAuthenPassword(value);
            }
        }

        /// <summary>
        /// 身份认证类型
        /// </summary>
        public static bool SMTP_AuthenType
        {
            get
            {
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
               // Returns the bool from GetIsAuthen, stored apart from the account and password
               // values.
               return mailSender.GetIsAuthen();
            }
            set
            {
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetIsAuthen(value);
            }
        }
        #endregion
        /// <summary>
        /// 给管理员发消息的电子邮件地址
        /// </summary>
        public static string AdminEmail
        {
            get
            {
                // Global like the SMTP values: there is one admin address whichever record is
                // used.
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetAdminEmail();
            }
            set
            {
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetAdminEmail(value);
            }
        }

        /// <summary>
        /// 存放是否启动发送电子邮件
        /// </summary>
        public static bool IsSendEmail
        {
            get
            {
                // The e-mail and SMS switches are separate static flags, each read fresh on every
                // access.
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetIsSendEmail();
            }
            set
            {
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetIsSendEmail(value);
            }
        }

        /// <summary>
        /// 存放是否启动发送短信
        /// </summary>
        public static bool IsSendSms
        {
            get
            {
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetIsSendSms();
            }
            set
            {
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetIsSendSms(value);
            }
        }

        /// <summary>
        ///获取设置信息的Guid  由DBInfo方法替换
        /// </summary>
        /// <param name="CompanyCode">公司代码</param>
        /// <returns>返回设置信息的Guid</returns>
        public static Guid GetSettings(string CompanyCode)
        {
            // Returns whatever Guid NoticeSettingsDBInfo.GetSettings gives for the code; that Guid
            // is what the constructor expects.
            NoticeSettingsDBInfo Settings = new NoticeSettingsDBInfo();
            Guid theGuid = Settings.GetSettings(CompanyCode);
            return theGuid;
        }

        /// <summary>
        /// 短信主题(公告/标题)
        /// </summary>
        public string NoticeSubject
        {
            get
            {
                // Stored apart from NoticeContent, and each is fetched with its own query.
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetNoticeSubject(m_id);
            }
            set
            {
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetNoticeSubject(m_id, value);
            }
        }
	
		/// <summary>
		/// 短信主题 (通知/内容)
		/// </summary>
		public string NoticeContent
        {
            get
            {
                NoticeSettingsDBInfo mailSender = new NoticeSettingsDBInfo();
                return mailSender.GetNoticeContent(m_id);
            }
            set
            {
                // Written immediately under this record's ID, like every other instance setter.
                NoticeSettingsDBUpdate mailSender = new NoticeSettingsDBUpdate();
                mailSender.SetNoticeContent(m_id, value);
            }
		}
	}
}
