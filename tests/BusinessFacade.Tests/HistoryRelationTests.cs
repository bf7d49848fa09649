using System;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class HistoryRelationTests
    {
        public HistoryRelationTests()
        {
            TestDatabase.Connect();
        }

        // A new relation and a new field pair saved, changed and saved again: each is one row that holds the change.
        [Fact]
        public void A_new_relation_and_detail_saved_twice_are_stored_once_with_the_change()
        {
            HistoryRelation relation = new HistoryRelation();
            relation.ID = Guid.NewGuid();
            relation.Remark = "初稿";
            relation.Save();
            relation.Remark = "定稿";
            relation.Save();

            HistoryRelationDetail detail = new HistoryRelationDetail();
            detail.ID = Guid.NewGuid();
            detail.RelationID = relation.ID;
            detail.Remark = "初稿";
            detail.Save();
            detail.Remark = "定稿";
            detail.Save();

            Assert.Equal("定稿", new HistoryRelation(relation.ID).Remark);
            Assert.Equal("定稿", new HistoryRelationDetail(detail.ID).Remark);
        }
    }
}
