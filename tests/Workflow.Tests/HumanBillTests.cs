using System;
using System.Data;
using Kingdee.ERP.HRMS.Base.Workflow;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// The human affairs bills that the withdraw pages list (011 src/Human, Kingdee.ERP.HRMS.Base.Workflow).
    /// </summary>
    public class HumanBillTests
    {
        /// <summary>
        /// The rank change withdraw page's list (RankChangeHandler.GetRankChangeInfo): the chosen employees'
        /// rank changes not yet withdrawn, with the job levels' names; after RankChangeWithdrawDB.UndoRankChange
        /// the change is gone from the list.
        /// </summary>
        [Fact]
        public void RankChangeListShowsChosenEmployeesChangesUntilWithdrawn()
        {
            Connect();
            Guid emp = Guid.NewGuid(), other = Guid.NewGuid(), oldLevel = Guid.NewGuid(), newLevel = Guid.NewGuid();
            Run("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, 'RC01', 'Rank Clerk')", emp);
            Run("INSERT INTO Org_JobClass (ID, Name) VALUES (?, 'Level 1')", oldLevel);
            Run("INSERT INTO Org_JobClass (ID, Name) VALUES (?, 'Level 2')", newLevel);
            Guid change = RankChange(emp, oldLevel, newLevel, 1);
            RankChange(emp, oldLevel, newLevel, 2);
            RankChange(other, oldLevel, newLevel, 0);

            DataTable dt = RankChangeHandler.GetRankChangeInfo(new[] { "", emp.ToString() });

            Assert.Single(dt.Rows);
            Assert.Equal(change, DbUtils.GetGuidValue(dt.Rows[0]["ID"]));
            Assert.Equal("Level 1", dt.Rows[0]["FOldJobLevelName"].ToString());
            Assert.Equal("Level 2", dt.Rows[0]["FNewJobLevelName"].ToString());
            Assert.Equal("RC01", dt.Rows[0]["Code"].ToString());

            new RankChangeWithdrawDB().UndoRankChange(change);
            Assert.Empty(RankChangeHandler.GetRankChangeInfo(new[] { emp.ToString() }).Rows);
        }

        /// <summary>
        /// The re-engage page's retire date (Retire.GetEmployeeReitreDate): the employee's latest retirement in force,
        /// not one still in the flow.
        /// </summary>
        [Fact]
        public void RetireDateIsTheLatestRetirementInForce()
        {
            Connect();
            Guid emp = Guid.NewGuid();
            Retirement(emp, new DateTime(2020, 3, 1), 1);
            Retirement(emp, new DateTime(2024, 6, 30), 1);
            Retirement(emp, new DateTime(2025, 1, 1), 0);

            Assert.Equal(new DateTime(2024, 6, 30), Retire.GetEmployeeReitreDate(emp));
        }

        private static void Retirement(Guid emp, DateTime date, int status)
        {
            DbUtils.RunCommand("INSERT INTO Wf_biz_RetireInfo (ID, EM_ID, RetireDate, IsValidStatus) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", emp),
                DbUtils.MakeDateTimeInParam("RetireDate", date), DbUtils.MakeInt32InParam("IsValidStatus", status));
        }

        /// <summary>
        /// The select-table page filters a table's fields by category (TableField.Categories): the field's categories
        /// from HRMS_FieldCategoryMembers, handed out as TableFieldCategory items.
        /// </summary>
        [Fact]
        public void FieldCategoriesAreTheFieldsMemberships()
        {
            Connect();
            Guid fieldId = Guid.NewGuid(), category = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_FieldCategoryMembers (FieldID, CategoryID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("FieldID", fieldId), DbUtils.MakeGuidInParam("CategoryID", category));
            DbUtils.RunCommand("INSERT INTO HRMS_FieldCategoryMembers (FieldID, CategoryID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("FieldID", Guid.NewGuid()), DbUtils.MakeGuidInParam("CategoryID", Guid.NewGuid()));
            DataTable fields = new DataTable();
            fields.Columns.Add("ID", typeof(Guid));
            fields.Columns.Add("RefFieldID", typeof(Guid));
            fields.Columns.Add("RefShowFieldID", typeof(Guid));
            fields.Rows.Add(fieldId, DBNull.Value, DBNull.Value);

            var categories = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField(fields.Rows[0]).Categories;

            Assert.Equal(1, categories.Count);
            foreach (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableFieldCategory c in categories)
                Assert.Equal(category, c.ID);
        }

        private static void Connect()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            Assert.False(string.IsNullOrEmpty(cs), "HR_DB_CONNECTION is not set: run the tests with scripts/test.sh");
            System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Guid RankChange(Guid emp, Guid oldLevel, Guid newLevel, int status)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand(@"INSERT INTO HR_Wf_biz_RankChangeInfo (ID, EM_ID, FOldJobLevelID, FNewJobLevelID, FValidDate, FIsValidStatus)
                    VALUES (?, ?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeGuidInParam("EM_ID", emp),
                DbUtils.MakeGuidInParam("FOldJobLevelID", oldLevel), DbUtils.MakeGuidInParam("FNewJobLevelID", newLevel),
                DbUtils.MakeDateTimeInParam("FValidDate", new DateTime(2026, 5, 1)), DbUtils.MakeInt32InParam("FIsValidStatus", status));
            return id;
        }

        private static void Run(string sql, Guid id)
        {
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("ID", id));
        }
    }
}
