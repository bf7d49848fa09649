using System;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Xunit;
using static Appraisal.Tests.F7GatherPeriodTests;

namespace Appraisal.Tests
{
    // 个人绩效等级分布表's filter frames AppraisalLevelStatistics_Select with the scheme chosen: the page reads its advanced part
    // back as "solution names;period ids~unit names;unit ids", the seeded default scheme's too.
    [Collection("Database")]
    public class LevelStatisticsSchemeTests
    {
        public LevelStatisticsSchemeTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static HR_APPWeb.Appraisal.AppraisalLevelStatistics_Select Open(Guid scheme, TextBox solutions, TextBox units, HtmlInputHidden unitIds)
        {
            var page = Page<HR_APPWeb.Appraisal.AppraisalLevelStatistics_Select>("SchemaId=" + scheme, "txtSolutions", solutions, "txtUnits", units,
                "hdSelectedSolutionIds", new HtmlInputHidden(), "hdSelectedUnitIds", unitIds);
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            Click(page, "Page_Load");
            return page;
        }

        [Fact]
        public void The_default_scheme_opens_empty_and_a_saved_scheme_shows_its_solution_and_unit()
        {
            TextBox solutions = new TextBox(), units = new TextBox();
            var unitIds = new HtmlInputHidden();
            try
            {
                Open(new Guid("B5D0A0E1-39A1-4C39-8A11-00000039D006"), solutions, units, unitIds);
                Assert.Equal("", solutions.Text + units.Text + unitIds.Value);

                Guid saved = Guid.NewGuid(), period = Guid.NewGuid(), unit = new Guid("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0102");
                DbUtils.RunCommand("INSERT INTO PUB_Filter_Schema (ID, SchemaName, ReportName, IsPublic, Content, schemetype, languagetype) VALUES (?, '年度人事部', 'AppraisalLevelStatistics', true, ?, 1, 'zh-chs')",
                    DbUtils.MakeGuidInParam("ID", saved), DbUtils.MakeNVarCharInParam("Content", "<Schema><Select/><Where/><Order/><Advance>年度绩效考核;" + period + "~人事部;" + unit
                        + "</Advance><StatMode>false~</StatMode><From><FromTable>#result</FromTable></From></Schema>", 4000));
                Open(saved, solutions, units, unitIds);
                Assert.Equal(new[] { "年度绩效考核", "人事部", unit.ToString() }, new[] { solutions.Text, units.Text, unitIds.Value });
            }
            finally { HttpContext.Current = null; }
        }

        // The report on a scheme whose chosen period is neither in progress nor completed has no detail to read: it says
        // no result, instead of reading every period.
        [Fact]
        public void The_report_on_a_period_not_started_reads_no_other_period()
        {
            System.Data.DataTable table = Kingdee.ERP.HRMS.DataAccess.AppraisalDB.SolutionDB.Instance.EmptyTable;
            Guid solution = Guid.NewGuid(), period = Guid.NewGuid(), unit = new Guid("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0102");
            table.Rows.Add(table.NewRow());
            table.Rows[0]["ID"] = solution;
            table.Rows[0]["Name"] = "年度绩效考核";
            Kingdee.ERP.HRMS.DataAccess.AppraisalDB.SolutionDB.Instance.Save(table);
            DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name, Status) VALUES (?, ?, '2040年度', 1)",
                DbUtils.MakeGuidInParam("ID", period), DbUtils.MakeGuidInParam("SolutionID", solution));
            try
            {
                var page = Page<HrWebUIV92.Report.AppraisalLevelStatisticsReport>("Type=AppraisalLevelStatistics");
                foreach (var step in new[] { new[] { "GetShowProjects", "*" }, new[] { "GetWhereCondition", " 1 = 1" },
                    new[] { "GetWhereSelect", "年度绩效考核;" + period + "~人事部;" + unit }, new[] { "GetWhereAdvance", "false~" } })
                    page.GetType().GetMethod(step[0], System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(page, new object[] { step[1] });
                Assert.Equal("", page.GetType().GetMethod("GetDetailTempTable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(page, null));
            }
            finally { HttpContext.Current = null; }
        }
    }
}
