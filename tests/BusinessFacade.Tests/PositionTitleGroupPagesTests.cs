using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// Pages given their markup at the addresses that open them: a position's properties (PropPosition, saved by ModifyPosition),
    /// the title types (PositionTitleTypeList, ModifyPositionTitleType), a unit's changing history (OrgUnitChangingHistory)
    /// and a copied user group (UserGroupCopy, UserGroupCreate).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class PositionTitleGroupPagesTests
    {
        private static readonly DateTime Today = DateTime.Today;
        private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);

        public PositionTitleGroupPagesTests()
        {
            TestDatabase.Connect();
        }

        private Guid Group()
        {
            return BusinessGroup.Create("集团" + suffix, Today, "G" + suffix, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
        }

        private Guid Department(Guid group, string name, string selfCode)
        {
            Guid company = Company.Create(group, "公司", Today, "C" + selfCode + suffix, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            return Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department.Create(company, name, Today, Guid.Empty, "", "", "D" + selfCode + suffix,
                Guid.Empty, "", "", "", "", Guid.Empty, Today, Today, Guid.Empty);
        }

        // PropPosition shows what ModifyPosition saved (name, headcount, own code), the higher-up position, the next positions
        // and the holders.
        [Fact]
        public void A_positions_properties_are_saved_and_shown_with_its_holders()
        {
            Guid department = Department(Group(), "财务部", "1");
            Guid manager = PrincipalPosition.Create("财务经理", department, Guid.Empty, 1, Guid.Empty);
            Guid clerk = Position.CreateWithDescription("会计", department, Guid.Empty, 1, manager);
            Guid emid = Employee.Create("p" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "赵六", "Code", "P" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, clerk, Guid.Empty,
                Today, Today, Today, Today, Today, Today);

            Position.Update(clerk, "总账会计", 3, Guid.Empty, "ZZ01", "");

            Position shown = new Position(clerk);
            Assert.Equal(new object[] { "总账会计", 3, "ZZ01", manager }, new object[] { shown.Name, shown.Number, shown.PositionSelfCode, shown.HigherUp.ID });
            Assert.Equal(new[] { emid }, shown.GetHolders(clerk).Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray());
            Assert.Equal(new[] { clerk }, new Position(manager).NextPositions2.Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray());
        }

        // ModifyPositionTitleType renames a title type and changes its description; a name another type has is refused.
        [Fact]
        public void A_title_type_is_changed_but_not_to_another_types_name()
        {
            Assert.True(SpecialCategory.Create("工程类" + suffix, "工程"));
            Assert.True(SpecialCategory.Create("经济类" + suffix, "经济"));
            SpecialCategory type = SpecialCategory.GetAllCategories().Cast<SpecialCategory>().Single(c => c.Name == "经济类" + suffix);

            SpecialCategory changed = new SpecialCategory(type.ID);
            changed.Name = "经济管理类" + suffix;
            changed.Description = "经济与管理";
            Assert.True(changed.Update());
            SpecialCategory clash = new SpecialCategory(type.ID);
            clash.Name = "工程类" + suffix;
            Assert.False(clash.Update());

            SpecialCategory listed = SpecialCategory.GetAllCategories().Cast<SpecialCategory>().Single(c => c.ID == type.ID);
            Assert.Equal(new[] { "经济管理类" + suffix, "经济与管理" }, new[] { listed.Name, listed.Description });
        }

        // ChooseMoveType records a unit's move (OrgUnitRecoder.Move, Record) and OrgUnitChangingHistory lists it for the unit.
        [Fact]
        public void A_units_move_is_in_its_changing_history()
        {
            Guid group = Group();
            Guid moved = Department(group, "审计部", "1"), target = Department(group, "财务部", "2");
            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(moved);
            OrgUnitRecoder recoder = new OrgUnitRecoder();
            recoder.OperatorID = Guid.NewGuid();
            recoder.Move(unit, OrganizationalUnit.GetOrganizationalUnit(target));
            recoder.Record();

            OrgUnitRecoder read = OrgUnitRecoder.List(moved).Cast<OrgUnitRecoder>().Single(r => r.LogType == "3");
            Assert.Equal("审计部 从 公司 移动到 财务部", read.Desc);
            Assert.Equal(target, read.ObjectID);
            Assert.Equal("集团" + suffix + "->公司->审计部", read.EventSource);
        }

        // UserGroupCopy leads to UserGroupCreate with the group's ID, which copies the group under a new name with its rights
        // and positions.
        [Fact]
        public void A_user_group_is_copied_with_its_rights_and_positions()
        {
            Guid old = RightGroup.SetGroup("组" + suffix, "", 1);
            Guid right = (Guid)DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Permissions ORDER BY ID LIMIT 1");
            RightGroup group = new RightGroup(old);
            group.SetRights(new[] { right.ToString() });
            Guid position = Guid.NewGuid();
            group.SetPositions(new[] { position.ToString() });

            Guid copy = RightGroup.CopyGroup(old, "组副本" + suffix, "复制", 1);

            RightGroup copied = new RightGroup(copy);
            Assert.Equal(new object[] { "组副本" + suffix, RightGroupClass.ManagerGroup }, new object[] { copied.Name, copied.GroupClass });
            Assert.Equal(new[] { right }, copied.Rights().Cast<Right>().Select(r => r.ID).ToArray());
            Assert.Equal(position, DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT PositionID FROM HRMS_RightGroup_Position WHERE GroupID = ?",
                DbUtils.MakeGuidInParam("GroupID", copy))));
        }
    }
}
