using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 退休业务：退休记录为 Wf_biz_RetireInfo（IsValidStatus 0 仍在流程中，1 已生效）。
    /// </summary>
    public class Retire
    {
        /// <summary>
        /// 职员最近一次已生效退休的退休日期（返聘页面）；没有已生效的退休记录时为 DateTime.MinValue
        /// </summary>
        public static DateTime GetEmployeeReitreDate(Guid empId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT RetireDate FROM Wf_biz_RetireInfo WHERE EM_ID = ? AND IsValidStatus = 1 ORDER BY RetireDate DESC",
                out dt, DbUtils.MakeGuidInParam("EM_ID", empId));
            return dt.Rows.Count == 0 || dt.Rows[0]["RetireDate"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(dt.Rows[0]["RetireDate"]);
        }
    }

    /// <summary>
    /// 页面提示框的类型（ShowMessage.ShowMsg 的第一个参数，按名称传入）
    /// </summary>
    public enum WarnType
    {
        warn,
        notice,
        error,
        info
    }
}
