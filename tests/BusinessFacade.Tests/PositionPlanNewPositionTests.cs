using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// 年度人力规划 (PositionPlanManage) opening calls PositionPlan.AddNewPositionToHRPlan (SP_HR_AddNewPositionToHRPlan).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class PositionPlanNewPositionTests
    {
        public PositionPlanNewPositionTests()
        {
            TestDatabase.Connect();
        }

        // Before the plan's import nothing is planned; a position made after it joins the plan once, with its headcount as the year
        // (M0) and each month, as the import gives the others.
        [Fact]
        public void A_position_made_after_the_import_joins_the_plan_once_with_its_headcount()
        {
            const string count = "SELECT COUNT(*) FROM Org_PositionPlan WHERE PositionID = ?";
            Guid post = Guid.Empty;
            try
            {
                PositionPlan.AddNewPositionToHRPlan();
                Assert.Equal(0, DbUtils.GetInt32Value(DbUtils.RunScalarCommand(count, DbUtils.MakeGuidInParam("PositionID", new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201")))));

                BaseInfo.ImportDataForHrPlan();
                post = Position.CreateWithDescription("规划后职位", new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0102"), Guid.Empty, 3,
                    new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0204"));
                Assert.Equal(0, DbUtils.GetInt32Value(DbUtils.RunScalarCommand(count, DbUtils.MakeGuidInParam("PositionID", post))));
                PositionPlan.AddNewPositionToHRPlan();
                PositionPlan.AddNewPositionToHRPlan();
                DataRow plan = Position.GetSelPositionPlanInfo(post).Rows.Cast<DataRow>().Single();
                Assert.Equal(new object[] { DateTime.Today.Year, 13 }, new object[] { plan["FYear"], Enumerable.Range(0, 13).Count(m => plan["M" + m].Equals(3)) });
                Assert.Equal(13, DbUtils.GetInt32Value(DbUtils.RunScalarCommand(count, DbUtils.MakeGuidInParam("PositionID", post))));
            }
            finally
            {
                DbUtils.RunCommand("DELETE FROM Org_PositionPlan");
                BaseInfo.SaveSysParamSetting("CurrentYear", "0000");
                DbUtils.RunCommand("UPDATE ORG_Position SET IsDelete = 1 WHERE ID = ?", DbUtils.MakeGuidInParam("ID", post));
            }
        }
    }
}
