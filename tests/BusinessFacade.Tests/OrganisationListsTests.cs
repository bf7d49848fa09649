using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Xunit;

namespace BusinessFacade.Tests
{
    // The organisation lists that no other test takes: the group's skill
    // catalogue, the title levels, the change-history search, and the seeded units as the unit pages read them.
    [Collection(TestDatabase.Collection)]
    public class OrganisationListsTests
    {
        private static readonly DateTime Today = DateTime.Today;
        private static readonly Guid Company = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101");
        private static readonly Guid HrDepartment = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0102");
        private readonly string s = Guid.NewGuid().ToString("N").Substring(0, 6);

        public OrganisationListsTests()
        {
            TestDatabase.Connect();
        }

        // SkillList (JobSetting's 技能) lists the group's categories with their skills; CreateSkill and ModifySkill refuse a
        // name the category's skills have, ModifySkill renames one.
        [Fact]
        public void A_skill_category_lists_its_skills_after_one_is_renamed()
        {
            BusinessGroup group = (BusinessGroup)OrganizationalUnit.GetBusinessGroup();
            Guid category = SkillCategory.Create(group.PositionSystemKey, "办公软件" + s);
            Skill.Create(category, "Excel");
            Guid word = Skill.Create(category, "Word");

            new Skill(word).Update("Word 2016");

            SkillCategory listed = group.SkillCategorys.Cast<SkillCategory>().Single(c => c.ID == category);
            Assert.Equal(new[] { "Excel", "Word 2016" }, listed.Skills.Cast<Skill>().Select(k => k.Name).OrderBy(n => n).ToArray());
            Assert.Equal(category, new Skill(word).Category.ID);
        }

        // PositionTitleLevelList (职称体系's 职称级别) lists the levels; CreatePositionTitleLevel refuses a name in use and
        // ModifyPositionTitleLevel changes one's description.
        [Fact]
        public void A_title_level_is_added_once_and_changed()
        {
            Assert.True(SpecialLevel.Create("中级" + s, "中级职称"));
            Assert.False(SpecialLevel.Create("中级" + s, "又一个"));
            SpecialLevel level = SpecialLevel.GetAllLevels().Cast<SpecialLevel>().Single(l => l.Name == "中级" + s);
            level.Description = "工程师等中级职称";
            Assert.True(level.Update());

            Assert.Equal("工程师等中级职称", SpecialLevel.GetAllLevels().Cast<SpecialLevel>().Single(l => l.ID == level.ID).Description);
        }

        // 变更历史查询: ChangingHistoryFilter (Type 3) hands back its query of the units whose records match, within the user's
        // range; EmployeeLeftList runs it (DefaultRecoder.LoadData) and lists the moved unit.
        [Fact]
        public void The_change_history_search_finds_a_moved_unit()
        {
            Guid moved = Department.Create(Company, "培训部" + s, Today, Guid.Empty, "", "", "", Guid.Empty, "", "", "", "",
                Guid.Empty, Today, Today, Guid.Empty);
            OrgUnitRecoder recoder = new OrgUnitRecoder();
            recoder.OperatorID = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0002");
            recoder.Move(OrganizationalUnit.GetOrganizationalUnit(moved), OrganizationalUnit.GetOrganizationalUnit(HrDepartment));
            recoder.Record();
            OrganizationalUnit.ChangeParent(moved, HrDepartment);

            DataTable found = DefaultRecoder.LoadData("   select distinct ORG_Unit.ID as ID,ORG_Unit.Name as  Name  from ORG_Record_Info,HRMS_Users,ORG_Unit"
                + " where ORG_Record_Info.Type = 3 and ORG_Unit.ID = ORG_Record_Info.SourceID and ORG_Record_Info.SourceName like '%培训部" + s + "%'"
                + " and ORG_Record_Info.Operator = HRMS_Users.ID AND (ORG_Unit.Code LIKE '" + OrganizationalUnit.GetOrganizationalUnit(Company).Code + "%')");

            Assert.Equal(new[] { moved }, found.Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray());
        }

        // 变更历史查询 of posts (ChangingHistoryFilter) by operator: only the posts whose records that operator made.
        [Fact]
        public void The_post_history_search_by_operator_finds_only_that_operators_posts()
        {
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User other = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.CreateUser("o" + s, "first1");
            Guid mine = Position.Create("岗甲" + s, Company, Guid.Empty, 1, Guid.Empty);
            Guid theirs = Position.Create("岗乙" + s, Company, Guid.Empty, 1, Guid.Empty);
            foreach (var made in new[] { Tuple.Create(mine, new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0002")), Tuple.Create(theirs, other.ID) })
            {
                PositionRecorder r = new PositionRecorder();
                r.OperatorID = made.Item2;
                r.CreatePosition(Position.GetPosition(made.Item1));
                r.Record();
            }

            var page = new HrWebUIV92.OrganizationalManage.ChangingHistoryFilter();
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            Type type = page.GetType();
            type.GetField("txtEventSource", Own).SetValue(page, new System.Web.UI.WebControls.TextBox { Text = s });
            type.GetField("txtPerson", Own).SetValue(page, new System.Web.UI.WebControls.TextBox { Text = "o" + s });
            type.GetField("hdDate", Own).SetValue(page, new System.Web.UI.HtmlControls.HtmlInputHidden());
            type.GetField("hdDate1", Own).SetValue(page, new System.Web.UI.HtmlControls.HtmlInputHidden());
            DataTable found = DefaultRecoder.LoadData((string)type.GetMethod("GetPositionSql", Own).Invoke(page, null));

            Assert.Equal(new[] { theirs }, found.Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray());
        }

        // ModifyCompany and ModifyDepartment read the unit's principal post and its higher-up: the seeded company and
        // department have one, under the principal post of the unit above.
        [Fact]
        public void The_seeded_company_and_department_have_principal_posts_under_the_unit_above()
        {
            foreach (Guid unit in new[] { Company, HrDepartment })
            {
                OrganizationalUnit value = OrganizationalUnit.GetOrganizationalUnit(unit);
                Assert.Equal(value.HigherUp.PrincipalPosition.ID, value.PrincipalPosition.HigherUp.ID);
            }
        }

        // AddNewPosition, JobFrameSet and MoveOrganizationalUnit find a unit's parent by its code less five characters: so
        // for the seeded units, a new department and one whose own code changes.
        [Fact]
        public void A_units_code_less_five_characters_is_its_parents_code()
        {
            Guid department = Department.Create(HrDepartment, "招聘组" + s, Today, Guid.Empty, "", "", "Z" + s, Guid.Empty, "", "", "", "",
                Guid.Empty, Today, Today, Guid.Empty);
            Department.Update(department, "招聘组" + s, Today, "ZZ" + s, Guid.Empty, "", "", "", "", "");

            foreach (Guid unit in new[] { Company, HrDepartment, department })
            {
                OrganizationalUnit value = OrganizationalUnit.GetOrganizationalUnit(unit);
                Assert.Equal(value.HigherUp.Code, value.Code.Remove(value.Code.Length - 5));
            }
        }
    }
}
