using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Web;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// The organisation jobs that the tries of 新建职位 and 编制 showed broken: a new post gets the job chosen under its 职务类别;
    /// a post's headcount page (PositionPositionSettingProperty) reads its figures from HR_SP_PositionOwnerCount.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class OrganisationPostJobAndHeadcountTests
    {
        public OrganisationPostJobAndHeadcountTests()
        {
            TestDatabase.Connect();
        }

        // 新建职位 (CreatePosition) fills its 职务 list (lbJobs) in ddljc's SelectedIndexChanged: the 职务类别 list must post back
        // when the user chooses a category, or the list stays empty and the post is saved without a job.
        [Fact]
        public void CreatePositions_job_category_posts_back_so_its_jobs_are_listed()
        {
            Assert.NotNull(typeof(HrWebUIV92.OrganizationalManage.CreatePosition).GetMethod("ddljc_SelectedIndexChanged",
                BindingFlags.NonPublic | BindingFlags.Instance));
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "web", "OrganizationalManage", "CreatePosition.aspx")))
                dir = dir.Parent;
            string markup = File.ReadAllText(Path.Combine(dir.FullName, "web", "OrganizationalManage", "CreatePosition.aspx"));
            Assert.Matches(new Regex("<asp:DropDownList id=\"ddljc\"[^>]*AutoPostBack=\"True\"", RegexOptions.IgnoreCase), markup);
        }

        // 编制 of a post with a quota of 1, held by one employee in service who has a resignation in the flow: the page's row
        // (GetRowData) is the post's unit and name, then its 35 figures under the headers: 编制 1, 目前统计人数 1, 即将辞职 1,
        // 即将离职统计人数 1, 应有统计人数 0, 即将到职统计人数 0.
        [Fact]
        public void The_headcount_page_shows_the_posts_figures_with_a_pending_resignation()
        {
            Guid unit = Guid.NewGuid(), position = Guid.NewGuid(), emid = Guid.NewGuid();
            string code = "H" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, FullName, StatusID) VALUES (?, ?, '编制部', '集团_编制部', 1)",
                DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", code, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Code, Name, UnitID, Number_, IsAllowExceed, IsDelete) VALUES (?, ?, '专员', ?, 1, 0, 0)",
                DbUtils.MakeGuidInParam("ID", position), DbUtils.MakeNVarCharInParam("Code", code + ".01", 50), DbUtils.MakeGuidInParam("UnitID", unit));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '职员', 1)", DbUtils.MakeGuidInParam("EM_ID", emid));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("EmID", emid),
                DbUtils.MakeGuidInParam("PositionID", position));
            DbUtils.RunCommand("INSERT INTO Wf_biz_DimissionInfo (ID, EM_ID, IsValidStatus, PositionID) VALUES (?, ?, 0, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", emid), DbUtils.MakeGuidInParam("PositionID", position));

            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("PositionPositionSettingProperty.aspx",
                "http://127.0.0.1/OrganizationalManage/PositionPositionSettingProperty.aspx", "positionID=" + position), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            try
            {
                var page = new HSWebUI.OrganizationalManage.PositionPositionSettingProperty();
                Type type = page.GetType();
                const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;
                type.GetProperty("PositionId", Own).SetValue(page, position.ToString());
                type.GetField("m_dtSource", Own).SetValue(page, type.GetMethod("GetDataSource", Own).Invoke(page, null));
                string[] row = ((string)type.GetMethod("GetRowData", Own, null, new[] { typeof(int) }, null).Invoke(page, new object[] { 0 })).Split('|');

                Assert.Equal(3 + 35 + 1, row.Length);
                Assert.Equal(new[] { position.ToString(), "集团_编制部", "专员", "1", "1" }, new[] { row[0], row[1], row[2], row[3], row[4] });
                Assert.Equal(new[] { "0", "1", "1", "0" }, new[] { row[7], row[13], row[25], row[37] });
            }
            finally { HttpContext.Current = null; }
        }
    }
}
