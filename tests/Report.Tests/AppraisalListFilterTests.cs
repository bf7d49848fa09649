using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// The objective and duty lists through the report filter (the menu's 职位工作职责完成度报表, 个人业务目标查询 … →
    /// Public/ReportFilter.aspx?Type=…): their definitions frame the advanced pages, whose condition saved in a scheme is what the lists read.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class AppraisalListFilterTests
    {
        private readonly Guid user = Guid.NewGuid(), solution = Guid.NewGuid(), first = Guid.NewGuid(), second = Guid.NewGuid();
        private readonly string account, token;

        public AppraisalListFilterTests()
        {
            TestDatabase.Connect();
            account = "o" + user.ToString("N").Substring(0, 8);
            token = user.ToString("N").Substring(0, 8);
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account) VALUES (?, ?)", G("ID", user), DbUtils.MakeNVarCharInParam("Account", account, 50));
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, MaxScore) VALUES (?, '年度考核', 100)", G("ID", solution));
            foreach (Guid period in new[] { first, second })
                DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name) VALUES (?, ?, ?)", G("ID", period), G("S", solution),
                    DbUtils.MakeNVarCharInParam("Name", period == first ? "上半年" : "下半年", 100));
        }

        private static IDbDataParameter G(string name, Guid value)
        {
            return DbUtils.MakeGuidInParam(name, value);
        }

        // A unit with a post held by an employee whose duty objective of the period was scored: returns the unit.
        private Guid Performer(string unitCode, string name, Guid period, out Guid post)
        {
            Guid unit = Guid.NewGuid(), employee = Guid.NewGuid(), objective = Guid.NewGuid(), activity = Guid.NewGuid(), procInst = Guid.NewGuid();
            post = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)", G("ID", unit), DbUtils.MakeVarCharInParam("Code", unitCode, 50),
                DbUtils.MakeNVarCharInParam("Name", name + "部", 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, UnitID, Name) VALUES (?, ?, '专员')", G("ID", post), G("U", unit));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 1)", G("EM_ID", employee), DbUtils.MakeNVarCharInParam("Name", name, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", G("E", employee), G("P", post));
            DbUtils.RunCommand("INSERT INTO AP_Objective (ID, Content, Weight, PerformerID, PeriodID, DutyID) VALUES (?, '招聘到岗率', 60, ?, ?, ?)",
                G("ID", objective), G("E", employee), G("P", period), G("D", Guid.NewGuid()));
            DbUtils.RunCommand("INSERT INTO AP_Objective_ProcInsts (ID, EmpID, PeriodID) VALUES (?, ?, ?)", G("ID", procInst), G("E", employee), G("P", period));
            DbUtils.RunCommand("INSERT INTO AP_Objective_Activities (ID, ProcInstID, NodeID, ActivityWeight) VALUES (?, ?, ?, 100)", G("ID", activity),
                G("P", procInst), G("N", Guid.NewGuid()));
            DbUtils.RunCommand("INSERT INTO AP_Objective_DetailData (ID, ActivityInstID, ObjectiveID, Point) VALUES (?, ?, ?, 80)", G("ID", Guid.NewGuid()),
                G("A", activity), G("O", objective));
            return unit;
        }

        // 职位工作职责完成度报表: the advanced page lists the archived solution and its periods; one chosen and saved as the default
        // ("solution~period~unit") is what the list reads, and its view gives the period's duties of the post (60% × 80% = 48%).
        [Fact]
        public void A_solution_and_period_saved_as_the_default_list_the_posts_duties_of_the_period()
        {
            Guid post, other;
            Performer("Q" + token, "张", first, out post);
            Performer("R" + token, "李", second, out other);
            foreach (Guid period in new[] { first, second })
                DbUtils.RunCommand("INSERT INTO APD_SolutionPeriod (PeriodID, SolutionID, SolutionName, ExamType) VALUES (?, ?, '年度考核', 0)",
                    G("P", period), G("S", solution));
            TestDatabase.SignIn(account);
            try
            {
                XmlDocument definition = new FilterXmlDoc(0, Guid.Empty).GetXmlDoc("PositionFinishDetailReport", account);
                Assert.Equal("../Appraisal/PositionFinishDetailReport_Advance.aspx", definition.SelectSingleNode("/ReportList/Report/HighLevel").InnerText);
                Assert.Contains(HistorySolution.GetHistorySolutionList(new[] { "KD01" }, 0).Cast<HistorySolution>(), s => s.Id == solution);
                ArrayList periods = HistorySolution.GetHistorySolution(solution).HistoryPeriods;
                Assert.Equal(new[] { first, second }.OrderBy(p => p), periods.Cast<HistoryPeriod>().Select(p => p.Id).OrderBy(p => p));

                Guid mine = Guid.NewGuid();
                FilterSchema.CreateSchema(mine, user, "上半年", "PositionFinishDetailReport", false, false, false,
                    SchemaContentParser.CreateSchema(solution + "~" + first + "~").OuterXml, "", "", "");
                FilterSchema.SetAsPersonalDefault(mine.ToString(), user.ToString(), "PositionFinishDetailReport");
                string[] chosen = SchemaSessionFactory.Instance.GetSchemaSession("PositionFinishDetailReport").SqlWhereAdvance.Split('~');
                Assert.Equal(solution, new Guid(chosen[0]));
                DataTable rows;
                DbUtils.RunSelectCommand("SELECT PositionID, DutyFinishRateString FROM v_Report_APD_PositionFinishDetail WHERE PeriodID = ? AND PositionID IN (?, ?)",
                    out rows, G("PeriodID", new Guid(chosen[1])), G("A", post), G("B", other));
                Assert.Equal(post, (Guid)Assert.Single(rows.Rows.Cast<DataRow>())["PositionID"]);
                Assert.Equal("48.00%", rows.Rows[0]["DutyFinishRateString"]);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // 个人业务目标查询 and the lists that read its advanced condition frame ObjectiveReportHighLevel (评分查询 its _Select page, its
        // statistics _Advance); a unit chosen ("~~unit name,id~period name~period ids~solution") and saved as the default: the list takes
        // the unit's code and lists its performers' objectives only.
        [Fact]
        public void A_unit_saved_as_the_default_narrows_the_objectives_to_its_performers()
        {
            Guid post;
            Guid unit = Performer("S" + token, "王", first, out post);
            Performer("T" + token, "赵", first, out post);
            TestDatabase.SignIn(account);
            try
            {
                foreach (string type in new[] { "ObjectiveReport", "ObjectiveUnitReport", "ObjectiveDetailReport", "EmployeeDutyDetailReport" })
                    Assert.Equal("../Appraisal/ObjectiveReportHighLevel.aspx", new FilterXmlDoc(0, Guid.Empty).GetXmlDoc(type, account).SelectSingleNode("/ReportList/Report/HighLevel").InnerText);
                XmlNode score = new FilterXmlDoc(0, Guid.Empty).GetXmlDoc("AppraisalScorePersonalReport", account).SelectSingleNode("/ReportList/Report");
                Assert.Equal("../Appraisal/AppraisalScorePersonalReport_Select.aspx", score.SelectSingleNode("HighLevel").InnerText);
                Assert.Equal("../Appraisal/AppraisalScorePersonalReport_Advance.aspx", score.SelectSingleNode("StatisticMode").InnerText);

                Guid mine = Guid.NewGuid();
                FilterSchema.CreateSchema(mine, user, "王部", "ObjectiveReport", false, false, false,
                    SchemaContentParser.CreateSchema("~~王部," + unit + "~上半年~" + first + "~solution").OuterXml, "", "", "");
                FilterSchema.SetAsPersonalDefault(mine.ToString(), user.ToString(), "ObjectiveReport");
                string[] chosen = SchemaSessionFactory.Instance.GetSchemaSession("ObjectiveReport").SqlWhereAdvance.Split('~');
                string code = OrganizationalUnit.GetOrganizationalUnit(new Guid(chosen[2].Split(',')[1])).Code;
                DataTable rows;
                DbUtils.RunSelectCommand("SELECT EName FROM v_Report_Objective WHERE UCode LIKE ? AND PeriodID = ?", out rows,
                    DbUtils.MakeVarCharInParam("UCode", code + "%", 50), G("PeriodID", new Guid(chosen[4])));
                Assert.Equal("王", Assert.Single(rows.Rows.Cast<DataRow>())["EName"]);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
