using System;
using System.Data;
using System.Web;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// The appraisal result and progress lists through the report filter (menu 绩效考核结果报表, 绩效考核进度跟踪表, … →
    /// Public/ReportFilter.aspx?Type=…): each definition frames the advanced page that the list's 过滤 opened, and the condition
    /// that page hands over, saved in a scheme and chosen, is what the list reads.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class AppraisalResultFilterTests
    {
        // The seeded employee 张三 (post 人事专员 of 人事部).
        private const string Employee = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301", Post = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0201";
        private readonly Guid user = Guid.NewGuid(), solution = Guid.NewGuid();
        private readonly string account;

        public AppraisalResultFilterTests()
        {
            TestDatabase.Connect();
            account = "a" + user.ToString("N").Substring(0, 8);
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account) VALUES (?, ?)", G("ID", user), DbUtils.MakeNVarCharInParam("Account", account, 50));
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, ExamType, MaxScore) VALUES (?, '年度考核', 0, 100)", G("ID", solution));
        }

        private static IDbDataParameter G(string name, object id)
        {
            return DbUtils.MakeGuidInParam(name, new Guid(id.ToString()));
        }

        private static void Frames(string type, string advancePage)
        {
            XmlDocument definition = new FilterXmlDoc(0, Guid.Empty).GetXmlDoc(type, "administrator");
            Assert.Equal(advancePage, definition.SelectSingleNode("/ReportList/Report/HighLevel").InnerText);
        }

        // As the filter page saves the advanced page's GetHighLevels() (keeping the chosen system default's StatMode) and makes
        // the scheme the personal default; the list then reads it with GetSchemaSession(Type).
        private SchemaSession Choose(string type, string advance)
        {
            XmlDocument content = SchemaContentParser.CreateSchema(advance);
            content.DocumentElement.SelectSingleNode("StatMode").InnerXml = FilterSchema.GetDefaultSchema(type).Content.SelectSingleNode("/Schema/StatMode").InnerXml;
            Guid id = Guid.NewGuid();
            FilterSchema.CreateSchema(id, user, id.ToString("N"), type, false, false, false, content.OuterXml, "", "", "");
            FilterSchema.SetAsPersonalDefault(id.ToString(), user.ToString(), type);
            return SchemaSessionFactory.Instance.GetSchemaSession(type);
        }

        // 绩效考核结果报表: a scheme of one period ("period~…~period id~name~~", AppraisalReport_Advance's) lists that period's
        // results (AppraisalReport's "PeriodID In" of field 6), a second scheme the other period's.
        [Fact]
        public void A_period_scheme_chosen_lists_that_periods_results_and_a_second_the_others()
        {
            Frames("AppraisalReport", "../Appraisal/AppraisalReport_Advance.aspx?advance=menuPersonal");
            Frames("AppraisalResultReport", "../Appraisal/AppraisalResultReport_Advance.aspx?advance=menu");
            Frames("AppraisalResultOrgUnitReport", "../Appraisal/AppraisalResultOrgUnitReport_Advance.aspx?advance=menuOrgUnit");
            Guid[] periods = { Guid.NewGuid(), Guid.NewGuid() };
            for (int i = 0; i < 2; i++)
            {
                DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name) VALUES (?, ?, '周期')", G("ID", periods[i]), G("S", solution));
                DbUtils.RunCommand("INSERT INTO AP_Gather (ID, PeriodID, EmpID, TotalScore) VALUES (?, ?, ?, ?)", G("ID", Guid.NewGuid()), G("P", periods[i]),
                    G("E", Employee), DbUtils.MakeDecimalInParam("T", 80m + i));
            }
            TestDatabase.SignIn(account);
            try
            {
                for (int i = 0; i < 2; i++)
                {
                    SchemaSession session = Choose("AppraisalReport", "period~~~~~~" + periods[i] + "~周期~~");
                    string[] advance = session.SqlWhereAdvance.Split('~');
                    Assert.Equal(new[] { "period", "" }, new[] { advance[0], advance[9] });
                    Assert.Equal(5, new SchemaContentParser(session.SchemaContent, false).StatMode.InnerText.Split('~').Length);
                    DataTable rows = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.RunSqlCommand(
                        "Select PeriodID, TotalScore From v_Report_Appraisal Where SolutionID = '" + solution + "' AND PeriodID In ('" + advance[6] + "')");
                    Assert.Equal(1, rows.Rows.Count);
                    Assert.Equal(80m + i, Convert.ToDecimal(rows.Rows[0]["TotalScore"]));
                }
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // 绩效考核进度跟踪表 (and 360度自选评估进度跟踪表, on the same advanced page): a scheme of one unit ("~~unit,id~~~",
        // ProcessControlReport_Advance's) lists the performers of units whose code starts with the unit's.
        [Fact]
        public void A_unit_scheme_chosen_lists_the_progress_of_that_units_performers()
        {
            Frames("ProcessControlReport", "../Appraisal/ProcessControlReport_Advance.aspx?advance=menuPersonal");
            Frames("EmpCustomSurveyReport", "../Appraisal/ProcessControlReport_Advance.aspx?advance=menuCustomSurvey");
            Guid unit = Guid.NewGuid(), post = Guid.NewGuid(), employee = Guid.NewGuid(), period = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, '财务部')", G("ID", unit), DbUtils.MakeVarCharInParam("Code", "F" + user.ToString("N").Substring(0, 8), 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, UnitID, Name) VALUES (?, ?, '会计')", G("ID", post), G("U", unit));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '李四', 1)", G("EM_ID", employee));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", G("E", employee), G("P", post));
            DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name) VALUES (?, ?, '周期')", G("ID", period), G("S", solution));
            foreach (Guid performer in new[] { new Guid(Post), post })
                DbUtils.RunCommand("INSERT INTO AP_Solution_Performers (id, solution_id, position_id, FObjectType) VALUES (?, ?, ?, 1)", G("ID", Guid.NewGuid()),
                    G("S", solution), G("P", performer));
            TestDatabase.SignIn(account);
            try
            {
                string[] advance = Choose("ProcessControlReport", "~~财务部," + unit + "~~~").SqlWhereAdvance.Split('~');
                // As ProcessControlReport turns field 2 into "D.Code Like" the unit's code.
                string code = OrganizationalUnit.GetOrganizationalUnit(new Guid(advance[2].Split(',')[1])).Code;
                DataTable rows = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.RunSqlCommand("Select EmpID, Name From v_Report_Appraisal_Process Where PeriodID = '" + period +
                    "' AND OrgUnitID In (Select D.ID From ORG_Unit D Where D.Code Like '" + code + "%')");
                Assert.Equal(1, rows.Rows.Count);
                Assert.Equal(employee, (Guid)rows.Rows[0]["EmpID"]);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
