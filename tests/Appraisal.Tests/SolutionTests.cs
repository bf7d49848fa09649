using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Xunit;

namespace Appraisal.Tests
{
    [Collection("Database")]
    public class SolutionTests
    {
        public SolutionTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Guid NewEmployee(string name)
        {
            Guid emId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("EM_ID", emId),
                DbUtils.MakeNVarCharInParam("Code", emId.ToString("N").Substring(0, 10), 50), DbUtils.MakeNVarCharInParam("Name", name, 50));
            return emId;
        }

        private static Solution NewSolution(int examType)
        {
            DataTable table = SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid id = Guid.NewGuid();
            row["ID"] = id;
            row["Name"] = "方案 " + id.ToString("N").Substring(0, 6);
            row["ExamType"] = examType;
            table.Rows.Add(row);
            SolutionDB.Instance.Save(table);
            return Solution.GetSolution(id);
        }

        private static Guid AddPerformer(Solution solution, Guid objectId, int type)
        {
            Guid record = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Solution_Performers (id, solution_id, position_id, FObjectType) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("id", record), DbUtils.MakeGuidInParam("solution_id", solution.Id),
                DbUtils.MakeGuidInParam("position_id", objectId), DbUtils.MakeInt32InParam("FObjectType", type));
            return record;
        }

        // As SolutionEmployeeEdit.aspx names a unit's manager and objective senders, and the appraisal forms
        // (AppraiseProcessService, ObjectiveAppraisalForm) read the manager back for the unit.
        [Fact]
        public void People_named_for_a_performer_are_read_back_and_removed()
        {
            Solution solution = NewSolution(1);
            Guid unit = Guid.NewGuid(), managerPosition = Guid.NewGuid();
            Guid record = AddPerformer(solution, unit, 2);
            Guid manager = NewEmployee("经理"), sender = NewEmployee("下达人");

            Assert.Equal(unit, solution.GetPerformerId(record));
            solution.AddSender(record, managerPosition.ToString(), manager.ToString(), 0);
            solution.AddSender(record, "", sender.ToString(), 1);
            solution.AddSender(record, "", sender.ToString(), 1);

            DataRow info = Solution.GetUnitManagerInfo(solution.Id, unit).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { manager, managerPosition, "经理" }, new object[] { info["EM_ID"], info["FPositionID"], info["EName"] });
            Assert.Equal("下达人", Solution.GetSenderNames(unit));
            Assert.Equal("经理", Solution.GetUnitManagerOrSenderNames(solution.Id, unit));
            Assert.Equal(manager, Solution.GetAllUnitManagesInfo(solution.Id).Rows[0]["EM_ID"]);

            solution.DeleteSender(record.ToString(), sender.ToString());
            Assert.Equal("", Solution.GetSenderNames(record));
            solution.DeleteSender(Solution.GetUnitManagerList(record).Rows[0]["FID"].ToString());
            Assert.Equal(0, solution.GetSenderCount(unit, 0));
            Assert.Equal("", Solution.GetUnitManagerOrSenderNames(solution.Id, unit));
        }

        private static DataTable LevelRightOf(string account, Guid employee, int examType)
        {
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account, FEmpID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeNVarCharInParam("Account", account, 50), DbUtils.MakeGuidInParam("FEmpID", employee));
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(account), new string[0]);
            try
            {
                return Solution.GetSolutionLevelRight(examType);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // The level-view settings of SolutionModify.aspx as the appraisal forms and reports apply them to the
        // signed-in user: named appraisers see no level of the scheme, others only lose their own level.
        [Fact]
        public void Named_appraisers_see_no_level_and_the_appraised_not_his_own()
        {
            Solution solution = NewSolution(0);
            solution.ViewLevelSelf = 1;
            solution.ViewLevelAssigner = 1;
            solution.SaveChanges();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid assigner = NewEmployee("评估人"), other = NewEmployee("员工");
            solution.SetNotViewAssigners(new[] { assigner.ToString() });
            Assert.Equal(assigner, Solution.GetSolution(solution.Id).GetNotViewAssignerTable().Rows[0]["FAssignerID"]);

            DataRow[] rows = LevelRightOf("a" + tag, assigner, 0).Select("SolutionID = '" + solution.Id + "'");
            Assert.Equal(DBNull.Value, rows.Single()["PerformerID"]);
            rows = LevelRightOf("o" + tag, other, 0).Select("SolutionID = '" + solution.Id + "'");
            Assert.Equal(other, rows.Single()["PerformerID"]);
            Assert.Empty(LevelRightOf("x" + tag, other, 1).Select("SolutionID = '" + solution.Id + "'"));
        }

        // As GatherPeriodCollect.aspx lists the gathering schemes of a period's gather period, and ClientGetData.aspx
        // asks whether one of them has been calculated.
        [Fact]
        public void A_periods_gathering_schemes_count_once_calculated()
        {
            Solution solution = NewSolution(0);
            Guid gatherPeriod = Guid.NewGuid();
            Period period = solution.CreatePeriod("2026", gatherPeriod, "", new DateTime(2026, 1, 1), new DateTime(2026, 6, 30),
                new DateTime(2026, 6, 1), new DateTime(2026, 7, 15), "", "", 0, 1, Guid.Empty, PeriodStartMode.ahead, DateTime.MinValue);
            string name = "汇总 " + Guid.NewGuid().ToString("N").Substring(0, 8);
            CollectSolution.Insert(name, 1, new DateTime(2026, 1, 1), new DateTime(2026, 6, 30), Guid.NewGuid(), "说明", gatherPeriod, 0);

            DataRow listed = CollectSolution.GetPeriodCollect(period.Id.ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(name, listed["CollectSolutionName"]);
            Assert.False(CollectSolution.IsExistCollectSolution(period.Id));
            DbUtils.RunCommand("UPDATE AP_CollectSolution SET Status = 1 WHERE ID = ?", DbUtils.MakeGuidInParam("ID", (Guid)listed["CollectSolutionId"]));
            Assert.True(CollectSolution.IsExistCollectSolution(period.Id));
        }

        // SolutionModify.aspx refuses some changes while a period not yet appraised uses the configurable form.
        [Fact]
        public void Only_unstarted_periods_on_the_configurable_form_block_changes()
        {
            Solution solution = NewSolution(0);
            Period period = solution.CreatePeriod("2026", Guid.NewGuid(), "", new DateTime(2026, 1, 1), new DateTime(2026, 6, 30),
                new DateTime(2026, 6, 1), new DateTime(2026, 7, 15), "", "", 1, 1, Guid.Empty, PeriodStartMode.ahead, DateTime.MinValue);
            Assert.True(solution.ExistsPeriodsUseChangedForm());
            PeriodDB.UpdateStatus(period.Id, (int)PeriodStatus.Started);
            Assert.False(solution.ExistsPeriodsUseChangedForm());
        }

        // SolutionCreate_Step4's 保存 keeps the scoring interval (算分周期) chosen on the wizard's first page.
        [Fact]
        public void A_new_scheme_keeps_the_chosen_scoring_interval()
        {
            string name = "区间方案 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid month = new Guid("BCDB85DC-B784-409B-998B-FBA8B506F9C4");
            var page = F7GatherPeriodTests.Page<HrWebUIV92.Appraisal.SolutionCreate_Step4>("", "ltScript", new System.Web.UI.WebControls.Literal(),
                "hdShareInfo", new System.Web.UI.HtmlControls.HtmlInputHidden { Value = "sequence=1&solutionName=" + name + "&description=&company_id=&valid_from=2026-01-01&valid_to="
                    + "&hdIsEditTotalScore=0&score_mini=0&score_max=100&appraiseMethod_1=on&appraiseMethod_1_weight=100&appraiseMethod_2_weight=0"
                    + "&period_from=2026-01-01&period_to=2026-03-31&period_operate_from=2026-03-20&period_operate_to=2026-04-10&period_id=&period_description="
                    + "&hdExamType=0&hdappLevelInputMode=0&interval=" + month });
            System.Web.SessionState.SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new System.Web.SessionState.HttpSessionStateContainer("step4",
                new System.Web.SessionState.SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies,
                System.Web.SessionState.SessionStateMode.InProc, false));
            try
            {
                F7GatherPeriodTests.Click(page, "btn_save_1_Click");
                Assert.Equal(month, DbUtils.RunScalarCommand("SELECT FWeekPlanIntervalID FROM AP_Solutions WHERE Name = ?", DbUtils.MakeNVarCharInParam("Name", name, 100)));
            }
            finally { HttpContext.Current = null; }
        }
    }
}
