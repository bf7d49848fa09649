/*
 * Represents a reminder identified by a Guid. Callers can only get one through the static
 * GetReminder factory, because the constructor is private. GetReminder asks Exists first and
 * returns null instead of an object when no reminder has that ID.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReminderSystem
{
	public class Reminder
	{    
        /// <summary>
        /// The only stored state. It is set once by the private constructor and returned unchanged
        /// by ID.
        /// </summary>
        private Guid m_id;

        /// <summary>
        /// Private, so every instance comes from GetReminder after its Exists check.
        /// </summary>
        private Reminder(Guid id)            
        {
            m_id = id;
        }
		
		#region Properties

		public Guid ID
        { get { return m_id; } }

		public User Sender
        { get{ throw new Exception("To be supplied"); } }

		public Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserCollection TargetUsers
        { get { throw new Exception("To be supplied"); } }

		public string Subject
        { get { throw new Exception("To be supplied"); } }

		public string Content
        { get { throw new Exception("To be supplied"); } }

		public DateTime ReminderTime
        { get { throw new Exception("To be supplied"); } }

		public DateTime Expire
        { get { throw new Exception("To be supplied"); } }

		public ReminderType Type
        { get { throw new Exception("To be supplied"); } }

        public bool UnRead
        { get { throw new Exception("To be supplied"); } }
		
		public bool IsRecurringReminder
        { get { throw new Exception("To be supplied"); } }

        #endregion

        #region Public Static Methods
        public static Reminder GetReminder(Guid Reminderid)
        {            
			// Callers must handle a null result when the ID is not found, rather than expecting an
			// exception.
			if (Exists(Reminderid))            
				return new Reminder(Reminderid);                    
			else
				return null;
        }

		public static bool Exists(Guid Reminderid)
		{ throw new Exception("To be supplied"); }
        #endregion
		
        #region Public Methods

		public void Drop()
		{ throw new Exception("To be supplied"); }
        #endregion

	}
}
