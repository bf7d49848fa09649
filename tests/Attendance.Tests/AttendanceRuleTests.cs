using System;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class AttendanceRuleTests
    {
        const string AttendanceRoot = "60213196-D56F-45D6-AA1D-74BDD595977F";

        public AttendanceRuleTests()
        {
            TestDatabase.Connect();
        }

        /// <summary>An attendance item: a column of HM_EM_Attendance_Records described in HRMS_Fields.</summary>
        private static Guid NewItem(Guid tableID, string column, string dataType)
        {
            DbUtils.RunCommand("ALTER TABLE HM_EM_Attendance_Records ADD COLUMN IF NOT EXISTS " + column + " numeric(18, 2)");
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("TableID", tableID),
                DbUtils.MakeNVarCharInParam("Name", column, 100), DbUtils.MakeNVarCharInParam("sys_field_name_", column, 100),
                DbUtils.MakeNVarCharInParam("DataType", dataType, 50));
            return id;
        }

        // The attendance rule page runs a formula for the chosen employees and period: the left
        // attendance item gets the value computed from the right ones, and a formula with a
        // syntax error is refused.
        [Fact]
        public void Attendance_rule_sets_the_left_item_from_the_right_items()
        {
            Guid table = (Guid)(DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Tables WHERE sys_table_name = 'HM_EM_Attendance_Records'") ?? Guid.Empty);
            if (table == Guid.Empty)
            {
                table = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO HRMS_Tables (ID, Name, sys_table_name) VALUES (?, '考勤记录', 'HM_EM_Attendance_Records')",
                    DbUtils.MakeGuidInParam("ID", table));
            }
            Guid late = NewItem(table, "RuleLateTimes", "Int"), deduct = NewItem(table, "RuleDeduct", "Decimal");
            Guid emp = Guid.NewGuid(), period = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_EM_Attendance_Records (ID, EM_ID, PeriodID, RuleLateTimes) VALUES (?, ?, ?, 3)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", emp), DbUtils.MakeGuidInParam("PeriodID", period));

            string content = "[leftRoot!" + AttendanceRoot + "!" + deduct + "] = [rightRoot!" + AttendanceRoot + "!" + late + "] * 20 + 5";
            Guid rule = Formula.Insert(TestDatabase.Unique("扣款"), content, FormulaType.AttendanceRule, "<refs/>");

            Assert.Equal("", AttendanceRule.ExcuteAttendanceRule(emp.ToString(), rule.ToString(), period.ToString(), "attendance"));
            Assert.Equal(65m, DbUtils.GetDecimalValue(DbUtils.RunScalarCommand("SELECT RuleDeduct FROM HM_EM_Attendance_Records WHERE EM_ID = ?",
                DbUtils.MakeGuidInParam("EM_ID", emp))));

            Guid broken = Formula.Insert(TestDatabase.Unique("扣款"), "[leftRoot!" + AttendanceRoot + "!" + deduct + "] = (1 +", FormulaType.AttendanceRule, "<refs/>");
            Assert.ThrowsAny<Exception>(() => AttendanceRule.ExcuteAttendanceRule(emp.ToString(), broken.ToString(), period.ToString(), "attendance"));
        }
    }
}
