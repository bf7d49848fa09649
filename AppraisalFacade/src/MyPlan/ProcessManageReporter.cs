using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 过程管理的查询与报表：执行页面给出的查询（过程管理记录 HM_EM_ProcessManage、报表视图），
    /// 与员工所在方案的考核期间。
    /// </summary>
    public class ProcessManageReporter
    {
        /// <summary>
        /// 执行页面组成的过程管理记录查询。
        /// </summary>
        public static DataTable GetDataTable(string selectSql)
        {
            return ProcessManageReporterDB.Select(selectSql);
        }

        /// <summary>
        /// 执行页面组成的报表查询。
        /// </summary>
        public static DataTable GetReportResult(string selectSql)
        {
            return ProcessManageReporterDB.Select(selectSql);
        }

        /// <summary>
        /// 查询（选出 ExecutorID 的 select）所得的不同执行人：ExecutorID。
        /// </summary>
        public static DataTable GetExecutorNum(string executorSql)
        {
            return ProcessManageReporterDB.Select("SELECT DISTINCT T.ExecutorID FROM (" + executorSql + ") T");
        }

        /// <summary>
        /// 查询（选出 StartTime 的 select）所得的各个开始日期与其记录的结束日期，按开始日期：StartTime、StopTime。
        /// </summary>
        public static DataTable GetTimeOrder(string startTimeSql)
        {
            return ProcessManageReporterDB.Select("SELECT P.StartTime, MAX(P.StopTime) AS StopTime FROM HM_EM_ProcessManage P " +
                "WHERE P.DeletedFlag = 0 AND P.StartTime IN (" + startTimeSql + ") GROUP BY P.StartTime ORDER BY P.StartTime");
        }

        /// <summary>
        /// 员工本人或其所任职位所在方案的考核期间：ID、Name，按开始日期。
        /// </summary>
        public static DataTable GetPeriod(Employee employee)
        {
            return ProcessManageReporterDB.GetPeriodsOfEmployee(employee.ID);
        }
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    using Kingdee.ERP.HRMS.Data;

    /// <summary>
    /// 过程管理查询：页面给出的查询，与员工所在方案的考核期间。
    /// </summary>
    public static class ProcessManageReporterDB
    {
        public static DataTable Select(string selectSql)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(selectSql, out dataTable);
            return dataTable;
        }

        public static DataTable GetPeriodsOfEmployee(Guid employeeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT P.ID, P.Name FROM AP_Periods P WHERE P.SolutionID IN " +
                "(SELECT S.solution_id FROM AP_Solution_Performers S WHERE (S.FObjectType = 0 AND S.position_id = ?) " +
                "OR (S.FObjectType = 1 AND S.position_id IN (SELECT E.PositionID FROM ORG_Position_Employee E WHERE E.EmID = ?))) " +
                "ORDER BY P.ValidFrom", out dataTable,
                DbUtils.MakeGuidInParam("EmployeeID", employeeId),
                DbUtils.MakeGuidInParam("EmID", employeeId));
            return dataTable;
        }
    }
}
