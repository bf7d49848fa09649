using System;
using System.Data;
using System.Web;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// 素质明细表, 素质统计表 and 职位素质查询 through the report filter (menu → Public/ReportFilter.aspx?Type=…): each definition
    /// frames the advanced page that the list's 过滤 named, whose condition saved in a scheme is what the list reads.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class CompetencyReportFilterTests
    {
        public CompetencyReportFilterTests()
        {
            TestDatabase.Connect();
        }

        private static IDbDataParameter G(string name, Guid value)
        {
            return DbUtils.MakeGuidInParam(name, value);
        }

        // A unit and a competency chosen on PositionCompetencyFilter ("unit codes~names~competency~name"), saved as the personal
        // default: PositionCompetencyView reads them back and lists the unit's posts that require the competency.
        [Fact]
        public void The_competency_lists_frame_their_advanced_pages_and_a_unit_chosen_narrows_the_posts()
        {
            Guid user = Guid.NewGuid(), unit = Guid.NewGuid(), other = Guid.NewGuid(), competency = Guid.NewGuid();
            string account = "c" + user.ToString("N").Substring(0, 8), code = "C" + user.ToString("N").Substring(0, 8);
            foreach (string[] t in new[] { new[] { "CompetencyDetailReport", "CompetencyDetailReportAdvance" },
                new[] { "CompetencyStatisticReport", "CompetencyStatisticReportAdvance" }, new[] { "PositionCompetencyView", "PositionCompetencyFilter" } })
                Assert.Equal("../CMPManage/" + t[1] + ".aspx", new FilterXmlDoc(0, Guid.Empty).GetXmlDoc(t[0], account).SelectSingleNode("/ReportList/Report/HighLevel").InnerText);

            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account) VALUES (?, ?)", G("ID", user), DbUtils.MakeNVarCharInParam("Account", account, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, '财务部'), (?, ?, '其他')", G("ID", unit),
                DbUtils.MakeVarCharInParam("Code", code, 50), G("O", other), DbUtils.MakeVarCharInParam("C2", code + ".1", 50));
            foreach (Guid u in new[] { unit, other })
            {
                Guid post = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO ORG_Position (ID, UnitID, Name) VALUES (?, ?, '会计')", G("ID", post), G("U", u));
                DbUtils.RunCommand("INSERT INTO HR_CMP_PositionCompetency (ID, PositionID, CompetencyID) VALUES (?, ?, ?)", G("ID", Guid.NewGuid()), G("P", post), G("C", competency));
            }
            TestDatabase.SignIn(account);
            try
            {
                // As the filter page saves the advanced page's GetHighLevels() with the system default's From.
                XmlDocument content = SchemaContentParser.CreateSchema(code + "~财务部~" + competency + "~团队合作");
                content.SelectSingleNode("/Schema/From/FromTable").InnerText = "HR_V_PositonCompetencyResultView";
                Guid mine = Guid.NewGuid();
                FilterSchema.CreateSchema(mine, user, "财务部", "PositionCompetencyView", false, false, false, content.OuterXml, "", "", "");
                FilterSchema.SetAsPersonalDefault(mine.ToString(), user.ToString(), "PositionCompetencyView");

                // As PositionCompetencyView.GetDataSource reads it: the competency (part 2) of the units whose code is in part 0.
                SchemaContentParser parser = new SchemaContentParser(SchemaSessionFactory.Instance.GetSchemaSession("PositionCompetencyView").SchemaContent, true);
                string[] para = parser.Advance.InnerText.Split('~');
                DataTable rows;
                DbUtils.RunSelectCommand("SELECT * " + parser.Sql + " WHERE CompetencyID = ? AND UnitCode = ?", out rows, G("C", new Guid(para[2])),
                    DbUtils.MakeVarCharInParam("Code", para[0], 50));
                Assert.Equal("财务部", rows.Rows[0]["UnitName"]);
                Assert.Equal(1, rows.Rows.Count);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
