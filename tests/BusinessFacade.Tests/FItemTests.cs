using System;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class FItemTests
    {
        public FItemTests()
        {
            TestDatabase.Connect();
        }

        private static FItem Item(Guid owner, string number)
        {
            object id = DbUtils.RunScalarCommand("SELECT FItemID FROM HR_F7_Item WHERE FItemOwnerID = ? AND FNumber = ?",
                DbUtils.MakeGuidInParam("FItemOwnerID", owner), DbUtils.MakeNVarCharInParam("FNumber", number, 80));
            return id == null ? null : new FItem(new Guid(id.ToString()));
        }

        // Two owners keep the same codes in one custom F7 list: a child hangs under its own
        // owner's parent, renumbering "1" to "9" changes only the leading code of the child
        // "1.11", and deleting an entry leaves the other owner's entry of that code.
        [Fact]
        public void Entries_are_created_renumbered_and_deleted_within_their_owners_list()
        {
            string key = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Guid mine = Guid.NewGuid(), other = Guid.NewGuid();
            foreach (Guid owner in new[] { mine, other })
            {
                FItem.CreateItem("一", "1", "", owner, key);
                FItem.CreateItem("一一", "1.11", "", owner, key);
            }
            FItem.CreateItem("九", "9", "", other, key);
            Assert.Equal(Item(other, "1").ItemID.ToString(), Item(other, "1.11").FItemParentID);

            Assert.Equal("true", Item(mine, "1").UpdateItem("九", "9", ""));
            Assert.NotNull(Item(mine, "9.11"));

            Assert.Equal("true", Item(mine, "9").DeleteItem());
            Assert.Null(Item(mine, "9.11"));
            Assert.NotNull(Item(other, "9"));
        }
    }
}
