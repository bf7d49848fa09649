namespace Kingdee.ERP.HRMS.BusinessFacade.AlertSystem
{
	/// <summary>
	///消息(只读)
	/// </summary>
	public class Alert
	{
        /// <summary>
        /// Only the ID is held, so every other property has to be looked up rather than read from a
        /// field.
        /// </summary>
        private System.Guid m_id;
		/// <summary>
		///根据ID构造消息
		/// </summary>
		private Alert(System.Guid id)
		{
			m_id = id;
		}
		/// <summary>
		///获取当前消息的编码
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return m_id;
			}
		}
		/// <summary>
		///获取消息的发送者
		/// </summary>
		public Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User Sender
		{
			get
			{
				throw new System.Exception("To be supplied");
			}
		}
		/// <summary>
		///获取消息的接收者
		/// </summary>
		public Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserCollection TargetUsers
		{
			get
			{
				throw new System.Exception("To be supplied");
			}
		}
		/// <summary>
		///获取消息的主题
		/// </summary>
		public string Subject
		{
			get
			{
				throw new System.Exception("To be supplied");
			}
		}
		/// <summary>
		///获取消息的内容
		/// </summary>
		public string Content
		{
			get
			{
				throw new System.Exception("To be supplied");
			}
		}
		/// <summary>
		///获取消息的发送时间
		/// </summary>
		public System.DateTime AlertTime
		{
			get
			{
				throw new System.Exception("To be supplied");
			}
		}
		/// <summary>
		///获取消息的过期时间
		/// </summary>
		public System.DateTime Expire
		{
			get
			{
				throw new System.Exception("To be supplied");
			}
		}
		/// <summary>
		///获取消息的类型
		/// </summary>
		public AlertType Type
		{
			get
			{
				throw new System.Exception("To be supplied");
			}
		}
		/// <summary>
		///是否未读
		/// </summary>
		public bool UnRead
		{
			get
			{
				throw new System.Exception("To be supplied");
			}
		}
		/// <summary>
		///根据ID查找消息
		/// </summary>
		public static Alert GetAlert(System.Guid alertid)
		{
			// Returns null instead of throwing when the ID is unknown, so callers must check for
			// null before using the result.
			if (Exists(alertid))
			{
				// The constructor is private, so GetAlert is the only way to get an instance, and
				// it only builds one after Exists has been checked.
				return new Alert(alertid);
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		///检查消息ID是否存在
		/// </summary>
		public static bool Exists(System.Guid alertid)
		{
			throw new System.Exception("To be supplied");
		}
		/// <summary>
		///删除消息
		/// </summary>
		public void Drop()
		{
			throw new System.Exception("To be supplied");
		}
	}
}
