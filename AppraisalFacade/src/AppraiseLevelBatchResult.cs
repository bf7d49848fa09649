using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 绩效等级批量录入的结果（AP_Gather 的绩效等级与审核）。
    /// </summary>
    public class AppraiseLevelBatchResult
    {
        /// <summary>
        /// 当前员工作为绩效等级确认人要录入等级的考核结果：select、where、order 为页面按查询方案拼好的 SQL 片段（视图
        /// AppraiseLevelBatchResult）；isAdvance 时再按员工名、考核方案名（workPlanName）、绩效等级与评价分组名筛选。
        /// </summary>
        public static DataTable GetBatchResult(string select, string where, string employeeName, string workPlanName, string grade,
            string gradeColor, string groupName, string order, string[] permissionRanges, bool isAdvance, Guid currentEmployeeId)
        {
            // 推断：workPlanName 为考核方案名；gradeColor（等级颜色）没有表记载，不作筛选
            return isAdvance
                ? AppraiseLevelBatchResultDB.Query(select, where, order, employeeName, workPlanName, grade, groupName, permissionRanges, currentEmployeeId)
                : AppraiseLevelBatchResultDB.Query(select, where, order, null, null, null, null, permissionRanges, currentEmployeeId);
        }

        /// <summary>
        /// 批量保存绩效等级：employeeIds 与 periodIds 以逗号分隔、一一对应，levelIds 为对应的等级 ID（只给一个时用于全部）；
        /// 记下原因，isAudit 时同时审核。
        /// </summary>
        public static void SaveBatchResult(string employeeIds, string periodIds, string levelIds, string reason, Guid editorId, bool isAudit)
        {
            string[] employees = employeeIds.Split(',');
            string[] periods = periodIds.Split(',');
            string[] levels = (levelIds ?? string.Empty).Split(',');
            for (int i = 0; i < employees.Length && i < periods.Length; i++)
            {
                Guid employeeId, periodId, levelId;
                if (!Guid.TryParse(employees[i].Trim(), out employeeId) || !Guid.TryParse(periods[i].Trim(), out periodId))
                {
                    continue;
                }
                string level = levels.Length == 1 ? levels[0] : (i < levels.Length ? levels[i] : string.Empty);
                bool hasLevel = Guid.TryParse(level.Trim(), out levelId);
                AppraiseGatherDB.SetBatchLevel(periodId, employeeId, hasLevel ? new LevelScore(levelId).Name : string.Empty,
                    hasLevel ? DbUtils.MakeGuidInParam("AppraiseLevelId", levelId) : DbUtils.MakeGuidInParam("AppraiseLevelId"), reason, isAudit);
            }
        }

        /// <summary>
        /// 批量反审核绩效等级（employeeIds 与 periodIds 以逗号分隔、一一对应）。
        /// </summary>
        public static void DeApproveAPlevelBatchResult(string employeeIds, string periodIds, Guid editorId)
        {
            string[] employees = employeeIds.Split(',');
            string[] periods = periodIds.Split(',');
            for (int i = 0; i < employees.Length && i < periods.Length; i++)
            {
                Guid employeeId, periodId;
                if (Guid.TryParse(employees[i].Trim(), out employeeId) && Guid.TryParse(periods[i].Trim(), out periodId))
                {
                    AppraiseGatherDB.SetUnaudited(periodId, employeeId);
                }
            }
        }

        /// <summary>
        /// 周期内绩效等级已审核的考核对象名称（以逗号分隔）；没有时为空串。重置周期前须先反审核它们。
        /// </summary>
        public static string ExitAuditedData(Guid periodId)
        {
            return ExitAuditedData(periodId, Guid.Empty);
        }

        /// <summary>
        /// 同上，只看一个考核对象（重启其流程前）。
        /// </summary>
        public static string ExitAuditedData(Guid periodId, Guid performerId)
        {
            string names = string.Empty;
            foreach (DataRow row in AppraiseGatherDB.GetAuditedPerformers(periodId, performerId).Rows)
            {
                names += (names.Length == 0 ? string.Empty : ",") + DbUtils.GetStringValue(row["Name"]);
            }
            return names;
        }
    }
}
