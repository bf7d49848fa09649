/*
 * Supplies a two-column list of time units, each a localized name with a numeric code. The table
 * is built on the first call and kept in a static field. Every call returns a copy of it.
 */
using System.Data;

namespace Kingdee.ERP.HRMS.Common
{
    public class TimeUnitUtils
    {
        /// <summary>
        /// 秒：0分：1小时：2天：3周：4工作日：5月：6年：7
        /// </summary>
        private static DataTable _datatable = null;
        public TimeUnitUtils()
        {
        }
        public static DataTable GetTimeUnitList() { 
        if(_datatable==null)
            {
                DataTable table = new DataTable();

                // Columns added by name alone have type string, so the codes are stored as "0" to
                // "7", not as integers.
                table.Columns.Add("Name");
                table.Columns.Add("Value");

                DataRow row=table.NewRow();
                // Names are resolved only once, when the table is first built, so later calls keep
                // the names from that first call.
                row[0] =HRResource.GetResource("秒", "009014026500");
                row[1] = 0;
                table.Rows.Add(row);

                row = table.NewRow();
                row[0] = HRResource.GetResource("分", "009014026501");
                row[1] = 1;
                table.Rows.Add(row);

                row = table.NewRow();
                row[0] = HRResource.GetResource("小时", "009014026502");
                row[1] = 2;
                table.Rows.Add(row);

                row = table.NewRow();
                row[0] = HRResource.GetResource("日", "009014026503");
                row[1] = 3;
                table.Rows.Add(row);

                row = table.NewRow();
                row[0] = HRResource.GetResource("周", "009014026504");
                row[1] = 4;
                table.Rows.Add(row);

                row = table.NewRow();
                row[0] = HRResource.GetResource("工作日", "009014026505");
                row[1] = 5;
                table.Rows.Add(row);

                row = table.NewRow();
                row[0] = HRResource.GetResource("月", "009014026506");
                row[1] = 6;
                table.Rows.Add(row);

                row = table.NewRow();
                row[0] = HRResource.GetResource("年","009014026507");
                row[1] = 7;
                table.Rows.Add(row);

                _datatable = table;
            }

            // Returning Copy means callers can change their table without altering the cached one.
            return _datatable.Copy();
        }
    }
}
