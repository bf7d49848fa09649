using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    // 考核方案页面所用的查询：方案列表、查看等级的限制、为考核对象指定的人员（AP_Solution_Employee）、
    // 汇总方案与考核周期的关系。表结构见 db/schema/015-appraisal.sql、016-appraisal-solution.sql。

    #region 考核方案 AP_Solutions

    public partial class SolutionDB
    {
        /// <summary>
        /// 权限范围内考核类型为 examType 的方案（AP_Solutions 的列及所属单元名 UnitName），filter 不为空时限于名称含 filter 的。
        /// </summary>
        public static DataTable GetList(string[] rangeCodes, string filter, int examType)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeInt32InParam("ExamType", examType));
            string sql = "SELECT S.*, U.Name AS UnitName FROM AP_Solutions S LEFT JOIN ORG_Unit U ON U.ID = S.OrgUnitID WHERE S.ExamType = ? AND " +
                RangeSql.Clause("S.OrgUnitID", rangeCodes, prams);
            if (!string.IsNullOrEmpty(filter))
            {
                sql += " AND S.Name LIKE ?";
                prams.Add(DbUtils.MakeNVarCharInParam("Name", "%" + filter + "%", 200));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY S.Sequence, S.Name", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 考核类型为 examType 的方案中限制查看等级的设置：ID、ViewLevelSelf、ViewLevelAssigner，
        /// 及指定的不可查看等级的评估人数 AssignerCount 和其中是否有 employeeId（IsAssigner 1）。
        /// </summary>
        public static DataTable GetLevelViewSettings(int examType, Guid employeeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT S.ID, S.ViewLevelSelf, S.ViewLevelAssigner, " +
                "(SELECT COUNT(*) FROM AP_Solution_NotViewAssigner A WHERE A.FSolutionID = S.ID) AS AssignerCount, " +
                "(SELECT COUNT(*) FROM AP_Solution_NotViewAssigner A WHERE A.FSolutionID = S.ID AND A.FAssignerID = ?) AS IsAssigner " +
                "FROM AP_Solutions S WHERE S.ExamType = ? AND (S.ViewLevelSelf = 1 OR S.ViewLevelAssigner = 1)", out dataTable,
                DbUtils.MakeGuidInParam("FAssignerID", employeeId),
                DbUtils.MakeInt32InParam("ExamType", examType));
            return dataTable;
        }

        /// <summary>
        /// 方案指定的不可查看等级的评估人（FAssignerID、AssignerName）。
        /// </summary>
        public static DataTable GetNotViewAssigners(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.FAssignerID, H.Name AS AssignerName FROM AP_Solution_NotViewAssigner A " +
                "LEFT JOIN HM_Employees H ON H.EM_ID = A.FAssignerID WHERE A.FSolutionID = ? ORDER BY H.Name", out dataTable,
                DbUtils.MakeGuidInParam("FSolutionID", solutionId));
            return dataTable;
        }

        public static void SetNotViewAssigners(Guid solutionId, Guid[] assignerIds)
        {
            DbUtils.RunCommand("DELETE FROM AP_Solution_NotViewAssigner WHERE FSolutionID = ?", DbUtils.MakeGuidInParam("FSolutionID", solutionId));
            foreach (Guid assignerId in assignerIds)
            {
                DbUtils.RunCommand("INSERT INTO AP_Solution_NotViewAssigner (FSolutionID, FAssignerID) VALUES (?, ?)",
                    DbUtils.MakeGuidInParam("FSolutionID", solutionId),
                    DbUtils.MakeGuidInParam("FAssignerID", assignerId));
            }
        }

        /// <summary>
        /// 方案是否有尚未考核（未激活或已就绪）且采用可配置评估表（ObjectiveFormMode 1）的周期。
        /// </summary>
        public static bool ExistsPeriodsUseChangedForm(Guid solutionId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_Periods WHERE SolutionID = ? AND ObjectiveFormMode = 1 AND Status IN (0, 1)",
                DbUtils.MakeGuidInParam("SolutionID", solutionId)), 0) > 0;
        }

        /// <summary>
        /// 周期（当前的或已归档的）所属方案的总分修订设置：IsEditTotalScore、EditTotalScoreType、EditMin、EditMax、EditRange。
        /// </summary>
        public static DataTable GetEditScoreInfo(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT IsEditTotalScore, EditTotalScoreType, EditMin, EditMax, EditRange FROM AP_Solutions WHERE ID IN " +
                "(SELECT SolutionID FROM APD_SolutionPeriod WHERE PeriodID = ? UNION SELECT SolutionID FROM AP_Periods WHERE ID = ?)", out dataTable,
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("ID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 已归档周期所记的方案总分满分；未归档时为方案当前的总分满分。
        /// </summary>
        public static decimal GetSolutionScoreMax(Guid periodId)
        {
            object value = DbUtils.RunScalarCommand("SELECT SolutionScoreMax FROM APD_SolutionPeriod WHERE PeriodID = ?",
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            if (value == null || value == DBNull.Value)
            {
                value = DbUtils.RunScalarCommand("SELECT S.SolutionScoreMax FROM AP_Solutions S INNER JOIN AP_Periods P ON P.SolutionID = S.ID WHERE P.ID = ?",
                    DbUtils.MakeGuidInParam("ID", periodId));
            }
            return DbUtils.GetDecimalValue(value, 0);
        }

        /// <summary>
        /// 方案的评价方案（id、Name、DefaultFlag）；performerId 不为空时只取分给该考核对象的。
        /// </summary>
        public static DataTable GetSurveyGroups(Guid solutionId, Guid performerId)
        {
            string sql = "SELECT G.ID AS id, G.Name, G.DefaultFlag FROM AP_SurveyGroup G WHERE G.SolutionID = ?";
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("SolutionID", solutionId));
            if (performerId != Guid.Empty)
            {
                sql += " AND G.ID IN (SELECT GroupID FROM AP_SurveyGroupEmployee WHERE EmpID = ?)";
                prams.Add(DbUtils.MakeGuidInParam("EmpID", performerId));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY G.DefaultFlag DESC, G.Name", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 考核周期（当前的或已归档的）所属汇总期间的汇总方案：CollectSolutionId、PeriodName、ValidFrom、ValidTo、
        /// CollectSolutionName、UnitName、Status；onlyCalculated 时只取已计算的。
        /// </summary>
        public static DataTable GetPeriodCollect(Guid periodId, bool onlyCalculated)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT C.ID AS CollectSolutionId, G.FName AS PeriodName, C.ValidFrom, C.ValidTo, C.Name AS CollectSolutionName, " +
                "U.Name AS UnitName, C.Status FROM AP_CollectSolution C LEFT JOIN AP_GatherPeriods G ON G.FID = C.FGatherPeriodId " +
                "LEFT JOIN ORG_Unit U ON U.ID = C.UnitID WHERE C.FGatherPeriodId IN " +
                "(SELECT FGatherPeriodID FROM AP_Periods WHERE ID = ? UNION SELECT FGatherPeriodId FROM APD_SolutionPeriod WHERE PeriodID = ?)" +
                (onlyCalculated ? " AND C.Status = 1" : string.Empty) + " ORDER BY C.Code, C.Name", out dataTable,
                DbUtils.MakeGuidInParam("ID", periodId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        public static void UpdateCollectSolution(Guid id, string name, int code, DateTime startDate, DateTime endDate, string remark,
            Guid gatherPeriodId, int examType)
        {
            DbUtils.RunCommand("UPDATE AP_CollectSolution SET Name = ?, Code = ?, ValidFrom = ?, ValidTo = ?, Remark = ?, FGatherPeriodId = ?, ExamType = ? WHERE ID = ?",
                DbUtils.MakeNVarCharInParam("Name", name, 100),
                DbUtils.MakeInt32InParam("Code", code),
                DbUtils.MakeDateTimeInParam("ValidFrom", startDate),
                DbUtils.MakeDateTimeInParam("ValidTo", endDate),
                DbUtils.MakeNVarCharInParam("Remark", remark, 500),
                gatherPeriodId == Guid.Empty ? DbUtils.MakeGuidInParam("FGatherPeriodId") : DbUtils.MakeGuidInParam("FGatherPeriodId", gatherPeriodId),
                DbUtils.MakeInt32InParam("ExamType", examType),
                DbUtils.MakeGuidInParam("ID", id));
        }
    }

    #endregion

    #region 为考核对象指定的人员 AP_Solution_Employee

    public partial class SolutionPerformerDB
    {
        private const string NamedColumns = "SELECT E.FID, E.FPerformerID, E.EM_ID, E.FType, H.Name AS EmpName, E.FPositionID, O.Name AS PositionName " +
            "FROM AP_Solution_Employee E INNER JOIN AP_Solution_Performers P ON P.id = E.FPerformerID " +
            "LEFT JOIN HM_Employees H ON H.EM_ID = E.EM_ID LEFT JOIN ORG_Position O ON O.ID = E.FPositionID ";

        private static string InList(string column, Guid[] ids, List<IDbDataParameter> prams)
        {
            if (ids.Length == 0)
            {
                return "1 = 0";
            }
            string marks = string.Empty;
            foreach (Guid id in ids)
            {
                marks += (marks.Length == 0 ? "?" : ", ?");
                prams.Add(DbUtils.MakeGuidInParam(column + prams.Count, id));
            }
            return column + " IN (" + marks + ")";
        }

        /// <summary>
        /// 方案中的考核对象记录：id 为考核对象记录的 ID 或考核对象（员工、职位、组织单元）的 ID。
        /// </summary>
        public static DataTable GetPerformerRecord(Guid solutionId, Guid id)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Solution_Performers WHERE solution_id = ? AND (id = ? OR position_id = ?)", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeGuidInParam("id", id),
                DbUtils.MakeGuidInParam("position_id", id));
            return dataTable;
        }

        /// <summary>
        /// 考核对象记录 performerRecordIds 的某类人员（FType）：FID、FPerformerID、EM_ID、FType、EmpName、FPositionID、PositionName。
        /// </summary>
        public static DataTable GetNamedEmployees(Guid[] performerRecordIds, int type)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeInt32InParam("FType", type));
            DataTable dataTable;
            DbUtils.RunSelectCommand(NamedColumns + "WHERE E.FType = ? AND " + InList("E.FPerformerID", performerRecordIds, prams) + " ORDER BY H.Name",
                out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 记录 ID 或对象 ID 为 id 的考核对象（任一方案中）的某类人员，同上。
        /// </summary>
        public static DataTable GetNamedEmployeesOf(Guid id, int type)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(NamedColumns + "WHERE E.FType = ? AND (P.id = ? OR P.position_id = ?) ORDER BY H.Name", out dataTable,
                DbUtils.MakeInt32InParam("FType", type),
                DbUtils.MakeGuidInParam("id", id),
                DbUtils.MakeGuidInParam("position_id", id));
            return dataTable;
        }

        /// <summary>
        /// 方案中考核对象 objectId 的某类人员，同上。
        /// </summary>
        public static DataTable GetNamedEmployeesOf(Guid solutionId, Guid objectId, int type)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(NamedColumns + "WHERE E.FType = ? AND P.solution_id = ? AND P.position_id = ? ORDER BY H.Name", out dataTable,
                DbUtils.MakeInt32InParam("FType", type),
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeGuidInParam("position_id", objectId));
            return dataTable;
        }

        /// <summary>
        /// id（员工、职位或组织单元）是否为方案的考核对象，或是方案中职位类考核对象的任职者。
        /// </summary>
        public static bool IsInSolution(Guid solutionId, Guid id)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Solution_Performers P WHERE P.solution_id = ? AND " +
                "(P.position_id = ? OR (P.FObjectType = 1 AND P.position_id IN (SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ?)))",
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeGuidInParam("position_id", id),
                DbUtils.MakeGuidInParam("EmID", id)), 0) > 0;
        }

        /// <summary>
        /// 方案中的组织单元考核对象（position_id）及其负责人（EM_ID、FPositionID；未指定时为空）。
        /// </summary>
        public static DataTable GetUnitManagers(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT P.position_id, E.EM_ID, E.FPositionID FROM AP_Solution_Performers P " +
                "LEFT JOIN AP_Solution_Employee E ON E.FPerformerID = P.id AND E.FType = 0 WHERE P.solution_id = ? AND P.FObjectType = 2", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId));
            return dataTable;
        }

        public static int GetNamedCount(Guid performerRecordId, int type)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Solution_Employee WHERE FPerformerID = ? AND FType = ?",
                DbUtils.MakeGuidInParam("FPerformerID", performerRecordId),
                DbUtils.MakeInt32InParam("FType", type)), 0);
        }

        /// <summary>
        /// 为考核对象记录指定一位某类人员（已指定的不重复）；positionId 为其所在职位，可为空。
        /// </summary>
        public static void AddNamedEmployee(Guid performerRecordId, Guid employeeId, Guid positionId, int type)
        {
            IDbDataParameter[] keys = {
                DbUtils.MakeGuidInParam("FPerformerID", performerRecordId),
                DbUtils.MakeGuidInParam("EM_ID", employeeId),
                DbUtils.MakeInt32InParam("FType", type) };
            if (DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Solution_Employee WHERE FPerformerID = ? AND EM_ID = ? AND FType = ?", keys), 0) > 0)
            {
                return;
            }
            DbUtils.RunCommand("INSERT INTO AP_Solution_Employee (FID, FPerformerID, EM_ID, FType, FPositionID) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("FPerformerID", performerRecordId),
                DbUtils.MakeGuidInParam("EM_ID", employeeId),
                DbUtils.MakeInt32InParam("FType", type),
                positionId == Guid.Empty ? DbUtils.MakeGuidInParam("FPositionID") : DbUtils.MakeGuidInParam("FPositionID", positionId));
        }

        public static void DeleteNamed(Guid performerRecordId, int type)
        {
            DbUtils.RunCommand("DELETE FROM AP_Solution_Employee WHERE FPerformerID = ? AND FType = ?",
                DbUtils.MakeGuidInParam("FPerformerID", performerRecordId),
                DbUtils.MakeInt32InParam("FType", type));
        }

        public static void DeleteNamedByFID(Guid[] fids)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            DbUtils.RunCommand("DELETE FROM AP_Solution_Employee WHERE " + InList("FID", fids, prams), prams.ToArray());
        }

        public static void DeleteNamed(Guid[] performerRecordIds, Guid[] employeeIds, int type)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeInt32InParam("FType", type));
            string sql = "DELETE FROM AP_Solution_Employee WHERE FType = ? AND " + InList("FPerformerID", performerRecordIds, prams);
            DbUtils.RunCommand(sql + " AND " + InList("EM_ID", employeeIds, prams), prams.ToArray());
        }

        /// <summary>
        /// 任职于 positionIds 的员工（EmID、EmpName、PositionID）；职位无人任职时 EmID 为空。
        /// </summary>
        public static DataTable GetPositionOwners(Guid[] positionIds)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT E.EmID, H.Name AS EmpName, O.ID AS PositionID FROM ORG_Position O " +
                "LEFT JOIN ORG_Position_Employee E ON E.PositionID = O.ID LEFT JOIN HM_Employees H ON H.EM_ID = E.EmID WHERE " +
                InList("O.ID", positionIds, prams) + " ORDER BY H.Name", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 方案中职位类考核对象里 positionIds 之列的职位（ID、PositionName）。
        /// </summary>
        public static DataTable GetPerformerPositions(Guid solutionId, Guid[] positionIds)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("solution_id", solutionId));
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT O.ID, O.Name AS PositionName FROM AP_Solution_Performers P INNER JOIN ORG_Position O ON O.ID = P.position_id " +
                "WHERE P.solution_id = ? AND P.FObjectType = 1 AND " + InList("P.position_id", positionIds, prams) + " ORDER BY O.Name",
                out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 方案中职位类考核对象里由 employeeIds 之一任职的职位（ID、PositionName）。
        /// </summary>
        public static DataTable GetPerformerPositionsOfEmployees(Guid solutionId, Guid[] employeeIds)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("solution_id", solutionId));
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT O.ID, O.Name AS PositionName FROM AP_Solution_Performers P INNER JOIN ORG_Position O ON O.ID = P.position_id " +
                "INNER JOIN ORG_Position_Employee E ON E.PositionID = P.position_id WHERE P.solution_id = ? AND P.FObjectType = 1 AND " +
                InList("E.EmID", employeeIds, prams) + " ORDER BY O.Name", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 方案中员工类考核对象里任职于 positionIds 之一的员工（ID）。
        /// </summary>
        public static DataTable GetPerformerEmployeesOfPositions(Guid solutionId, Guid[] positionIds)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("solution_id", solutionId));
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT P.position_id AS ID FROM AP_Solution_Performers P INNER JOIN ORG_Position_Employee E ON E.EmID = P.position_id " +
                "WHERE P.solution_id = ? AND P.FObjectType = 0 AND " + InList("E.PositionID", positionIds, prams), out dataTable, prams.ToArray());
            return dataTable;
        }
    }

    #endregion
}
