using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.Web.UI.WebControls;
using Xunit;

namespace Appraisal.Tests
{
    // The gather period that the F7 page (gatherperiod) hands back, as the pages' handlers take it: PeriodAdd links the new
    // period to it (gatherPeriodId), SortSolutionCreate sorts within it (hdPeriodsId), RefObjectiveScore lists the archived
    // solutions of that period and performer type (hdGatherPeriodId, hdperformerType).
    [Collection("Database")]
    public class F7GatherPeriodTests
    {
        private readonly Guid gather = Guid.NewGuid();

        public F7GatherPeriodTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
            DbUtils.RunCommand("INSERT INTO AP_GatherPeriods (FID, FCode, FName, FStartDate, FEndDate) VALUES (?, 'G1', '2026年度', '2026-01-01', '2026-12-31')",
                DbUtils.MakeGuidInParam("FID", gather));
        }

        // The page as the host hands it the request, its controls given as the markup declares them.
        internal static T Page<T>(string query, params object[] controls) where T : Page, new()
        {
            // The application's paths, which the web host sets and a page's settings read.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            T page = new T();
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/Appraisal/" + typeof(T).Name + ".aspx", query), new HttpResponse(TextWriter.Null));
            typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
            for (int i = 0; i < controls.Length; i += 2)
                Give(page, (string)controls[i], controls[i + 1]);
            return page;
        }

        internal static void Give(Page page, string field, object value)
        {
            page.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).SetValue(page, value);
            if (value is Control control)
                control.Page = page;
        }

        // A grid asks its page for its rows as the page's InitializeComponent wires it.
        internal static KDGrid Grid(Page page, string handler)
        {
            var grid = new KDGrid { Page = page };
            grid.GetDataSource += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), page, handler);
            return grid;
        }

        internal static void Click(Page page, string handler)
        {
            page.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
        }

        private static HtmlInputHidden Hidden(string value) { return new HtmlInputHidden { Value = value }; }

        [Fact]
        public void A_new_period_is_stored_with_the_chosen_gather_period()
        {
            Guid solution = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, ExamType, ValidFrom) VALUES (?, '周期方案', 0, '2026-01-01')", DbUtils.MakeGuidInParam("ID", solution));
            var page = Page<HrWebUIV92.Appraisal.PeriodAdd>("solutionId=" + solution,
                "txtName", new TextBox { Text = "第一季度" }, "txtRemark", new TextBox(), "txtFTitle", new TextBox { Text = "绩效目标评估表" },
                "txtTaskTitleName", new TextBox { Text = "绩效目标考核" }, "txtStartTime", new TextBox(), "chkAllowScore", new CheckBox(),
                "valid_from", Hidden("2026-01-01"), "valid_to", Hidden("2026-03-31"), "operate_from", Hidden("2026-03-20"), "operate_to", Hidden("2026-04-10"),
                "periodStartDate", Hidden(""), "hdStartMode", Hidden("Manual"), "hdFormMode", Hidden("0"), "hdFormSchemeID", Hidden(""),
                "gatherPeriodId", Hidden(gather.ToString()), "ltscript", new Literal());
            try
            {
                Click(page, "lknSave_click");
                Assert.Equal(gather, DbUtils.RunScalarCommand("SELECT FGatherPeriodID FROM AP_Periods WHERE SolutionID = ?", DbUtils.MakeGuidInParam("SolutionID", solution)));
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void A_sort_solution_is_stored_for_the_chosen_gather_period()
        {
            var sortType = new DropDownList(); sortType.Items.Add("0");
            var orderBy = new DropDownList(); orderBy.Items.Add("DESC");
            var page = Page<HrWebUIV92.Appraisal.SortSolutionCreate>("ExamType=0", "hdPeriodsId", Hidden(gather.ToString()),
                "hdUnitId", Hidden("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0101"), "txtSortName", new TextBox { Text = "年度排序 " + gather.ToString("N").Substring(0, 6) },
                "drSortType", sortType, "drOrderBy", orderBy, "cbxContinueAdd", new CheckBox(), "hdRefresh", Hidden(""), "ltscript", new Literal());
            try
            {
                Click(page, "lbSure_Click");
                Assert.Equal(gather, DbUtils.RunScalarCommand("SELECT FPeriodID FROM AP_SortSolution WHERE FSortName = ?",
                    DbUtils.MakeNVarCharInParam("FSortName", "年度排序 " + gather.ToString("N").Substring(0, 6), 100)));
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void The_archived_solutions_of_the_chosen_gather_period_and_performer_type_are_offered()
        {
            Guid staff = Guid.NewGuid(), units = Guid.NewGuid();
            foreach (var s in new[] { Tuple.Create(staff, "职员方案", 0), Tuple.Create(units, "组织方案", 1) })
                DbUtils.RunCommand("INSERT INTO APD_SolutionPeriod (PeriodID, PeriodName, SolutionID, SolutionName, FGatherPeriodID, ExamType) VALUES (?, '第一季度', ?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("PeriodID", Guid.NewGuid()), DbUtils.MakeGuidInParam("SolutionID", s.Item1), DbUtils.MakeNVarCharInParam("SolutionName", s.Item2, 100),
                    DbUtils.MakeGuidInParam("FGatherPeriodID", gather), DbUtils.MakeInt32InParam("ExamType", s.Item3));
            var solutions = new DropDownList();
            var page = Page<HrWebUIV92.Appraisal.RefObjectiveScore>("datatype=refresultscore", "ddlSolutions", solutions,
                "hdGatherPeriodId", Hidden(gather.ToString()), "hdperformerType", Hidden("1"), "hdsolutionId", Hidden(""));
            try
            {
                Click(page, "lbSelectGatherPeriod_Click");
                Assert.Equal(new[] { "组织方案" }, solutions.Items.Cast<ListItem>().Select(i => i.Text));
                Assert.Equal(units.ToString(), ((HtmlInputHidden)typeof(HrWebUIV92.Appraisal.RefObjectiveScore)
                    .GetField("hdsolutionId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Value);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
