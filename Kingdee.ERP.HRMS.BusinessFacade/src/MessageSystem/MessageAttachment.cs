/*
 * Holds an attachment's Guid, fixed at construction, together with a settable reference to the
 * Message it belongs to.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.FileSystem;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// 消息的附件对象
	/// </summary>
	public class MessageAttachment
	{
		private Guid m_id;
		/// <summary>
		/// Stays null until the Message setter assigns it; the constructor sets only the ID.
		/// </summary>
		private Message _msg;

		public MessageAttachment(  Guid id)
		{
			m_id=id;
		}

        /// <summary>
        /// 获取附件ID
        /// </summary>
        public Guid ID
        {
            get { return m_id; }
        }
        /// <summary>
        /// 获取附件对象
        /// </summary>
		public File AttachFile
		{
			get { throw new Exception("To be suplied"); }
		}
        /// <summary>
        /// 获取和设置消息对象
        /// </summary>
        public Message Message
        {
            get { return _msg; }
            set { _msg = value; }
        }
        /// <summary>
        /// 删除附件
        /// </summary>
		public void Delete()
		{
			throw new Exception("To be suplied");
		}
	}
}
