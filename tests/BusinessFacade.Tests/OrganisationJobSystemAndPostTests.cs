using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// The organisation jobs that the tries of 职务体系, PropPosition, 新建职位 and 编制 showed broken: a job system made on its
    /// page (JobSystemNew) is the company's; a post's properties read the employees of its upper post; a new post's
    /// headcount history starts at its creation; 编制 finds the system parameter PositionSetting.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class OrganisationJobSystemAndPostTests
    {
        private static readonly DateTime Today = DateTime.Today;
        private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
        private readonly Guid group, company;

        public OrganisationJobSystemAndPostTests()
        {
            TestDatabase.Connect();
            group = BusinessGroup.Create("集团" + suffix, Today, suffix.Substring(0, 4), Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            company = Company.Create(group, "公司" + suffix, Today, "C" + suffix, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
        }

        // JobSystemNew: the new job system is the company's own (JobCategoryNew saves categories under the company's key and
        // JobList reads them by it), and the company is its owner.
        [Fact]
        public void A_job_system_made_for_a_company_is_the_companys()
        {
            JobSystem.CreateJobSystem(company);
            Company c = (Company)OrganizationalUnit.GetOrganizationalUnit(company);
            Assert.NotEqual(Guid.Empty, c.PositionSystemKey);
            Assert.False(c.PositionSystemIsReferrence);
            Assert.Equal(c.PositionSystemKey, JobSystem.GetJobSystemByUnit(company).JobSystemID);
            Assert.Equal(company, JobSystem.GetOrgUnitByJobSystemKey(c.PositionSystemKey).ID);
        }

        // PropPosition: the upper post's holder is listed as a primary holder.
        [Fact]
        public void A_posts_upper_post_lists_its_employee()
        {
            Guid boss = PrincipalPosition.Create("经理", company, Guid.Empty, 1, Guid.Empty);
            Guid clerk = Position.Create("专员", company, Guid.Empty, 1, boss);
            Guid emid = Employee.Create("h" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "王五", "Code", "H" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, boss, Guid.Empty,
                Today, Today, Today, Today, Today, Today);

            HigherUpInfo[] ups = new Position(clerk).GetHigherUpList(boss);
            Assert.Equal(emid, Assert.Single(ups).EmployeeID);
            Assert.True(ups[0].IsPrimary);
        }

        // CreatePosition: the headcount history of a post made today is this year's row only.
        [Fact]
        public void A_new_posts_headcount_history_starts_in_its_creation_year()
        {
            Guid post = Position.CreateWithDescription("专员", company, Guid.Empty, 2, Guid.Empty, "", Today, Today.AddYears(1), 0, "");
            new PositionSettingHistory().SetPosSetttingHistory(post, 2, 2, Today);
            DataTable rows;
            DbUtils.RunSelectCommand("SELECT Year FROM ORG_PositionSettingHistory WHERE PositionID = ?", out rows,
                DbUtils.MakeGuidInParam("PositionID", post));
            Assert.Equal(Today.Year.ToString(), ((DataRow)Assert.Single(rows.Rows))["Year"].ToString());
        }

        // JobSetting's left tree (JobLeftTree, type 1) lists the job categories of the chosen business group only.
        [Fact]
        public void The_job_tree_lists_the_categories_of_the_chosen_group_only()
        {
            BusinessGroup.Create("他集团" + suffix, Today, "O" + suffix.Substring(0, 3), Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            Guid category = JobCategory.Create(((BusinessGroup)OrganizationalUnit.GetOrganizationalUnit(group)).PositionSystemKey, "类" + suffix, "1");
            object list = typeof(HrWebUIV92.OrganizationalManage.JobLeftTree).GetMethod("GetCategory",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(new HrWebUIV92.OrganizationalManage.JobLeftTree(), new object[] { group, "1" });
            Assert.Equal(category + "|类" + suffix, list);
        }

        // 编制 (PositionPositionSettingProperty) reads row 0 of the parameter: present, and "not allowed to exceed".
        [Fact]
        public void The_position_setting_parameter_is_there_for_the_quota_page()
        {
            DataTable dt = BaseInfo.GetSysParamValue("PositionSetting");
            Assert.Equal("0", dt.Rows[0]["FValue"].ToString());
        }
    }
}
