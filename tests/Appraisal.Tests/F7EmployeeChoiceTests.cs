using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Kingdee.Web.UI.WebControls;
using Xunit;
using static Appraisal.Tests.F7GatherPeriodTests;

namespace Appraisal.Tests
{
    // The employees that the F7 page (employee) hands back, in the forms the appraisal pages' handlers parse: a survey group's
    // checkers ("id,id"), a performer's objective senders ("position,…|employee,…", the rows' posts), a unit performer's manager
    // ("employee|unit|position"), employee performers added through ClientGetData and named back in hdAlertEmpIds, and the
    // employees whose solutions SolutionMemberSearch lists ("'id','id'"). 张三 (人事专员) is the sign-in seed's employee.
    [Collection("Database")]
    public class F7EmployeeChoiceTests
    {
        private static readonly Guid Zhang = new Guid("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301"), Clerk = new Guid("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0201"),
            HrManager = new Guid("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0204");

        public F7EmployeeChoiceTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Guid NewEmployee(string name, Guid position)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", id),
                DbUtils.MakeNVarCharInParam("Code", id.ToString("N").Substring(0, 10), 50), DbUtils.MakeNVarCharInParam("Name", name, 50));
            if (position != Guid.Empty)
                DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary, Index_) VALUES (?, ?, ?, 1, 0)",
                    DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EmID", id), DbUtils.MakeGuidInParam("PositionID", position));
            return id;
        }

        private static Solution NewSolution(int examType)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, ExamType) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", id),
                DbUtils.MakeNVarCharInParam("Name", "方案 " + id.ToString("N").Substring(0, 6), 100), DbUtils.MakeInt32InParam("ExamType", examType));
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

        private static void Set(object page, string property, object value)
        {
            page.GetType().GetProperty(property, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, value);
        }

        [Fact]
        public void Two_chosen_checkers_are_both_stored_for_the_group_once()
        {
            SurveyGroup group = NewSolution(0).CreateSurveyGroup("评价人组", 1);
            Guid a = NewEmployee("评甲", Guid.Empty), b = NewEmployee("评乙", Guid.Empty);
            var page = Page<HR_APPWeb.Appraisal.SurveyGroupCheckerManager>("", "hdCheckerIDs", new HtmlInputHidden { Value = a + "," + b });
            KDGrid list = Grid(page, "dgItemList_GetDataSource");
            Give(page, "dgItemList", list);
            Set(page, "SurveyGroupID", group.Id);
            try
            {
                Click(page, "lbAddChecker_Click");
                Click(page, "lbAddChecker_Click");
                Assert.Equal(new[] { "评甲", "评乙" }.OrderBy(n => n), ((DataTable)list.DataSource).Rows.Cast<DataRow>().Select(r => r["EName"].ToString()).OrderBy(n => n));
            }
            finally { HttpContext.Current = null; }
        }

        // 指定目标下达人: the chosen rows' posts and employees; the performer himself is refused and named in the error dialog.
        [Fact]
        public void Chosen_objective_senders_are_stored_with_their_posts_but_not_the_performer_himself()
        {
            Solution solution = NewSolution(0);
            Guid record = AddPerformer(solution, Zhang, 0), sender = NewEmployee("下达甲", HrManager);
            var literal = new Literal();
            var page = Page<HrWebUIV92.Appraisal.SolutionEmployeeEdit>("SolutionId=" + solution.Id + "&ftype=1&performerid=" + record + "&fObjectTypes=0",
                "addEmployeeText", new HtmlInputHidden { Value = Clerk + "," + HrManager + "|" + Zhang + "," + sender }, "ltscript", literal,
                "solution", solution, "ftype", 1, "FObjectTypes", "0", "performerids", record.ToString(), "performeridsArr", new[] { record.ToString() },
                "PerformerIDS", new[] { Zhang });
            KDGrid list = Grid(page, "dgItemList_GetDataSource");
            Give(page, "dgItemList", list);
            try
            {
                Click(page, "lbAdd_Click");
                DataRow row = ((DataTable)list.DataSource).Rows.Cast<DataRow>().Single();
                Assert.Equal(new object[] { sender, "下达甲", "人事经理" }, new[] { row["EM_ID"], row["EmpName"], row["PositionName"] });
                Assert.Contains("ErrMsg=", literal.Text);
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void The_chosen_manager_of_a_unit_performer_is_stored_with_his_post()
        {
            Solution solution = NewSolution(1);
            Guid unit = new Guid("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0102"), manager = NewEmployee("负责甲", HrManager);
            AddPerformer(solution, unit, 2);
            var page = Page<HrWebUIV92.Appraisal.SolutionModify>("", "hdUnitManager", new HtmlInputHidden { Value = manager + "|" + unit + "|" + HrManager },
                "solution", solution, "intExamType", 1, "arraySerializeText", new HtmlInputHidden(), "allowalert", new HtmlInputHidden());
            KDGrid list = Grid(page, "dgPositionList_OnGetDataSource");
            Give(page, "dgPositionList", list);
            try
            {
                Click(page, "lbSetUnitManager_Click");
                Assert.Equal("负责甲", ((DataTable)list.DataSource).Rows[0]["ObjectType"]);
                DataRow info = Solution.GetUnitManagerInfo(solution.Id, unit).Rows.Cast<DataRow>().Single();
                Assert.Equal(new object[] { manager, HrManager }, new[] { info["EM_ID"], info["FPositionID"] });
            }
            finally { HttpContext.Current = null; }
        }

        // 增加职员考核对象: ClientGetData adds the chosen employees; the list, with hdAlertEmpIds holding them, names those who have
        // no default objective sender.
        [Fact]
        public void Chosen_employees_become_performers_and_those_without_a_sender_are_named()
        {
            Solution solution = NewSolution(0);
            Guid a = NewEmployee("对象甲", Guid.Empty), b = NewEmployee("对象乙", Guid.Empty);
            var service = Page<HrWebUIV92.Appraisal.ClientGetData>("source=addEmpDelPosition");
            object added = typeof(HrWebUIV92.Appraisal.ClientGetData).GetMethod("AddEmpDelPosition", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(service, new object[] { solution.Id + "^" + a + "," + b + "^0" });
            Assert.Equal("true", added);

            var grid = new KDGrid();
            var page = Page<HrWebUIV92.Appraisal.SolutionModify>("", "hdAlertEmpIds", new HtmlInputHidden { Value = a + "," + b },
                "hdAlertPositionIds", new HtmlInputHidden(), "allowalert", new HtmlInputHidden { Value = "true" }, "solution", Solution.GetSolution(solution.Id),
                "dgPositionList", grid, "intExamType", 0);
            try
            {
                Click(page, "dgPositionList_OnGetDataSource");
                Assert.Equal(2, ((DataTable)grid.DataSource).Rows.Count);
                string alert = ((Literal)typeof(HrWebUIV92.Appraisal.SolutionModify).GetField("ltscript", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Text;
                Assert.Contains("对象甲", alert);
                Assert.Contains("对象乙", alert);
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void The_solutions_of_the_chosen_employees_are_listed()
        {
            Solution solution = NewSolution(0);
            AddPerformer(solution, Zhang, 0);
            var page = Page<HrWebUIV92.Appraisal.SolutionMemberSearch>("ExamType=0", "hdRadio", new HtmlInputHidden { Value = "0" },
                "hdSelectedIds", new HtmlInputHidden { Value = "'" + Zhang + "'" });
            try
            {
                DataTable list = (DataTable)typeof(HrWebUIV92.Appraisal.SolutionMemberSearch).GetMethod("GetDatasource", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
                Assert.Contains(list.Rows.Cast<DataRow>(), r => r["EName"].ToString() == "张三" && r["SolutionName"].ToString() == solution.Name);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
