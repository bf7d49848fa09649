using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Xunit;

namespace Appraisal.Tests
{
    [Collection("Database")]
    public class ResultListTests
    {
        public ResultListTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Guid NewUnit(string code)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", id),
                DbUtils.MakeNVarCharInParam("Code", code, 400), DbUtils.MakeNVarCharInParam("Name", "单元 " + code, 200));
            return id;
        }

        private static Solution NewSolution(Guid unitId)
        {
            DataTable table = SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid id = Guid.NewGuid();
            row["ID"] = id;
            row["Name"] = "方案 " + id.ToString("N").Substring(0, 6);
            row["OrgUnitID"] = unitId;
            table.Rows.Add(row);
            SolutionDB.Instance.Save(table);
            return Solution.GetSolution(id);
        }

        // As CollectSolutionCreate.aspx adds a scheme and CollectSolutionList.aspx lists and drops it.
        [Fact]
        public void A_collect_scheme_is_listed_in_its_units_range_and_dropped()
        {
            string code = "C" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid unit = NewUnit(code + ".01");
            string name = "汇总 " + code;
            Assert.False(CollectSolution.IsExist(name));
            CollectSolution.Insert(name, 1, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), unit, "", Guid.Empty, 1);
            Assert.True(CollectSolution.IsExist(name));

            CollectSolution listed = CollectSolution.List(new[] { code }, false).Cast<CollectSolution>().Single(c => c.Name == name);
            Assert.Equal(CollectSolutionStatus.NotCalculated, listed.Status);
            Assert.Empty(CollectSolution.List(new[] { code }, true));
            Assert.Empty(CollectSolution.List(new[] { "X" + code }, false).Cast<CollectSolution>().Where(c => c.Name == name));

            listed.Drop();
            Assert.False(CollectSolution.IsExist(name));
        }

        // CollectSolutionModify saves a scheme that has no gathering period (its period's date fields stay empty): the new name is
        // kept and the scheme keeps its own validity dates.
        [Fact]
        public void A_collect_scheme_without_a_period_is_saved_with_its_own_dates()
        {
            string name = "汇总 " + Guid.NewGuid().ToString("N").Substring(0, 8);
            CollectSolution.Insert(name, 1, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), Guid.Empty, "", Guid.Empty, 0);
            Guid id = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_CollectSolution WHERE Name = ?", DbUtils.MakeNVarCharInParam("Name", name, 100)));
            var page = F7GatherPeriodTests.Page<HrWebUIV92.Appraisal.CollectSolutionModify>("id=" + id, "CollectSolutionID", id,
                "txtName", new System.Web.UI.WebControls.TextBox { Text = name + "改" }, "txtCode", new System.Web.UI.WebControls.TextBox { Text = "1" },
                "txtComment", new System.Web.UI.WebControls.TextBox(), "ltscript", new System.Web.UI.WebControls.Literal(),
                "hdPeriodStartDate", new System.Web.UI.HtmlControls.HtmlInputHidden(), "hdPeriodEndDate", new System.Web.UI.HtmlControls.HtmlInputHidden(),
                "hdPeriodId", new System.Web.UI.HtmlControls.HtmlInputHidden());
            try
            {
                var viewState = (System.Web.UI.StateBag)typeof(System.Web.UI.Control).GetProperty("ViewState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
                viewState["IsEmpExamType"] = true;
                F7GatherPeriodTests.Click(page, "lbSave_Click");
            }
            finally { System.Web.HttpContext.Current = null; }

            CollectSolution saved = CollectSolution.GetCollectSolution(id);
            Assert.Equal(name + "改", saved.Name);
            Assert.Equal(new DateTime(2026, 1, 1), saved.ValidFrom);
            Assert.Equal(new DateTime(2026, 12, 31), saved.ValidTo);
            saved.Drop();
        }

        private static Guid NewEmployeeInUnit(Guid unitId, Guid jobId, string name)
        {
            Guid emId = Guid.NewGuid(), positionId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("EM_ID", emId),
                DbUtils.MakeNVarCharInParam("Code", emId.ToString("N").Substring(0, 10), 50), DbUtils.MakeNVarCharInParam("Name", name, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, UnitID, JobID) VALUES (?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", positionId),
                DbUtils.MakeNVarCharInParam("Name", "职位 " + name, 200), DbUtils.MakeGuidInParam("UnitID", unitId), DbUtils.MakeGuidInParam("JobID", jobId));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("EmID", emId), DbUtils.MakeGuidInParam("PositionID", positionId));
            return emId;
        }

        // As PerformerPositionLevel.aspx lists the job levels of a scheme's performers.
        [Fact]
        public void Job_levels_follow_the_performers_primary_positions()
        {
            string code = "J" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid unit = NewUnit(code), otherUnit = NewUnit("X" + code);
            Guid job = Guid.NewGuid(), otherJob = Guid.NewGuid();
            foreach (Guid j in new[] { job, otherJob })
                DbUtils.RunCommand("INSERT INTO Org_JobClass (ID, Name, JobID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                    DbUtils.MakeNVarCharInParam("Name", (j == job ? "职级 " : "其他 ") + code, 200), DbUtils.MakeGuidInParam("JobID", j));
            Guid inScheme = NewEmployeeInUnit(unit, job, "甲" + code);
            Guid notInScheme = NewEmployeeInUnit(otherUnit, otherJob, "乙" + code);
            Solution solution = NewSolution(Guid.Empty);
            DbUtils.RunCommand("INSERT INTO AP_Solution_Performers (id, solution_id, position_id, FObjectType) VALUES (?, ?, ?, 0)",
                DbUtils.MakeGuidInParam("id", Guid.NewGuid()), DbUtils.MakeGuidInParam("solution_id", solution.Id), DbUtils.MakeGuidInParam("position_id", inScheme));

            DataTable levels = AppraisalManager.GetJobLevelsBySolutionIDs(solution.Id.ToString());
            Assert.Equal(new[] { "职级 " + code }, levels.Rows.Cast<DataRow>().Select(r => r["JobClassName"].ToString()).ToArray());
        }

        // As QuestionaryCopy.aspx copies a questionnaire under a new name and company.
        [Fact]
        public void A_questionary_is_copied_with_its_questions()
        {
            Guid company = Guid.NewGuid();
            Questionary source = Questionary.GetQuestionary(Questionary.CreateQuestionary("问卷", company, 0, 100, DateTime.Today));
            source.AppendItem(1, "沟通", "", 40, 0, Guid.Empty, Guid.Empty);
            source.AppendItem(2, "协作", "", 60, 0, Guid.Empty, Guid.Empty);

            Guid other = Guid.NewGuid();
            Questionary copy = Questionary.GetQuestionary(source.CopyTo("问卷副本", other, 1, 5, DateTime.Today));
            Assert.Equal(new object[] { "问卷副本", other, 1, 5 }, new object[] { copy.Name, copy.CompanyID, copy.PointFrom, copy.PointTo });
            Assert.Equal(new[] { "1 沟通 40", "2 协作 60" },
                copy.Items.Cast<Question>().Select(q => q.Sequence + " " + q.Content + " " + q.Weight.ToString("0")).ToArray());
            Assert.Equal(2, source.Items.Count);
        }

        // As ObjectiveView.aspx and ObjectiveReportView.aspx show the unit managers a scheme names for a unit, and
        // SearchNotSendDown.aspx finds the objective senders it names.
        [Fact]
        public void A_units_principal_is_the_manager_its_scheme_names()
        {
            Guid unit = NewUnit("P" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Solution solution = NewSolution(Guid.Empty);
            Period period = solution.CreatePeriod("2026", Guid.NewGuid(), "", new DateTime(2026, 1, 1), new DateTime(2026, 6, 30),
                new DateTime(2026, 6, 1), new DateTime(2026, 7, 15), "", "", 0, 1, Guid.Empty, PeriodStartMode.ahead, DateTime.MinValue);
            Guid record = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Solution_Performers (id, solution_id, position_id, FObjectType) VALUES (?, ?, ?, 2)",
                DbUtils.MakeGuidInParam("id", record), DbUtils.MakeGuidInParam("solution_id", solution.Id), DbUtils.MakeGuidInParam("position_id", unit));
            Assert.Equal("", Objective.GetPrincipalName(period.Id, unit));

            Guid sender = Guid.Empty;
            foreach (var named in new[] { Tuple.Create("经理", 0), Tuple.Create("下达人", 1) })
            {
                Guid emId = Guid.NewGuid();
                if (named.Item2 == 1) sender = emId;
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("EM_ID", emId),
                    DbUtils.MakeNVarCharInParam("Code", emId.ToString("N").Substring(0, 10), 50), DbUtils.MakeNVarCharInParam("Name", named.Item1, 50));
                DbUtils.RunCommand("INSERT INTO AP_Solution_Employee (FPerformerID, EM_ID, FType) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("P", record),
                    DbUtils.MakeGuidInParam("E", emId), DbUtils.MakeInt32InParam("T", named.Item2));
            }
            Assert.Equal("经理", Objective.GetPrincipalName(period.Id, unit));
            Assert.Equal("经理", Solution.GetUnitManagerNames(record));

            // SearchNotSendDown.aspx reminds the objective senders; with none named it falls back to the superiors (null).
            Assert.Equal(new[] { sender }, Solution.GetObjectiveSender(unit, solution.Id, Guid.Empty).Rows.Cast<DataRow>().Select(r => (Guid)r["EM_ID"]).ToArray());
            Assert.Equal(new[] { sender }, solution.GetObjectiveSender(unit).Cast<Employee>().Select(e => e.ID).ToArray());
            Assert.Null(solution.GetObjectiveSender(Guid.NewGuid()));
        }

        // As SolutionNotIncludeEmployeeSetting.aspx adds, lists and removes the employees a scheme leaves out.
        [Fact]
        public void An_employee_left_out_of_a_scheme_is_listed_once_and_removed()
        {
            Solution solution = NewSolution(Guid.Empty);
            Guid emId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("EM_ID", emId),
                DbUtils.MakeNVarCharInParam("Code", emId.ToString("N").Substring(0, 10), 50), DbUtils.MakeNVarCharInParam("Name", "张三", 50));
            Employee employee = Employee.GetEmployee(emId);

            solution.AddExcludeEmployee(employee);
            solution.AddExcludeEmployee(employee);
            Assert.Equal(new[] { emId }, solution.ExcludedEmployees.Cast<Employee>().Select(e => e.ID).ToArray());

            solution.RemoveExcludeEmployee(employee);
            Assert.Equal(0, solution.ExcludedEmployees.Count);

            solution.RestricTo = new DateTime(2026, 3, 1);
            Assert.Equal(new DateTime(2026, 3, 1), Solution.GetSolution(solution.Id).RestricTo);
        }

        // As HistoryPeriodSelect.aspx and EmpSurveySelectPeriod.aspx list the archived (and examining) periods in range.
        [Fact]
        public void Archived_periods_are_listed_by_range_and_exam_type()
        {
            string code = "H" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Solution solution = NewSolution(NewUnit(code));
            Guid archived = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO APD_SolutionPeriod (PeriodID, PeriodName, SolutionID, ExamType) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("PeriodID", archived), DbUtils.MakeNVarCharInParam("PeriodName", "2025", 100),
                DbUtils.MakeGuidInParam("SolutionID", solution.Id));
            Period started = solution.CreatePeriod("2026", Guid.NewGuid(), "", new DateTime(2026, 1, 1), new DateTime(2026, 6, 30),
                new DateTime(2026, 6, 1), new DateTime(2026, 7, 15), "", "", 0, 1, Guid.Empty, PeriodStartMode.ahead, DateTime.MinValue);
            PeriodDB.UpdateStatus(started.Id, (int)PeriodStatus.Started);

            // Schemes of no unit are in every range: only this test's two periods are looked at.
            Func<DataTable, Guid[]> ids = t => t.Rows.Cast<DataRow>().Select(r => (Guid)r["PeriodID"])
                .Where(g => g == archived || g == started.Id).ToArray();
            Assert.Equal(new[] { archived }, ids(HistoryPeriod.List(new[] { code }, false, 1, new[] { "" })));
            Assert.Empty(ids(HistoryPeriod.List(new[] { code }, false, 0, new[] { "" })));
            Assert.Empty(ids(HistoryPeriod.List(new[] { "X" + code }, false, 1, new[] { "" })));
            Assert.Equal(new[] { archived }, ids(HistoryPeriod.GetExamingList(new[] { code }, false)));
            Assert.Equal(new[] { archived, started.Id }.OrderBy(g => g), ids(HistoryPeriod.GetExamingList(new[] { code }, true)).OrderBy(g => g));
        }
    }
}
