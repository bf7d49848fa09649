using System;
using System.Data;
using System.Web;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// The 360° statistics through the report filter (menu 360度评估统计表 → Public/ReportFilter.aspx?Type=EmpSurveyStatisticReport):
    /// its definition frames EmpSurveyStatisticReport_Advance, whose condition saved in a scheme is what the report reads.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class EmpSurveyStatisticFilterTests
    {
        public EmpSurveyStatisticFilterTests()
        {
            TestDatabase.Connect();
        }

        private static IDbDataParameter G(string name, Guid value)
        {
            return DbUtils.MakeGuidInParam(name, value);
        }

        // A unit, a period and a questionnaire chosen, no employee: saved as the personal default, the report splits the
        // condition ("unit|name|period|name|employees|names|questionnaire|name") and lists the period's surveyed employees of the unit.
        [Fact]
        public void A_period_and_a_questionnaire_saved_as_the_default_give_the_report_its_condition_and_employees()
        {
            Guid user = Guid.NewGuid(), solution = Guid.NewGuid(), unit = Guid.NewGuid(), post = Guid.NewGuid(), employee = Guid.NewGuid(), period = Guid.NewGuid(), questionary = Guid.NewGuid();
            string account = "s" + user.ToString("N").Substring(0, 8), code = "S" + user.ToString("N").Substring(0, 8);
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account) VALUES (?, ?)", G("ID", user), DbUtils.MakeNVarCharInParam("Account", account, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, '调查部')", G("ID", unit), DbUtils.MakeVarCharInParam("Code", code, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, UnitID, Name) VALUES (?, ?, '专员')", G("ID", post), G("U", unit));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '被评人', 1)", G("EM_ID", employee));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", G("E", employee), G("P", post));
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name) VALUES (?, '360')", G("ID", solution));
            DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID) VALUES (?, ?)", G("ID", period), G("S", solution));
            DbUtils.RunCommand("INSERT INTO AP_Survey_EmpMain (ID, PeriodID, EmpID, ExamType) VALUES (?, ?, ?, 0)", G("ID", Guid.NewGuid()), G("P", period), G("E", employee));
            TestDatabase.SignIn(account);
            try
            {
                XmlDocument definition = new FilterXmlDoc(0, Guid.Empty).GetXmlDoc("EmpSurveyStatisticReport", account);
                Assert.Equal("../Appraisal/EmpSurveyStatisticReport_Advance.aspx", definition.SelectSingleNode("/ReportList/Report/HighLevel").InnerText);

                // As the filter page saves the advanced page's GetHighLevels() and makes the scheme the personal default.
                string advance = unit + "|调查部|" + period + "|2025年度|||" + questionary + "|领导力问卷";
                Guid mine = Guid.NewGuid();
                FilterSchema.CreateSchema(mine, user, "mine", "EmpSurveyStatisticReport", false, false, false, SchemaContentParser.CreateSchema(advance).OuterXml, "", "", "");
                FilterSchema.SetAsPersonalDefault(mine.ToString(), user.ToString(), "EmpSurveyStatisticReport");
                Assert.Equal(advance, new FilterSchema(mine).HighLevels);

                // As EmpSurveyStatisticReport.GetWhereAdvance reads it: no employee chosen takes the period's of the unit.
                string[] parts = SchemaSessionFactory.Instance.GetSchemaSession("EmpSurveyStatisticReport").SqlWhereAdvance.Split('|');
                Assert.Equal(questionary, new Guid(parts[6]));
                DataTable employees = SurveyEmployee.EmpFromPeriod(new Guid(parts[2]), new[] { code });
                Assert.Equal(employee, (Guid)employees.Rows[0]["ID"]);
                Assert.Equal("被评人", employees.Rows[0]["EName"]);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
