using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Xunit;

namespace Salary.Tests
{
    /// <summary>
    /// Point standards as the dispatchers edit them (SLDataDispose: point items and their values; GetDataForClient: a scheme's
    /// salary items, their point items and standard rows) and as SLPointStandard shows them.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class PointStandardTests
    {
        public PointStandardTests()
        {
            TestDatabase.Connect();
        }

        // A point item gets its column in the standard table; a second item with the same code is refused.
        [Fact]
        public void Point_item_is_saved_once_by_code()
        {
            string code = TestDatabase.Unique("Z");
            SalaryPointItem item = new SalaryPointItem();
            string data = "FCODE\t" + code + "\nFNAME\t" + code + "名\n";
            Assert.Equal("1", item.CheckSLItemExists("FID\tNULL\t\n" + data));
            Guid id = Guid.NewGuid();
            item.SaveSalaryPointItem(Guid.Empty, code, code + "名", "", "", "1", "", "", "F" + code, id);
            Assert.Equal("-2", item.CheckSLItemExists("FID\tNULL\t\n" + data));
            Assert.Equal("1", item.CheckSLItemExists("FID\t" + id + "\t\n" + data));
            Assert.Equal(1, Convert.ToInt32(DbUtils.RunScalarCommand("select count(*) from information_schema.columns where table_name = 'hr_pl_spstandard' and column_name = ?",
                DbUtils.MakeNVarCharInParam("Column", ("F" + code).ToLower(), 80))));
        }

        // The scheme's standard rows are listed by their point values (SLPointStandard), a new value giving a new row
        // without amount; a changed amount is saved by the row's ID, as the page's grid sends it.
        [Fact]
        public void Standard_rows_are_listed_by_point_value_and_changed()
        {
            SalarySetup s = new SalarySetup();
            SalaryPointstandard sps = new SalaryPointstandard();
            sps.FStandardSItemID = s.StandardSItemID;
            DataSet ds = sps.GetALlSLStandardBySlItem();
            Assert.Equal(s.Code + "职级", ds.Tables[0].Rows[0][0]);
            string field = ds.Tables[1].Rows[0][0].ToString();
            DataTable rows = ds.Tables[2];
            Assert.Equal(new[] { "一级", "二级" }, new[] { rows.Rows[0][field].ToString(), rows.Rows[1][field].ToString() });
            DataTable changed = rows.Clone();
            foreach (DataColumn column in changed.Columns)
            {
                column.DataType = typeof(string);
            }
            changed.Rows.Add(rows.Rows[1]["FID"].ToString(), "二级", "8800");
            new SalaryPointstandard().UpdataSLStandardData(changed);
            new SalaryPointItemData().SaveSLItemData("FID\tNULL\t\nFSPItemID\t" + s.PointItemID + "\nFCode\t三级\nFName\t三级\n");
            rows = sps.GetALlSLStandardBySlItem().Tables[2];
            Assert.Equal(3, rows.Rows.Count);
            Assert.Equal(8800m, Convert.ToDecimal(rows.Select(field + " = '二级'")[0]["FAmount"]));
            Assert.Equal(DBNull.Value, rows.Select(field + " = '三级'")[0]["FAmount"]);
        }
    }
}
