using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 参加结果排序的考核方案（AP_SortAttendSolution）：同一排序中的方案须分制（MaxScore）相同。
    /// </summary>
    public class SortAttendSolution
    {
        /// <summary>
        /// 汇总周期内可参加排序的某考核对象类型的方案及其考核周期（SolutionID、SolutionName、MaxScore、PeriodID、PeriodName）。
        /// </summary>
        public static DataTable GetAllSolutionsByPeriodId(Guid gatherPeriodId, int examType)
        {
            return SortAttendSolutionDB.GetSolutionsOfGatherPeriod(gatherPeriodId, examType);
        }

        /// <summary>
        /// 排序所参加的、在该汇总周期内有考核周期的方案（FID、FSolutionID、SolutionName、MaxScore）。
        /// </summary>
        public static DataTable GetSolutionsBySortId(Guid sortId, Guid gatherPeriodId)
        {
            return SortAttendSolutionDB.GetBySort(sortId, gatherPeriodId);
        }

        /// <summary>
        /// 把方案（solutionIds 以逗号分隔）加入排序。返回“已参加的方案名|分制与已参加方案不同的方案名”（名称以逗号分隔），
        /// 这两类方案不加入。
        /// </summary>
        public static string AddSortSolution(Guid sortId, string solutionIds)
        {
            DataTable attended = SortAttendSolutionDB.GetBySort(sortId, Guid.Empty);
            bool hasMetric = attended.Rows.Count > 0;
            decimal metric = hasMetric ? DbUtils.GetDecimalValue(attended.Rows[0]["MaxScore"], 0) : 0;
            string existNames = string.Empty;
            string otherMetricNames = string.Empty;
            foreach (string id in solutionIds.Split(','))
            {
                Guid solutionId;
                Solution solution = Guid.TryParse(id.Trim(), out solutionId) ? Solution.GetSolution(solutionId) : null;
                if (solution == null)
                {
                    continue;
                }
                if (attended.Select("FSolutionID = '" + solutionId + "'").Length > 0)
                {
                    existNames += (existNames.Length == 0 ? string.Empty : ",") + solution.Name;
                }
                else if (hasMetric && solution.MaxScore != metric)
                {
                    otherMetricNames += (otherMetricNames.Length == 0 ? string.Empty : ",") + solution.Name;
                }
                else
                {
                    DataTable table = SortAttendSolutionDB.Instance.EmptyTable;
                    DataRow row = table.NewRow();
                    row["FID"] = Guid.NewGuid();
                    row["FSortID"] = sortId;
                    row["FSolutionID"] = solutionId;
                    table.Rows.Add(row);
                    SortAttendSolutionDB.Instance.Save(table);
                    attended = SortAttendSolutionDB.GetBySort(sortId, Guid.Empty);
                    hasMetric = true;
                    metric = solution.MaxScore;
                }
            }
            return existNames + "|" + otherMetricNames;
        }

        /// <summary>
        /// 从排序中删除所参加的方案（ids 为其 FID，以逗号分隔）及这些方案的考核对象，再重排名次。
        /// </summary>
        public static void DelSortSolution(string ids, Guid sortId, int examType)
        {
            SortAttendSolutionDB.Drop(sortId, PerformerSql.ParseIds(ids));
            SortResult.Rank(sortId);
        }
    }
}
