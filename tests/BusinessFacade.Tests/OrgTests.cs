using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// The organisation move and quash jobs, as the pages ChooseTeamMoveType, MoveOrgUnitDialogBox, ChooseMoveType,
    /// QuashOrganizationalUnit and QuashOrganizationalUnitPlan call them.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class OrgTests
    {
        private static readonly DateTime Today = DateTime.Today;
        private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
        private readonly Guid group, company1, company2, department;

        public OrgTests()
        {
            TestDatabase.Connect();
            group = BusinessGroup.Create("集团" + suffix, Today, suffix.Substring(0, 4), Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            company1 = Company.Create(group, "一公司", Today, "C1", Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            company2 = Company.Create(group, "二公司", Today, "C2", Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            department = Department.Create(company1, "财务部", Today, Guid.Empty, "", "", "D1", Guid.Empty, "", "", "", "",
                Guid.Empty, Today, Today, Guid.Empty);
        }

        private static OrganizationalUnit Unit(Guid id)
        {
            return OrganizationalUnit.GetOrganizationalUnit(id);
        }

        // ChooseTeamMoveType "move up": the two siblings swap order codes, and the moved unit's sub-units follow it.
        [Fact]
        public void Moving_a_unit_up_swaps_its_order_with_the_sibling_above()
        {
            OrganizationalUnit c1 = Unit(company1), c2 = Unit(company2);
            DataTable level = OrganizationalUnit.GetLevelNodeRecord(c2.FrameworkID, c2.Code);
            Assert.Equal(new[] { c1.Code, c2.Code }, level.Rows.Cast<DataRow>().Select(r => r["Code"].ToString()).ToArray());

            OrganizationalUnit.ChangeOrderCode(c2.FrameworkID, c2.Code, c2.OrderCode, c1.Code, c1.OrderCode);

            level = OrganizationalUnit.GetLevelNodeRecord(c2.FrameworkID, c2.Code);
            Assert.Equal(new[] { c2.Code, c1.Code }, level.Rows.Cast<DataRow>().Select(r => r["Code"].ToString()).ToArray());
            Assert.Equal(Unit(company1).OrderCode + "00001", Unit(department).OrderCode);
        }

        // MoveOrgUnitDialogBox / ChooseMoveType: a unit whose organisation code would clash under the new parent is
        // reported; with a free code it moves, its code, order code and organisation code following the new parent.
        [Fact]
        public void Moving_a_unit_to_another_parent_reports_a_clashing_organisation_code_and_renames_it()
        {
            OrganizationalUnit.CreateK3UnitCode(group, "K" + suffix);
            OrganizationalUnit.CreateK3UnitCode(company1, "K" + suffix + ".01");
            OrganizationalUnit.CreateK3UnitCode(company2, "K" + suffix + ".02");
            OrganizationalUnit.CreateK3UnitCode(department, "K" + suffix + ".01.01");
            Guid other = Department.Create(company2, "人事部", Today, Guid.Empty, "", "", "D9", Guid.Empty, "", "", "", "",
                Guid.Empty, Today, Today, Guid.Empty);
            OrganizationalUnit.CreateK3UnitCode(other, "K" + suffix + ".02.01");

            DataTable clash = OrganizationalUnit.ExistK3UnitCode(Unit(department).K3UnitCode, Unit(company2).K3UnitCode);
            Assert.Equal("人事部", clash.Rows.Cast<DataRow>().Single()["Name"].ToString());

            OrganizationalUnit.MoveOrgUnit(Unit(department).K3UnitCode, Unit(company2).K3UnitCode, "02");
            OrganizationalUnit.ChangeParent(department, company2);

            OrganizationalUnit moved = Unit(department);
            Assert.Equal(Unit(company2).Code + ".0002", moved.Code);
            Assert.Equal(company2, OrganizationalUnit.GetParentUnitID(moved.FrameworkID, moved.Code));
            Assert.Equal(Unit(company2).OrderCode + "00002", moved.OrderCode);
            Assert.Equal("K" + suffix + ".02.02", moved.K3UnitCode);
            Assert.Empty(OrganizationalUnit.ExistK3UnitCode(moved.K3UnitCode, Unit(company2).K3UnitCode).Rows);
        }

        // QuashOrganizationalUnitPlan: the employees of the unit and its sub-units go to the pool, then the units are quashed.
        [Fact]
        public void Quashing_a_unit_moves_its_employees_to_the_pool_and_closes_its_sub_units()
        {
            Guid position = PrincipalPosition.Create("财务经理", department, Guid.Empty, 1, Guid.Empty);
            Guid emid = Employee.Create("q" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "王五", "Code", "Q" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);
            Assert.Single(Unit(company1).Members);
            Assert.Empty(Unit(company1).MembersWithPartTime);

            Unit(company1).MoveEmpToPool(Today);

            Assert.Equal(0, Unit(company1).StatusID);
            Assert.Equal(0, Unit(department).StatusID);
            Assert.Empty(Unit(company1).Members);
            Assert.Equal(1, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HM_EmployeePool WHERE EM_ID = ? AND PositionID = ?",
                DbUtils.MakeGuidInParam("", emid), DbUtils.MakeGuidInParam("", position))));
            Assert.Equal(new[] { company2 }, Unit(group).SubUnitsDT.Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray());
        }

        // OrgViewSave / OrgViewList / SVGFrame / DropOrgView: a saved chart scheme is listed for its creator, opened as
        // the creator's latest one, deleted without warning only by its creator.
        [Fact]
        public void A_saved_org_chart_scheme_is_the_creators_latest_and_only_the_creator_has_the_right_to_drop_it()
        {
            string user = Guid.NewGuid().ToString(), older = Guid.NewGuid().ToString(), newer = Guid.NewGuid().ToString();
            OrganizationalUnit.InsertOrgView(older, 2, "旧方案", Today.AddDays(-1), "<g/>", "", 1, user, 0, "001", 0);
            OrganizationalUnit.InsertOrgView(newer, 3, "新方案", Today, "<g/>", "说明", 2, user, 0, "002", 1);
            OrganizationalUnit.UpdateOrgView(newer, "新方案2", "说明", "<g/>", user, 0, 1);

            DataTable list = OrganizationalUnit.GetOrgView(user, 0);
            Assert.Equal(new[] { "旧方案", "新方案2" }, list.Rows.Cast<DataRow>().Select(r => r["FName"].ToString()).ToArray());
            Assert.Equal(newer, OrganizationalUnit.GetLatestOrgView(user, 0).Rows[0]["FID"].ToString());
            Assert.Empty(OrganizationalUnit.GetLatestOrgView(user, 1).Rows);
            Assert.True(OrganizationalUnit.HasOrgViewOperRight(newer, user));
            Assert.False(OrganizationalUnit.HasOrgViewOperRight(newer, Guid.NewGuid().ToString()));

            OrganizationalUnit.DeleteOrgView(newer);
            Assert.Equal("", OrganizationalUnit.GetOrgViewName(newer));
            Assert.Equal(older, OrganizationalUnit.GetLatestOrgView(user, 0).Rows[0]["FID"].ToString());
        }

        // OrgView: the chart draws the units down to the chosen code length, with the holders of each unit's principal position.
        [Fact]
        public void The_org_chart_reads_units_to_a_code_length_and_the_heads_of_a_unit()
        {
            OrganizationalUnit g = Unit(group);
            DataRow[] rows = OrganizationalUnit.GetUnit(g.Code.Length).Rows.Cast<DataRow>().ToArray();
            Assert.Equal(1, Convert.ToInt32(rows.Single(r => (Guid)r["id"] == group)["level"]));
            Assert.DoesNotContain(rows, r => (Guid)r["id"] == company1);
            Assert.Equal(2, Convert.ToInt32(OrganizationalUnit.GetUnit(Unit(company1).Code.Length).Rows.Cast<DataRow>()
                .Single(r => (Guid)r["id"] == company1)["level"]));

            Guid position = PrincipalPosition.Create("部长", department, Guid.Empty, 1, Guid.Empty);
            Guid emid = Employee.Create("v" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "赵六", "Code", "V" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);
            DataRow head = OrganizationalUnit.GetUnitPrincipalInfo(department.ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { position, "部长", emid, "赵六" }, new[] { head["ID"], head["PosName"], head["EM_ID"], head["EmpName"] });
        }

        // OrganizationSetting (the main menu's 组织架构) and PositionTree: each sub-unit goes under the unit whose order code is
        // its own less five characters, and its category is read as a byte.
        [Fact]
        public void The_organisation_tree_finds_each_sub_units_parent_by_its_order_code()
        {
            DataTable sub = Unit(group).SubUnitsDT;
            Assert.Equal(3, sub.Rows.Count);
            foreach (DataRow row in sub.Rows)
            {
                string order = (string)row["OrderCode"];
                Guid id = (Guid)row["ID"];
                Assert.Equal(Unit(id == department ? company1 : group).OrderCode, order.Remove(order.Length - 5, 5));
                Assert.Equal(Unit(id).CategoryID, (byte)row["Categoryid"]);
            }
        }

        // PositionTree: every post of a unit whose superior is not in the unit stands at the unit's top, with its subordinates.
        [Fact]
        public void The_position_tree_shows_each_top_post_of_a_unit()
        {
            Guid boss = PrincipalPosition.Create("财务经理", department, Guid.Empty, 1, Guid.Empty);
            Position.Create("会计", department, Guid.Empty, 2, boss);
            Position.Create("出纳", department, Guid.Empty, 1, Guid.Empty);
            var tree = new Microsoft.Web.UI.WebControls.TreeView();
            typeof(HrWebUIV92.OrganizationalManage.PositionTree).GetMethod("BuiltTreeNode", System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Instance, null, new[] { tree.GetType(), typeof(OrganizationalUnit) }, null)
                .Invoke(new HrWebUIV92.OrganizationalManage.PositionTree(), new object[] { tree, Unit(department) });

            var top = tree.Nodes[0].Nodes.Cast<Microsoft.Web.UI.WebControls.TreeNode>().ToList();
            Assert.Contains(top, n => n.Text == "出纳");
            Assert.Equal("会计", Assert.Single(top, n => n.Text == "财务经理").Nodes[0].Text);
        }

        // ChooseMoveType with "record the moved employees' changes": the unit moves, and its employee's post is recorded anew
        // under the position's new full name.
        [Fact]
        public void Moving_a_unit_with_its_record_restarts_its_employees_post_history_under_the_new_name()
        {
            Guid position = PrincipalPosition.Create("财务经理", department, Guid.Empty, 1, Guid.Empty);
            Guid emid = Employee.Create("r" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "赵六", "Code", "R" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);

            OrganizationalUnit.ChangeParentAndRecord(department, company2);

            Assert.Equal(company2, Unit(department).HigherUp.ID);
            object name = DbUtils.RunScalarCommand("SELECT PositionName FROM HM_EM_PositionHistory WHERE EM_ID = ? AND EndDate IS NULL",
                DbUtils.MakeGuidInParam("", emid));
            Assert.Equal(new Position(position).FullName, name);
            Assert.Contains("二公司", (string)name);
        }

        // ShowNoPersonPosition and UnitPositionList: a unit's root positions are those whose superior is not in the unit, and
        // the unit's position list reaches as many unit levels down as asked (the unit's own level first).
        [Fact]
        public void A_units_root_positions_and_its_position_list_by_levels()
        {
            Guid boss = PrincipalPosition.Create("财务经理", department, Guid.Empty, 1, Guid.Empty);
            Position.Create("会计", department, Guid.Empty, 2, boss);
            Assert.Null(Unit(company2).UnitRootPosition);
            Assert.Equal(boss, Unit(department).UnitRootPosition.ID);
            Assert.Single(Unit(department).UnitRootPositions);

            string code = Unit(company1).Code;
            Assert.Empty(Position.GetUnitSubPositionList(code, code.Split('.').Length).Rows);
            Assert.Equal(new[] { "财务经理", "会计" }, Position.GetUnitSubPositionList(code, code.Split('.').Length + 1).Rows
                .Cast<DataRow>().Select(r => r["PositionName"].ToString()).ToArray());
        }

        // OrgViewEmployeeList: a chart scheme lists the employees of the units it shows, down to its level.
        [Fact]
        public void An_org_views_employees_are_those_of_the_units_down_to_its_level()
        {
            Guid position = PrincipalPosition.Create("财务经理", department, Guid.Empty, 1, Guid.Empty);
            Employee.Create("v" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "钱七" + suffix, "Code", "V" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);
            string deep = Guid.NewGuid().ToString(), shallow = Guid.NewGuid().ToString();
            OrganizationalUnit.InsertOrgView(deep, 3, "三级", Today, "<g/>", "", 1, "u" + suffix, 0, "001", 0);
            OrganizationalUnit.InsertOrgView(shallow, 2, "两级", Today, "<g/>", "", 1, "u" + suffix, 0, "002", 0);

            DataRow row = OrganizationalUnit.GetOrgViewEmployeeList(deep, "").Rows.Cast<DataRow>().Single(r => r["Name"].ToString() == "钱七" + suffix);
            Assert.Equal("财务经理", row["PositionName"]);
            Assert.Equal(Unit(department).FullName, row["UnitName"]);
            Assert.DoesNotContain(OrganizationalUnit.GetOrgViewEmployeeList(shallow, "").Rows.Cast<DataRow>(), r => r["Name"].ToString() == "钱七" + suffix);
        }
    }
}
