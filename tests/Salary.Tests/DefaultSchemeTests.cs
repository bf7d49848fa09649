using System;
using System.Data;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// The salary edit and report pages read their scheme with SchemaSessionFactory.GetSchemaSession(Type): without one
    /// that a filter page saved, the system default of their type (db/schema/017-salary.sql); grade calculation
    /// (GetDataForClient calculGradeCheck, clculateGrade) takes the seeded grade scheme.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class DefaultSchemeTests
    {
        private static readonly Guid GradeScheme = new Guid("B5D0A0E1-39A1-4C39-8A17-000000000010");

        public DefaultSchemeTests()
        {
            TestDatabase.Connect();
        }

        // A record in a grade version shows in the grade edit page and the value statistic with the default scheme; the
        // seeded grade scheme names a grade version, a standard and a rule that exist, takes the employees of the
        // user's range, and its check finds a property by the table and field its project entries give.
        [Fact]
        public void Salary_pages_and_grade_calculation_run_with_the_seeded_schemes()
        {
            SalarySetup s = new SalarySetup();
            Guid grade = s.NewVersion(2), record = Guid.NewGuid();
            new DefSLItemGrade().InertSalaryHistory(record, Guid.Empty, s.Employees[0], grade, 0, Guid.Empty);
            string account = TestDatabase.Unique("u");
            DbUtils.RunCommand("insert into HRMS_Users (ID, Account) values (?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeNVarCharInParam("Account", account, 50));
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(account), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                foreach (string type in new[] { "SLDefSalaryEdit", "SLRptDefGradeDetail", "SLRptDefValueDetail", "SLPointSTDetail", "SLSalaryDataToPA" })
                    Assert.NotNull(SchemaSessionFactory.Instance.GetSchemaSession(type).SchemaContent);
                SchemaSession edit = SchemaSessionFactory.Instance.GetSchemaSession("SLDefGradeEdit");
                DataRow[] rows = new SLGradeModify().GetKDSpreadDataA(edit.SqlSelect, edit.SqlWhere, edit.SqlOrder, edit.SqlWhereAdvance, null)
                    .Select("FID = '" + record + "'");
                Assert.Equal(s.Code + "员工0", rows[0]["HR_V_SLDefGradeCalc_EmployeeInfo.Name"]);
                SchemaSession stat = SchemaSessionFactory.Instance.GetSchemaSession("SLRptDefValueStatistic");
                string cols = null;
                DataTable statistic = new SLReport().GetSLValueStatisticDt("SLRptDefValueStatistic", stat.SqlSelect, stat.SqlWhere, stat.SqlOrder,
                    stat.SqlWhereAdvance, stat.SqlStatistic, ref cols, null);
                Assert.Equal(1, statistic.Select("FGroup = '" + s.Code + "员工0'")[0]["FCount"]);
            }
            finally
            {
                HttpContext.Current = null;
            }

            FilterSchema scheme = new FilterSchema(GradeScheme);
            string[] highLevels = scheme.HighLevels.Split('~');
            DefSLItemGrade grading = new DefSLItemGrade();
            Assert.Equal(2, grading.GetVerList(highLevels[10]).Rows[0]["FVerType"]);
            Assert.Equal(1, grading.GetVerList(highLevels[11]).Rows[0]["FVerType"]);
            Assert.True(new SLFormula().IsFormulaExists(new Guid(highLevels[12])));
            Assert.Single(grading.GetEmsListBySchemaID(GradeScheme, new Guid(highLevels[10]), "").Select("EM_ID = '" + s.Employees[1] + "'"));
            Assert.Equal(4, scheme.Projects.Split(',').Length);
            Assert.True(grading.IsDefPropExist("HM_Employees", "[Code]"));
            Assert.False(grading.IsDefPropExist("HM_Employees", "NoSuchField"));
        }
    }
}
