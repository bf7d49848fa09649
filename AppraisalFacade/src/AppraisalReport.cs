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

        /// <summary>
        /// 启用全部状态为未下达的目标：未下达（IsSendDown 为假）的目标都改为已下达。
        /// </summary>
        public static void StartObjective()
        {
            // 推断：“启用”即下达，页面不给范围，故为全部未下达的目标
            DbUtils.RunCommand("UPDATE AP_Objective SET IsSendDown = ? WHERE IsSendDown = ? OR IsSendDown IS NULL",
                DbUtils.MakeBitInParam("IsSendDown", true),
                DbUtils.MakeBitInParam("NotSendDown", false));
        }
    }
}
