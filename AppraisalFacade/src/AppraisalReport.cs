using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核报表：报表页面拼好的查询经此执行。
    /// </summary>
    public partial class AppraisalReport
    {
        /// <summary>
        /// 执行报表页面给出的查询，返回结果表。
        /// </summary>
        public static DataTable RunSqlCommand(string sql)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable);
            return dataTable;
        }
    }
}
