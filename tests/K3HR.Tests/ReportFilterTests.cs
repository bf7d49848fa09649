using System;
using System.Data;
using Kingdee.K3.HR.ClientCommon.ReportCase;
using Kingdee.K3.HR.ServerCommon.Data;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// The client's report filter: a saved filter scheme (its Conditions and Sorts columns, as the
    /// scheme service returns the row) is parsed into the filter and sort tabs, whose SQL runs
    /// against the database that scripts/test.sh starts.
    /// </summary>
    public class ReportFilterTests
    {
        public ReportFilterTests()
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("HR_DB_CONNECTION")))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
        }

        [Fact]
        public void SavedSchemeFiltersAndSortsEmployees()
        {
            DbUtils.ExecuteNonQuery("delete from HM_Employees where Code in ('F-1', 'F-2', 'F-3', 'F-4')");
            DbUtils.ExecuteNonQuery(@"insert into HM_Employees (EM_ID, Code, Name, Sex, Status) values
                ('9f3e9061-3071-4276-8d81-0000000000c1', 'F-1', '测筛一', 1, 1),
                ('9f3e9061-3071-4276-8d81-0000000000c2', 'F-2', '测筛二', 2, 1),
                ('9f3e9061-3071-4276-8d81-0000000000c3', 'F-3', '测筛三', 1, 1),
                ('9f3e9061-3071-4276-8d81-0000000000c4', 'F-4', '别人', 1, 1)");

            // 14 fields a condition: ( table field name type operator - value compareValue
            // refTable display ) logic refTableAS
            DataTable schemes = new DataTable();
            schemes.Columns.Add("Conditions", typeof(string));
            schemes.Columns.Add("Sorts", typeof(string));
            schemes.Columns.Add("Projects", typeof(string));
            schemes.Columns.Add("content", typeof(string));
            schemes.Rows.Add(
                "(,HM_Employees,Name,姓名,nvarchar,like,,测筛,,,,,and,," +
                ",HM_Employees,Sex,性别,int,=,,1,,,,),,,",
                "1,HM_Employees,Code,编码,DESC",
                DBNull.Value, DBNull.Value);

            ParseFiltrate filtrate = ParseDataRow.GetParseFiltrate(schemes.Rows[0]);
            DataTable rows = DbUtils.ExecuteDataTable("select HM_Employees.Name from HM_Employees where "
                + filtrate.filtrateTab.outStringValue + " order by " + filtrate.sortTab.outStringValue);

            Assert.Equal(2, filtrate.filtrateTab.FiltrateColoumnsCol.Count);
            Assert.Equal(new object[] { "测筛三", "测筛一" }, new object[] { rows.Rows[0][0], rows.Rows[1][0] });
            Assert.Equal(2, rows.Rows.Count);
        }
    }
}
