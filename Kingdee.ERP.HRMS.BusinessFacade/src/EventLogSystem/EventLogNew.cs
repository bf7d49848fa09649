/*
 * Wraps an event log known by a Guid and sends its reads, writes and clears to the data-access
 * layer. An instance holds only the log's Guid, which comes from a fixed log type, from a name, or
 * directly from the caller. Each WriteEntry overload passes that Guid with the entry to
 * EventLogEntryDB. Static members list, clear, create and delete logs without needing an instance.
 */
using System;
using System.Data;
using System.Diagnostics;

using Kingdee.ERP.HRMS.DataAccess.EventLogSystemDB;
using Kingdee.ERP.HRMS.BusinessRules;

namespace Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem
{
    public class EventLogNew
    {
        /// <summary>
        /// The only state. Every instance write uses it as the log key, and it stays Guid.Empty
        /// when nothing sets it.
        /// </summary>
        private Guid m_id;

        public EventLogNew(Guid id)
        {
            this.m_id = id;
        }

        public EventLogNew(LogType logtype)
        {
            this.Init(logtype);
        }

        /// <summary>
        /// Maps each of the three built-in log types to its fixed Guid. Any other LogType value
        /// falls through the switch and leaves m_id at its default, Guid.Empty.
        /// </summary>
        private void Init(LogType logtype)
        {
            switch (logtype)
            {
                case LogType.Application:
                    this.m_id = new Guid("{A1BABAC3-DE14-4883-85F8-DF4C98CF8F79}");
                    break;
                case LogType.Permission:
                    this.m_id = new Guid("{B71744FD-C504-4040-9783-3399BEBD6876}");
                    break;
                case LogType.System:
                    this.m_id = new Guid("{4DDB15E8-580F-491C-8D1B-A09A2C460E27}");
                    break;
            }
        }

        public EventLogNew(string eventLogName)
        {
            // A null or empty name skips the factory lookup and gives Guid.Empty.
            if (eventLogName != null && eventLogName != "")
            {
                this.m_id = EventLogFactory.Instance.GetEventLogIDFromName(eventLogName);
            }
            else
            {
                this.m_id = Guid.Empty;
            }
        }

        public Guid ID
        {
            get
            {
                return m_id;
            }
        }

        public static DataTable GetLogListByType(Guid logid, int maxreturn)
        {
            return EventLogFactory.Instance.GetLogList(logid, maxreturn);
        }

        public static DataTable GetLogListByType(Guid logid, int maxreturn, string searchoption)
        {
            return EventLogFactory.Instance.GetLogList(logid, maxreturn, searchoption);
        }

        public static DataTable GetLogListAll(int maxreturn)
        {
            return EventLogFactory.Instance.GetLogList(maxreturn);
        }

        public static void ClearAll()
        {
            EventLogEntryDB.ClearAll();
        }

        public static void ClearByType(Guid logid)
        {
            EventLogEntryDB.ClearEntry(logid);
        }

        public static EventLogNew GetEventLog(Guid eventlogid)
        {
            return new EventLogNew(eventlogid);
        }

        public static EventLogNew GetEventLog(string eventlogname)
        {
            // Looks the name up through EventLogDB directly, while the string constructor asks
            // EventLogFactory.
            Guid id = EventLogDB.GetID(eventlogname);
            return new EventLogNew(id);
        }

        public static EventLogNew CreateEventLog(string eventname, LogType type)
        {
            return CreateEventLog(eventname, type, string.Empty);
        }

        public static EventLogNew CreateEventLog(string eventlogname, LogType type,string sourcename)
        {
            // The LogType is stored as its integer value. CreateEventLog then wraps the Guid the
            // database returns.
            Guid id = EventLogDB.CreateEventLog(eventlogname, (int)type, sourcename);
            return EventLogNew.GetEventLog(id);
        }

        public static bool DeleteEventLog(string eventlogname)
        {
            // A null or empty name returns false without touching the database.
            if (eventlogname != null && eventlogname != "")
                return EventLogDB.DeleteEventLog(eventlogname);
            return false;
        }

        public void WriteEntry(string message, string sourcename, EventLogEntryType type)
        {
            this.WriteEntry(message, sourcename, string.Empty, type);
        }

        public void WriteEntry(string message, string sourcename, string category, EventLogEntryType type)
        {
            // The entry is timestamped with the local clock at the time of the write.
            EventLogEntryDB.WriteEntry(this.m_id, (int)type, message, sourcename, DateTime.Now);
        }

        public void WriteEntry(string message, string sourcename, EventLogEntryType type, string useraccount)
        {
            // Also records the user account, which is passed ahead of the message.
            EventLogEntryDB.WriteEntry(this.m_id, (int)type, useraccount, message, sourcename, DateTime.Now);
        }

        public void WriteEntry(string message, string sourcename, string category, EventLogEntryType type, DateTime timegenerated)
        {
            // Uses the caller's timestamp instead of the current time, so entries generated
            // earlier keep their own time.
            EventLogEntryDB.WriteEntry(this.m_id, (int)type, message, sourcename, timegenerated);
        }
    }
}
