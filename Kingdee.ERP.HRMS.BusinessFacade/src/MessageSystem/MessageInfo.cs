/*
 * Two carriers of message data live here. MessageInfo is a plain value bundle of one message's
 * ids, subject, body, server name, culture, type name and body style. K3BOSMessageInfo holds one
 * message's mail, SMS and portal settings. Its constructor first runs Message.InitMessage and then
 * takes Message's shared SMTP address as its own default. The expected order is to construct, set
 * properties, then call InitMailInfo, which copies the settings into Message's static fields; the
 * e-mail and SMS send paths read those fields, so the values apply process-wide until something
 * overwrites them.
 */
using System;

using Kingdee.K3.PUBLIC.COMMON.MessageCenter;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// Being a struct, a MessageInfo is copied on assignment and when passed, so changing a field
	/// on one copy leaves the others unchanged. Its default value has Guid.Empty ids, null strings
	/// and style Style1, the enum's zero value.
	/// </summary>
	public struct MessageInfo
	{
		public Guid msgID;
		public Guid recieverID;
		public Guid senderID;
		public string subject;
		public string body;
		public string machineName;
		public Guid sourceID;
		public string cultureName;
		public string msgTypeName;
		public SynSendToEmailTask.resStyle style;

		/// <summary>
		/// Assigns each argument to the matching field with no checks, so null strings and empty
		/// Guids pass through as given.
		/// </summary>
		public MessageInfo(Guid msgID, Guid recieverId, Guid senderId, string subject, string body, string machineName, Guid sourceId, string cultureName, string msgTypeName, SynSendToEmailTask.resStyle style)
		{
			this.msgID = msgID;
			this.recieverID = recieverId;
			this.senderID = senderId;
			this.subject = subject;
			this.body = body;
			this.machineName = machineName;
			this.sourceID = sourceId;
			this.cultureName = cultureName;
			this.msgTypeName = msgTypeName;
			this.style = style;
		}
	}

	/// <summary>
	/// A mutable reference type, unlike MessageInfo. Within this class only InitMailInfo acts on
	/// the stored values, and it passes on only the SMTP and send-switch settings, not the subject,
	/// body, receivers or attachments.
	/// </summary>
	public class K3BOSMessageInfo
	{
		private Guid m_messageID;
		private Guid m_receiverID;
		private string m_smtpAddress;
		private string m_receiverMail;
		private Guid m_senderID;
		private Guid m_attachmentListID;
		private string m_senderEmail;
		private string m_senderName;
		private string m_senderEmailSMTPAccount;
		private string m_senderEmailSMTPPassword;
		/// <summary>
		/// Not set in the constructor, so it starts false; passed on by InitMailInfo, false means
		/// SendEmailCommon applies no system credentials from this switch.
		/// </summary>
		private bool m_authenType;
		/// <summary>
		/// Also starts false; when true, SendEmailCommon chooses credentials by whether the task's
		/// sender is the admin mailbox.
		/// </summary>
		private bool m_senderAuthen;
		private bool m_isNeedISOTitle;
		private string m_subject;
		private string m_body;
		private Guid m_sourceID;
		private MsgType m_portalMessageType;
		private bool m_isSendMessage;
		private bool m_isSendMail;
		private bool m_isSendSMS;
		private bool m_isSendToPortal;
		private int m_importantType;
		private string m_recieverMobile;
		private string m_shortMessage;
		private string[] m_fileFullName;
		private string[] m_fileContentType;

        private string m_sAcctId;
        public string AcctId 
        {
            get { return m_sAcctId; }
            set { m_sAcctId = value; }
        }

        
        public K3BOSMessageInfo()
		{
            m_sAcctId = "";
			m_messageID = Guid.Empty;
			m_receiverID = Guid.Empty;
			// Alone among the strings, this one starts as null rather than empty, so readers of
			// ReceiverMail must allow for null.
			m_receiverMail = null;
			m_senderID = Guid.Empty;
			m_attachmentListID = Guid.Empty;
			m_senderEmail = "";
			m_senderName = "";
			m_senderEmailSMTPAccount = "";
			m_senderEmailSMTPPassword = "";
			// Starts true, so after InitMailInfo the mail subject and body go out as UTF-8 unless
			// a caller switches it off.
			m_isNeedISOTitle = true;
			m_sourceID = Guid.Empty;
			m_subject = "";
			m_body = "";
			m_portalMessageType = MsgType.Notice;
			m_isSendMessage = true;
			m_isSendMail = true;
			m_isSendSMS = true;
			// Portal delivery is the only channel that starts off; message, mail and SMS delivery
			// start on.
			m_isSendToPortal = false;
			m_importantType = 0;
			m_recieverMobile = "";
			m_shortMessage = "";
			//20080521 修改连接变量则来源于服务器本机
			Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.InitMessage();
			// Message.InitMessage runs just before this read, so any value it leaves in
			// Message.m_stmp becomes this object's default SMTP address.
			m_smtpAddress = Message.m_stmp;
			//20080416 增加附件列表
			m_fileFullName = null;
			m_fileContentType = null;
		}

		/// <summary>
		/// 附件列表（缺省为无附件）
		/// </summary>
		public string[] FileFullName
		{
			get { return m_fileFullName; }
			set { m_fileFullName = value; }
		}

		/// <summary>
		/// 附件列表（缺省为无附件）
		/// </summary>
		public string[] FileContentType
		{
			get { return m_fileContentType; }
			set { m_fileContentType = value; }
		}
		/// <summary>
		/// 消息ID
		/// </summary>
		public Guid MessageID
		{
			get { return m_messageID; }
			set { m_messageID = value; }
		}

		/// <summary>
		/// SMTP邮件服务器地址
		/// </summary>
		public string SMTPAddress
		{
			get { return m_smtpAddress; }
			set { m_smtpAddress = value; }
		}

		/// <summary>
		/// 接收者
		/// </summary>
		public Guid ReceiverID
		{
			get { return m_receiverID; }
			set { m_receiverID = value; }
		}

		/// <summary>
		/// 接收者Email
		/// </summary>
		public string ReceiverMail
		{
			get { return m_receiverMail; }
			set { m_receiverMail = value; }
		}

		/// <summary>
		/// 发送者
		/// </summary>
		public Guid SenderID
		{
			get { return m_senderID; }
			set { m_senderID = value; }
		}

		/// <summary>
		/// 附件ID
		/// </summary>
		public Guid AttachmentListID
		{
			get { return m_attachmentListID; }
			set { m_attachmentListID = value; }
		}

		/// <summary>
		/// 发件人
		/// </summary>
		public string SenderName
		{
			get { return m_senderName; }
			set { m_senderName = value; }
		}

		/// <summary>
		/// 发件人Email
		/// </summary>
		public string SenderEmail
		{
			get { return m_senderEmail; }
			set { m_senderEmail = value; }
		}

		/// <summary>
		/// SMTP服务器认证帐号
		/// </summary>
		public string SenderEmailSMTPAccount
		{
			get { return m_senderEmailSMTPAccount; }
			set { m_senderEmailSMTPAccount = value; }
		}

		/// <summary>
		/// SMTP服务器认证密码
		/// </summary>
		public string SenderEmailSMTPPassword
		{
			get { return m_senderEmailSMTPPassword; }
			set { m_senderEmailSMTPPassword = value; }
		}

		/// <summary>
		/// 是否需要SMTP服务器认证
		/// </summary>
		public bool AuthenType
		{
			get { return m_authenType; }
			set { m_authenType = value; }
		}

		/// <summary>
		/// 强制要求邮件地址与SMTP帐号、密码匹配
		/// </summary>
		public bool SenderAuthen
		{
			get { return m_senderAuthen; }
			set { m_senderAuthen = value; }
		}

		/// <summary>
		/// 是否需要ISO标题
		/// </summary>
		public bool IsNeedISOTitle
		{
			get { return m_isNeedISOTitle; }
			set { m_isNeedISOTitle = value; }
		}

		/// <summary>
		/// 消息标题
		/// </summary>
		public string Subject
		{
			get { return m_subject; }
			set { m_subject = value; }
		}

		/// <summary>
		/// 消息内容
		/// </summary>
		public string Body
		{
			get { return m_body; }
			set { m_body = value; }
		}

		/// <summary>
		/// 来源ID
		/// </summary>
		public Guid SourceID
		{
			get { return m_sourceID; }
			set { m_sourceID = value; }
		}

		/// <summary>
		/// 门户消息类型
		/// </summary>
		public MsgType PortalMessageType
		{
			get { return m_portalMessageType; }
			set { m_portalMessageType = value; }
		}

		/// <summary>
		/// 重要级别（0－普通、1－重要、2－紧急）
		/// </summary>
		public int ImportantType
		{
			get { return m_importantType; }
			set { m_importantType = value; }
		}
		/// <summary>
		/// 是否发送状态到我的消息
		/// </summary>
		public bool IsSendMessage
		{
			get { return m_isSendMessage; }
			set { m_isSendMessage = value; }
		}

		/// <summary>
		/// 是否发送EMAIL
		/// </summary>
		public bool IsSendMail
		{
			get { return m_isSendMail; }
			set { m_isSendMail = value; }
		}

		/// <summary>
		/// 是否发送短信
		/// </summary>
		public bool IsSendSMS
		{
			get { return m_isSendSMS; }
			set { m_isSendSMS = value; }
		}

		/// <summary>
		/// 是否发送到门户
		/// </summary>
		public bool IsSendToPortal
		{
			get { return m_isSendToPortal; }
			set { m_isSendToPortal = value; }
		}


		/// <summary>
		/// 接收人手机号码
		/// </summary>
		public string RecieverMobile
		{
			get
			{
				return m_recieverMobile;
			}
			set
			{
				m_recieverMobile = value;
			}
		}

		/// <summary>
		/// 短信息
		/// </summary>
		public string ShortMessage
		{
			get
			{
				return m_shortMessage;
			}
			set
			{
				m_shortMessage = value;
			}
		}

		/// <summary>
		/// Overwrites Message's static SMTP host, account, password, both authentication switches,
		/// the mail and SMS switches and the UTF-8 header switch. These statics are shared, so
		/// every later send in the process is affected, including sends already queued on the
		/// thread pool. The password is stored as given, and SendEmailCommon uses
		/// Message.m_password without decrypting it. Values are read from the properties at call
		/// time, so property changes made afterwards reach Message only if this method is called
		/// again.
		/// </summary>
		public void InitMailInfo()
		{
			Message.m_stmp = SMTPAddress;
			Message.m_account = SenderEmailSMTPAccount;
			Message.m_password = SenderEmailSMTPPassword;
			Message.m_authenType = AuthenType;
			Message.m_sendemai = IsSendMail;
			Message.m_sendsms = IsSendSMS;
			Message.m_senderAuthen = SenderAuthen;
			Message.m_isotitle = IsNeedISOTitle;

		}
	}
}
