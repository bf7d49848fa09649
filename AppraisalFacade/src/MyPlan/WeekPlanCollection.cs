using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.WebUI;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 周计划（WeekPlan）的集合，供评分查看页面列出。
    /// </summary>
    public class WeekPlanCollection : CollectionBase
    {
        public WeekPlanCollection()
        {
        }

        /// <summary>
        /// 页面给出的查询（select * from HM_EM_Plan …）所得的周计划。
        /// </summary>
        public WeekPlanCollection(string selectSql)
        {
            AddRows(WeekPlanQueryDB.Select(selectSql));
        }

        /// <summary>
        /// 执行人的周计划，周日在 fromDate 与 toDate 当日或之前的周日之间（评分查看页面 SundayOfWeek 所取的范围，推断），按周。
        /// </summary>
        public WeekPlanCollection(Guid executorId, DateTime fromDate, DateTime toDate)
        {
            AddRows(WeekPlanQueryDB.GetByExecutor(executorId, fromDate.Date.AddDays(-(int)fromDate.DayOfWeek), toDate.Date.AddDays(-(int)toDate.DayOfWeek)));
        }

        public WeekPlan this[int index]
        {
            get { return (WeekPlan)List[index]; }
        }

        public void Add(WeekPlan plan)
        {
            List.Add(plan);
        }

        /// <summary>
        /// 当前登录人与其所任职位的下级职位的任职者的全部周计划，按执行人、周（近的在前）。
        /// </summary>
        public WeekPlanCollection GetAllEmployee()
        {
            Employee self = User.GetUser(WebUtils.GetCurrentUserName()).Owner;
            ArrayList ids = new ArrayList();
            ids.Add(self.ID);
            foreach (Position position in self.Positions)
            {
                foreach (Position sub in position.SubPositions)
                {
                    foreach (Employee owner in sub.Owners)
                    {
                        if (!ids.Contains(owner.ID))
                        {
                            ids.Add(owner.ID);
                        }
                    }
                }
            }
            WeekPlanCollection answer = new WeekPlanCollection();
            foreach (Guid id in ids)
            {
                // DbUtils 把 DateTime.MinValue 写作 NULL（无日期），故自其次日起。
                answer.AddRows(WeekPlanQueryDB.GetByExecutor(id, DateTime.MinValue.AddDays(1), DateTime.MaxValue), true);
            }
            return answer;
        }

        private void AddRows(DataTable table)
        {
            AddRows(table, false);
        }

        private void AddRows(DataTable table, bool latestFirst)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[latestFirst ? table.Rows.Count - 1 - i : i];
                Add(new WeekPlan(DbUtils.GetGuidValue(row["ExecutorID"]),
                    DbUtils.GetDateTimeValue(row["SundayInWeek"], DateTime.MinValue)));
            }
        }
    }

    public partial class WeekPlan
    {
        /// <summary>
        /// 员工所在方案的考核期间：ID、Name（同 ProcessManageReporter.GetPeriod）。
        /// </summary>
        public DataTable GetPeriod(Employee employee)
        {
            return ProcessManageReporter.GetPeriod(employee);
        }

        /// <summary>
        /// 执行页面组成的周计划查询。
        /// </summary>
        public DataTable GetDataTable(string selectSql)
        {
            return WeekPlanQueryDB.Select(selectSql);
        }

        /// <summary>
        /// 查询（选出 ExecutorID 的 select）所得的不同执行人：ExecutorID。
        /// </summary>
        public DataTable GetExecutorNum(string executorSql)
        {
            return WeekPlanQueryDB.Select("SELECT DISTINCT T.ExecutorID FROM (" + executorSql + ") T");
        }

        /// <summary>
        /// 查询（选出 SundayInWeek 的 select）所得的各周，按周：SundayInWeek。
        /// </summary>
        public DataTable GetTimeOrder(string sundaySql)
        {
            return WeekPlanQueryDB.Select("SELECT DISTINCT T.SundayInWeek FROM (" + sundaySql + ") T ORDER BY T.SundayInWeek");
        }
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    using Kingdee.ERP.HRMS.Data;

    /// <summary>
    /// 周计划（HM_EM_Plan）的查询。
    /// </summary>
    public static class WeekPlanQueryDB
    {
        public static DataTable Select(string selectSql)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(selectSql, out dataTable);
            return dataTable;
        }

        public static DataTable GetByExecutor(Guid executorId, DateTime fromSunday, DateTime toSunday)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ExecutorID, SundayInWeek FROM HM_EM_Plan WHERE ExecutorID = ? AND SundayInWeek >= ? " +
                "AND SundayInWeek <= ? ORDER BY SundayInWeek", out dataTable,
                DbUtils.MakeGuidInParam("ExecutorID", executorId),
                DbUtils.MakeDateTimeInParam("FromSunday", fromSunday),
                DbUtils.MakeDateTimeInParam("ToSunday", toSunday));
            return dataTable;
        }
    }
}
