/*
 * Loads read-only event log entries from the HRMS_EventLogEntries table and exposes them as
 * serializable objects. Entries are built only by the static GetEventLogEntry overloads. These
 * fill the private fields from a DataRow or from the current row of an IDataReader, and both
 * overloads use the same column positions. The list methods pass readers from EventLogEntryDB to
 * EventLogEntryCollection, the DataTable variants return the raw rows, and Exists and RecordsCount
 * are small queries on the same table. Every property only reads fields, so an entry does not
 * change after it is loaded.
 */
using System;
using System.Data;
using System.Xml.Serialization;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.EventLogSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem
{
	/// <summary>
	/// Implements a single event log entry.  
	/// </summary>
	 [Serializable]
	public class EventLogEntry
	{
		//assigned by constructor
		private Guid m_id;

		//from the resultset
		private Guid m_eventid = Guid.Empty;
		private String m_category;
		private int m_type;
		private String m_message;
		private String m_source;
		private String m_account;
		private DateTime m_timegenerated;
		private DateTime m_timewritten;

		#region Constructors

		/// <summary>
		/// Private, so entries come only from the GetEventLogEntry factories; every other field
		/// keeps its default until a factory sets it.
		/// </summary>
		private EventLogEntry(Guid id)
		{
			m_id = id;
		}

		#endregion Constructors

		[XmlElement]
		public Guid ID
		{
			get
			{
				return m_id;
			}
		}

		[XmlElement]
		public String Category
		{
			get 
			{
				// A null string, such as a category that was DBNull in a reader, is reported as
				// String.Empty; Message, Source and User follow the same rule.
				if(m_category != null)
				{
					return m_category;
				}
				return String.Empty;
			}
		}

		[XmlIgnore]
		public EventLog Event
		{
			get
			{
				// Runs a new EventLog lookup on every access instead of caching the result;
				// XmlIgnore keeps this lookup out of XML serialization.
				return EventLog.GetEventLog(m_eventid);
			}
		}

		[XmlElement]
		public EventLogEntryType EntryType
		{
			get
			{
				// Enum.ToObject does not check that the stored integer names a defined member, so
				// an unknown type code comes back as an unnamed EventLogEntryType value instead of
				// throwing.
				EventLogEntryType _type = (EventLogEntryType)System.Enum.ToObject(typeof(EventLogEntryType),m_type);
				return _type;
			}
		}

		[XmlElement]
		public String Message
		{
			get 
			{
				if(m_message != null)
				{
					return m_message;
				}
				return String.Empty;
			}
		}

		[XmlElement]
		public String Source
		{
			get 
			{
				if(m_source != null)
				{
					return m_source;
				}
				return String.Empty;
			}
		}

		[XmlElement]
		public DateTime TimeGenerated
		{
			get
			{
				return m_timegenerated;
			}
		}

		[XmlElement]
		public DateTime TimeWritten
		{
			get
			{
				return m_timewritten;
			}
		}

		[XmlElement]
		public String User
		{
			get
			{
				if(m_account != null)
				{
					return m_account;
				}
				return String.Empty;
			}
		}

		#region GetEventLogEntry(...)
		public static EventLogEntry GetEventLogEntry(Guid entryid)
		{
            EventLogEntryDBInfo eventLogEntryDB = new EventLogEntryDBInfo();
            DataTable dataTable = eventLogEntryDB.GetEventLogEntry(entryid);
			// Only the first row is used; an unknown id gives null, which Exists relies on.
			if(dataTable.Rows.Count != 0)
			{
				return GetEventLogEntry(dataTable.Rows[0]);
			}

			return null;
		}

		public static EventLogEntry GetEventLogEntry(System.Data.DataRow dataRow)
		{
            // Column positions follow the select order of the entry queries: 0 ID, 1 UserAccount,
            // 2 EventLogID, 3 Category, 4 EntryType, 5 Message, 6 Source, 7 TimeGenerated, 8
            // TimeWritten. An extra column, such as EventLogName at 9, is ignored.
            Guid entryid = DbUtils.GetGuidValue(dataRow[0]);
			EventLogEntry entry = new EventLogEntry(entryid);
            entry.m_category = DbUtils.GetStringValue(dataRow[3]);
            entry.m_eventid = DbUtils.GetGuidValue(dataRow[2]);
            entry.m_type = DbUtils.GetInt32Value(dataRow[4]);
            entry.m_message = DbUtils.GetStringValue(dataRow[5]);
            entry.m_source = DbUtils.GetStringValue(dataRow[6]);
            entry.m_account = DbUtils.GetStringValue(dataRow[1]);
            entry.m_timegenerated = DbUtils.GetDateTimeValue(dataRow[7]);
            entry.m_timewritten = DbUtils.GetDateTimeValue(dataRow[8]);
			return entry;
		}

		public static EventLogEntry GetEventLogEntry(IDataReader datareader)
		{
			// Reads the reader's current row, so the caller must already have called Read; it uses
			// the same column positions as the DataRow overload.
			Guid entryid = datareader.GetGuid(0);
			EventLogEntry entry = new EventLogEntry(entryid);
			// Only Category and UserAccount are checked for DBNull; an absent category stays null,
			// while an absent account is stored as an empty string.
			if(!datareader.IsDBNull(3))
			{
				entry.m_category = datareader.GetString(3);
			}
			entry.m_eventid = datareader.GetGuid(2);
			entry.m_type = datareader.GetInt32(4);
			entry.m_message = datareader.GetString(5);
			entry.m_source = datareader.GetString(6);
			if(!datareader.IsDBNull(1))
			{
				entry.m_account = datareader.GetString(1);
			}
            else
            {
                entry.m_account = "";
            }
			entry.m_timegenerated = datareader.GetDateTime(7);
			entry.m_timewritten = datareader.GetDateTime(8);
			return entry;
		}
		#endregion GetEventLogEntry(...)

		#region Exists(...)
		public static Boolean Exists(Guid entryid)
		{
			// Loads the whole entry only to test whether it exists.
			return GetEventLogEntry(entryid) != null;
		}
		#endregion Exists(...)

		#region GetEntryList()
		public static EventLogEntryCollection GetEntryList()
		{
			// The reader is not closed here; it is passed on to EventLogEntryCollection.
			IDataReader reader = EventLogEntryDB.GetEventLogEntryList();
			return new EventLogEntryCollection(reader);
		}

		public static EventLogEntryCollection GetEntryList(int maxreturn)
		{
			IDataReader reader = EventLogEntryDB.GetEventLogEntryList(maxreturn);
			return new EventLogEntryCollection(reader);
		}

        public static DataTable GetEntryListByDataTable(int maxreturn)
        {
            EventLogEntryDBInfo eventLogEntryDB = new EventLogEntryDBInfo();
            return eventLogEntryDB.GetEventLogEntryListByDataTable(maxreturn);
        }

        public static DataTable GetEntryListByDataTable(int maxreturn, string searchoption)
        {
            // searchoption is placed verbatim after WHERE, so it must be a complete predicate on
            // the aliases A or B. For example, maxreturn 50 and "A.EntryType = 1" give SELECT TOP
            // 50 ... WHERE A.EntryType = 1 ORDER BY A.TimeGenerated DESC, newest first. The inner
            // join leaves out entries whose EventLogID has no row in HRMS_EventLogs.
            String commandtext  =
                "SELECT TOP " +
                maxreturn.ToString() +
                " A.ID, A.UserAccount, A.EventLogID, A.Category, A.EntryType, " +
                " A.Message, A.Source, A.TimeGenerated, A.TimeWritten, B.Name AS EventLogName FROM HRMS_EventLogEntries AS A " +
                " INNER JOIN HRMS_EventLogs B ON A.EventLogID = B.ID " +
                " WHERE " + 
                searchoption +
                "  ORDER BY A.TimeGenerated DESC";
            DbInfo dbinfo = new DbInfo();
            DataTable dataTable;
            dbinfo.RunSelectCommand(commandtext, out dataTable);
            return dataTable;
        }

		public static EventLogEntryCollection GetEntryList(int maxreturn, string searchoption)
		{
			IDataReader reader = EventLogEntryDB.GetEventLogEntryList(maxreturn,searchoption);
			return new EventLogEntryCollection(reader);
		}

		public static EventLogEntryCollection GetEntryList(int maxreturn, DateTime afterdate)
		{
			IDataReader reader = EventLogEntryDB.GetEventLogEntryList(maxreturn,afterdate);
			return new EventLogEntryCollection(reader);
		}
		#endregion GetEntryList()

		#region ClearAll()
		public static void ClearAll()
		{
			EventLogEntryDB.ClearAll();
		}
		#endregion

		#region RecordsCount
		public static int RecordsCount
		{
			get
			{
				// Runs a fresh count on every read, and the scalar result is cast straight to int.
				String query = "SELECT COUNT(*) FROM HRMS_EventLogEntries";
                DbInfo dbinfo = new DbInfo();
                return (int)(dbinfo.RunScalarCommand(query));
			}
		}
		#endregion
	}
}
