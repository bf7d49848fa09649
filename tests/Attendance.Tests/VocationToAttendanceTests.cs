using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class VocationToAttendanceTests
    {
        public VocationToAttendanceTests()
        {
            TestDatabase.Connect();
        }

        private static Guid NewUnit(string code)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", id),
                DbUtils.MakeNVarCharInParam("Code", code, 400), DbUtils.MakeNVarCharInParam("Name", code, 200));
            return id;
        }

        private static Guid NewLeave(Guid emp, Guid unit, DateTime begin, DateTime end, decimal hours)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO Wf_biz_ConfirmVacationInfo (ID, EM_ID, OrgUnitID, VocationTypeID, BeginTime, EndTime, VacationInterval, AttendanceStatus) VALUES (?, ?, ?, ?, ?, ?, ?, 0)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("EM_ID", emp), DbUtils.MakeGuidInParam("OrgUnitID", unit),
                DbUtils.MakeGuidInParam("VocationTypeID", Guid.NewGuid()), DbUtils.MakeDateTimeInParam("BeginTime", begin),
                DbUtils.MakeDateTimeInParam("EndTime", end), DbUtils.MakeDecimalInParam("VacationInterval", hours));
            return id;
        }

        // The synchronisation pages find, within the user's organisations, the confirmed leaves that
        // cross an attendance record (SynchronizeConfirm/SynchronizeAttendance) and list the leaves
        // of one record (VacationInfoList).
        [Fact]
        public void Leaves_crossing_an_attendance_record_are_found_in_the_users_units()
        {
            string code = TestDatabase.Unique("U");
            Guid unit = NewUnit(code + ".01"), elsewhere = NewUnit(TestDatabase.Unique("X"));
            Guid emp = Guid.NewGuid();
            Guid record = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_EM_Attendance_Records (ID, EM_ID, BeginDate, EndDate, AuditStatus) VALUES (?, ?, ?, ?, 0)",
                DbUtils.MakeGuidInParam("ID", record), DbUtils.MakeGuidInParam("EM_ID", emp),
                DbUtils.MakeDateTimeInParam("BeginDate", new DateTime(2026, 5, 1)), DbUtils.MakeDateTimeInParam("EndDate", new DateTime(2026, 5, 31)));
            Guid inside = NewLeave(emp, unit, new DateTime(2026, 5, 10, 9, 0, 0), new DateTime(2026, 5, 10, 18, 0, 0), 8);
            Guid crossing = NewLeave(emp, unit, new DateTime(2026, 5, 30, 9, 0, 0), new DateTime(2026, 6, 2, 18, 0, 0), 32);
            NewLeave(Guid.NewGuid(), elsewhere, new DateTime(2026, 5, 30), new DateTime(2026, 6, 2), 32);

            VocationToAttendance sync = new VocationToAttendance();
            string[] ranges = { code };
            DataTable cross = sync.GetCrossVocationInfo(ranges, "");
            Assert.Equal(new[] { crossing }, cross.Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray());
            Assert.Equal(record, (Guid)cross.Rows[0]["RecordID"]);
            Assert.True(sync.HasCrossVocationInfo(ranges, "Wf_biz_ConfirmVacationInfo.VacationInterval > '10'"));
            Assert.False(sync.HasCrossVocationInfo(ranges, "Wf_biz_ConfirmVacationInfo.VacationInterval < '10'"));
            Assert.False(sync.HasCrossVocationInfo(new string[0], ""));

            Guid[] ofRecord = sync.GetVocationInfo(emp, record).Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray();
            Assert.Contains(inside, ofRecord);
            Assert.Contains(crossing, ofRecord);
        }
    }
}
