using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 过程管理记录 HM_EM_ProcessManage

    /// <summary>
    /// 过程管理记录（HM_EM_ProcessManage，见 db/schema/015-myplan.sql）；只读 DeletedFlag = 0 的记录。
    /// </summary>
    public class ProcessRecordDB : EntityDB
    {
        public static readonly ProcessRecordDB Instance = new ProcessRecordDB();

        private ProcessRecordDB() : base("HM_EM_ProcessManage", "RecordID")
        {
        }

        /// <summary>
        /// 执行人含某日的记录。
        /// </summary>
        public static DataTable GetByDate(Guid executorId, DateTime date)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT RecordID FROM HM_EM_ProcessManage WHERE DeletedFlag = 0 AND ExecutorID = ? " +
                "AND StartTime <= ? AND StopTime >= ? ORDER BY StartTime DESC", out dataTable,
                DbUtils.MakeGuidInParam("ExecutorID", executorId),
                DbUtils.MakeDateTimeInParam("StartTime", date),
                DbUtils.MakeDateTimeInParam("StopTime", date.Date));
            return dataTable;
        }

        /// <summary>
        /// 执行人在某日之前结束的记录，最近的在前。
        /// </summary>
        public static DataTable GetBefore(Guid executorId, DateTime date)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT RecordID FROM HM_EM_ProcessManage WHERE DeletedFlag = 0 AND ExecutorID = ? " +
                "AND StopTime < ? ORDER BY StopTime DESC", out dataTable,
                DbUtils.MakeGuidInParam("ExecutorID", executorId),
                DbUtils.MakeDateTimeInParam("StopTime", date.Date));
            return dataTable;
        }

        /// <summary>
        /// 执行人在某个过程管理期间的记录。
        /// </summary>
        public static DataTable GetByPeriod(Guid executorId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT RecordID FROM HM_EM_ProcessManage WHERE DeletedFlag = 0 AND ExecutorID = ? AND MyPeriodID = ?",
                out dataTable,
                DbUtils.MakeGuidInParam("ExecutorID", executorId),
                DbUtils.MakeGuidInParam("MyPeriodID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 方案的执行人在 fromTime..toTime 内开始的记录：RecordID、ExecutorName、StartTime、StopTime、Mark、MarkType、Frequency。
        /// </summary>
        public static DataTable GetBySolution(Guid solutionId, DateTime fromTime, DateTime toTime)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT P.RecordID, E.Name AS ExecutorName, P.ExecutorID, P.StartTime, P.StopTime, P.Mark, P.MarkType, P.Frequency " +
                "FROM HM_EM_ProcessManage P, HM_Employees E WHERE E.EM_ID = P.ExecutorID AND P.DeletedFlag = 0 AND P.SolutionID = ? " +
                "AND P.StartTime >= ? AND P.StartTime <= ? ORDER BY P.StartTime, E.Name", out dataTable,
                DbUtils.MakeGuidInParam("SolutionID", solutionId),
                DbUtils.MakeDateTimeInParam("FromTime", fromTime),
                DbUtils.MakeDateTimeInParam("ToTime", toTime));
            return dataTable;
        }

        /// <summary>
        /// 是否有（未删除的）记录引用该过程管理期间。
        /// </summary>
        public static bool ExistByPeriod(Guid periodId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM HM_EM_ProcessManage WHERE DeletedFlag = 0 AND MyPeriodID = ?",
                DbUtils.MakeGuidInParam("MyPeriodID", periodId))) > 0;
        }

        /// <summary>
        /// 删除（置 DeletedFlag = 1）一条记录。
        /// </summary>
        public static void MarkDeleted(Guid recordId)
        {
            DbUtils.RunCommand("UPDATE HM_EM_ProcessManage SET DeletedFlag = 1 WHERE RecordID = ?",
                DbUtils.MakeGuidInParam("RecordID", recordId));
        }

        /// <summary>
        /// 删除（置 DeletedFlag = 1）方案自 fromTime 起开始的、尚未评分的记录。
        /// </summary>
        public static void MarkDeletedBySolution(Guid solutionId, DateTime fromTime)
        {
            DbUtils.RunCommand("UPDATE HM_EM_ProcessManage SET DeletedFlag = 1 WHERE SolutionID = ? AND StartTime >= ? AND Mark < 0",
                DbUtils.MakeGuidInParam("SolutionID", solutionId),
                DbUtils.MakeDateTimeInParam("StartTime", fromTime));
        }
    }

    #endregion
}
