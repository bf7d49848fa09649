using System;
using System.Collections;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Evaluation.Tests
{
    /// <summary>
    /// The shipped HR statistics targets (db/schema/020-hr-targets.sql) as 指标项设置 lists them and 重新计算 stores their
    /// figures (SP_HR_TS_StaticCount, SP_HR_TS_StaticAvg) per unit and in-position type.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class HrTargetsTests
    {
        private static readonly DateTime First = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
        private static readonly DateTime Last = First.AddMonths(1).AddDays(-1);

        public HrTargetsTests()
        {
            TestDatabase.Connect();
        }

        private static Target Shipped(string code)
        {
            return new Target(DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT Target_ID FROM HR_TS_Target WHERE Code = ?",
                DbUtils.MakeNVarCharInParam("Code", code, 80))));
        }

        private static Guid AddUnit(string code)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", id),
                DbUtils.MakeNVarCharInParam("Code", code, 80), DbUtils.MakeNVarCharInParam("Name", code, 80));
            return id;
        }

        /// <summary>An employee of the given employee type (1 正式, 3 临时) hired on the given day (start of work: MinValue for none), on a post of the unit.</summary>
        private static Guid AddEmployee(Guid unit, int type, DateTime entered, DateTime startWork)
        {
            Guid emp = Guid.NewGuid(), position = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status, StartWordTime) VALUES (?, '员工', 1, ?)", DbUtils.MakeGuidInParam("E", emp),
                DbUtils.MakeDateTimeInParam("W", startWork));
            DbUtils.RunCommand("INSERT INTO HM_Em_WorkInfo (EM_ID, EnterDate, Type_) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("E", emp),
                DbUtils.MakeDateTimeInParam("D", entered), DbUtils.MakeInt32InParam("T", type));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, UnitID, Name) VALUES (?, ?, '专员')", DbUtils.MakeGuidInParam("ID", position),
                DbUtils.MakeGuidInParam("U", unit));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("E", emp),
                DbUtils.MakeGuidInParam("P", position));
            return emp;
        }

        private static float Result(Target target, string unit, int inPositionType)
        {
            Hashtable query = new Hashtable();
            query["ORG_UNIT"] = unit;
            query["In_Position_Type"] = inPositionType.ToString();
            query["STATIC_START_TIME"] = First.ToString("yyyy-MM-dd");
            query["STATIC_END_TIME"] = Last.ToString("yyyy-MM-dd");
            query["DATABUILD_START_TIME"] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            query["DATABUILD_END_TIME"] = DateTime.Today.AddDays(2).ToString("yyyy-MM-dd");
            return target.QueryResult(query);
        }

        // WFrmLeftTree: the two types with their targets; each target opens and is answered by the calculator of its code.
        [Fact]
        public void The_tree_lists_both_types_with_their_targets_each_answered_by_its_calculator()
        {
            TargetType[] types = TargetType.GetAllTargetType().Cast<TargetType>().Where(t => t.Code == "InPosition" || t.Code == "NonInPosition").ToArray();
            Assert.Equal(new[] { "在职类", "非在职类" }, types.OrderBy(t => t.SerialCode).Select(t => t.TypeName).ToArray());
            int targets = 0;
            foreach (TargetType type in types)
                foreach (DataRow row in type.GetTargetsBelongTo().Rows)
                {
                    Target target = new Target(row);
                    Assert.NotNull(target.Regular);
                    Assert.Equal(0f, Result(target, "nowhere", 0));
                    targets++;
                }
            Assert.Equal(15, targets);
        }

        // 重新计算 of 本月新入职人员 and 本月平均工作年龄: last month's hires per unit and below, by in-position type (1 在编: an
        // employee type counted in the establishment); the average working years of the unit's employees who have a start.
        [Fact]
        public void Recalculating_stores_last_months_hires_by_in_position_type_and_the_average_working_years()
        {
            string code = "N" + Guid.NewGuid().ToString("N").Substring(0, 8);
            AddUnit(code);
            Guid sub = AddUnit(code + ".01");
            AddEmployee(sub, 1, First.AddDays(2), Last.AddYears(-10));
            AddEmployee(sub, 3, First.AddDays(19), Last.AddYears(-4).AddMonths(-6));
            AddEmployee(sub, 1, First.AddDays(-5), DateTime.MinValue);

            Target hires = Shipped("HR_TARGET_ThisMonthInPositionPersons");
            hires.HandCalculate();
            hires.HandCalculate();
            foreach (string unit in new[] { code, code + ".01" })
                Assert.Equal(new[] { 2f, 1f, 1f }, new[] { 0, 1, 2 }.Select(t => Result(hires, unit, t)).ToArray());

            Target workYears = Shipped("HR_TARGET_AverageWorkTime");
            workYears.HandCalculate();
            Assert.Equal(7.25f, Result(workYears, code, 0));
        }

        // The movements: a leaver placed by the last in-position record, redeploy bills in force (in from outside, inner,
        // out), a bill still in the flow not counted; the net change and the dimission rate over those there at the end.
        [Fact]
        public void Recalculating_counts_leavers_and_redeploys_and_their_net_change_and_rate()
        {
            string code = "M" + Guid.NewGuid().ToString("N").Substring(0, 8), other = "O" + code;
            Guid top = AddUnit(code), sub = AddUnit(code + ".01"), outside = AddUnit(other);
            Guid leaver = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status, DimissionTime) VALUES (?, '离职', 2, ?)", DbUtils.MakeGuidInParam("E", leaver),
                DbUtils.MakeDateTimeInParam("D", First.AddDays(10)));
            DbUtils.RunCommand("INSERT INTO HM_Em_WorkInfo (EM_ID, EnterDate, Type_) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("E", leaver),
                DbUtils.MakeDateTimeInParam("D", First.AddYears(-2)));
            DbUtils.RunCommand("INSERT INTO Wf_biz_InPositionInfo (EM_ID, UnitCode, IsPrimary, InPositionDate) VALUES (?, ?, 1, ?)",
                DbUtils.MakeGuidInParam("E", leaver), DbUtils.MakeNVarCharInParam("C", code + ".01", 400), DbUtils.MakeDateTimeInParam("D", First.AddYears(-2)));
            foreach (object[] move in new[] { new object[] { outside, 1 }, new object[] { top, 1 }, new object[] { outside, 0 } })
                DbUtils.RunCommand("INSERT INTO Wf_biz_RedployInfo (ID, EM_ID, IsValidStatus, RedployDate, B_OrgUnitID, A_OrgUnitID) VALUES (?, ?, ?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("E", AddEmployee(sub, 1, First.AddYears(-1), DateTime.MinValue)),
                    DbUtils.MakeInt32InParam("V", (int)move[1]), DbUtils.MakeDateTimeInParam("D", First.AddDays(5)),
                    DbUtils.MakeGuidInParam("B", (Guid)move[0]), DbUtils.MakeGuidInParam("A", sub));

            foreach (object[] figure in new[] {
                new object[] { "HR_TARGET_ThisMonthDimissionPersons", code, 0, 1f }, new object[] { "HR_TARGET_ThisMonthDimissionPersons", code, 2, 0f },
                new object[] { "HR_TARGET_RedployInPersons", code, 0, 1f }, new object[] { "HR_TARGET_RedployInPersons", code + ".01", 0, 2f },
                new object[] { "HR_TARGET_InnerRedpolyPersons", code, 0, 1f }, new object[] { "HR_TARGET_RedployOutPersons", other, 0, 1f },
                new object[] { "HR_TARGET_LastMonthTotalPersons", code, 0, 3f }, new object[] { "HR_TARGET_NetIncreaseDecreasePersons", code + ".01", 0, 1f },
                new object[] { "HR_TARGET_NetIncreaseDecreasePersons", other, 0, -1f }, new object[] { "HR_TARGET_DimissionRate", code, 1, 25f } })
            {
                Target target = Shipped((string)figure[0]);
                target.HandCalculate();
                Assert.Equal((float)figure[3], Result(target, (string)figure[1], (int)figure[2]));
            }
        }
    }
}
