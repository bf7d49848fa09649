using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// Jobs of the organisation pages as they call the facade: frameworks (CreateFramework, ModifyFramework, DropFramework,
    /// FrameworkList), a company saved and recorded (CreateCompany), a position's deputy (PositionDeputyCreate, PositionDeputy),
    /// grades (GradeRangeSetting, InsertGrade), grade control (GradeControlSet, DropGradeControl) and position titles (CreatePositionTitleType/Level, CreatePositionTitle).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class OrganisationPagesTests
    {
        private static readonly DateTime Today = DateTime.Today;
        private readonly string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);

        public OrganisationPagesTests()
        {
            TestDatabase.Connect();
        }

        // CreateFramework and ModifyFramework name a framework; DropFramework refuses a built-in one and quashes the others,
        // which then leave FrameworkList.
        [Fact]
        public void A_framework_is_created_renamed_and_dropped_but_a_built_in_one_stays()
        {
            Guid id = Framework.Create("架构" + suffix);
            Framework.Update(id, "新架构" + suffix);
            Assert.Contains(Framework.List().Cast<Framework>(), f => f.ID == id && f.Name == "新架构" + suffix);

            Assert.ThrowsAny<Exception>(() => Framework.BaseFramework.Quash());
            new Framework(id).Quash();
            Assert.DoesNotContain(Framework.List().Cast<Framework>(), f => f.ID == id);
            Assert.Contains(Framework.List().Cast<Framework>(), f => f.ID == Framework.BaseFramework.ID);
        }

        // CreateCompany lists the trades and economy categories, creates the company and records the change (the operation
        // log is off until LogSetting switches it on).
        [Fact]
        public void A_company_is_created_from_the_page_lists_and_its_change_is_recorded()
        {
            // No trade is set up yet: the page then offers an empty choice.
            Assert.Null(OrgUnitTrade.OrgUnitTradeList());
            Assert.Null(OrgUnitEconomyCategory.OrgUnitEconomyCategoryList());
            Guid group = BusinessGroup.Create("集团" + suffix, Today, "G" + suffix, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            Guid company = Company.Create(group, "公司" + suffix, Today, "C" + suffix, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            new HistoryControl().RecordOrgunit(company, HistoryControl.ModifyOrgUnitType, Guid.NewGuid());
            Assert.Equal("公司" + suffix, OrganizationalUnit.GetOrganizationalUnit(company).Name);
        }

        // PositionDeputyCreate hands the employee's position to a deputy for a period; PositionDeputy lists the deputies of
        // the positions the employee holds, with the deputy's name.
        [Fact]
        public void A_position_given_a_deputy_lists_the_deputy()
        {
            Guid group = BusinessGroup.Create("集团" + suffix, Today, "G" + suffix, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            Guid position = PrincipalPosition.Create("总监", group, Guid.Empty, 1, Guid.Empty);
            Guid holder = Employee.Create("h" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "赵六", "Code", "H" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);
            Guid deputy = Employee.Create("d" + suffix, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "钱七", "Code", "D" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, Guid.Empty, Guid.Empty,
                Today, Today, Today, Today, Today, Today);

            PositionAgent.SetAgent(position, deputy, Today, Today.AddDays(7));
            PositionAgent agent = PositionAgent.GetAgents(holder).Cast<PositionAgent>().Single();
            Assert.Equal("钱七", agent.Agentor);
            Assert.Equal(Today.AddDays(7), agent.EndTime);
        }

        // GradeRangeSetting sets how many grades a grade system has (unnamed ones fill it up); InsertGrade puts a named grade at
        // an order and moves the grades from there on one place down.
        [Fact]
        public void Grades_fill_the_range_and_an_inserted_grade_moves_the_later_ones_down()
        {
            Guid system = Guid.NewGuid();
            Grade.Create(Guid.Empty, "", 3, system);
            Assert.Equal(new[] { 1, 2, 3 }, Indexes(system, ""));
            Grade.Create(Guid.Empty, "经理级", 2, system);
            Assert.Equal(new[] { 1, 3, 4 }, Indexes(system, ""));
            Assert.Equal(new[] { 2 }, Indexes(system, "经理级"));
        }

        private static int[] Indexes(Guid system, string name)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT Index_ FROM ORG_JobGrade WHERE GradeSystemID = ? AND Name = ? AND IsDelete = 0 ORDER BY Index_",
                out dt, DbUtils.MakeGuidInParam("GradeSystemID", system), DbUtils.MakeNVarCharInParam("Name", name, 100));
            return dt.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Index_"])).ToArray();
        }

        // GradeControlSet puts the company chosen in its list under grade control from a first to a last grade; GradeControl
        // lists the control under that company, and DropGradeControl drops it.
        [Fact]
        public void A_company_put_under_grade_control_is_found_under_it_and_dropped()
        {
            Guid group = BusinessGroup.Create("集团" + suffix, Today, "G" + suffix, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            Guid company = Company.Create(group, "公司" + suffix, Today, "C" + suffix, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            Guid first = Grade.Create(Guid.Empty, "一级" + suffix, 1, Guid.NewGuid());

            GradeControl.CreateGradeControl(company, first, first, group);
            GradeControl control = GradeControl.GetGradeControl(company);
            Assert.Equal(company, control.CompanyID);
            Assert.Equal(first, control.FirstGradeID);
            GradeControl.DropGradeControl(control.ID);
            Assert.Null(GradeControl.GetGradeControl(company));
        }

        // CreatePositionTitleType, CreatePositionTitleLevel and CreatePositionTitle: a title under a category and a level;
        // a level or a title of the same name is refused.
        [Fact]
        public void A_position_title_is_created_under_its_category_and_level_and_a_second_of_the_name_is_refused()
        {
            Assert.True(SpecialCategory.Create("类别" + suffix, ""));
            Assert.True(SpecialLevel.Create("级别" + suffix, ""));
            Assert.False(SpecialLevel.Create("级别" + suffix, ""));
            SpecialCategory category = SpecialCategory.GetAllCategories().Cast<SpecialCategory>().Single(c => c.Name == "类别" + suffix);
            SpecialLevel level = SpecialLevel.GetAllLevels().Cast<SpecialLevel>().Single(l => l.Name == "级别" + suffix);

            Assert.True(Speciality.Create("工程师" + suffix, "本科", category, level));
            Assert.False(Speciality.Create("工程师" + suffix, "本科", category, level));
        }

        // PositionPlan_Run imports the plan once (HrPlanInfoHasImported): the plan year from the ledger's, then thirteen rows a
        // position in use, its headcount as the year (M0) and each month; PositionPlanManage_Edit saves a position's months, and
        // the needed number is this month's.
        [Fact]
        public void The_plan_run_imports_each_positions_headcount_for_the_ledgers_year_and_an_edited_month_is_read_back()
        {
            Guid post = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201");
            try
            {
                Assert.True(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.DBHasBeenUsed());
                Assert.False(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.HrPlanInfoHasImported());
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.ImportDataForHrPlan();
                Assert.True(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.HrPlanInfoHasImported());
                Assert.Equal(Today.Year, Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetCurrentYear());
                DataRow plan = Position.GetSelPositionPlanInfo(post).Rows.Cast<DataRow>().Single();
                Assert.Equal(new object[] { Today.Year, "人事部", "0", 13 }, new object[] { plan["FYear"], plan["DepartmentName"],
                    plan["CheckStatus"].ToString(), Enumerable.Range(0, 13).Count(m => plan["M" + m].Equals(1)) });

                Position.UpdateSelPositionHRPlan("'" + post + "'", 3, 1, 1, 1, 1, 1, 1, 2, 2, 2, 3, 3, 3);
                plan = Position.GetSelPositionPlanInfo(post).Rows[0];
                Assert.Equal(new object[] { 3, 1, 2, 3 }, new object[] { plan["M0"], plan["M1"], plan["M7"], plan["M12"] });
                Assert.Equal(new[] { 3, 1, 1, 1, 1, 1, 1, 2, 2, 2, 3, 3, 3 }[Today.Month], Position.GetPositionNeedingNumber(post));
            }
            finally
            {
                DbUtils.RunCommand("DELETE FROM Org_PositionPlan");
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSysParamSetting("CurrentYear", "0000");
            }
        }

        // PropOrganizationalAttach over a unit's attached table (seeded 5E0C1A10-0037…, a singleton table keyed by UnitID): its
        // input control shows the fields of the units' input category, adds the unit's row on the first save, updates it by the
        // key on the next, writing the values as SQL text (an empty text as "NULL"), and reads the unit's row back.
        [Fact]
        public void A_units_attached_table_row_is_added_updated_and_read_back()
        {
            Guid table = new Guid("5E0C1A10-0037-4C55-9A51-0D8E2B6F0100"), unit = Guid.NewGuid();
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFactory tables = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFactory();
            Assert.Equal(1, Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFactory.GetTableType(table));
            DataTable fields = tables.GetFieldsByCategory(table, new Guid("21315438-0125-4BC9-86B5-0CB77BC0385F"));
            Assert.Equal(new[] { "FAddress", "FStaffNumber", "FFoundDate" },
                fields.Rows.Cast<DataRow>().Where(r => r["CategoryID"] != DBNull.Value).Select(r => r["SysName"].ToString()));

            Func<SqlDbType, object, string> sql = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFactory.GetValueSql;
            tables.CreateRow(table, ",[FAddress],[FStaffNumber],[FFoundDate]", "," + sql(SqlDbType.NVarChar, "总部大楼3层") + ","
                + sql(SqlDbType.Int, 8) + "," + sql(SqlDbType.DateTime, new DateTime(2010, 7, 1)), unit, "UnitID");
            tables.UpdateSingleton(table, "[FAddress] = " + sql(SqlDbType.NVarChar, "NULL") + ",[FStaffNumber] = " + sql(SqlDbType.Int, 10),
                "([UnitID] = '" + unit + "')");
            DataRow row = tables.GetTableData(table, tables.GetTableFieldBySysName(table, "UnitID"), unit).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { DBNull.Value, 10, new DateTime(2010, 7, 1) }, new[] { row["FAddress"], row["FStaffNumber"], row["FFoundDate"] });
        }

        // ModifyPosition's 确定 with a new name but no start of validity: the page refuses it and the position keeps its name.
        [Fact]
        public void A_position_refused_for_its_missing_start_date_keeps_its_name()
        {
            Guid company = Company.Create(Guid.Empty, "公司" + suffix, Today, "M" + suffix, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            Guid position = Position.CreateWithDescription("专员" + suffix, company, Guid.Empty, 1, Guid.Empty);
            var page = new HrWebUIV92.OrganizationalManage.ModifyPosition();
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            foreach (System.Reflection.FieldInfo field in page.GetType().GetFields(Own))
                if (typeof(System.Web.UI.Control).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                    field.SetValue(page, Activator.CreateInstance(field.FieldType));
            page.GetType().GetField("m_positionid", Own).SetValue(page, position);
            ((System.Web.UI.WebControls.TextBox)page.GetType().GetField("txtPositionName", Own).GetValue(page)).Text = "改名" + suffix;
            ((System.Web.UI.WebControls.TextBox)page.GetType().GetField("txtNumber", Own).GetValue(page)).Text = "1";
            page.GetType().GetMethod("imgBtnSure_Click", Own).Invoke(page, new object[] { null, EventArgs.Empty });
            Assert.Contains("alert(", ((System.Web.UI.WebControls.Literal)page.GetType().GetField("lbscript", Own).GetValue(page)).Text);
            Assert.Equal("专员" + suffix, Position.GetPosition(position).Name);
        }
    }
}
