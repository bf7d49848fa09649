using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核结果汇总（AP_Gather）：考核对象在周期内的目标得分、调查得分和总分
    /// （总分 = 目标权重 × 目标得分 + 调查权重 × 调查得分），以及考核等级。
    /// </summary>
    public class AppraiseGather
    {
        /// <summary>
        /// 考核对象在周期内的汇总 ID；尚未汇总（周期未启动）时为空串。
        /// </summary>
        public static string GetGatherId(Guid performerId, Guid periodId)
        {
            DataTable table = AppraiseGatherDB.GetGather(periodId, performerId);
            return table.Rows.Count == 0 ? string.Empty : table.Rows[0]["ID"].ToString();
        }

        /// <summary>
        /// 考核对象在周期内的汇总结果：ObjectiveScore、SurveyScore、TotalScore、AppraiseLevel、AppraiseLevelId 等。
        /// </summary>
        public static DataTable GetResult(Guid periodId, Guid performerId)
        {
            return AppraiseGatherDB.GetGather(periodId, performerId);
        }
    }
}
