using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 方案的考核对象 AP_Solution_Performers

    /// <summary>
    /// 方案的考核对象（AP_Solution_Performers）：position_id 为员工、职位或组织单元的 ID，FObjectType 为其类型。
    /// </summary>
    public partial class SolutionPerformerDB : EntityDB
    {
        public static readonly SolutionPerformerDB Instance = new SolutionPerformerDB();

        private SolutionPerformerDB() : base("AP_Solution_Performers", "id")
        {
        }

        /// <summary>
        /// 方案的全部考核对象，按类型。
        /// </summary>
        public static DataTable GetPerformers(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Solution_Performers WHERE solution_id = ? ORDER BY FObjectType", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId));
            return dataTable;
        }

        /// <summary>
        /// 方案中某类型的考核对象（所取的列由 columns 给出）。
        /// </summary>
        public static DataTable GetPerformers(Guid solutionId, int objectType, string columns)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT " + columns + " FROM AP_Solution_Performers WHERE solution_id = ? AND FObjectType = ?", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeInt32InParam("FObjectType", objectType));
            return dataTable;
        }

        public static void DropBySolution(Guid solutionId)
        {
            DbUtils.RunCommand("DELETE FROM AP_Solution_Performers WHERE solution_id = ?", DbUtils.MakeGuidInParam("solution_id", solutionId));
        }

        public static void Remove(Guid solutionId, Guid objectId, int objectType)
        {
            DbUtils.RunCommand("DELETE FROM AP_Solution_Performers WHERE solution_id = ? AND position_id = ? AND FObjectType = ?",
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeGuidInParam("position_id", objectId),
                DbUtils.MakeInt32InParam("FObjectType", objectType));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 方案列表（APD_SolutionPeriod、AP_Solutions）

    public class HistorySolutionDB
    {
        /// <summary>
        /// 归档周期中的方案（SolutionID、SolutionName），condition 为固定的条件，按名称。
        /// </summary>
        public static DataTable GetHistorySolutions(string condition, params IDbDataParameter[] prams)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT SolutionID, MAX(SolutionName) AS SolutionName FROM APD_SolutionPeriod WHERE " + condition +
                " GROUP BY SolutionID ORDER BY MAX(SolutionName)", out dataTable, prams);
            return dataTable;
        }

        public static DataTable GetPeriods(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT PeriodID FROM APD_SolutionPeriod WHERE SolutionID = ? ORDER BY PeriodFrom", out dataTable,
                DbUtils.MakeGuidInParam("SolutionID", solutionId));
            return dataTable;
        }

        public static DataTable GetCurrentSolutions(string[] rangeCodes)
        {
            string sql = "SELECT S.* FROM AP_Solutions S LEFT JOIN ORG_Unit U ON U.ID = S.OrgUnitID WHERE S.OrgUnitID IS NULL";
            IDbDataParameter[] prams = new IDbDataParameter[rangeCodes.Length];
            for (int i = 0; i < rangeCodes.Length; i++)
            {
                sql += " OR U.Code LIKE ?";
                prams[i] = DbUtils.MakeNVarCharInParam("Code" + i, rangeCodes[i] + "%", 400);
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY S.Sequence, S.Name", out dataTable, prams);
            return dataTable;
        }

        public static DataTable GetPeriodsOfGatherPeriod(Guid gatherPeriodId, int examType, string[] rangeCodes)
        {
            string sql = "SELECT P.ID AS PeriodID, S.Name AS SolutionName, S.ID AS SolutionID FROM AP_Periods P INNER JOIN AP_Solutions S ON S.ID = P.SolutionID " +
                "LEFT JOIN ORG_Unit U ON U.ID = S.OrgUnitID WHERE P.FGatherPeriodID = ? AND S.ExamType = ? AND (S.OrgUnitID IS NULL";
            IDbDataParameter[] prams = new IDbDataParameter[rangeCodes.Length + 2];
            prams[0] = DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId);
            prams[1] = DbUtils.MakeInt32InParam("ExamType", examType);
            for (int i = 0; i < rangeCodes.Length; i++)
            {
                sql += " OR U.Code LIKE ?";
                prams[i + 2] = DbUtils.MakeNVarCharInParam("Code" + i, rangeCodes[i] + "%", 400);
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + ") ORDER BY S.Name", out dataTable, prams);
            return dataTable;
        }

        public static void UpdateGatherPeriodId(Guid oldId, Guid newId)
        {
            DbUtils.RunCommand("UPDATE APD_SolutionPeriod SET FGatherPeriodId = ? WHERE FGatherPeriodId = ?",
                DbUtils.MakeGuidInParam("New", newId),
                DbUtils.MakeGuidInParam("Old", oldId));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 结果排序方案 AP_SortSolution

    public class SortSolutionDB : EntityDB
    {
        public static readonly SortSolutionDB Instance = new SortSolutionDB();

        private SortSolutionDB() : base("AP_SortSolution", "FID")
        {
        }

        /// <summary>
        /// 排序方案列表：rangeCodes 不为 null 时限于未指定单元或单元编码以其一开头的，gatherPeriodId 不为空时限于该汇总周期，
        /// filter 不为空时限于名称含 filter 的。
        /// </summary>
        public static DataTable GetList(int examType, string[] rangeCodes, Guid gatherPeriodId, string filter)
        {
            System.Collections.ArrayList prams = new System.Collections.ArrayList();
            string sql = "SELECT S.*, U.Name AS UnitName, G.FName AS PeriodName FROM AP_SortSolution S LEFT JOIN ORG_Unit U ON U.ID = S.FUnitID " +
                "LEFT JOIN AP_GatherPeriods G ON G.FID = S.FPeriodID WHERE S.ExamType = ?";
            prams.Add(DbUtils.MakeInt32InParam("ExamType", examType));
            if (rangeCodes != null)
            {
                string ranges = "S.FUnitID IS NULL";
                for (int i = 0; i < rangeCodes.Length; i++)
                {
                    ranges += " OR U.Code LIKE ?";
                    prams.Add(DbUtils.MakeNVarCharInParam("Code" + i, rangeCodes[i] + "%", 400));
                }
                sql += " AND (" + ranges + ")";
            }
            if (gatherPeriodId != Guid.Empty)
            {
                sql += " AND S.FPeriodID = ?";
                prams.Add(DbUtils.MakeGuidInParam("FPeriodID", gatherPeriodId));
            }
            if (!string.IsNullOrEmpty(filter))
            {
                sql += " AND S.FSortName LIKE ?";
                prams.Add(DbUtils.MakeNVarCharInParam("FSortName", "%" + filter + "%", 200));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY S.FSortName", out dataTable, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
            return dataTable;
        }
    }

    #endregion
}
