using System;
using System.Data;
using System.Linq;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// The competency match report's filter (CompetencyMatchReport's 过滤 → Public/ReportFilter.aspx?Type=CompetencyMatchReport):
    /// its definition frames the advanced page, which lists the chosen post's competencies with a comparison to set on each.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class CompetencyMatchFilterTests
    {
        public CompetencyMatchFilterTests()
        {
            TestDatabase.Connect();
        }

        private static IDbDataParameter G(string name, Guid value)
        {
            return DbUtils.MakeGuidInParam(name, value);
        }

        [Fact]
        public void The_filter_frames_the_advanced_page_which_lists_the_posts_competencies_with_a_comparison()
        {
            XmlDocument definition = new FilterXmlDoc(0, Guid.Empty).GetXmlDoc("CompetencyMatchReport", "administrator");
            Assert.Equal("../CMPManage/CompetencyMatchReportAdvance.aspx", definition.SelectSingleNode("/ReportList/Report/HighLevel").InnerText);

            Guid category = Guid.NewGuid(), post = Guid.NewGuid(), level = Guid.NewGuid();
            Guid[] competencies = { Guid.NewGuid(), Guid.NewGuid() };
            DbUtils.RunCommand("INSERT INTO HR_CMP_CompetencyCategory (ID, Name, Code, FullName) VALUES (?, '专业素质', 'Z9', '专业素质')", G("ID", category));
            DbUtils.RunCommand("INSERT INTO HR_CMP_CompetencyLevel (ID, Name, Index_) VALUES (?, '中级', 2)", G("ID", level));
            for (int i = 0; i < 2; i++)
            {
                DbUtils.RunCommand("INSERT INTO HR_CMP_Competency (ID, CategoryID, Code, Content) VALUES (?, ?, ?, ?)", G("ID", competencies[i]), G("C", category),
                    DbUtils.MakeVarCharInParam("Code", "Z9" + i, 20), DbUtils.MakeNVarCharInParam("Content", "素质" + i, 50));
                DbUtils.RunCommand("INSERT INTO HR_CMP_PositionCompetency (ID, PositionID, CompetencyID, LevelID) VALUES (?, ?, ?, ?)",
                    G("ID", Guid.NewGuid()), G("P", post), G("C", competencies[i]), G("L", level));
            }

            // As CompetencyMatchReportAdvance builds its grid: the category's name and a comparison that it sets on each row.
            DataTable rows = PositionCompetency.List(post);
            Assert.Equal(competencies, rows.Rows.Cast<DataRow>().Select(r => (Guid)r["CompetencyID"]).ToArray());
            Assert.All(rows.Rows.Cast<DataRow>(), r => Assert.Equal("专业素质", r["CategoryName"]));
            rows.Rows[1]["CompareMethod"] = int.Parse("4");
            Assert.Equal(new[] { 0, 4 }, rows.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["CompareMethod"])).ToArray());
        }
    }
}
