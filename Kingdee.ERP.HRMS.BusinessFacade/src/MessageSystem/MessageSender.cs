/*
 * Holds the pieces of an outgoing message (title, content, sending User and attachments) as plain
 * get/set properties with no checks. Send throws an Exception whatever the properties hold, and
 * SendTo, which takes one Employee, has an empty body.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	using System;
	using System.Web;
	using System.Web.Services;
	using System.EnterpriseServices;
	using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.Common;

	/// <summary>
	/// MessageSender 的摘要说明。
	/// </summary>
	public class MessageSender
	{
		public MessageSender()
		{

		}
		#region property
		/// <summary>
		/// Each field starts null and changes only through its property setter.
		/// </summary>
		private string	_title;
		private string	_content;
		private User	_sender;
        private MessageAttachmentCollection _attachments;

        public Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User Sender
		{
			get
			{
				return _sender;
			}
			set
			{
				_sender = value;
			}
		}
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}
		public string Content
		{
			get
			{
				return _content;
			}
			set
			{
				_content = value;
			}
		}

        public MessageAttachmentCollection Attachments
        {
            get
            {
                return this._attachments;
            }
            set
            {
                this._attachments = value;
            }
        }
		
		#endregion

		#region public methods
		/// <summary>
		/// 发送
		/// </summary>
		public void Send()
		{
            // Throws on every call, so callers must be ready for the exception.
            throw new Exception("To be suplied");
        }

		/// <summary>
		/// 发送给员工
		/// </summary>
		/// <param name="addressee"></param>
        protected void SendTo(Employee addressee)
        {
        }
        #endregion

    }
}
