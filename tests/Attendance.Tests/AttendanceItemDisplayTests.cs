using System;
using System.Collections;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class AttendanceItemDisplayTests
    {
        public AttendanceItemDisplayTests()
        {
            TestDatabase.Connect();
        }

        private static Guid AttendanceRecordsTable()
        {
            object id = DbUtils.RunScalarCommand("SELECT ID FROM hrms_tables WHERE Sys_Table_Name = 'HM_EM_Attendance_Records'");
            if (id != null && !(id is DBNull))
                return (Guid)id;
            Guid table = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO hrms_tables (ID, Name, Sys_Table_Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", table), DbUtils.MakeNVarCharInParam("Name", "Attendance", 100),
                DbUtils.MakeNVarCharInParam("Sys_Table_Name", "HM_EM_Attendance_Records", 100));
            return table;
        }

        private static Guid NewField(Guid table, string sysName)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO hrms_fields (ID, TableID, Name, Sys_Field_Name_, DataType) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("TableID", table),
                DbUtils.MakeNVarCharInParam("Name", sysName, 100), DbUtils.MakeNVarCharInParam("Sys_Field_Name_", sysName, 100),
                DbUtils.MakeNVarCharInParam("DataType", "Decimal", 50));
            return id;
        }

        private static TableField Field(Guid id)
        {
            DataTable row;
            DbUtils.RunSelectCommand("SELECT * FROM hrms_fields WHERE ID = ?", out row, DbUtils.MakeGuidInParam("ID", id));
            return new TableField(row.Rows[0]);
        }

        // Items hidden on SetAttendanceItemNotToDisplay leave the attendance item list and are
        // refused for display until they are shown again.
        [Fact]
        public void Hidden_attendance_items_leave_the_item_list_until_shown_again()
        {
            Guid table = AttendanceRecordsTable();
            string suffix = TestDatabase.Unique("_");
            Guid late = NewField(table, "Late" + suffix), absent = NewField(table, "Absent" + suffix);

            AttendanceItemDisplayRecord record = new AttendanceItemDisplayRecord();
            record.SetItemNotToDisplay(new ArrayList { late });
            record.SetItemNotToDisplay(new ArrayList { late.ToString() });

            Assert.Contains(late, record.GetItemNotToDisplay());
            Assert.False(AttendanceItemDisplayRecord.IsAllowedDisplay(Field(late)));
            Assert.True(AttendanceItemDisplayRecord.IsAllowedDisplay(Field(absent)));
            Guid[] listed = record.GetItemDisplayList().Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray();
            Assert.Contains(absent, listed);
            Assert.DoesNotContain(late, listed);

            record.SetItemToDisplay(new ArrayList { late.ToString() });
            Assert.True(AttendanceItemDisplayRecord.IsAllowedDisplay(Field(late)));
            Assert.Contains(late, record.GetItemDisplayList().Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]));
        }
    }
}
