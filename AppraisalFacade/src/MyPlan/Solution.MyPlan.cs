using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核方案的过程管理（我的计划）部分：方案的过程管理频度（FWeekPlanIntervalID，HM_EM_PlanInterval）。
    /// </summary>
    public partial class Solution
    {
        /// <summary>
        /// 方案的过程管理频度：Week、Month、Season；其余频度为其名称，未设时为空串。
        /// </summary>
        public string WeekPlanInterval
        {
            get
            {
                if (FWeekPlanIntervalID == "")
                {
                    return "";
                }
                DataTable interval = MyPlanPeriodDB.GetInterval(new Guid(FWeekPlanIntervalID));
                if (interval.Rows.Count == 0)
                {
                    return "";
                }
                switch (DbUtils.GetInt32Value(interval.Rows[0]["FIntervalType"], 0))
                {
                    case 0:
                        return "Week";
                    case 2:
                        return "Month";
                    case 3:
                        return "Season";
                    default:
                        return DbUtils.GetStringValue(interval.Rows[0]["FName"]);
                }
            }
        }

        /// <summary>
        /// 方案中含某日的周期；没有时为 null。
        /// </summary>
        public Period GetPeriod(DateTime date)
        {
            foreach (Period period in Periods)
            {
                if (period.ValidFrom <= date && date <= period.ValidTo)
                {
                    return period;
                }
            }
            return null;
        }

        /// <summary>
        /// 员工本人或其在 positionId 职位上为考核对象、有效期含 date、设了过程管理频度的方案（按方案顺序取第一个）；没有时为 null。
        /// </summary>
        public static Solution GetSolutionByProcess(Guid employeeId, Guid positionId, DateTime date)
        {
            DataTable table = ProcessSolutionDB.GetProcessSolutions(employeeId, positionId, date);
            return table.Rows.Count == 0 ? null : GetSolution(DbUtils.GetGuidValue(table.Rows[0]["ID"]));
        }
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    using Kingdee.ERP.HRMS.Data;

    /// <summary>
    /// 设了过程管理频度的考核方案（AP_Solutions.FWeekPlanIntervalID）。
    /// </summary>
    public static class ProcessSolutionDB
    {
        public static DataTable GetProcessSolutions(Guid employeeId, Guid positionId, DateTime date)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT S.ID FROM AP_Solutions S WHERE S.FWeekPlanIntervalID IS NOT NULL " +
                "AND S.ValidFrom <= ? AND S.ValidTo >= ? AND S.ID IN (SELECT P.solution_id FROM AP_Solution_Performers P " +
                "WHERE (P.FObjectType = 0 AND P.position_id = ?) OR (P.FObjectType = 1 AND P.position_id = ?)) ORDER BY S.Sequence",
                out dataTable,
                DbUtils.MakeDateTimeInParam("ValidFrom", date),
                DbUtils.MakeDateTimeInParam("ValidTo", date),
                DbUtils.MakeGuidInParam("EmployeeID", employeeId),
                DbUtils.MakeGuidInParam("PositionID", positionId));
            return dataTable;
        }
    }
}
