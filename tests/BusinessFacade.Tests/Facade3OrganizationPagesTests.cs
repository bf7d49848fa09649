using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Xunit;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class Facade3OrganizationPagesTests
    {
        public Facade3OrganizationPagesTests()
        {
            TestDatabase.Connect();
        }

        private static readonly DateTime Today = DateTime.Today;

        // As the create/modify department pages do: the own code and the structure code are checked for use before the
        // department is created, the structure code is written after it, a changed code carries the sub-unit's code with
        // it; the detail pages list the direct sub-units, the principal positions within the user's ranges and the staff.
        [Fact]
        public void A_department_is_created_with_checked_codes_and_shows_its_sub_units_heads_and_staff()
        {
            string s = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid group = BusinessGroup.Create("集团" + s, Today, "G" + s, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            Guid company = Company.Create(group, "公司", Today, "C" + s, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            Assert.False(OrganizationalUnit.ExistSelfCode("D" + s));
            Assert.False(OrganizationalUnit.ExistK3UnitCode("K" + s));
            Guid department = Department.Create(company, "财务部", Today, Guid.Empty, "核算", "", "D" + s, Guid.Empty, "", "", "", "",
                Guid.Empty, Today, Today, Guid.Empty);
            OrganizationalUnit.CreateK3UnitCode(company, "K" + s);
            OrganizationalUnit.CreateK3UnitCode(department, "K" + s + ".01");
            Assert.True(OrganizationalUnit.ExistSelfCode("D" + s));
            Assert.True(OrganizationalUnit.ExistK3UnitCode("K" + s));

            OrganizationalUnit.ChangeK3UnitCode("K" + s, "N" + s);
            Assert.Equal("N" + s + ".01", OrganizationalUnit.GetOrganizationalUnit(department).K3UnitCode);
            Assert.False(OrganizationalUnit.ExistK3UnitCode("K" + s + ".01"));
            string max;
            OrganizationalUnit.GetCurMaxUnitCode("N" + s + ".", out max);
            Assert.Equal("01", max);
            OrganizationalUnit.GetCurMaxUnitCode("X" + s, out max);
            Assert.Equal("0", max);

            DataTable lower = OrganizationalUnit.GetLowerUnitByCategory(company, OrganizationalUnitCategory.Department);
            Assert.Equal(new[] { department }, lower.Rows.Cast<DataRow>().Select(r => (Guid)r["UnitID"]).ToArray());
            Assert.Empty(OrganizationalUnit.GetLowerUnitByCategory(group, OrganizationalUnitCategory.Department).Rows);
            Assert.Equal(3, OrganizationalUnit.GetOrganizationalUnit(group).UnitTotalLevels);

            Guid position = PrincipalPosition.Create("财务经理", department, Guid.Empty, 1, Guid.Empty);
            Guid emid = Employee.Create("f" + s, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "王五", "Code", "F" + s }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);
            OrganizationalUnit dept = OrganizationalUnit.GetOrganizationalUnit(department);
            Assert.Equal(1, dept.PrincipalPositions.Count);
            Assert.Equal(position, dept.PrincipalPositions[0].ID);
            CompanyCollection next = OrganizationalUnit.GetOrganizationalUnit(group).NextCompanies;
            Assert.Equal(1, next.Count);
            Assert.Equal(company, next[0].ID);
            string code = OrganizationalUnit.GetCode(company);
            Assert.Equal(position, (Guid)OrganizationalUnit.GetPrincipalPositionByUnitId(department, new[] { "" }).Rows[0]["positionid"]);
            Assert.Equal(1, OrganizationalUnit.GetPrincipalPositionByUnitId(department, new[] { code }).Rows.Count);
            Assert.Empty(OrganizationalUnit.GetPrincipalPositionByUnitId(department, new[] { "X" + s }).Rows);

            DataTable staff = OrganizationalUnit.GetEmployeeWithSubUnit(Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.OrganizationalUnitDB.AdminFrameworkID, company);
            Assert.Equal(new[] { emid }, staff.Rows.Cast<DataRow>().Select(r => (Guid)r["EM_ID"]).ToArray());
            DataRow member = OrganizationalUnit.GetOrganizationalUnit(group).UnitAllSubMembersDT.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { department, emid }, new[] { member["UnitID"], member["EMID"] });
            Guid admin = Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.OrganizationalUnitDB.AdminFrameworkID;
            Assert.Equal(department, OrganizationalUnit.GetSearchResult(admin, "财务部", new[] { code })[0].ID);
            Assert.Equal(0, OrganizationalUnit.GetSearchResult(admin, "财务部", new[] { "X" + s }).Count);
            Assert.Contains(OrganizationalUnit.GetAllUnitInfo().Rows.Cast<DataRow>(), r => (Guid)r["ID"] == department);
        }

        // The create-job page refuses a job name already used in the position system; the drop page quashes a category,
        // which then leaves the system's list.
        [Fact]
        public void A_job_name_is_refused_twice_in_a_position_system_and_a_quashed_category_leaves_the_list()
        {
            Guid system = Guid.NewGuid();
            string name = "会计" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid category = JobCategory.Create(system, "财务类", "1");
            Assert.False(JobCategory.IsExistJob(system, name));
            Job.Create(category, name, "", 1);
            Assert.True(JobCategory.IsExistJob(system, name));
            Assert.False(JobCategory.IsExistJob(Guid.NewGuid(), name));

            new JobCategory(category).Quash();
            Assert.Empty(JobCategory.List(system));
            Assert.False(JobCategory.IsExistJob(system, name));
        }

        // As the create/modify job-category pages do: the order typed on the page is saved with the category, and changing
        // it alone moves the category in the system's list.
        [Fact]
        public void A_job_category_takes_the_order_typed_on_the_page_and_a_new_order_moves_it_in_the_list()
        {
            Guid system = Guid.NewGuid();
            Guid first = JobCategory.Create(system, "管理类", "1");
            Guid second = JobCategory.Create(system, "技术类", "2");
            Assert.Equal(new[] { first, second }, JobCategory.List(system).Cast<JobCategory>().Select(c => c.ID));

            JobCategory category = new JobCategory(first);
            category.Index = 3;
            Assert.Equal(3, new JobCategory(first).Index);
            Assert.Equal("管理类", new JobCategory(first).Name);
            Assert.Equal(new[] { second, first }, JobCategory.List(system).Cast<JobCategory>().Select(c => c.ID));
        }
    }
}
