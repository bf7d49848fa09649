/*
 * Builds and sends one HTML e-mail through System.Net.Mail. Most constructors chain into the one
 * taking a sender id and a receiver address, some after generating the body with GetBody or
 * GetSurveyBody. Two others take sender addresses directly, and one takes no arguments. SendEmail
 * runs SendEmailCommon on the thread pool and drops its errors. SyncSendEmail first writes any
 * stored attachment to disk and then sends on the caller's thread. SendEmailCommon reads the SMTP
 * host, credentials and switches from Message's static fields, traces failures to the file named
 * by the MailTraceFile setting, and may retry once from the admin mailbox.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using System.Net.Mail;
using System;
using System.Configuration;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.Security;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	public class SynSendToEmailTask
	{
		private string m_subject;//邮件主题
		private string m_body;//邮件内容
		private string m_sender;//发送者邮箱地址
		private string m_reciever;//接受者邮箱地址
		private string m_senderName = "";    //发送者姓名
        /// <summary>
        /// Starts true and is cleared only when a sender-specific account is set up; with
        /// SenderAuthen on, SendEmailCommon then authenticates with m_senderAccount and the
        /// decrypted m_senderPassword instead of the system account.
        /// </summary>
        private bool m_senderIsAdmin=true;   //发送者是否管理员
        private string m_senderAccount = ""; //发送者邮箱账号
        /// <summary>
        /// Expected in the encrypted form that Cryptography.Decrypto reverses in SendEmailCommon.
        /// </summary>
        private string m_senderPassword = "";//发送者邮箱密码
        private string m_cultureType = "";   //语言类型

        //发送含附件时使用，存放由数据库中取出后存放到本地磁盘的附件绝对路径
        private string[] _fileFullName;
        //发送含附件时使用，存放由数据库取出的附件contentType
        private string[] _fileContentType;

		/// <summary>
		/// Read only by SyncWorker; the asynchronous SendEmail path never loads this attachment.
		/// </summary>
		private System.Guid  m_attachmentId = System.Guid.Empty;//附件ID
		/// <summary>
		/// Defaults to true, so attachment files are deleted after a successful send, including the
		/// copy that SyncWorker writes to the current directory.
		/// </summary>
		private bool _isDeleteAttachment = true;// 是否发送之后删除附件
		private bool _isInterruptWhenError = false;   //发生错误时中止
		/// <summary>
		/// Enables the single fallback retry from the admin mailbox in SendEmailCommon. It is set
		/// from NoticeSettings.IsUseAdminMail by the user-id constructor, and by the address
		/// constructor only for non-admin addresses; otherwise it stays false.
		/// </summary>
		private bool _isUseAdminMail = false; //是否使用管理员邮箱发送

		/// <summary>
		/// Built once by GetTraceSerializer and then reused by every instance.
		/// </summary>
		private static XmlSerializer _traceSerializer;

		/// <summary>
		/// Makes threads in this process take turns appending to the trace file.
		/// </summary>
		private static readonly object _traceLock = new object();

        //发送主题。
		public string Subject
		{
			get { return m_subject; }
			set { m_subject = value; }
		}
        //发送内容。
		public string Body
		{
			get { return m_body; }
			set { m_body = value; }
		}
        //发送人(系统自动生成)
		public string Sender
		{
			get { return m_sender; }
			set { m_sender = value; }
		}
        //接收人
		public string Reciever
		{
			get { return m_reciever; }
			set { m_reciever = value; }
		}
        //发送人姓名
        public string SenderName
        {
            get { return m_senderName; }
            set { m_senderName = value; }
        }
        //发送人是否管理员帐号
        public bool SenderIsAdmin
        {
            get { return m_senderIsAdmin; }
            set { m_senderIsAdmin = value; }
        }
        //发送人邮箱账户
        public string SenderAccount
        {
            get { return m_senderAccount; }
            set { m_senderAccount = value; }
        }
        //发送人邮箱密码
        public string SenderPassword
        {
            get { return m_senderPassword; }
            set { m_senderPassword = value; }
        }
        //语言类型
        public string CultureType
        {
            get { return m_cultureType; }
            set { m_cultureType = value; }
        }
        /// <summary>
        /// 发送时使用本地完整路径组合成的串（一个或多个）
        /// </summary>
        public string[] FileFullName
        {
            // Paths of local files to attach. Null and empty entries are skipped, and when
            // IsDeleteAttachment is on each file is deleted after a successful send.
            get { return _fileFullName; }
            set { _fileFullName = value; }
        }

        /// <summary>
        /// 附件contentType的集合
        /// </summary>
        public string[] FilecontentType
        {
            get { return _fileContentType; }
            set { _fileContentType = value; }
        }

        /// <summary>
        /// 是否发送之后删除本地附件
        /// </summary>
        public bool IsDeleteAttachment
        {
            get { return _isDeleteAttachment; }
            set { _isDeleteAttachment = value; }
        }

        /// <summary>
        /// 发送失败时，是否记录原因且抛错
        /// </summary>
        public bool IsInterruptWhenError
        {
            // When true, the failure is rethrown before the admin-mailbox retry is considered, so
            // no retry happens.
            get { return _isInterruptWhenError; }
            set { _isInterruptWhenError = value; }
        }

		public SynSendToEmailTask(Guid SenderID,Guid RecieverID,string Subject,string Body,Guid attachmentId)
			:this(SenderID, RecieverID, Subject, Body)
		{
			// Only SyncSendEmail uses this id; the sender and receiver are resolved as in the
			// four-argument constructor.
			m_attachmentId = attachmentId;
		}

		public SynSendToEmailTask(Guid SenderID,Guid RecieverID,string Subject,string Body)
			:this( SenderID, RecieverID, Subject, Body, HRResource.GetResource("人力资源系统", "009004027216"))
		{
		}

		/// <summary>
		/// EMail任务类
		/// </summary>
		/// <param name="SenderID">发送者ID</param>
		/// <param name="RecieverID">接收者</param>
		/// <param name="Subject">邮件主题</param>
		/// <param name="Body">邮件内容</param>
		/// <param name="msgType">消息类型</param>
		/// <param name="machineName">服务器地址</param>
		/// <param name="cultureName">区域语言（中文繁体/中文简体/英文）</param>
		/// <param name="noUser">不使用门户登陆账户和密码进行邮件发送(0-否／1-是)</param>
		public SynSendToEmailTask(Guid SenderID,Guid RecieverID,string Subject,string Body,
			int msgType, string machineName, string cultureName, int noUser)
			:this(SenderID, RecieverID, Subject, GetBody(msgType, string.Empty,resStyle.Style1, machineName, cultureName), HRResource.GetResource("人力资源系统", "009004027216", cultureName))
		{
			// The body and sender name were already built for cultureName in the chained call; the
			// culture is also kept in CultureType.
			m_cultureType = cultureName;
		}

        /// <summary>
		/// EMail任务类，按接收者ID取其邮箱
		/// </summary>
		/// <param name="SenderID"></param>
		/// <param name="RecieverID"></param>
		/// <param name="Subject"></param>
		/// <param name="Body"></param>
		/// <param name="sendername"></param>
		public SynSendToEmailTask(Guid SenderID,Guid RecieverID,string Subject,string Body,
			string sendername )  : this(SenderID, User.GetUser(RecieverID).Owner.EMail, Subject, Body,sendername)
		{
		}

		/// <summary>
		/// EMail任务类
		/// </summary>
		/// <param name="SenderID">发送者ID</param>
		/// <param name="RecieverID">接收者</param>
		/// <param name="Subject">邮件主题</param>
		/// <param name="Body">邮件内容</param>
		/// <param name="msgType">消息类型</param>
		public SynSendToEmailTask(Guid SenderID,Guid RecieverID,string Subject,string Body,
			int msgType) : this(SenderID, RecieverID, Subject, Body, msgType,HRMSRuntime.DbSetting.MachineName)
		{
		}

		/// <summary>
		/// EMail任务类
		/// </summary>
		/// <param name="SenderID">发送者ID</param>
		/// <param name="RecieverID">接收者</param>
		/// <param name="Subject">邮件主题</param>
		/// <param name="Body">邮件内容</param>
		/// <param name="msgType">消息类型</param>
		/// <param name="machineName">服务器地址</param>
		public SynSendToEmailTask(Guid SenderID,Guid RecieverID,string Subject,string Body,
			int msgType,string machineName) : this(SenderID,RecieverID,Subject,
					Body,msgType,machineName,string.Empty,0)
		{
		}

		/// <summary>
		/// EMail任务类
		/// </summary>
		/// <param name="SenderID">发送者ID</param>
		/// <param name="RecieverID">接收者</param>
		/// <param name="Subject">邮件主题</param>
		/// <param name="Body">邮件内容</param>
		/// <param name="msgType">消息类型</param>
		/// <param name="machineName">服务器地址</param>
		/// <param name="msgTypeName">消息类型名称</param>
		public SynSendToEmailTask(Guid SenderID,Guid RecieverID,string Subject,string Body,
			int msgType,string machineName,string msgTypeName) : this(SenderID, RecieverID, Subject, 
				GetBody(msgType, msgTypeName,resStyle.Style2, machineName,string.Empty),HRResource.GetResource("人力资源系统", "009004027216"))
		{
		}

		/// <summary>
		/// 调查问卷专用构造方法。
		/// </summary>
		/// <param name="SenderID"></param>
		/// <param name="eMail"></param>
		/// <param name="Subject"></param>
		/// <param name="Body"></param>
		/// <param name="MachineName"></param>
		/// <param name="IsSurvey"></param>
		public SynSendToEmailTask(Guid SenderID, object eMail, string Subject, string Body,
				string MachineName, bool IsSurvey)
			: 
			this(SenderID, (Convert.IsDBNull(eMail)?string.Empty:DbUtils.GetStringValue(eMail)),
				Subject, GetSurveyBody(MachineName), HRResource.GetResource("人力资源系统", "009004027216"))
		{
		}

        /// <summary>
        /// EMail任务类
        /// </summary>
        /// <param name="SenderID">发送者ID</param>
        /// <param name="recieverEmail">接收者</param>
        /// <param name="Subject">邮件主题</param>
        /// <param name="Body">邮件内容</param>
        public SynSendToEmailTask(Guid SenderID, string recieverEmail, string Subject, string Body, string sendername)
        {
            // Read on each construction through this path. It decides both the sender choice below
            // and whether SendEmailCommon may retry from the admin mailbox.
            _isUseAdminMail = NoticeSettings.IsUseAdminMail;

            // Guid.Empty means the system itself sends: the admin address with the caller's
            // display name, and m_senderIsAdmin stays true, so system credentials apply.
            if (SenderID == Guid.Empty)
            {
                m_sender = Message.m_adminEmail;
                m_senderName = sendername;
            }
            else
            {
                Employee emp = User.GetUser(SenderID).Owner;

                if (emp != null)
                {
                    // "Own account" requires both the mail account and the password; if either is
                    // missing, the employee counts as having none.
                    bool noOwnAccount = string.IsNullOrEmpty(emp.EMailPassword) || string.IsNullOrEmpty(emp.EMmailAccount);

                    // Example: an employee with an address but no stored password sends from the
                    // admin mailbox when IsUseAdminMail is on. When it is off, the same employee
                    // sends from their own address with an empty password.
                    if (noOwnAccount && _isUseAdminMail)
                    {
                        m_sender = Message.m_adminEmail;
                        m_senderName = sendername;
                    }
                    else
                    {
                        // An employee with no address falls back to the admin address but keeps
                        // their own name. m_senderIsAdmin stays true in that case, so system
                        // credentials are used.
                        m_sender = emp.EMail == "" ? Message.m_adminEmail : emp.EMail;
                        m_senderName = emp.Name == "" ? sendername : emp.Name;

                        if (emp.EMail != "")
                        {
                            //有邮箱帐号机制
                            m_senderIsAdmin = false;
                            m_senderAccount = emp.EMmailAccount;
                            m_senderPassword = emp.EMailPassword;
                        }
                    }
                }
                else
                {
                    m_sender = Message.m_adminEmail;
                    m_senderName = sendername;
                }
            }

            m_reciever = recieverEmail;
            m_subject = Subject;
            m_body = Body;
        }

        /// <summary>
        /// EMail任务类，在不通过用户注册表而确定使用账户时使用
        /// </summary>
        /// <param name="senderEmail">发件人邮箱</param>
        /// <param name="senderName">发件人显示名称</param>
        /// <param name="recieverEmail">收件人</param>
        /// <param name="Subject">邮件主题</param>
        /// <param name="Body">邮件内容</param>
        public SynSendToEmailTask(string senderEmail, string senderName, string recieverEmail, string Subject, string Body)
        {
            // The comparison ignores case, so an address that differs from the admin address only
            // in letter case keeps the system account. senderEmail must not be null.
            if (senderEmail.ToLower() != Message.m_adminEmail.ToLower())
            {
                //不是系统管理员Email的发件人，需要判断是否有配置过发送账户
                _isUseAdminMail = NoticeSettings.IsUseAdminMail;
                string emailAccount;
                string emailPassword;
                // The account and password found here are used as SMTP credentials when
                // SenderAuthen is on. The password is kept as returned and decrypted in
                // SendEmailCommon.
                Employee.GetEmailAccountPassword(senderEmail, out emailAccount, out emailPassword);

                SenderIsAdmin = false;
                SenderAccount = emailAccount;
                SenderPassword = emailPassword;
            }

            m_sender = senderEmail;

            // An empty display name falls back to the same resource text that the other
            // constructors use as the default sender name; senderName must not be null.
            if (senderName.Length > 0)
            {
                m_senderName = senderName;
            }
            else
            {
                m_senderName = HRResource.GetResource("人力资源系统", "009004027216");
            }
            m_reciever = recieverEmail;
            m_subject = Subject;
            m_body = Body;
        }


        /// <summary>
        /// EMail任务类，在指定发送账户时使用
        /// </summary>
        /// <param name="senderEmail">发件人邮箱</param>
        /// <param name="senderName">发件人显示名称</param>
        /// <param name="senderEmailSMTPAccount">发送账户</param>
        /// <param name="senderEmailSMTPPassword">发送密码</param>
        /// <param name="recieverEmail">收件人</param>
        /// <param name="Subject">邮件主题</param>
        /// <param name="Body">邮件内容</param>
        public SynSendToEmailTask(string senderEmail, string senderName, string senderEmailSMTPAccount, 
                                  string senderEmailSMTPPassword, string recieverEmail, string Subject, string Body)
        {
            m_senderName = senderName;
            // The mail goes out from the admin address. m_senderIsAdmin is cleared so that, with
            // SenderAuthen on, the given account authenticates it.
            m_sender = Message.m_adminEmail;
            m_senderIsAdmin = false;
            m_senderAccount = senderEmailSMTPAccount;
            // The given password is plain text (InitMailInfo uses it as the system password), and
            // the send decrypts a sender's password, so it is kept encrypted.
            m_senderPassword = new Cryptography().Encrypto(senderEmailSMTPPassword);
            m_reciever = recieverEmail;
            m_subject = Subject;
            m_body = Body;
        }

        /// <summary>
        /// 不含任何属性参数的构造方法
        /// </summary>
        public SynSendToEmailTask() { }
		/// <summary>
		/// 发送邮件
		/// </summary>
		public void SendEmail()
		{
			// Returns at once. The send runs on a pool thread, any exception there ends in Worker,
			// and SyncWorker's attachment loading is skipped. The pool thread reads this
			// instance's fields, so changing properties after this call can race with the send.
			AutoResetEvent asynEvent = new AutoResetEvent(false);
			ThreadPool.QueueUserWorkItem(
				new WaitCallback(Worker),
				asynEvent);
		}

        /// <summary>
        /// 发送邮件（同步）
        /// </summary>
        public void SyncSendEmail()
        {
            // Runs on the caller's thread, so when IsInterruptWhenError is set the send failure
            // reaches the caller.
            SyncWorker();
        }


		public static string GetBody(int msgType, string msgTypeName, resStyle style, string machineName
			, string cultureName)
		{
			// msgTypeName must not be null. Empty means the name is derived from msgType and
			// style: 0 gives the "my messages" text, any other value gives the "my tasks" text,
			// and Style1 looks it up in cultureName.
			if (msgTypeName.Length == 0)
			{
				if (msgType == 0)
				{
					if (style == resStyle.Style2)
					{
						msgTypeName = HRResource.GetResource("【我的消息】", "009004027219");
					}
					else
					{
						msgTypeName = HRResource.GetResource("我的消息", "009004027214", cultureName);
					}
				}
				else
				{
					if (style == resStyle.Style2)
					{
						msgTypeName = HRResource.GetResource("【我的任务】", "009004027220");
					}
					else
					{
						msgTypeName = HRResource.GetResource("我的任务", "009004027215", cultureName);
					}
				}
			}

			// Default target: machineName followed by "/login.aspx", with no scheme added; a
			// non-empty system parameter URL replaces it below.
			string url = machineName + "/login.aspx";
			string body = string.Empty;

			// The body carries a link only when this switch is on; otherwise the URL and
			// msgTypeName are not used, and a plain anchor with a generic text is returned.
			if (NoticeSettings.IsSystemProfileSetTrue())
			{
				string systemSetURL = NoticeSettings.GetSysParamValue();
				if (systemSetURL != string.Empty)
				{ url = systemSetURL; }
				// Style2 fragments are looked up without cultureName, unlike the Style1 fragments
				// below.
				if (style == resStyle.Style2)
				{
					body = "<a href='" + url + "'>" + HRResource.GetResource(" 请登录人力资源系统在", "009004027221") + msgTypeName + HRResource.GetResource("中查询相关信息", "009004027222") + "</a>";
				}
				else
				{
					body = "<a href='" + url + "'>" + HRResource.GetResource(" 请登录人力资源系统在【", "009004027217", cultureName) + msgTypeName + HRResource.GetResource("】中进行相关处理", "009004027218", cultureName) + "</a>";
				}
			}
			else
			{
				body = "<a>" + HRResource.GetResource("请登录系统作相关处理！", "009004027235") + "</a>";
			}

			return body;
		}
		/// <summary>
		/// urledata.URLEncode
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private string ConverToUTF8(string s)
		{
			// Characters up to 255 are copied unchanged. Every other character becomes its UTF-8
			// bytes, each written as % followed by uppercase hex. Example: "中.txt" gives
			// "%E4%B8%AD.txt". Characters below 256, such as a space or %, are not escaped.
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if ((c >= 0) && (c <= 255))
				{
					sb.Append(c.ToString());
				}
				else
				{
					byte[] b = Encoding.UTF8.GetBytes(c.ToString());
					foreach (byte t in b)
					{
						int k = t;
						if (k < 0)
							k += 256;
						sb.Append("%" + k.ToString("X"));
					}
				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// 异步发送邮件的辅助方法
		/// </summary>
		/// <param name="state"></param>
		private void Worker(object state)
		{
			// Even when IsInterruptWhenError is set, the rethrown failure stops here on the
			// asynchronous path.
			try
			{
				SendEmailCommon();
			}
			catch (Exception)
			{
				// No caller can receive the exception on a pool thread; the cause has been traced.
			}
		}
	    /// <summary>
	    /// 发送Email的核心方法
	    /// </summary>
	    private void SendEmailCommon()
	    {
	        // Everything runs inside one try, so a failure at any step, from building addresses to
	        // Send itself, goes to the trace-and-retry handler below.
	        try
	        {
	            // When the shared mail switch is off, the method returns without sending, deleting
	            // attachments or tracing anything.
	            if (Message.m_sendemai)
	            {
	                MailMessage message = new MailMessage();
	                // Message.m_isotitle selects UTF-8 for subject and body; otherwise
	                // MailMessage's default encodings apply.
	                if (Message.m_isotitle)
	                {
	                    message.BodyEncoding = Encoding.UTF8;
	                    message.SubjectEncoding = Encoding.UTF8;
	                }

	                message.IsBodyHtml = true;
	                message.Body = m_body;
	                message.Subject = m_subject;
	                // MailAddress and To.Add throw on malformed addresses, so m_sender and
	                // m_reciever must be valid; To.Add also accepts a comma-separated list. From
	                // uses the address itself as its display name.
	                message.Sender = new MailAddress(m_sender);
	                message.From = new MailAddress(m_sender, m_sender);
	                message.To.Add(m_reciever);

	                // A path that does not exist makes the Attachment constructor throw, and the
	                // whole send then fails into the handler.
	                if (FileFullName != null)
	                {
	                    for (int i = 0; i < FileFullName.Length; i++)
	                    {
	                        if (!string.IsNullOrEmpty(FileFullName[i]))
	                        {
	                            message.Attachments.Add(new System.Net.Mail.Attachment(FileFullName[i]));
	                        }
	                    }

	                }

	                // Only the host comes from Message; port and other client settings are
	                // whatever SmtpClient picks up from configuration or its defaults.
	                SmtpClient smtpClient = new SmtpClient();
	                smtpClient.Host = Message.m_stmp;

	                // Credential rule: m_authenType sets the system account. m_senderAuthen,
	                // checked next, overrides it with the system account for an admin sender, or
	                // with the sender's own account and decrypted password otherwise. With both
	                // switches off, no credentials are set.
	                if (Message.m_authenType)
	                {
	                    smtpClient.Credentials = new System.Net.NetworkCredential(
	                                                 Message.m_account,
	                                                 Message.m_password);
	                }

	                if (Message.m_senderAuthen)
	                {
	                    if (m_senderIsAdmin) //发件人不管是系统的或自已的,都与收件人账户密码匹配
	                    {
	                        smtpClient.Credentials = new System.Net.NetworkCredential(
	                                                 Message.m_account,
	                                                 Message.m_password);
	                    }
	                    else
	                    {
	                        Cryptography cryptography = new Cryptography();
	                        smtpClient.Credentials = new System.Net.NetworkCredential(
	                                                 m_senderAccount,
	                                                 cryptography.Decrypto(m_senderPassword));
	                    }
	                }

	                smtpClient.Send(message);
	                // Dispose runs only after a successful Send and releases the attachment file
	                // handles, which the deletion below needs.
	                message.Dispose();

	                // Deletion happens only after a successful send, so on failure the files
	                // remain for the admin-mailbox retry to attach again. A failed delete is
	                // traced, and the loop moves on to the next file.
	                if (IsDeleteAttachment && FileFullName != null)
	                {
	                    for (int i = 0; i < FileFullName.Length; i++)
	                    {
	                        if (!string.IsNullOrEmpty(FileFullName[i]))
	                        {
	                            try
	                            {
	                                FileInfo fileinfo = new FileInfo(FileFullName[i]);
	                                fileinfo.Delete();
	                            }
	                            catch (Exception eFile)
	                            {
	                                Trace(eFile.ToString());
	                            }
	                        }
	                    }
	                }
	            }
	        }
	        catch (Exception ee)
	        {
	            // Tracing is on only when MailTraceFile names a file. The entry holds the
	            // exception message, this task as XML without SenderPassword, and the shared SMTP
	            // settings with the system password masked.
	            string strE = ConfigurationManager.AppSettings["MailTraceFile"];
	            if (!string.IsNullOrEmpty(strE))
	            {
	                StringBuilder sb = new StringBuilder();
	                sb.AppendFormat("发生异常:{0}", ee.Message);
	                TextWriter tw = new StringWriter(sb);
	                XmlSerializer ser = GetTraceSerializer();
	                ser.Serialize(tw, this);
	                tw.Flush();
	                tw.Close();

	                sb.AppendFormat("SMTP地址[m_stmp]:{0}", Message.m_stmp);
	                sb.AppendLine();
	                sb.AppendFormat("SMTP认证帐号[m_account]:{0}", Message.m_account);
	                sb.AppendLine();
	                sb.AppendFormat("SMTP认证密码[m_password]:{0}", string.IsNullOrEmpty(Message.m_password) ? string.Empty : "******");
	                sb.AppendLine();
	                sb.AppendFormat("SMTP认证类型[m_authenType]:{0}", Message.m_authenType);
	                sb.AppendLine();
	                sb.AppendFormat("强制要求邮件地址与SMTP帐号、密码匹配[m_senderAuthen]:{0}", Message.m_senderAuthen);
	                sb.AppendLine();
	                sb.AppendFormat("系统发送邮箱[m_adminEmai]:{0}", Message.m_adminEmail);
	                sb.AppendLine();
	                sb.AppendFormat("是否发送到EMAIL[m_sendemai]:{0}", Message.m_sendemai);
	                sb.AppendLine();
	                sb.AppendFormat("是否发送到手机短信[m_sendsms]:{0}", Message.m_sendsms);
	                sb.AppendLine();
	                sb.AppendFormat("iso编码邮件头[m_isotitle]:{0}", Message.m_isotitle);
	                sb.AppendLine();

	                Trace(sb.ToString());
	            }

	            // Rethrowing here skips the fallback below.
	            if (IsInterruptWhenError)
	            {
	                throw ee;
	            }

				// A failed send from a sender's own mailbox is retried once from the admin mailbox
				// with the default sender name. SenderIsAdmin is set before the recursive call, so
				// a second failure cannot recurse again, and with SenderAuthen on the retry uses
				// system credentials.
				if (!m_senderIsAdmin && _isUseAdminMail)
				{
					SenderIsAdmin = true;
					m_sender = Message.m_adminEmail;
					m_senderName = HRResource.GetResource("人力资源系统", "009004027216");
					SendEmailCommon();
				}
	        }
        }

        /// <summary>
        /// 记录日志用的序列化器，不输出发件人邮箱密码
        /// </summary>
        private static XmlSerializer GetTraceSerializer()
        {
            // The serializer is built once and cached, because .NET does not cache serializers
            // built with XmlAttributeOverrides and generates new code for each one. The override
            // hides SenderPassword from the trace. Two threads racing here may each build one;
            // either serves.
            if (_traceSerializer == null)
            {
                XmlAttributes ignore = new XmlAttributes();
                ignore.XmlIgnore = true;
                XmlAttributeOverrides overrides = new XmlAttributeOverrides();
                overrides.Add(typeof(SynSendToEmailTask), "SenderPassword", ignore);
                _traceSerializer = new XmlSerializer(typeof(SynSendToEmailTask), overrides);
            }
            return _traceSerializer;
        }

        public static void Trace(string input)
        {
            string path = ConfigurationManager.AppSettings["MailTraceFile"];
            if (!string.IsNullOrEmpty(path))
            {
                // OpenOrCreate with a seek to the end appends a line. Writers in this process
                // take turns on the file, and any exception is thrown to the caller.
                lock (_traceLock)
                {
                    FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    StreamWriter sw = new StreamWriter(fs);
                    //设置文件流写入的开始点  -- 文件末尾
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    // Each line starts with the local time in yyyy-MM-dd HH:mm:ss format.
                    sw.WriteLine("{0} ： {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), input);
                    sw.Flush();
                    sw.Close();
                }
            }
        }
        /// <summary>
        /// 发送Email的核心方法
        /// </summary>
        private void SyncWorker()
        {
            // Only a non-empty attachment id triggers loading. The stored file is written to the
            // current directory and becomes the single attachment, replacing any FileFullName set
            // earlier.
            if (m_attachmentId != Guid.Empty)
            {
                string fileNameTemp;
                Accessory attach = Accessory.GetInstance(m_attachmentId);
                // A non-empty Filename is escaped with ConverToUTF8, so a name with characters
                // above 255 is stored under its escaped form; otherwise Name is used.
                if ((attach.Filename != null) && (attach.Filename != ""))
                {
                    //文件名转成UTF8编码
                    fileNameTemp = ConverToUTF8(attach.Filename);
                }
                else
                {
                    fileNameTemp = attach.Name;
                }
                // GetFileName drops any directory part, so the file lands directly in the current
                // directory. File.Create overwrites any file of the same name already there.
                fileNameTemp = Path.GetFileName(fileNameTemp);
                FileStream FS = File.Create(Directory.GetCurrentDirectory() + "\\" + fileNameTemp);

                if (attach != null)
                {
                    foreach (byte b in attach.Content)
                    {
                        FS.WriteByte(b);
                    }
                    FS.Close();

                    // One entry each; with IsDeleteAttachment at its default, SendEmailCommon
                    // deletes this copy after a successful send.
                    FileFullName = new string[1];
                    FileFullName[0] = Directory.GetCurrentDirectory() + "\\" + fileNameTemp;
                    FilecontentType = new string[1];
                    FilecontentType[0] = attach.ContentType;
                }
            }

            SendEmailCommon();

        }

		/// <summary>
		/// 由于目前短信发送是通过数据库视图TAB_$'驱动的，而视图参数依赖于Session，因而在免登陆短信发送时会存在语言参数问题。
		/// 当Session不存在且免登陆场景下取脚本的配置语言参数，当Session存在时则取Session内记录的语言参数。
		/// </summary>
		/// <returns></returns>
		private string GetLanguage()
		{
			// The start value is always replaced. A non-empty CurrentLanguage in the session
			// selects HRResource's current culture name; otherwise the database setting's language
			// is used, as on a thread with no HTTP context.
			string strRe = "zh-CHS";
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Session["CurrentLanguage"] != null && System.Web.HttpContext.Current.Session["CurrentLanguage"].ToString() != string.Empty)
            {
                strRe = HRResource.GetCultureInfo().Name;
            }
            else
            {
                strRe = HRMSRuntime.DbSetting.Language;
            }
			return strRe;
		}

		private static string GetSurveyBody(string machineName)
		{
			
			// Three cases: switch on with no system URL gives a link to machineName plus
			// "/login.aspx" with the "my tasks" text; switch on with a URL links to that URL with
			// a generic text; switch off gives an anchor with no href and the generic text.
			string url;
			string body = "";

			if (NoticeSettings.IsSystemProfileSetTrue())
			{
				string systemSetURL = NoticeSettings.GetSysParamValue();
				if (systemSetURL == string.Empty)
				{
					url = machineName + "/login.aspx";
					body = "<a href='" + url + "'>" + HRResource.GetResource(" 请登录人力资源系统在【我的任务】中进行相关处理", "009004027223") + "</a>";
				}
				else
				{
					url = systemSetURL;
					body = "<a href='" + url + "'>" + HRResource.GetResource("请登录系统作相关处理！", "009004027235") + "</a>";
				}
			}
			else
			{
				body = "<a>" + HRResource.GetResource("请登录系统作相关处理！", "009004027235") + "</a>";
			}
			return body;
		}

        /// <summary>
        /// Passed to GetBody. Style1 looks its link text up in the given culture and Style2 without
        /// one; MessageInfo also carries this value.
        /// </summary>
        public enum resStyle
        {
            Style1 = 0,//后缀部分为“消息”、“任务”
            Style2 = 1 //后缀部分为“我的消息”、“我的任务”
        }
	}
}
