using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 关键事件 HM_EM_CriticalIncident

    /// <summary>
    /// 员工的关键事件（HM_EM_CriticalIncident）：由上级记录，启用审核机制时经审核（FIsCheck）后才计入。
    /// </summary>
    public class CriticalIncidentDB : EntityDB
    {
        public static readonly CriticalIncidentDB Instance = new CriticalIncidentDB();

        private CriticalIncidentDB() : base("HM_EM_CriticalIncident", "FID")
        {
        }

        /// <summary>
        /// 员工在 startTime..endTime 内发生的关键事件，按发生日期；onlyChecked 时只取已审核的。
        /// </summary>
        public static DataTable GetByEmployee(Guid employeeId, DateTime startTime, DateTime endTime, bool onlyChecked)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(
                "SELECT FID AS CriticalIncidentID, FEmployeeID AS EmployeeID, FContent AS Content, FTimeGenerated AS TimeGenerated, " +
                "FCreateDate AS CreateDate, FOwnerID AS OwnerID, FOwnerName AS OwnerName, FType AS Type, FType, FScore AS Score, FIsCheck " +
                "FROM HM_EM_CriticalIncident WHERE FEmployeeID = ? AND FTimeGenerated >= ? AND FTimeGenerated <= ?" +
                (onlyChecked ? " AND FIsCheck = 1" : "") + " ORDER BY FTimeGenerated",
                out dataTable,
                DbUtils.MakeGuidInParam("FEmployeeID", employeeId),
                DbUtils.MakeDateTimeInParam("FStartTime", startTime),
                DbUtils.MakeDateTimeInParam("FEndTime", endTime));
            return dataTable;
        }

        /// <summary>
        /// 审核（check 为 1）或反审核（0）一个关键事件。
        /// </summary>
        public static void SetCheck(Guid id, int check, Guid checkerId, DateTime checkDate)
        {
            DbUtils.RunCommand("UPDATE HM_EM_CriticalIncident SET FIsCheck = ?, FCheckerID = ?, FCheckDate = ? WHERE FID = ?",
                DbUtils.MakeInt32InParam("FIsCheck", check),
                DbUtils.MakeGuidInParam("FCheckerID", checkerId),
                DbUtils.MakeDateTimeInParam("FCheckDate", checkDate),
                DbUtils.MakeGuidInParam("FID", id));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 周计划 HM_EM_Plan

    /// <summary>
    /// 周计划（HM_EM_Plan，列名如过程管理页面的 SQL 所读：PlanID、ExecutorID、SundayInWeek …）。
    /// </summary>
    public class WeekPlanDB : EntityDB
    {
        public static readonly WeekPlanDB Instance = new WeekPlanDB();

        private WeekPlanDB() : base("HM_EM_Plan", "PlanID")
        {
        }

        public static DataTable GetByExecutor(Guid executorId, DateTime sundayInWeek)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT PlanID FROM HM_EM_Plan WHERE ExecutorID = ? AND SundayInWeek = ?", out dataTable,
                DbUtils.MakeGuidInParam("ExecutorID", executorId),
                DbUtils.MakeDateTimeInParam("SundayInWeek", sundayInWeek));
            return dataTable;
        }

        /// <summary>
        /// 员工本人（FObjectType 0）或其所任职位（1）为考核对象的方案，按方案顺序；给出 date 时只取有效期含 date 的。
        /// </summary>
        public static DataTable GetSolutionsOfEmployee(Guid employeeId, DateTime? date)
        {
            string sql = "SELECT S.ID, S.Sequence FROM AP_Solutions S WHERE S.ID IN " +
                "(SELECT P.solution_id FROM AP_Solution_Performers P WHERE (P.FObjectType = 0 AND P.position_id = ?) " +
                "OR (P.FObjectType = 1 AND P.position_id IN (SELECT E.PositionID FROM ORG_Position_Employee E WHERE E.EmID = ?)))";
            DataTable dataTable;
            if (date.HasValue)
            {
                DbUtils.RunSelectCommand(sql + " AND S.ValidFrom <= ? AND S.ValidTo >= ? ORDER BY S.Sequence", out dataTable,
                    DbUtils.MakeGuidInParam("EmployeeID", employeeId),
                    DbUtils.MakeGuidInParam("EmID", employeeId),
                    DbUtils.MakeDateTimeInParam("ValidFrom", date.Value),
                    DbUtils.MakeDateTimeInParam("ValidTo", date.Value));
            }
            else
            {
                DbUtils.RunSelectCommand(sql + " ORDER BY S.Sequence", out dataTable,
                    DbUtils.MakeGuidInParam("EmployeeID", employeeId),
                    DbUtils.MakeGuidInParam("EmID", employeeId));
            }
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 个人绩效总结列表 AP_WorkPlanSummary

    /// <summary>
    /// 考核对象的个人绩效总结（AP_WorkPlanSummary）及其汇总周期（AP_GatherPeriods）。
    /// </summary>
    public static class WorkPlanSummaryInfoDB
    {
        public static DataTable GetByPerformer(Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT W.FID, W.FGatherPeriodID, G.FName, G.FStartDate, G.FEndDate, W.FContents, W.FSaveTime " +
                "FROM AP_WorkPlanSummary W LEFT JOIN AP_GatherPeriods G ON G.FID = W.FGatherPeriodID WHERE W.FPerformerID = ? " +
                "ORDER BY G.FStartDate DESC", out dataTable,
                DbUtils.MakeGuidInParam("FPerformerID", performerId));
            return dataTable;
        }
    }

    #endregion
}
