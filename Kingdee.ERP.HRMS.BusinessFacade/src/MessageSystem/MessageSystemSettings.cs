/*
 * Holds a User as the Owner of message-center settings, through one read/write property backed by
 * a single private field.
 */
using System;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
    /// 
    /// 消息中心设置 MessageSystemSettings.cs
    /// 
	/// </summary>
	public class MessageSystemSettings
	{
		#region Constructors

        public MessageSystemSettings(User user)
        {
            throw new Exception("To be suplied");
        }
		#endregion
				
		#region Public Properties

		public User Owner
		{
			set{ this._owner = value; }
			get{ return this._owner; }
		}
		#endregion

        #region Private members

        private User _owner;
		#endregion
	}
}
