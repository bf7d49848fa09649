using System;
using System.Data;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace WebControls.Tests
{
    /// <summary>
    /// The save of an employee's multi-row table as the organisation input controls (013) and the
    /// HSWebUI GetDataForClient page do it through TableFactory: a new row marked as the default one
    /// takes the mark from the employee's earlier row, and a changed row is read back by its ID.
    /// </summary>
    public class MultiRowSaveTests
    {
        [Fact]
        public void NewDefaultRowTakesTheMarkAndUpdateIsReadBack()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);

            Guid table = Guid.NewGuid(), keyField = Guid.NewGuid(), employee = Guid.NewGuid(), other = Guid.NewGuid(), second = Guid.NewGuid();
            DbUtils.RunCommand("create table if not exists hm_ctltest_multi (ID uuid primary key, EM_ID uuid, Remark varchar(200), IsDefaultSingletonValue int default 0)");
            DbUtils.RunCommand("insert into hrms_tables (ID, Name, Sys_Table_Name) values (?, ?, ?)", DbUtils.MakeGuidInParam("ID", table),
                DbUtils.MakeNVarCharInParam("Name", "多行记录", 50), DbUtils.MakeNVarCharInParam("Sys", "hm_ctltest_multi", 50));
            DbUtils.RunCommand("insert into hrms_fields (ID, TableID, Name, Sys_Field_Name_, DataType) values (?, ?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", keyField),
                DbUtils.MakeGuidInParam("TableID", table), DbUtils.MakeNVarCharInParam("Name", "职员", 50), DbUtils.MakeNVarCharInParam("Sys", "EM_ID", 50),
                DbUtils.MakeNVarCharInParam("Type", "UniqueIdentifier", 50));

            TableFactory factory = new TableFactory();
            factory.CreateRowWithSingletonValueSet(table, ",[Remark],[IsDefaultSingletonValue]", ",'first',1", "EM_ID", employee, true);
            factory.CreateRowWithSingletonValueSet(table, ",[Remark],[IsDefaultSingletonValue]", ",'other',1", "EM_ID", other, true);
            factory.CreateRowWithSingletonValueSet(table, ",[Remark],[IsDefaultSingletonValue]", ",'second',1", second, "EM_ID", employee, true);
            factory.UpdateMulti(table, "[Remark] = 'changed'", second, "EM_ID", employee, false);

            DataTable rows = factory.GetTableData(table, keyField, employee);
            Assert.Equal(2, rows.Rows.Count);
            foreach (DataRow row in rows.Rows)
                Assert.Equal(new Guid(row["ID"].ToString()) == second ? 1 : 0, Convert.ToInt32(row["IsDefaultSingletonValue"]));
            Assert.Equal(1, Convert.ToInt32(factory.GetTableData(table, keyField, other).Rows[0]["IsDefaultSingletonValue"]));
            DataTable changed = factory.GetTableData(table, keyField, employee, second);
            Assert.Equal("changed", changed.Rows[0]["Remark"].ToString());
        }
    }
}
