using System;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class AttendanceRecordTests
    {
        public AttendanceRecordTests()
        {
            TestDatabase.Connect();
        }

        private static Guid NewRecord(Guid emp, DateTime begin, DateTime end, int auditStatus)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_EM_Attendance_Records (ID, EM_ID, BeginDate, EndDate, AuditStatus) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("EM_ID", emp),
                DbUtils.MakeDateTimeInParam("BeginDate", begin), DbUtils.MakeDateTimeInParam("EndDate", end),
                DbUtils.MakeInt32InParam("AuditStatus", auditStatus));
            return id;
        }

        // A record may be audited only when no audited record of the same employee overlaps it
        // (AuditingAllRecords page, multi-select audit), also where it encloses that record; it is
        // found by id and deleted.
        [Fact]
        public void Record_overlapping_an_audited_record_is_not_valid_to_audit()
        {
            Guid emp = Guid.NewGuid();
            NewRecord(emp, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), 1);
            Guid overlapping = NewRecord(emp, new DateTime(2026, 3, 15), new DateTime(2026, 4, 14), 0);
            Guid enclosing = NewRecord(emp, new DateTime(2026, 2, 15), new DateTime(2026, 4, 10), 0);
            Guid next = NewRecord(emp, new DateTime(2026, 4, 15), new DateTime(2026, 4, 30), 0);
            Guid other = NewRecord(Guid.NewGuid(), new DateTime(2026, 3, 15), new DateTime(2026, 4, 14), 0);

            AttendanceRecord records = new AttendanceRecord();
            Assert.False(records.IsValidToAudit(overlapping));
            Assert.False(records.IsValidToAudit(enclosing));
            Assert.True(records.IsValidToAudit(next));
            Assert.True(records.IsValidToAudit(other));

            Assert.Equal(emp, (Guid)records.FindRecord(next)["EM_ID"]);
            records.DeleteAttendanceRecord(next);
            Assert.Null(records.FindRecord(next));
        }
    }
}
