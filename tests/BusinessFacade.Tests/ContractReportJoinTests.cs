using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class ContractReportJoinTests
    {
        public ContractReportJoinTests()
        {
            TestDatabase.Connect();
        }

        // 职员合同's list joins a chosen field's table when it has not joined it yet: the contract field refers to a
        // column of another table (found through syscolumns and systypes, names and types compared ignoring case).
        [Fact]
        public void A_field_of_a_table_the_list_has_not_joined_gives_its_join()
        {
            Guid id = Guid.NewGuid();
            string alias = "s__U" + id.ToString("N").Substring(0, 8);
            DbUtils.RunCommand("INSERT INTO HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, FRefTableName, FRefTableNameAs, " +
                "FRefFieldName, FRefShowFieldName) VALUES (?, '95526CA7-4FDB-4584-9138-BC7715938274', '甲方单位', 'A_UnitID', " +
                "'UniqueIdentifier', 'ORG_Unit', ?, 'ID', 'Name')",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("FRefTableNameAs", alias, 50));
            try
            {
                Assert.Equal("\r\nLEFT JOIN ORG_Unit AS " + alias + " ON " + alias + ".ID = s__HM_EM_Contracts.A_UnitID",
                    ContractControlReport.GetSqlFromPart("Name", alias));
            }
            finally
            {
                DbUtils.RunCommand("DELETE FROM HRMS_Fields WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
            }
        }
    }
}
