using System;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class EventLogTests
    {
        public EventLogTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void A_log_is_created_written_read_back_cleared_and_deleted()
        {
            string name = "Test" + Guid.NewGuid().ToString("N").Substring(0, 8);
            EventLog log = EventLog.CreateEventLog(name, LogType.System, "tests");
            Assert.NotNull(log);
            Assert.True(EventLog.Exists(name));
            Assert.Equal(LogType.System, log.LogType);
            Assert.Equal("tests", log.Source);

            EventLogEntry entry = log.WriteEntry("user admin logged in", "Login", EventLogEntryType.Warning, "admin");
            Assert.Equal("user admin logged in", entry.Message);
            Assert.Equal("admin", entry.User);
            Assert.Equal(EventLogEntryType.Warning, entry.EntryType);
            Assert.Equal(log.ID, entry.Event.ID);
            log.WriteEntry("second", "Login", EventLogEntryType.Information);

            Assert.Equal(2, log.Number);
            Assert.Equal(2, log.Entries.Count);
            Assert.Equal(2, EventLogFactory.Instance.GetLogList(log.ID, 10).Rows.Count);

            log.Clear();
            Assert.Equal(0, log.Number);

            Assert.True(EventLogNew.DeleteEventLog(name));
            Assert.False(EventLog.Exists(name));
            Assert.False(EventLogNew.DeleteEventLog(name));
        }

        [Fact]
        public void The_standard_logs_are_reached_by_their_type()
        {
            EventLogNew log = new EventLogNew(LogType.Application);
            string message = "application " + Guid.NewGuid();
            log.WriteEntry(message, "tests", EventLogEntryType.Error, "admin");

            System.Data.DataTable rows = EventLogNew.GetLogListByType(log.ID, 50);
            Assert.Contains(rows.Rows.Cast<System.Data.DataRow>(), r => (string)r["Message"] == message);
            Assert.Equal(log.ID, EventLogNew.GetEventLog("Application").ID);
        }

        [Fact]
        public void An_unknown_log_is_not_found()
        {
            Assert.Null(EventLog.GetEventLog(Guid.NewGuid()));
            Assert.False(EventLogNew.DeleteEventLog(""));
            Assert.False(EventLogNew.DeleteEventLog(null));
        }
    }
}
