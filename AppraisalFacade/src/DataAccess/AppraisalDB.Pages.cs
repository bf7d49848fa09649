using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    // 考核页面所用的其余查询（历史周期、调查、排序、汇总方案等），SQL 经 DbUtils 带参数执行。

    /// <summary>
    /// 权限范围条件：方案所属单元（alias.OrgUnitID）未指定，或其编码以 rangeCodes 之一开头。
    /// </summary>
    internal static class RangeSql
    {
        public static string Clause(string unitIdColumn, string[] rangeCodes, List<IDbDataParameter> prams)
        {
            string sql = "(" + unitIdColumn + " IS NULL";
            if (rangeCodes != null)
            {
                for (int i = 0; i < rangeCodes.Length; i++)
                {
                    sql += " OR " + unitIdColumn + " IN (SELECT ID FROM ORG_Unit WHERE Code LIKE ?)";
                    prams.Add(DbUtils.MakeNVarCharInParam("Code" + prams.Count, rangeCodes[i] + "%", 400));
                }
            }
            return sql + ")";
        }
    }

    #region 历史周期 APD_SolutionPeriod

    public partial class HistoryPeriodDB
    {
        /// <summary>
        /// 权限范围内的历史周期；examType 小于 0 不筛，gatherPeriodIds 为空不筛；
        /// showDropped 为 false 时不含方案所属单元已删除的周期。
        /// </summary>
        public static DataTable List(string[] rangeCodes, bool showDropped, int examType, string[] gatherPeriodIds)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            string sql = "SELECT H.PeriodID, H.PeriodName, H.PeriodFrom, H.PeriodTo, H.SolutionID, H.SolutionName, H.ExamType, H.FGatherPeriodId " +
                "FROM APD_SolutionPeriod H LEFT JOIN AP_Solutions S ON S.ID = H.SolutionID WHERE (" + RangeSql.Clause("S.OrgUnitID", rangeCodes, prams);
            if (showDropped)
            {
                sql += " OR S.OrgUnitID NOT IN (SELECT ID FROM ORG_Unit)";
            }
            sql += ")";
            if (examType >= 0)
            {
                sql += " AND H.ExamType = ?";
                prams.Add(DbUtils.MakeInt32InParam("ExamType", examType));
            }
            List<string> gathers = new List<string>();
            if (gatherPeriodIds != null)
            {
                foreach (string id in gatherPeriodIds)
                {
                    if (id != null && id.Trim().Length > 0)
                    {
                        gathers.Add("?");
                        prams.Add(DbUtils.MakeGuidInParam("G" + prams.Count, new Guid(id.Trim())));
                    }
                }
            }
            if (gathers.Count > 0)
            {
                sql += " AND H.FGatherPeriodId IN (" + string.Join(",", gathers.ToArray()) + ")";
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY H.PeriodFrom DESC, H.PeriodName", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 权限范围内正在考核（AP_Periods.Status = 2）的周期，列同 List。
        /// </summary>
        public static DataTable ListExaming(string[] rangeCodes)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            string sql = "SELECT P.ID AS PeriodID, P.Name AS PeriodName, P.ValidFrom AS PeriodFrom, P.ValidTo AS PeriodTo, S.ID AS SolutionID, " +
                "S.Name AS SolutionName, S.ExamType, P.FGatherPeriodID AS FGatherPeriodId FROM AP_Periods P INNER JOIN AP_Solutions S ON S.ID = P.SolutionID " +
                "WHERE P.Status = 2 AND " + RangeSql.Clause("S.OrgUnitID", rangeCodes, prams);
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY P.ValidFrom DESC, P.Name", out dataTable, prams.ToArray());
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 汇总方案 AP_CollectSolution

    public class CollectSolutionDB : EntityDB
    {
        public static readonly CollectSolutionDB Instance = new CollectSolutionDB();

        private CollectSolutionDB() : base("AP_CollectSolution", "ID")
        {
        }

        /// <summary>
        /// 所属单元在权限范围内的某考核对象类型的汇总方案；id 不为空时只取该方案。
        /// </summary>
        public static DataTable List(string[] rangeCodes, int examType, Guid id)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeInt32InParam("ExamType", examType));
            string sql = "SELECT * FROM AP_CollectSolution WHERE ExamType = ? AND " + RangeSql.Clause("UnitID", rangeCodes, prams);
            if (id != Guid.Empty)
            {
                sql += " AND ID = ?";
                prams.Add(DbUtils.MakeGuidInParam("ID", id));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY Code, Name", out dataTable, prams.ToArray());
            return dataTable;
        }

        public static void UpdatePeriod(Guid id, Guid gatherPeriodId, DateTime startDate, DateTime endDate)
        {
            DbUtils.RunCommand("UPDATE AP_CollectSolution SET FGatherPeriodId = ?, ValidFrom = ?, ValidTo = ? WHERE ID = ?",
                DbUtils.MakeGuidInParam("FGatherPeriodId", gatherPeriodId),
                DbUtils.MakeDateTimeInParam("ValidFrom", startDate),
                DbUtils.MakeDateTimeInParam("ValidTo", endDate),
                DbUtils.MakeGuidInParam("ID", id));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 方案的不参评人员 AP_Solution_NotIncludeEmpList

    public partial class SolutionDB
    {
        public static DataTable GetExcludedEmployeeIds(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT employee_id FROM AP_Solution_NotIncludeEmpList WHERE solution_id = ?", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId));
            return dataTable;
        }

        public static void AddExcludedEmployee(Guid solutionId, Guid employeeId)
        {
            DbUtils.RunCommand("INSERT INTO AP_Solution_NotIncludeEmpList (solution_id, employee_id) SELECT ?, ? WHERE NOT EXISTS " +
                "(SELECT 1 FROM AP_Solution_NotIncludeEmpList WHERE solution_id = ? AND employee_id = ?)",
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeGuidInParam("employee_id", employeeId),
                DbUtils.MakeGuidInParam("solution_id2", solutionId),
                DbUtils.MakeGuidInParam("employee_id2", employeeId));
        }

        public static void RemoveExcludedEmployee(Guid solutionId, Guid employeeId)
        {
            DbUtils.RunCommand("DELETE FROM AP_Solution_NotIncludeEmpList WHERE solution_id = ? AND employee_id = ?",
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeGuidInParam("employee_id", employeeId));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 方案考核对象的职级

    public partial class SolutionPerformerDB
    {
        /// <summary>
        /// 方案考核对象（FObjectType 0 员工取主职位，1 职位）所在职位的职务下的职级。
        /// </summary>
        public static DataTable GetJobLevels(string[] solutionIds)
        {
            DataTable dataTable;
            if (solutionIds.Length == 0)
            {
                DbUtils.RunSelectCommand("SELECT ID AS JobClassID, Name AS JobClassName FROM Org_JobClass WHERE 1 = 0", out dataTable);
                return dataTable;
            }
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            List<string> marks = new List<string>();
            foreach (string id in solutionIds)
            {
                marks.Add("?");
                prams.Add(DbUtils.MakeGuidInParam("S" + prams.Count, new Guid(id.Trim())));
            }
            string sql = "SELECT DISTINCT C.ID AS JobClassID, C.Name AS JobClassName FROM AP_Solution_Performers SP " +
                "LEFT JOIN ORG_Position_Employee PE ON SP.FObjectType = 0 AND PE.EmID = SP.position_id AND PE.IsPrimary = 1 " +
                "INNER JOIN ORG_Position P ON P.ID = (CASE WHEN SP.FObjectType = 1 THEN SP.position_id ELSE PE.PositionID END) " +
                "INNER JOIN Org_JobClass C ON C.JobID = P.JobID AND C.IsDeleted = 0 " +
                "WHERE SP.solution_id IN (" + string.Join(",", marks.ToArray()) + ") ORDER BY C.Name";
            DbUtils.RunSelectCommand(sql, out dataTable, prams.ToArray());
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 参评人员

    public partial class SurveyGroupEmployeeDB
    {
        /// <summary>
        /// 主职位在组织架构 frameworkId 中、单元编码以 rangeCodes 之一开头的员工；rangeCodes 为空时没有。
        /// </summary>
        public static DataTable GetEmployeesInFramework(Guid frameworkId, string[] rangeCodes)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("FrameworkID", frameworkId));
            string codes = "1 = 0";
            foreach (string code in rangeCodes)
            {
                codes += " OR U.Code LIKE ?";
                prams.Add(DbUtils.MakeNVarCharInParam("Code" + prams.Count, code.Trim() + "%", 400));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT E.EM_ID, E.Code, E.Name FROM HM_Employees E " +
                "INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1 INNER JOIN ORG_Position P ON P.ID = PE.PositionID " +
                "INNER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE U.FrameworkID = ? AND (" + codes + ") ORDER BY E.Code", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 主职位为 positionId 的在职员工（EM_ID、Name），除去方案的不参评人员，按编码。
        /// </summary>
        public static DataTable GetEmployeesOfPosition(Guid solutionId, Guid positionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT E.EM_ID, E.Name FROM HM_Employees E " +
                "INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1 " +
                "LEFT JOIN AP_Solution_NotIncludeEmpList G ON G.solution_id = ? AND G.employee_id = E.EM_ID " +
                "WHERE PE.PositionID = ? AND E.Status = 1 AND G.employee_id IS NULL ORDER BY E.Code", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeGuidInParam("PositionID", positionId));
            return dataTable;
        }
    }

    public partial class SurveyEmployeeDB
    {
        /// <summary>
        /// 周期中被调查的员工（ID 员工、Code、EName 姓名：PeriodEmpSelect 按此名取、PositionName、UnitName），主职位所在单元编码以 rangeCodes 之一开头；
        /// rangeCodes 为空时没有。
        /// </summary>
        public static DataTable GetEmployeesOfPeriod(Guid periodId, string[] rangeCodes)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("PeriodID", periodId));
            string codes = "1 = 0";
            foreach (string code in rangeCodes)
            {
                codes += " OR U.Code LIKE ?";
                prams.Add(DbUtils.MakeNVarCharInParam("Code" + prams.Count, code.Trim() + "%", 400));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT E.EM_ID AS ID, E.Code, E.Name AS EName, P.Name AS PositionName, U.Name AS UnitName FROM AP_Survey_EmpMain M " +
                "INNER JOIN HM_Employees E ON E.EM_ID = M.EmpID INNER JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1 " +
                "INNER JOIN ORG_Position P ON P.ID = PE.PositionID INNER JOIN ORG_Unit U ON U.ID = P.UnitID " +
                "WHERE M.PeriodID = ? AND M.ExamType = 0 AND (" + codes + ") ORDER BY E.Code", out dataTable, prams.ToArray());
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    public partial class AppraiseGatherDB
    {
        /// <summary>
        /// 周期内的考核结果汇总的 ID，按总分从高到低。
        /// </summary>
        public static DataTable GetGathersOfPeriod(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ID FROM AP_Gather WHERE PeriodID = ? ORDER BY TotalScore DESC", out dataTable,
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    public partial class SolutionPerformerDB
    {
        /// <summary>
        /// 方案为考核对象 objectId 指定的某类人员（AP_Solution_Employee.FType）中的第一位；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetNamedEmployee(Guid solutionId, Guid objectId, int type)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT E.EM_ID FROM AP_Solution_Employee E " +
                "INNER JOIN AP_Solution_Performers P ON P.id = E.FPerformerID WHERE P.solution_id = ? AND P.position_id = ? AND E.FType = ?",
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeGuidInParam("position_id", objectId),
                DbUtils.MakeInt32InParam("FType", type)));
        }
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    public partial class SolutionPerformerDB
    {
        /// <summary>
        /// 方案为考核对象指定的某类人员（EM_ID、Name）：performerRecordId 不为空时按考核对象记录，否则按方案与对象 ID。
        /// </summary>
        public static DataTable GetNamedEmployeeNames(Guid performerRecordId, Guid solutionId, Guid objectId, int type)
        {
            string sql = "SELECT E.EM_ID, H.Name FROM AP_Solution_Employee E INNER JOIN AP_Solution_Performers P ON P.id = E.FPerformerID " +
                "INNER JOIN HM_Employees H ON H.EM_ID = E.EM_ID WHERE E.FType = ? AND ";
            DataTable dataTable;
            if (performerRecordId != Guid.Empty)
            {
                DbUtils.RunSelectCommand(sql + "P.id = ? ORDER BY H.Name", out dataTable,
                    DbUtils.MakeInt32InParam("FType", type),
                    DbUtils.MakeGuidInParam("id", performerRecordId));
            }
            else
            {
                DbUtils.RunSelectCommand(sql + "P.solution_id = ? AND P.position_id = ? ORDER BY H.Name", out dataTable,
                    DbUtils.MakeInt32InParam("FType", type),
                    DbUtils.MakeGuidInParam("solution_id", solutionId),
                    DbUtils.MakeGuidInParam("position_id", objectId));
            }
            return dataTable;
        }
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    public partial class SolutionPerformerDB
    {
        /// <summary>
        /// 方案中考核对象为 objectId 或 otherObjectId 的记录所指定的目标下达人（FType 1）：EM_ID，withUser 时只取有用户的，并带 UserID。
        /// </summary>
        public static DataTable GetSenders(Guid solutionId, Guid objectId, Guid otherObjectId, bool withUser)
        {
            string sql = withUser
                ? "SELECT DISTINCT E.EM_ID, U.ID AS UserID FROM AP_Solution_Employee E INNER JOIN HRMS_Users U ON U.FEmpID = E.EM_ID AND U.Deleted = false "
                : "SELECT DISTINCT E.EM_ID FROM AP_Solution_Employee E ";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + "INNER JOIN AP_Solution_Performers P ON P.id = E.FPerformerID " +
                "WHERE E.FType = 1 AND P.solution_id = ? AND P.position_id IN (?, ?)", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeGuidInParam("position_id", objectId),
                DbUtils.MakeGuidInParam("position_id2", otherObjectId));
            return dataTable;
        }
    }
}
