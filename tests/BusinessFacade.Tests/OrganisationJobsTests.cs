using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    // The organisation jobs that no other test takes: a department changed on its page, a position's
    // description given duties and skills, and the reserve talents listed by unit.
    [Collection(TestDatabase.Collection)]
    public class OrganisationJobsTests
    {
        public OrganisationJobsTests()
        {
            TestDatabase.Connect();
        }

        private static readonly DateTime Today = DateTime.Today;

        private static Guid NewCompany(string s)
        {
            return Company.Create(Guid.Empty, "公司" + s, Today, "C" + s, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
        }

        // As ModifyDepartment saves: the department's name, responsibility and contacts are updated and its new name is
        // recorded in the unit's changing history (ChangingHistoryView).
        [Fact]
        public void A_department_changed_on_its_page_keeps_its_new_name_and_contacts_and_records_the_change()
        {
            string s = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid department = Department.Create(NewCompany(s), "培训部", Today, Guid.Empty, "培训", "", "P" + s, Guid.Empty, "", "", "", "",
                Guid.Empty, Today, Today, Guid.Empty);
            Department value = new Department(department);
            value.Update("新员工培训部", Today, "P" + s, Guid.Empty, "入职培训", "", "010-62005678", "", "train@example.com");
            OrgUnitRecoder recorder = new OrgUnitRecoder();
            recorder.UpdateName(value, "培训部", "新员工培训部");
            recorder.Record();

            Department changed = new Department(department);
            Assert.Equal(new[] { "新员工培训部", "入职培训", "010-62005678" }, new[] { changed.Name, changed.Responsibility, changed.Telephone });
            Assert.Single(OrgUnitRecoder.List(department));
        }

        // As CreatePosition and the description page's dialogs save: a position made with its description takes duties
        // (PositionDescDutyAdd; a serial number already used is refused) and skills of a skill category (PositionDescAddSkill).
        [Fact]
        public void A_positions_description_takes_duties_and_skills()
        {
            string s = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid position = Position.CreateWithDescription("培训专员", NewCompany(s), Guid.Empty, 2, Guid.Empty, "X" + s, Today,
                DateTime.MinValue, 0, "");
            Guid description = new Position(position).Description.ID;
            PositionDescDuty.Create(description, s + "1", "制订年度培训计划", 60);
            PositionDescDuty.Create(description, s + "2", "组织新员工入职培训", 40);
            Assert.True(PositionDescDuty.Exists(s + "1"));
            Guid category = SkillCategory.Create(Guid.NewGuid(), "培训能力" + s);
            Guid skill = Skill.Create(category, "课程设计");
            new Position(position).Description.AddSkill(skill, 3, 2);

            PositionDescription read = new Position(position).Description;
            Assert.Equal(new[] { "制订年度培训计划", "组织新员工入职培训" },
                read.Duties.Cast<PositionDescDuty>().OrderBy(d => d.SerialNo).Select(d => d.Description).ToArray());
            Assert.Equal(new[] { skill }, read.Skills.Cast<Skill>().Select(k => k.ID).ToArray());
        }

        // The reserve talents by unit (ReserveManage/EmployeeList?UnitID=…): a talent is listed under the unit of the post he
        // may take over and under the units above it, not under another unit.
        [Fact]
        public void A_reserve_talent_is_listed_under_the_unit_of_his_relay_post()
        {
            string s = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid company = NewCompany(s);
            Guid department = Department.Create(company, "培训部", Today, Guid.Empty, "", "", "P" + s, Guid.Empty, "", "", "", "",
                Guid.Empty, Today, Today, Guid.Empty);
            Guid post = PrincipalPosition.Create("培训专员", department, Guid.Empty, 1, Guid.Empty);
            Guid emid = Employee.Create("r" + s, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "赵六", "Code", "R" + s }, 1, 3, Today, Today.AddMonths(3), Today,
                PrincipalPosition.Create("专员", company, Guid.Empty, 1, Guid.Empty), Guid.Empty, Today, Today, Today, Today, Today, Today);
            DbUtils.RunCommand("INSERT INTO HR_MothballManpower (ID, EM_ID, FRelayPositionID, FPositionOrder) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", emid), DbUtils.MakeGuidInParam("Post", post));

            foreach (Guid unit in new[] { department, company })
            {
                DataRow row = Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem.MothballManpower.GetReserveListByUnitID(unit).Rows.Cast<DataRow>().Single();
                Assert.Equal(new[] { "赵六", "培训专员", "培训部" }, new[] { row["EmployeeName"], row["RelayPositionName"], row["UnitName"] }
                    .Select(v => v.ToString()).ToArray());
            }
            Assert.Empty(Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem.MothballManpower.GetReserveListByUnitID(NewCompany(s + "x")).Rows);
        }
    }
}
