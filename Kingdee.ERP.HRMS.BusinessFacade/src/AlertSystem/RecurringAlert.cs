/*
 * Wraps a recurring alert around its GUID and offers AlertHandler to create, select and drop
 * alerts. RecurringAlert objects are built only by GetRecurringAlert, and only after Exists
 * confirms the ID. The short CreateAlert overload sends as User.SystemUser, and dropping by query
 * condition first selects the matching alerts and then drops each one.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.AlertSystem
{
	public class RecurringAlert
	{
		private Guid m_id;
		
		
		/// <summary>
		/// Private, so callers must go through GetRecurringAlert, which builds a wrapper only after
		/// the existence check.
		/// </summary>
		private RecurringAlert(Guid id)
		{
			this.m_id =id;
		}
		public Guid ID 
		{
			get
			{
				return m_id;
			}
		}
		
		public User Sender
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}

		public UserCollection TargetUsers
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}
		public string Subject
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}
		public string Content
		{
			get
			{
				throw new Exception("To be supplied");
			}

		}

		public AlertType Type
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}

		public static RecurringAlert GetRecurringAlert(Guid alertid)  
		{
			if(Exists(alertid))
			{
				return new RecurringAlert(alertid);
			}
			else
			{
				// An unknown ID yields null rather than an exception, so callers must test the
				// result.
				return null;
			}

		}
		public static bool Exists(Guid alertid)
		{
			throw new Exception("To be supplied");
		}

		public void Drop()
		{
			throw new Exception("To be supplied");
		}

		public RecurrencePattern RecurrencePattern
		{
			set
			{
				throw new Exception("To be supplied");
			}
			get
			{
				throw new Exception("To be supplied");
			}
		}
	}

	public class AlertHandler
	{
		public Alert CreateAlert(string subject,string content, User targetuser, DateTime alerttime,DateTime expire, AlertType type)
		{
			return CreateAlert(subject,content,targetuser,alerttime,expire,type,User.SystemUser);
		}

		public Alert CreateAlert(string subject,string content,User targetuser,DateTime alerttime,DateTime expire,AlertType type,User sender)
		{
			throw new Exception("To be supplied");
		}

		public static AlertCollection Select(string queryconditions)
		{
			throw new Exception("To be supplied");
		}

		public static void Drop(AlertCollection alerts)
		{
			// Drops alerts one at a time in enumeration order. An exception stops the loop and
			// leaves the later alerts in place.
			foreach(Alert a in alerts)
			{
				a.Drop();
			}
		}

		public static void Drop(string queryconditions)
		{
			AlertCollection alerts = Select(queryconditions);
			Drop(alerts);            
		}
	}
}
