using System;
using System.Data;
using System.Linq;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.ServerCommon.Data;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// HistoryRelation's empty table is built from the catalogue (syscolumns, systypes, sysobjects) of HR_HIS_Relation.
    /// </summary>
    public class HistoryRelationTableTests
    {
        public HistoryRelationTableTests()
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("HR_DB_CONNECTION")))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
        }

        [Fact]
        public void The_empty_table_has_the_relation_tables_columns_types_and_null_flags_and_a_relation_is_stored()
        {
            DataTable table = HistoryRelationDB.Instance.EmptyTable;
            Assert.Equal(new[] { "FID", "FHisTypeID", "FBusiTypeID", "FHisTableID", "FBusiTableID", "FHisWhere", "FBusiWhere",
                "FOperType", "FIsUsed", "FRemark" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            Assert.Equal(typeof(Guid), table.Columns["FID"].DataType);
            Assert.False(table.Columns["FID"].AllowDBNull);
            Assert.Equal(typeof(string), table.Columns["FHisWhere"].DataType);
            Assert.Equal(typeof(int), table.Columns["FOperType"].DataType);
            Assert.True(table.Columns["FOperType"].AllowDBNull);

            HistoryRelation relation = new HistoryRelation(table.NewRow());
            relation.ID = Guid.NewGuid();
            relation.BusiTypeID = Guid.NewGuid();
            relation.OperType = 1;
            relation.HisWhere = "EM_ID = @EM_ID";
            relation.Insert();
            try
            {
                HistoryRelation stored = new HistoryRelation(relation.ID);
                Assert.Equal(relation.BusiTypeID, stored.BusiTypeID);
                Assert.Equal("EM_ID = @EM_ID", stored.HisWhere);
            }
            finally
            {
                DbUtils.ExecuteNonQuery("delete from HR_HIS_Relation where FID = '" + relation.ID + "'");
            }
        }
    }
}
