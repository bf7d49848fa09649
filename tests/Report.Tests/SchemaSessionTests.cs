using System;
using System.Data;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// The report lists of the main menu read their scheme with SchemaSessionFactory.GetSchemaSession(Type), and the
    /// out-of-post lists join the managing unit of the employee to his bill.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SchemaSessionTests
    {
        public SchemaSessionTests()
        {
            TestDatabase.Connect();
        }

        private static SchemaSession Read(string type)
        {
            return SchemaSessionFactory.Instance.GetSchemaSession(type);
        }

        // Without a session that a filter page saved, a list runs with the user's personal default scheme of its
        // report, else with the report's system default (db/schema/018-report.sql seeds one per list the menu opens).
        [Fact]
        public void A_list_runs_with_the_users_default_scheme_unless_a_filter_page_saved_one()
        {
            Guid user = Guid.NewGuid();
            string account = "r" + user.ToString("N").Substring(0, 8);
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account) VALUES (?, ?)", DbUtils.MakeGuidInParam("ID", user),
                DbUtils.MakeNVarCharInParam("Account", account, 50));
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(account), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                foreach (string type in new[] { "DimissionEmployeeReport", "RetireEmployeeReport", "JQGL", "EmployeeSolutions", "ApplicantInfoSelect", "ApplicantHireSelect",
                    "AppraisalInterviewTrackReport", "AppraisalScorePersonalReport", "AppraiseLevelBatchEdit", "EmpCustomSurveyReport", "EmpSurveyStatisticReport" })
                    Assert.NotNull(Read(type).SchemaContent);
                Assert.Equal(7, Read("TrainClassPlanAndCostReport").SqlWhereAdvance.Split('~').Length);
                Assert.Equal("~~", Read("YGKQ").SqlWhereAdvance);
                Assert.Equal("false~", Read("AppraisalLevelStatistics").SqlStatistic);
                Assert.Contains("HM_Employees.Name AS [姓名]", Read("YGKQ").SqlSelect);

                Guid mine = Guid.NewGuid();
                FilterSchema.CreateSchema(mine, user, "mine", "YGKQ", false, false, false, @"<Schema><Select/><Where><Field left="""" tableName=""ORG_Unit""
                    sysName=""Code"" compare=""like"" valueType=""string"" value=""'KD01.01.02%'"" right="""" link=""""/></Where><Order/>
                    <Advance>-1~~~p~!</Advance><StatMode/></Schema>", "", "", "");
                FilterSchema.SetAsPersonalDefault(mine.ToString(), user.ToString(), "YGKQ");
                Assert.Equal("-1~~~p~!", Read("YGKQ").SqlWhereAdvance);
                Assert.Contains("ORG_Unit.Code like 'KD01.01.02%'", Read("YGKQ").SqlWhere);

                SchemaSession saved = new SchemaSession();
                SchemaSessionFactory.Instance.SaveSchemaSession("YGKQ", saved);
                Assert.Same(saved, Read("ygkq"));
                Assert.Throws<Exception>(() => Read("R" + user.ToString("N")));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // The managing unit page (SetManageUnit) moves an employee out of post to another unit: the new current row keeps
        // his bill, which the dimission list joins, and the names and code the lists show and filter by.
        [Fact]
        public void Moving_an_employee_out_of_post_keeps_his_bill_and_the_units_code()
        {
            Guid employee = Guid.NewGuid(), first = Guid.NewGuid(), second = Guid.NewGuid(), bill = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '离职者', 2)", DbUtils.MakeGuidInParam("EM_ID", employee));
            foreach (Guid unit in new[] { first, second })
                DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, '部门')", DbUtils.MakeGuidInParam("ID", unit),
                    DbUtils.MakeNVarCharInParam("Code", "T." + unit.ToString("N"), 400));
            DbUtils.RunCommand("INSERT INTO Wf_biz_DimissionInfo (ID, EM_ID, IsValidStatus) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("ID", bill),
                DbUtils.MakeGuidInParam("EM_ID", employee));

            new OutOfPositionManageUnit().SetManageUnitForEmp(employee, first, "2", bill);
            OutOfPositionManageUnit.SetManageUnitForEmps(employee.ToString(), second, "2");

            DataRow current = new OutOfPositionManageUnit().GetCurManageUnit(employee).Rows[0];
            Assert.Equal(new object[] { bill, "离职者", "T." + second.ToString("N") },
                new object[] { current["ProcessID"], current["EmployeeName"], current["UnitCode"] });
            Assert.Equal(2, new OutOfPositionManageUnit().GetAllManageUnit(employee).Rows.Count);
            Assert.Equal("2", DbUtils.RunScalarCommand("SELECT OutOfPositionType FROM HR_V_Wf_Dimission WHERE ID = ?", DbUtils.MakeGuidInParam("ID", bill)));
        }
    }
}
