using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    // 考核结果的查询：结果修订、结果排序（参加方案、排序对象、等级设置），表见 db/schema/016-appraisal-result.sql。

    /// <summary>
    /// 考核对象的名称、职位与组织单元：员工取其主职位及职位所在单元，组织单元取其本身。
    /// </summary>
    internal static class PerformerSql
    {
        public static string Columns
        {
            get { return "COALESCE(E.Name, OU.Name) AS Name, PO.Name AS PositionName, COALESCE(PU.Name, OU.Name) AS UnitName, COALESCE(PU.Code, OU.Code) AS UnitCode"; }
        }

        public static string Joins(string performerColumn)
        {
            return " LEFT JOIN HM_Employees E ON E.EM_ID = " + performerColumn +
                " LEFT JOIN ORG_Position_Employee PE ON PE.EmID = " + performerColumn + " AND PE.IsPrimary = 1" +
                " LEFT JOIN ORG_Position PO ON PO.ID = PE.PositionID LEFT JOIN ORG_Unit PU ON PU.ID = PO.UnitID" +
                " LEFT JOIN ORG_Unit OU ON OU.ID = " + performerColumn;
        }

        /// <summary>
        /// column IN (?, ...)；ids 为空时不匹配任何行。
        /// </summary>
        public static string InGuids(string column, IEnumerable<Guid> ids, List<IDbDataParameter> prams)
        {
            List<string> marks = new List<string>();
            foreach (Guid id in ids)
            {
                marks.Add("?");
                prams.Add(DbUtils.MakeGuidInParam("G" + prams.Count, id));
            }
            return marks.Count == 0 ? "1 = 0" : column + " IN (" + string.Join(", ", marks.ToArray()) + ")";
        }

        /// <summary>
        /// 以逗号分隔（可带单引号）的 ID 串中的 Guid。
        /// </summary>
        public static List<Guid> ParseIds(string ids)
        {
            List<Guid> list = new List<Guid>();
            foreach (string id in (ids ?? string.Empty).Split(','))
            {
                Guid parsedId;
                if (Guid.TryParse(id.Trim().Trim('\'').Trim(), out parsedId))
                {
                    list.Add(parsedId);
                }
            }
            return list;
        }
    }

    #region 考核结果修订

    public partial class AppraiseGatherDB
    {
        /// <summary>
        /// 所选考核结果中未审核、且方案允许修订周期总分的，带方案的修订规则与等级录入方式。
        /// </summary>
        public static DataTable GetEditableResults(IEnumerable<Guid> ids)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            string sql = "SELECT G.ID, " + PerformerSql.Columns + ", E.Name AS EmpName, S.Name AS SolutionName, P.Name AS PeriodName, S.MaxScore, " +
                "G.TotalScore, S.EditTotalScoreType, S.EditRange, G.TotalEditScore, G.AppraiseLevel AS ConvertResult, G.Editor, G.EditDate, G.EditReason, " +
                "S.AppraiseLevelInputMode AS FAppraiseLevelInputMode, S.AppraiseLevelGroupId AS FAppraiseLevelGroupId " +
                "FROM AP_Gather G INNER JOIN AP_Periods P ON P.ID = G.PeriodID INNER JOIN AP_Solutions S ON S.ID = P.SolutionID" +
                PerformerSql.Joins("G.EmpID") + " WHERE COALESCE(G.IsAuditing, 0) = 0 AND S.IsEditTotalScore = true AND " + PerformerSql.InGuids("G.ID", ids, prams);
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY E.Name", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 周期内考核结果已审核的考核对象名称；performerId 不为空时只看该对象。
        /// </summary>
        public static DataTable GetAuditedPerformers(Guid periodId, Guid performerId)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("PeriodID", periodId));
            string sql = "SELECT G.EmpID, " + PerformerSql.Columns + " FROM AP_Gather G" + PerformerSql.Joins("G.EmpID") +
                " WHERE G.PeriodID = ? AND G.IsAuditing = 1";
            if (performerId != Guid.Empty)
            {
                sql += " AND G.EmpID = ?";
                prams.Add(DbUtils.MakeGuidInParam("EmpID", performerId));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY 2", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 周期内所给考核对象的考核结果，供录入绩效等级：ID、PerformerId、Periodid、PerformerName、position、OrgName、OrgFullName、
        /// PrincipalName（方案为组织单元指定的负责人）、TargetScore（目标得分）、AppraiseLevel、AppraiseLevelId；
        /// 按 sortIndex（0 目标得分，1 绩效等级，2 组织单元编码）与 sortFlag（ASC/DESC）排列。
        /// </summary>
        public static DataTable GetLevelInputs(Guid periodId, IEnumerable<Guid> performerIds, int sortIndex, string sortFlag)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("PeriodID", periodId));
            string order = sortIndex == 1 ? "G.AppraiseLevel" : sortIndex == 2 ? "UnitCode" : "G.ObjectiveScore";
            string sql = "SELECT G.ID, G.EmpID AS PerformerId, G.PeriodID AS Periodid, " + PerformerSql.Columns + ", COALESCE(PU.FullName, OU.FullName) AS OrgFullName, " +
                "(SELECT MAX(H.Name) FROM AP_Solution_Employee SE INNER JOIN AP_Solution_Performers SP ON SP.id = SE.FPerformerID " +
                "INNER JOIN HM_Employees H ON H.EM_ID = SE.EM_ID WHERE SP.solution_id = P.SolutionID AND SP.position_id = G.EmpID AND SE.FType = 0) AS PrincipalName, " +
                "G.ObjectiveScore AS TargetScore, G.AppraiseLevel, G.AppraiseLevelId FROM AP_Gather G INNER JOIN AP_Periods P ON P.ID = G.PeriodID" +
                PerformerSql.Joins("G.EmpID") + " WHERE G.PeriodID = ? AND " + PerformerSql.InGuids("G.EmpID", performerIds, prams) +
                " ORDER BY " + order + (sortFlag == "DESC" ? " DESC" : " ASC");
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 写入考核对象在周期内的绩效等级与原因；isAudit 时同时审核（IsAuditing 1，记下审核日期）。
        /// </summary>
        public static void SetBatchLevel(Guid periodId, Guid performerId, string level, IDbDataParameter levelId, string reason, bool isAudit)
        {
            DbUtils.RunCommand("UPDATE AP_Gather SET AppraiseLevel = ?, AppraiseLevelId = ?, EditReason = ?" +
                (isAudit ? ", IsAuditing = 1, AuditDate = ?" : "") + " WHERE PeriodID = ? AND EmpID = ?",
                isAudit
                    ? new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("AppraiseLevel", level, 50), levelId, DbUtils.MakeNVarCharInParam("EditReason", reason, 2000),
                        DbUtils.MakeDateTimeInParam("AuditDate", DateTime.Now), DbUtils.MakeGuidInParam("PeriodID", periodId), DbUtils.MakeGuidInParam("EmpID", performerId) }
                    : new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("AppraiseLevel", level, 50), levelId, DbUtils.MakeNVarCharInParam("EditReason", reason, 2000),
                        DbUtils.MakeGuidInParam("PeriodID", periodId), DbUtils.MakeGuidInParam("EmpID", performerId) });
        }

        public static void SetUnaudited(Guid periodId, Guid performerId)
        {
            DbUtils.RunCommand("UPDATE AP_Gather SET IsAuditing = 0, AuditDate = NULL WHERE PeriodID = ? AND EmpID = ?",
                DbUtils.MakeGuidInParam("PeriodID", periodId), DbUtils.MakeGuidInParam("EmpID", performerId));
        }

        /// <summary>
        /// 周期内满足条件（已审核：IsAuditing = 1；引用了排序结果：FSortResultID 不为空）的考核结果数。
        /// </summary>
        public static int CountInPeriod(Guid periodId, bool referenced)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Gather WHERE PeriodID = ? AND " +
                (referenced ? "FSortResultID IS NOT NULL" : "IsAuditing = 1"), DbUtils.MakeGuidInParam("PeriodID", periodId)), 0);
        }

        public static void ClearSortResults(Guid periodId)
        {
            DbUtils.RunCommand("UPDATE AP_Gather SET FSortResultID = NULL WHERE PeriodID = ?", DbUtils.MakeGuidInParam("PeriodID", periodId));
        }

        public static void SetAffirm(Guid periodId, Guid performerId, string selfAffirm, string superiorAffirm, string confirmDate)
        {
            DbUtils.RunCommand("UPDATE AP_Gather SET FSelfAffirm = ?, FSuperiorAffirm = ?, FConfirmDate = ? WHERE PeriodID = ? AND EmpID = ?",
                DbUtils.MakeNVarCharInParam("FSelfAffirm", selfAffirm, 2000),
                DbUtils.MakeNVarCharInParam("FSuperiorAffirm", superiorAffirm, 2000),
                DbUtils.MakeNVarCharInParam("FConfirmDate", confirmDate, 50),
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("EmpID", performerId));
        }

        public static void SetAppraiseLevel(Guid gatherId, string level, IDbDataParameter levelId)
        {
            DbUtils.RunCommand("UPDATE AP_Gather SET AppraiseLevel = ?, AppraiseLevelId = ? WHERE ID = ?",
                DbUtils.MakeNVarCharInParam("AppraiseLevel", level, 50), levelId, DbUtils.MakeGuidInParam("ID", gatherId));
        }

        /// <summary>
        /// 汇总周期内方案各考核周期有考核结果的考核对象（ID、PerformerName、PositionName、UnitName），不重复。
        /// </summary>
        public static DataTable GetResultPerformers(Guid gatherPeriodId, Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT G.EmpID AS ID, COALESCE(E.Name, OU.Name) AS PerformerName, PO.Name AS PositionName, " +
                "COALESCE(PU.Name, OU.Name) AS UnitName FROM AP_Gather G INNER JOIN AP_Periods P ON P.ID = G.PeriodID" + PerformerSql.Joins("G.EmpID") +
                " WHERE P.FGatherPeriodID = ? AND P.SolutionID = ? ORDER BY 2", out dataTable,
                DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId),
                DbUtils.MakeGuidInParam("SolutionID", solutionId));
            return dataTable;
        }
    }

    #endregion

    #region 汇总对象与汇总公式 AP_CollectActor / AP_CollectFormula / AP_CollectResult

    /// <summary>
    /// 汇总方案的汇总对象（AP_CollectActor）。
    /// </summary>
    public class CollectActorDB : EntityDB
    {
        public static readonly CollectActorDB Instance = new CollectActorDB();

        private CollectActorDB() : base("AP_CollectActor", "ID")
        {
        }

        /// <summary>
        /// 方案的员工（examType 0）或组织单元（1）汇总对象：ID、EM_ID、Name、UnitName、UnitCode、PositionName、ResultCount（已汇总的值数）。
        /// </summary>
        public static DataTable GetActors(Guid collectSolutionId, int examType)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.ID, A.EM_ID, " + PerformerSql.Columns + ", (SELECT COUNT(*) FROM AP_CollectResult R " +
                "WHERE R.FCollectSolutionID = A.FCollectSolutionID AND R.EM_ID = A.EM_ID) AS ResultCount FROM AP_CollectActor A" + PerformerSql.Joins("A.EM_ID") +
                " WHERE A.FCollectSolutionID = ? AND A.ExamType = ? ORDER BY UnitCode, Name", out dataTable,
                DbUtils.MakeGuidInParam("FCollectSolutionID", collectSolutionId),
                DbUtils.MakeInt32InParam("ExamType", examType));
            return dataTable;
        }

        /// <summary>
        /// 删除汇总对象及其汇总结果。
        /// </summary>
        public static void Drop(Guid collectSolutionId, Guid actorId)
        {
            foreach (string table in new string[] { "AP_CollectResult", "AP_CollectActor" })
            {
                DbUtils.RunCommand("DELETE FROM " + table + " WHERE FCollectSolutionID = ? AND EM_ID = ?",
                    DbUtils.MakeGuidInParam("FCollectSolutionID", collectSolutionId),
                    DbUtils.MakeGuidInParam("EM_ID", actorId));
            }
        }

        /// <summary>
        /// 方案各组织单元汇总对象的负责人（UnitID、Name）：单元中负责人职位（IsPrincipal 1）上的员工。
        /// </summary>
        public static DataTable GetUnitPrincipals(Guid collectSolutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.EM_ID AS UnitID, E.Name FROM AP_CollectActor A INNER JOIN ORG_Position P ON P.UnitID = A.EM_ID AND P.IsPrincipal = 1 " +
                "AND P.IsDelete = 0 INNER JOIN ORG_Position_Employee PE ON PE.PositionID = P.ID INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID " +
                "WHERE A.FCollectSolutionID = ? ORDER BY E.Name", out dataTable,
                DbUtils.MakeGuidInParam("FCollectSolutionID", collectSolutionId));
            return dataTable;
        }
    }

    /// <summary>
    /// 汇总方案的汇总项目及其公式（AP_CollectFormula）。
    /// </summary>
    public class CollectFormulaDB : EntityDB
    {
        public static readonly CollectFormulaDB Instance = new CollectFormulaDB();

        private CollectFormulaDB() : base("AP_CollectFormula", "ID")
        {
        }

        /// <summary>
        /// 方案的汇总项目（ID、FCollectSolutionID、FItemID、FItemName、FSequence、FormulaID、FormulaName），按顺序。
        /// </summary>
        public static DataTable GetBySolution(Guid collectSolutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT C.ID, C.FCollectSolutionID, C.FItemID, C.FItemName, C.FSequence, C.FormulaID, F.Name AS FormulaName " +
                "FROM AP_CollectFormula C LEFT JOIN HR_PUB_Formula F ON F.ID = C.FormulaID WHERE C.FCollectSolutionID = ? ORDER BY C.FSequence", out dataTable,
                DbUtils.MakeGuidInParam("FCollectSolutionID", collectSolutionId));
            return dataTable;
        }
    }

    #endregion

    #region 个人考核评分明细 v_HR_AP_ActivityObjectiveScoreInfo

    public static class AppraisalReportDB
    {
        /// <summary>
        /// 按分组列汇总视图 v_HR_AP_ActivityObjectiveScoreInfo（条件、排序与聚合列为报表页面给出的 SQL 片段）。
        /// </summary>
        public static DataTable GetActivityObjectiveScores(string groupColumns, string aggregates, string where, string order)
        {
            string select = groupColumns;
            if (aggregates != null && aggregates.Length > 0)
            {
                select += (select.Length == 0 ? "" : ",") + aggregates;
            }
            string sql = "SELECT " + select + " FROM v_HR_AP_ActivityObjectiveScoreInfo WHERE " + where;
            if (groupColumns.Length > 0)
            {
                sql += " GROUP BY " + groupColumns;
            }
            if (order.Length > 0)
            {
                sql += " ORDER BY " + order;
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable);
            return dataTable;
        }
    }

    #endregion

    #region 绩效等级批量录入 AppraiseLevelBatchResult

    public static class AppraiseLevelBatchResultDB
    {
        /// <summary>
        /// 按页面给出的 select、where、order 查询视图 AppraiseLevelBatchResult，另按所给条件（为空不筛）、权限范围（单元编码）
        /// 与绩效等级确认人（AP_Solution_Employee.FType 2）筛选。
        /// </summary>
        public static DataTable Query(string select, string where, string order, string employeeName, string solutionName, string levelName,
            string groupName, string[] rangeCodes, Guid confirmerId)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            string sql = "SELECT " + select + " FROM AppraiseLevelBatchResult WHERE " + where +
                " AND EXISTS (SELECT 1 FROM AP_Solution_Employee SE INNER JOIN AP_Solution_Performers SP ON SP.id = SE.FPerformerID " +
                "WHERE SP.solution_id = AppraiseLevelBatchResult.SolutionID AND (SP.position_id = AppraiseLevelBatchResult.PerformerId OR SP.position_id IN (SELECT PE.PositionID FROM ORG_Position_Employee PE WHERE PE.EmID = AppraiseLevelBatchResult.PerformerId AND PE.IsPrimary = 1)) AND SE.FType = 2 AND SE.EM_ID = ?)";
            prams.Add(DbUtils.MakeGuidInParam("EM_ID", confirmerId));
            string[] columns = { "Name", "SolutionName", "AppraiseLevel", "GroupName" };
            string[] values = { employeeName, solutionName, levelName, groupName };
            for (int i = 0; i < columns.Length; i++)
            {
                if (values[i] != null && values[i].Length > 0)
                {
                    sql += " AND AppraiseLevelBatchResult." + columns[i] + (i == 2 ? " = ?" : " LIKE ?");
                    prams.Add(DbUtils.MakeNVarCharInParam("P" + prams.Count, i == 2 ? values[i] : "%" + values[i] + "%", 200));
                }
            }
            if (rangeCodes != null && rangeCodes.Length > 0)
            {
                List<string> likes = new List<string>();
                foreach (string code in rangeCodes)
                {
                    likes.Add("AppraiseLevelBatchResult.UnitCode LIKE ?");
                    prams.Add(DbUtils.MakeNVarCharInParam("Code" + prams.Count, code + "%", 400));
                }
                sql += " AND (" + string.Join(" OR ", likes.ToArray()) + ")";
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " " + order, out dataTable, prams.ToArray());
            return dataTable;
        }
    }

    #endregion

    #region 结果排序 AP_SortAttendSolution / AP_SortResult / AP_SortSetting

    /// <summary>
    /// 参加结果排序的考核方案（AP_SortAttendSolution）。
    /// </summary>
    public class SortAttendSolutionDB : EntityDB
    {
        public static readonly SortAttendSolutionDB Instance = new SortAttendSolutionDB();

        private SortAttendSolutionDB() : base("AP_SortAttendSolution", "FID")
        {
        }

        /// <summary>
        /// 汇总周期内某考核对象类型的方案的考核周期（SolutionID、SolutionName、MaxScore、PeriodID、PeriodName）。
        /// </summary>
        public static DataTable GetSolutionsOfGatherPeriod(Guid gatherPeriodId, int examType)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT S.ID AS SolutionID, S.Name AS SolutionName, S.MaxScore, P.ID AS PeriodID, P.Name AS PeriodName " +
                "FROM AP_Periods P INNER JOIN AP_Solutions S ON S.ID = P.SolutionID WHERE P.FGatherPeriodID = ? AND S.ExamType = ? ORDER BY S.Name, P.Sequence",
                out dataTable,
                DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId),
                DbUtils.MakeInt32InParam("ExamType", examType));
            return dataTable;
        }

        /// <summary>
        /// 排序所参加的方案（FID、FSortID、FSolutionID、SolutionName、MaxScore）；gatherPeriodId 不为空时只取在该汇总周期内有考核周期的。
        /// </summary>
        public static DataTable GetBySort(Guid sortId, Guid gatherPeriodId)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("FSortID", sortId));
            string sql = "SELECT A.FID, A.FSortID, A.FSolutionID, S.Name AS SolutionName, S.MaxScore FROM AP_SortAttendSolution A " +
                "INNER JOIN AP_Solutions S ON S.ID = A.FSolutionID WHERE A.FSortID = ?";
            if (gatherPeriodId != Guid.Empty)
            {
                sql += " AND EXISTS (SELECT 1 FROM AP_Periods P WHERE P.SolutionID = S.ID AND P.FGatherPeriodID = ?)";
                prams.Add(DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY S.Name", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 删除排序所参加的方案（ids 为 AP_SortAttendSolution.FID）及排序中这些方案的考核对象。
        /// </summary>
        public static void Drop(Guid sortId, List<Guid> ids)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("FSortID", sortId));
            string attend = PerformerSql.InGuids("A.FID", ids, prams);
            prams.Add(DbUtils.MakeGuidInParam("FSortID2", sortId));
            DbUtils.RunCommand("DELETE FROM AP_SortResult WHERE FPeriodID IN (SELECT P.ID FROM AP_Periods P INNER JOIN AP_SortAttendSolution A " +
                "ON A.FSolutionID = P.SolutionID WHERE A.FSortID = ? AND " + attend + ") AND FSortID = ?", prams.ToArray());
            prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("FSortID", sortId));
            DbUtils.RunCommand("DELETE FROM AP_SortAttendSolution WHERE FSortID = ? AND " + PerformerSql.InGuids("FID", ids, prams), prams.ToArray());
        }
    }

    /// <summary>
    /// 排序的考核对象（AP_SortResult）。
    /// </summary>
    public class SortResultDB : EntityDB
    {
        public static readonly SortResultDB Instance = new SortResultDB();

        private SortResultDB() : base("AP_SortResult", "FID")
        {
        }

        /// <summary>
        /// 按排序方式取的得分：0 周期总分（修订后的总分优先），1 目标考核得分，2 360 度得分。
        /// </summary>
        private static string ScoreColumn(int sortType)
        {
            switch (sortType)
            {
                case 1:
                    return "G.ObjectiveScore";
                case 2:
                    return "G.SurveyScore";
                default:
                    return "COALESCE(G.TotalEditScore, G.TotalScore)"; // 推断：修订过的总分代替原总分
            }
        }

        /// <summary>
        /// 排序参加方案在其汇总周期内的考核结果（ID 为考核对象、PeriodID、Name、PositionName、UnitName、
        /// SolutionName、PeriodName）；name 不为空时只取名称含它的。
        /// </summary>
        public static DataTable GetCandidates(Guid sortId, string name)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("FSortID", sortId));
            string sql = "SELECT G.EmpID AS ID, G.PeriodID, " + PerformerSql.Columns + ", S.Name AS SolutionName, P.Name AS PeriodName " +
                "FROM AP_Gather G INNER JOIN AP_Periods P ON P.ID = G.PeriodID " +
                "INNER JOIN AP_Solutions S ON S.ID = P.SolutionID INNER JOIN AP_SortAttendSolution A ON A.FSolutionID = S.ID " +
                "INNER JOIN AP_SortSolution SS ON SS.FID = A.FSortID AND SS.FPeriodID = P.FGatherPeriodID" + PerformerSql.Joins("G.EmpID") +
                " WHERE A.FSortID = ?";
            if (name != null && name.Trim().Length > 0)
            {
                sql += " AND COALESCE(E.Name, OU.Name) LIKE ?";
                prams.Add(DbUtils.MakeNVarCharInParam("Name", "%" + name.Trim() + "%", 100));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY S.Name, P.Name, 3", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 排序的考核对象（FID、PerformerID、PeriodID、Name、PositionName、UnitName、SortGather 得分、SortNo、LevelName、
        /// AuditStatus、PeriodName、SolutionName），按得分（orderBy 为 ASC 时递增，否则递减）。
        /// </summary>
        public static DataTable GetResults(Guid sortId, int sortType, string orderBy)
        {
            string direction = orderBy == "ASC" ? "ASC" : "DESC";
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT R.FID, R.FPerformerID AS PerformerID, R.FPeriodID AS PeriodID, " + PerformerSql.Columns + ", " +
                ScoreColumn(sortType) + " AS SortGather, R.FSortNo AS SortNo, R.FLevelName AS LevelName, COALESCE(R.FIsAuditing, 0) AS AuditStatus, " +
                "P.Name AS PeriodName, S.Name AS SolutionName FROM AP_SortResult R INNER JOIN AP_Periods P ON P.ID = R.FPeriodID " +
                "INNER JOIN AP_Solutions S ON S.ID = P.SolutionID LEFT JOIN AP_Gather G ON G.PeriodID = R.FPeriodID AND G.EmpID = R.FPerformerID" +
                PerformerSql.Joins("R.FPerformerID") + " WHERE R.FSortID = ? ORDER BY SortGather " + direction + ", R.FSortNo",
                out dataTable, DbUtils.MakeGuidInParam("FSortID", sortId));
            return dataTable;
        }

        /// <summary>
        /// 排序方案（ids）中有已审核结果的（FID、FSortName）。
        /// </summary>
        public static DataTable GetSortsWithAudited(List<Guid> sortIds)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT S.FID, S.FSortName FROM AP_SortSolution S WHERE " + PerformerSql.InGuids("S.FID", sortIds, prams) +
                " AND EXISTS (SELECT 1 FROM AP_SortResult R WHERE R.FSortID = S.FID AND R.FIsAuditing = 1)", out dataTable, prams.ToArray());
            return dataTable;
        }

        /// <summary>
        /// 被考核结果（AP_Gather.FSortResultID）引用的排序结果。
        /// </summary>
        public static bool IsReferenced(Guid resultId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Gather WHERE FSortResultID = ?",
                DbUtils.MakeGuidInParam("FSortResultID", resultId)), 0) > 0;
        }

        public static void SetAuditing(Guid resultId, int isAuditing)
        {
            DbUtils.RunCommand("UPDATE AP_SortResult SET FIsAuditing = ? WHERE FID = ?",
                DbUtils.MakeInt32InParam("FIsAuditing", isAuditing),
                DbUtils.MakeGuidInParam("FID", resultId));
        }

        public static void SetPlace(Guid resultId, int sortNo, string levelName)
        {
            DbUtils.RunCommand("UPDATE AP_SortResult SET FSortNo = ?, FLevelName = ? WHERE FID = ?",
                DbUtils.MakeInt32InParam("FSortNo", sortNo),
                DbUtils.MakeNVarCharInParam("FLevelName", levelName, 100),
                DbUtils.MakeGuidInParam("FID", resultId));
        }

        /// <summary>
        /// 已审核的排序结果中，排序方案 sortId 在考核周期 periodId 内的（FID、FSortName、ObjName、FSortNo、FLevelName）；
        /// rangeCodes 不为空时只取所在单元编码以其一开头的；includeDimission 为 false 时不含离职员工（Status 不为 1）。
        /// </summary>
        public static DataTable GetAudited(Guid sortId, Guid periodId, string[] rangeCodes, bool includeDimission)
        {
            List<IDbDataParameter> prams = new List<IDbDataParameter>();
            prams.Add(DbUtils.MakeGuidInParam("FSortID", sortId));
            prams.Add(DbUtils.MakeGuidInParam("FPeriodID", periodId));
            string sql = "SELECT R.FID, S.FSortName, COALESCE(E.Name, OU.Name) AS ObjName, R.FSortNo, R.FLevelName, R.FPerformerID FROM AP_SortResult R " +
                "INNER JOIN AP_SortSolution S ON S.FID = R.FSortID" + PerformerSql.Joins("R.FPerformerID") +
                " WHERE R.FSortID = ? AND R.FPeriodID = ? AND R.FIsAuditing = 1";
            if (!includeDimission)
            {
                sql += " AND (E.EM_ID IS NULL OR E.Status = 1)"; // 推断：Status 1 为在职
            }
            if (rangeCodes != null && rangeCodes.Length > 0)
            {
                List<string> likes = new List<string>();
                foreach (string code in rangeCodes)
                {
                    likes.Add("COALESCE(PU.Code, OU.Code) LIKE ?");
                    prams.Add(DbUtils.MakeNVarCharInParam("Code" + prams.Count, code + "%", 400));
                }
                sql += " AND (" + string.Join(" OR ", likes.ToArray()) + ")";
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY R.FSortNo", out dataTable, prams.ToArray());
            return dataTable;
        }
    }

    /// <summary>
    /// 排序的等级设置（AP_SortSetting）。
    /// </summary>
    public class SortSettingDB : EntityDB
    {
        public static readonly SortSettingDB Instance = new SortSettingDB();

        private SortSettingDB() : base("AP_SortSetting", "FID")
        {
        }

        public static DataTable GetBySort(Guid sortId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT FID, FSortID, FLevelPercent, FLevelName, FStyleNumber, FSortNo FROM AP_SortSetting WHERE FSortID = ? ORDER BY FSortNo",
                out dataTable, DbUtils.MakeGuidInParam("FSortID", sortId));
            return dataTable;
        }
    }

    #endregion
}
