/*
 * Wraps an event log identified by a Guid, and every property and write goes straight to
 * EventLogDB or EventLogEntryDB with that ID. Values are therefore read fresh on each access and
 * nothing is cached. Instances come only from the static GetEventLog and CreateEventLog methods,
 * and each WriteEntry stores a row and then reloads it as an EventLogEntry.
 */
using System;
using System.Data;
using System.Security.Principal;
using Kingdee.ERP.HRMS.DataAccess.EventLogSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem
{
	/// <summary>
	/// EventLog 的摘要说明。
	/// </summary>
	public class EventLog
	{
		private Guid m_id;
		private EventLog(Guid id)
		{
			this.m_id=id;
		}

		public Guid ID
		{
			get{return m_id;}
		}

		public int Number
		{
			get {return EventLogDB.GetNumber(m_id);}
		}

		public EventLogEntryCollection Entries
		{
			get 
			{
				IDataReader datareader=EventLogEntryDB.GetEventLogEntryList(m_id);
				return new EventLogEntryCollection(datareader);
			}
		}

		public LogType LogType
		{
			get
			{
				int typeid=EventLogDB.GetLogType(m_id);
				// Enum.ToObject does not check that the stored integer is a defined LogType
				// member, so an unknown value passes through as a bare number.
				LogType ltype= (LogType)Enum.ToObject(typeof(LogType),typeid);
				return ltype;
			}
		}

		public string Source
		{
			get {return EventLogDB.GetSourceName(m_id);}
		}

		public void Clear()
		{
			EventLogEntryDB.ClearEntry(this.m_id);
		}

		public static EventLog GetEventLog(Guid eventlogid)
		{
			// Returns null when no log has that ID, so callers must check for null.
			if(Exists(eventlogid))
				return new EventLog(eventlogid);
			else
				return null;
		}
		
		public static EventLog GetEventLog(string eventlogname)
		{
			// Unlike the Guid overload, this makes no existence check and wraps whatever ID
			// EventLogDB.GetID returns.
			Guid id=EventLogDB.GetID(eventlogname);
			return new EventLog(id);
		}

		public static bool Exists(Guid eventlogid)
		{
			return EventLogDB.Exists(eventlogid);
		}

		public static bool Exists(string eventlogname)
		{
			return EventLogDB.Exists(eventlogname);
		}

		/// <summary>
		/// 写入一个事件项
		/// </summary>
		/// <param name="message">消息</param>
		/// <param name="sourcename">源名字</param>
		/// <param name="type">事件类型</param>
		/// <returns></returns>
		public EventLogEntry WriteEntry(string message,string sourcename,EventLogEntryType type)
		{
			// Delegates with an empty category.
			return WriteEntry(message,sourcename,string.Empty,type);
		}

		public EventLogEntry WriteEntry(string message,string sourcename,EventLogEntryType type,string useraccount)
		{
			// Only this overload passes a user account to the data layer; the entry time is the
			// local clock at the moment of the call.
			Guid entryid=EventLogEntryDB.WriteEntry(this.m_id,(int)type,useraccount,message,sourcename,DateTime.Now);
			return EventLogEntry.GetEventLogEntry(entryid);
		}

		public EventLogEntry WriteEntry(string message,string sourcename,string category,EventLogEntryType type)
		{
			Guid entryid=EventLogEntryDB.WriteEntry(this.m_id,(int)type,message,sourcename,DateTime.Now);
			return EventLogEntry.GetEventLogEntry(entryid);
		}

		public EventLogEntry WriteEntry(string message,string sourcename,string category,EventLogEntryType type,DateTime timegenerated)
		{
			// Lets the caller supply the entry time instead of DateTime.Now.
			Guid entryid=EventLogEntryDB.WriteEntry(this.m_id,(int)type,message,sourcename,timegenerated);
			return EventLogEntry.GetEventLogEntry(entryid);
		}


		public override string ToString()
		{
			return Number.ToString();
		}

		/// <summary>
		/// 创建一个事件日志
		/// </summary>
		/// <param name="eventname">日志名称</param>
		/// <param name="type">日志类型</param>
		/// <returns></returns>
		public static EventLog CreateEventLog(string eventname,LogType type)
		{
			return CreateEventLog(eventname,type,string.Empty);
		}

		/// <summary>
		/// 创建事件日志项
		/// </summary>
		/// <param name="eventlogname">事件名称</param>
		/// <param name="type">事件类型</param>
		/// <param name="sourcename">源名称</param>
		/// <returns></returns>
		public static EventLog CreateEventLog(string eventlogname,LogType type,string sourcename)
		{
			Guid id=EventLogDB.CreateEventLog(eventlogname,(int)type,sourcename);
			// Goes through GetEventLog(Guid), so the new log is checked for existence and null
			// comes back if the returned ID is not found.
			return GetEventLog(id);
		}
	}
}
