using System;
using System.Data;
using System.Linq;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// The F7 pick-lists as F7Select.aspx reaches them: F7Manager hands out a fresh search by type.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class F7ManagerTests
    {
        public F7ManagerTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void A_registered_type_gets_its_own_search_and_an_unknown_type_the_first_registered()
        {
            IF7Manager period = F7Manager.Instance.GetF7Search("gatherperiod");
            Assert.IsType<F7GatherPeriod>(period);
            Assert.NotSame(period, F7Manager.Instance.GetF7Search("gatherperiod"));
            Assert.IsType<F7Item>(F7Manager.Instance.GetF7Search("no-such-type"));
        }

        [Fact]
        public void The_gather_period_pick_list_gives_back_the_chosen_periods()
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_GatherPeriods (FID, FCode, FName, FStartDate, FEndDate) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeNVarCharInParam("FCode", "P01", 50), DbUtils.MakeNVarCharInParam("FName", "2026 H1", 100),
                DbUtils.MakeDateTimeInParam("FStartDate", new DateTime(2026, 1, 1)), DbUtils.MakeDateTimeInParam("FEndDate", new DateTime(2026, 6, 30)));

            DataTable chosen = F7Manager.Instance.GetF7Search("gatherperiod").GetLastSearchResult("'" + id + "'", null, null);
            Assert.Single(chosen.Rows);
            Assert.Equal("2026 H1", chosen.Rows[0]["FName"].ToString());
            Assert.Equal("2026-06-30", chosen.Rows[0]["FEndDate"].ToString());
            Assert.Equal(0, F7Manager.Instance.GetF7Search("gatherperiod").GetLastSearchResult("", null, null).Rows.Count);
        }

        // The teacher level's and the reserve's pick lists give back the chosen rows by their keys (the reserve's tables all have an ID).
        [Fact]
        public void The_teacher_level_and_reserve_pick_lists_give_back_the_chosen_rows()
        {
            Guid itemClass = Guid.NewGuid(), item = Guid.NewGuid(), reserve = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_Base_ItemClass (FItemClassID, FName) VALUES (?, '讲师级别')", DbUtils.MakeGuidInParam("FItemClassID", itemClass));
            DbUtils.RunCommand("INSERT INTO HR_Base_Item (FItemID, FItemClassID, FNumber, FName) VALUES (?, ?, '01', '高级讲师')",
                DbUtils.MakeGuidInParam("FItemID", item), DbUtils.MakeGuidInParam("FItemClassID", itemClass));
            DbUtils.RunCommand("INSERT INTO HR_MothballManpower (ID, FRemark) VALUES (?, '接替')", DbUtils.MakeGuidInParam("ID", reserve));
            XmlNode report = new XmlDocument().CreateElement("Report");

            DataTable level = F7Manager.Instance.GetF7Search("teacherlevel").GetLastSearchResult("'" + item + "'", report, null);
            Assert.Equal("高级讲师", level.Rows.Cast<DataRow>().Single()["FName"]);
            DataTable reserved = F7Manager.Instance.GetF7Search("reservedposition").GetLastSearchResult("'" + reserve + "'", report, null);
            Assert.Equal("接替", reserved.Rows.Cast<DataRow>().Single()["FRemark"]);
        }

        // 选择考核方案 within a company whose code has no dot (no parent company): its own solution, not another company's that that
        // company lets its subordinates see.
        [Fact]
        public void The_solution_pick_list_of_a_top_company_leaves_out_other_companies_solutions()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid gather = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_GatherPeriods (FID, FName, FStartDate, FEndDate) VALUES (?, '2026', ?, ?)", DbUtils.MakeGuidInParam("FID", gather),
                DbUtils.MakeDateTimeInParam("FStartDate", new DateTime(2026, 1, 1)), DbUtils.MakeDateTimeInParam("FEndDate", new DateTime(2026, 12, 31)));
            foreach (string code in new[] { "A" + tag, "B" + tag })
            {
                Guid unit = Guid.NewGuid(), solution = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID, FrameworkID) VALUES (?, ?, ?, 1, 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B')",
                    DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", code, 50), DbUtils.MakeNVarCharInParam("Name", "公司" + code, 50));
                DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, OrgUnitID, SubordinateView) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("ID", solution),
                    DbUtils.MakeNVarCharInParam("Name", "方案" + code, 100), DbUtils.MakeGuidInParam("OrgUnitID", unit));
                DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, FGatherPeriodID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                    DbUtils.MakeGuidInParam("SolutionID", solution), DbUtils.MakeGuidInParam("FGatherPeriodID", gather));
            }

            DataTable found = F7Manager.Instance.GetF7Search("appraisalsolution").GetSearchResult("", "", null, new[] { "A" + tag }, "", "");
            Assert.Equal(new[] { "方案A" + tag }, found.Rows.Cast<DataRow>().Select(r => r["SolutionName"].ToString()).Where(n => n.EndsWith(tag)).ToArray());
        }
    }
}
