using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// The salary items of a category as SalaryCategory shows them: the category's items with their time unit,
    /// and the time-unit choices of its combo box (SLBFBase.GetPublicDataByCateType("PutDateUnit")).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SalaryCategoryItemsTests
    {
        public SalaryCategoryItemsTests()
        {
            TestDatabase.Connect();
        }

        // Only the category's own items are listed, each with a time unit the combo box offers.
        [Fact]
        public void Category_lists_its_items_with_a_time_unit_on_offer()
        {
            Guid cate = Guid.NewGuid();
            Guid mine = NewItem(TestDatabase.Unique("本"), cate, 2), other = NewItem(TestDatabase.Unique("他"), Guid.NewGuid(), 0);
            DataTable dt = new SalaryItem().GetSalaryItemDataByCataID(cate);
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(mine, (Guid)dt.Rows[0]["FID"]);
            DataTable units = new SLBFBase().GetPublicDataByCateType("PutDateUnit");
            Assert.Single(units.Select("ValueField = " + dt.Rows[0]["FPutDateUnit"]));
        }

        private static Guid NewItem(string name, Guid cate, int putDateUnit)
        {
            int itemId = Math.Abs(Guid.NewGuid().GetHashCode());
            DbUtils.RunCommand("insert into t_PAItem (FItemID, FItemName) values (?, ?)",
                DbUtils.MakeInt32InParam("FItemID", itemId), DbUtils.MakeNVarCharInParam("FItemName", name, 80));
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_PL_SLItem (FID, FItemID, FCategoryID, FPutDateUnit) values (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeInt32InParam("FItemID", itemId),
                DbUtils.MakeGuidInParam("FCategoryID", cate), DbUtils.MakeInt32InParam("FPutDateUnit", putDateUnit));
            return id;
        }
    }
}
