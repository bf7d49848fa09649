using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    // 汇总计算、绩效等级转换、结果导入、未完成考核提醒与考核人排序的查询，表见 db/schema/016-appraisal-result.sql。

    #region 汇总结果 AP_CollectResult / AP_CollectActor / APD_Gather

    /// <summary>
    /// 汇总方案的汇总结果，以及绩效等级转换所取的结果（汇总方案的汇总对象，或归档周期的考核结果）。
    /// </summary>
    public static class CollectResultDB
    {
        public static void DropResults(Guid collectSolutionId)
        {
            DbUtils.RunCommand("DELETE FROM AP_CollectResult WHERE FCollectSolutionID = ?", DbUtils.MakeGuidInParam("FCollectSolutionID", collectSolutionId));
        }

        public static void InsertResult(Guid collectSolutionId, Guid actorId, Guid itemId, decimal value)
        {
            DbUtils.RunCommand("INSERT INTO AP_CollectResult (ID, FCollectSolutionID, EM_ID, FItemID, FValue) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("FCollectSolutionID", collectSolutionId),
                DbUtils.MakeGuidInParam("EM_ID", actorId),
                DbUtils.MakeGuidInParam("FItemID", itemId),
                DbUtils.MakeDecimalInParam("FValue", value));
        }

        public static void SetStatus(Guid collectSolutionId, int status)
        {
            DbUtils.RunCommand("UPDATE AP_CollectSolution SET Status = ? WHERE ID = ?",
                DbUtils.MakeInt32InParam("Status", status), DbUtils.MakeGuidInParam("ID", collectSolutionId));
        }

        /// <summary>
        /// 考核对象在考核周期的考核结果（ObjectiveScore、SurveyScore、TotalScore：修订过的取修订后的总分）；没有时无行。
        /// </summary>
        public static DataTable GetGather(Guid periodId, Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ObjectiveScore, SurveyScore, COALESCE(TotalEditScore, TotalScore) AS TotalScore FROM AP_Gather WHERE PeriodID = ? AND EmpID = ?",
                out dataTable, DbUtils.MakeGuidInParam("PeriodID", periodId), DbUtils.MakeGuidInParam("EmpID", performerId));
            return dataTable;
        }

        /// <summary>
        /// 期间（汇总方案或归档周期）的结果：ID、EmpID、Name、PositionName、UnitName、ObjectiveScore、SurveyScore、TotalScore、
        /// AppraiseLevel、IsAuditing、IsCollect（1 汇总方案的汇总对象）。
        /// </summary>
        public static DataTable List(Guid periodId, Guid[] itemIds)
        {
            DataTable dataTable;
            string item = "(SELECT R.FValue FROM AP_CollectResult R WHERE R.FCollectSolutionID = A.FCollectSolutionID AND R.EM_ID = A.EM_ID AND R.FItemID = ?)";
            DbUtils.RunSelectCommand("SELECT T.*, " + PerformerSql.Columns + " FROM (" +
                "SELECT A.ID, A.EM_ID AS EmpID, " + item + " AS ObjectiveScore, " + item + " AS SurveyScore, " + item + " AS TotalScore, " +
                "A.AppraiseLevel, COALESCE(A.IsAuditing, 0) AS IsAuditing, 1 AS IsCollect FROM AP_CollectActor A " +
                "JOIN AP_CollectSolution S ON S.ID = A.FCollectSolutionID AND S.ExamType = A.ExamType WHERE A.FCollectSolutionID = ? " +
                "UNION ALL SELECT G.ID, G.EM_ID, G.ObjectiveScore, G.SurveyScore, G.TotalScore, G.AppraiseLevel, COALESCE(G.IsAuditing, 0), 0 " +
                "FROM APD_Gather G WHERE G.PeriodID = ?) T" + PerformerSql.Joins("T.EmpID") + " ORDER BY Name", out dataTable,
                DbUtils.MakeGuidInParam("I0", itemIds[0]), DbUtils.MakeGuidInParam("I1", itemIds[1]), DbUtils.MakeGuidInParam("I2", itemIds[2]),
                DbUtils.MakeGuidInParam("FCollectSolutionID", periodId), DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 写入转换得到的绩效等级（isCollect：汇总对象，否则归档周期的考核结果）。
        /// </summary>
        public static void SetLevel(bool isCollect, Guid id, string level)
        {
            DbUtils.RunCommand("UPDATE " + (isCollect ? "AP_CollectActor" : "APD_Gather") + " SET AppraiseLevel = ? WHERE ID = ?",
                DbUtils.MakeNVarCharInParam("AppraiseLevel", level, 50), DbUtils.MakeGuidInParam("ID", id));
        }

        /// <summary>
        /// 考核对象的业务完成数据中某统计项目（AP_Item）之和，限于考核类型 examType；没有时为 null。
        /// </summary>
        public static object SumActualItem(Guid performerId, Guid itemId, int examType)
        {
            object field = DbUtils.RunScalarCommand("SELECT F.Sys_Field_Name_ FROM AP_Item I JOIN HRMS_Fields F ON F.ID = I.FieldID WHERE I.ID = ?",
                DbUtils.MakeGuidInParam("ID", itemId));
            if (field == null || field == DBNull.Value)
            {
                return null;
            }
            return DbUtils.RunScalarCommand("SELECT SUM(" + field.ToString().Replace("\"", "") + ") FROM AP_ActualDetail WHERE EmpID = ? AND ExamType = ?",
                DbUtils.MakeGuidInParam("EmpID", performerId), DbUtils.MakeInt32InParam("ExamType", examType));
        }
    }

    #endregion

    #region 未完成考核的提醒、考核人的排序

    public static class AppraiseNotFinishDB
    {
        /// <summary>
        /// 周期内目标考核未完成的考核对象及其当前处理人（未提交的考核环节的评估人）：PerformerUserId、ActorUserId（HRMS_Users.ID，小写）、
        /// PerformerId、Name、PositionName、UnitName、Status（目标考核状态）、ActorId、ActorName、ActorPositionName、ActorUnitName、
        /// ActorEmail、ActorMobile。
        /// </summary>
        public static DataTable GetPerformers(Guid periodId, int finishedStatus, int submittedStatus)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT LOWER(CAST(PU_.ID AS varchar(36))) AS PerformerUserId, LOWER(CAST(AU.ID AS varchar(36))) AS ActorUserId, " +
                "PI.EmpID AS PerformerId, " + PerformerSql.Columns + ", PI.Status, A.ActorID AS ActorId, AE.Name AS ActorName, APO.Name AS ActorPositionName, " +
                "AOU.Name AS ActorUnitName, AE.Email AS ActorEmail, AE.Mobile AS ActorMobile FROM AP_Objective_ProcInsts PI" +
                PerformerSql.Joins("PI.EmpID") +
                " LEFT JOIN HRMS_Users PU_ ON PU_.FEmpID = PI.EmpID" +
                " LEFT JOIN AP_Objective_Activities A ON A.ProcInstID = PI.ID AND A.Status <> ?" +
                " LEFT JOIN HM_Employees AE ON AE.EM_ID = A.ActorID LEFT JOIN HRMS_Users AU ON AU.FEmpID = A.ActorID" +
                " LEFT JOIN ORG_Position_Employee APE ON APE.EmID = A.ActorID AND APE.IsPrimary = 1 LEFT JOIN ORG_Position APO ON APO.ID = APE.PositionID" +
                " LEFT JOIN ORG_Unit AOU ON AOU.ID = APO.UnitID" +
                " WHERE PI.PeriodID = ? AND PI.Status <> ? ORDER BY Name", out dataTable,
                DbUtils.MakeInt32InParam("Status", submittedStatus),
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeInt32InParam("Status", finishedStatus));
            return dataTable;
        }

        /// <summary>
        /// 用户（HRMS_Users.ID）对应的员工 ID、姓名、邮件和手机；没有时无行。
        /// </summary>
        public static DataTable GetUser(Guid userId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT U.ID, U.FEmpID, E.Name, E.Email, E.Mobile FROM HRMS_Users U LEFT JOIN HM_Employees E ON E.EM_ID = U.FEmpID WHERE U.ID = ?",
                out dataTable, DbUtils.MakeGuidInParam("ID", userId));
            return dataTable;
        }

        /// <summary>
        /// 员工的用户 ID；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetUserId(Guid employeeId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Users WHERE FEmpID = ?", DbUtils.MakeGuidInParam("FEmpID", employeeId)));
        }

        /// <summary>
        /// 方案为考核对象指定的目标下达人（AP_Solution_Employee.FType 1）。
        /// </summary>
        public static DataTable GetObjectiveSenders(Guid solutionId, Guid performerId, int senderType)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT SE.EM_ID FROM AP_Solution_Employee SE JOIN AP_Solution_Performers P ON P.id = SE.FPerformerID " +
                "WHERE P.solution_id = ? AND SE.FType = ? AND (P.position_id = ? OR P.position_id IN (SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ?))",
                out dataTable, DbUtils.MakeGuidInParam("solution_id", solutionId), DbUtils.MakeInt32InParam("FType", senderType),
                DbUtils.MakeGuidInParam("position_id", performerId), DbUtils.MakeGuidInParam("EmID", performerId));
            return dataTable;
        }

        /// <summary>
        /// 处理人在节点（活动定义）上由消息 msgId 批量处理的考核对象及其在该节点的评分（Score），isUnit 为组织单元：
        /// EmpID、Name、PositionName、UnitName、PrincipalName（组织负责人）、Score；按 Score 排序（sort 为 ASC 或 DESC）。
        /// </summary>
        public static DataTable GetNodeScores(Guid nodeDefineId, Guid actorId, Guid periodId, Guid messageId, bool ascending)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT PI.EmpID, " + PerformerSql.Columns + ", " +
                "(SELECT MAX(ME.Name) FROM ORG_Position MP JOIN ORG_Position_Employee MPE ON MPE.PositionID = MP.ID JOIN HM_Employees ME ON ME.EM_ID = MPE.EmID " +
                "WHERE MP.UnitID = OU.ID AND MP.IsPrincipal = 1) AS PrincipalName, COALESCE(A.Score, PI.Score) AS Score " +
                "FROM AP_Objective_ActivitiesActor AA JOIN AP_Objective_ProcInsts PI ON PI.ID = AA.FProcInstID " +
                "LEFT JOIN AP_Objective_Activities A ON A.Nodeid = AA.FActivityInstID AND A.ProcInstID = PI.ID" + PerformerSql.Joins("PI.EmpID") +
                " WHERE AA.FNodeDefineID = ? AND AA.FActorID = ? AND PI.PeriodID = ? AND AA.FMessageID = ? ORDER BY Score " + (ascending ? "ASC" : "DESC"),
                out dataTable,
                DbUtils.MakeGuidInParam("FNodeDefineID", nodeDefineId), DbUtils.MakeGuidInParam("FActorID", actorId),
                DbUtils.MakeGuidInParam("PeriodID", periodId), DbUtils.MakeGuidInParam("FMessageID", messageId));
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 不参评人员与考核对象的选择

    public static class SolutionChooseDB
    {
        public static DataTable GetExcludedEmployees(Guid solutionId, string filter)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM (SELECT N.employee_id AS Id, E.Code, " + PerformerSql.Columns +
                " FROM AP_Solution_NotIncludeEmpList N" + PerformerSql.Joins("N.employee_id") + " WHERE N.solution_id = ?) T" +
                (string.IsNullOrEmpty(filter) || filter.Trim().Length == 0 ? string.Empty : " WHERE (" + filter + ")") + " ORDER BY Name",
                out dataTable, DbUtils.MakeGuidInParam("solution_id", solutionId));
            return dataTable;
        }

        public static DataTable GetPerformers(Guid solutionId, string where, string sort)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM (SELECT P.*, COALESCE(E.Name, PO.Name, U.Name) AS Name, COALESCE(E.Code, PO.Code, U.Code) AS Code " +
                "FROM AP_Solution_Performers P LEFT JOIN HM_Employees E ON E.EM_ID = P.position_id AND P.FObjectType = 0 " +
                "LEFT JOIN ORG_Position PO ON PO.ID = P.position_id AND P.FObjectType = 1 LEFT JOIN ORG_Unit U ON U.ID = P.position_id AND P.FObjectType = 2 " +
                "WHERE P.solution_id = ?) T" + (string.IsNullOrEmpty(where) || where.Trim().Length == 0 ? string.Empty : " WHERE (" + where + ")") +
                " ORDER BY " + (string.IsNullOrEmpty(sort) || sort.Trim().Length == 0 ? "FObjectType, Name" : sort),
                out dataTable, DbUtils.MakeGuidInParam("solution_id", solutionId));
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 评价分组的复制

    public static class PeriodGroupCopyDB
    {
        public static string GetNoWeightGuidelines(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT G.Name AS GroupName, COALESCE(K.Content, PK.Code) AS Content FROM AP_PeriodKPI PK " +
                "JOIN AP_PeriodKPICategory C ON C.ID = PK.PeriodKPICategoryID JOIN AP_PeriodKPICategoryGroup G ON G.ID = C.GroupID " +
                "LEFT JOIN AP_KPI K ON K.ID = PK.TargetID WHERE G.PeriodId = ? AND COALESCE(PK.Weight, -1) = -1 ORDER BY G.Name",
                out dataTable, DbUtils.MakeGuidInParam("PeriodId", periodId));
            List<string> items = new List<string>();
            foreach (DataRow row in dataTable.Rows)
            {
                items.Add(DbUtils.GetStringValue(row["GroupName"]) + "：" + DbUtils.GetStringValue(row["Content"]));
            }
            return string.Join(",", items.ToArray());
        }

        public static void CopyGroup(Guid groupId, Guid periodId, bool toDefaultGroup)
        {
            Guid target = Guid.Empty;
            if (toDefaultGroup && DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT DefaultFlag FROM AP_PeriodKPICategoryGroup WHERE ID = ?",
                DbUtils.MakeGuidInParam("ID", groupId)), 0) == 1)
            {
                target = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_PeriodKPICategoryGroup WHERE PeriodId = ? AND DefaultFlag = 1",
                    DbUtils.MakeGuidInParam("PeriodId", periodId)));
            }
            if (target == Guid.Empty)
            {
                target = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO AP_PeriodKPICategoryGroup (ID, PeriodId, Name, DefaultFlag, Remark) SELECT ?, ?, Name, 0, Remark FROM AP_PeriodKPICategoryGroup WHERE ID = ?",
                    DbUtils.MakeGuidInParam("ID", target), DbUtils.MakeGuidInParam("PeriodId", periodId), DbUtils.MakeGuidInParam("Source", groupId));
            }
            DataTable categories;
            DbUtils.RunSelectCommand("SELECT ID FROM AP_PeriodKPICategory WHERE GroupID = ?", out categories, DbUtils.MakeGuidInParam("GroupID", groupId));
            foreach (DataRow category in categories.Rows)
            {
                Guid newCategory = Guid.NewGuid();
                Guid source = DbUtils.GetGuidValue(category["ID"]);
                DbUtils.RunCommand("INSERT INTO AP_PeriodKPICategory (ID, GroupID, KPICategoryID, Weight, Status) SELECT ?, ?, KPICategoryID, Weight, Status FROM AP_PeriodKPICategory WHERE ID = ?",
                    DbUtils.MakeGuidInParam("ID", newCategory), DbUtils.MakeGuidInParam("GroupID", target), DbUtils.MakeGuidInParam("Source", source));
                DbUtils.RunCommand("INSERT INTO AP_PeriodKPI (ID, PeriodKPICategoryID, TargetID, Flag, Code, FParentID, FLevel, Weight, EssentialityID, FormulaID) " +
                    "SELECT newid(), ?, TargetID, Flag, Code, FParentID, FLevel, Weight, EssentialityID, FormulaID FROM AP_PeriodKPI WHERE PeriodKPICategoryID = ?",
                    DbUtils.MakeGuidInParam("PeriodKPICategoryID", newCategory), DbUtils.MakeGuidInParam("Source", source));
            }
            DbUtils.RunCommand("INSERT INTO AP_GroupPerformer (FId, FGroupID, FPerformerID, FObjectType) SELECT newid(), ?, FPerformerID, FObjectType " +
                "FROM AP_GroupPerformer WHERE FGroupID = ? AND FPerformerID NOT IN (SELECT M.FPerformerID FROM AP_GroupPerformer M " +
                "JOIN AP_PeriodKPICategoryGroup G ON G.ID = M.FGroupID WHERE G.PeriodId = ?)",
                DbUtils.MakeGuidInParam("FGroupID", target), DbUtils.MakeGuidInParam("Source", groupId), DbUtils.MakeGuidInParam("PeriodId", periodId));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 考核结果引用排序结果

    public static class RefSortResultDB
    {
        public static DataTable GetAffectedPerformers(Guid gatherId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT R.FPerformerID, " + PerformerSql.Columns + ", COALESCE(E.Name, OU.Name) AS PerformerName FROM AP_SortResult R" +
                PerformerSql.Joins("R.FPerformerID") + " WHERE R.FSortID IN (SELECT S.FSortID FROM AP_Gather G JOIN AP_SortResult S ON S.FID = G.FSortResultID WHERE G.ID = ?) " +
                "AND R.FPerformerID NOT IN (SELECT EmpID FROM AP_Gather WHERE ID = ?) ORDER BY PerformerName", out dataTable,
                DbUtils.MakeGuidInParam("ID", gatherId), DbUtils.MakeGuidInParam("ID", gatherId));
            return dataTable;
        }

        public static void SaveRefSortResult(Guid gatherId, Guid sortId, Guid editor, bool allInPeriod, string[] orgRanges, bool withLevel)
        {
            DataTable gathers;
            DbUtils.RunSelectCommand("SELECT G.ID, G.EmpID, G.PeriodID, COALESCE(PU.Code, OU.Code) AS UnitCode, R.FID AS SortResultID, R.FLevelName FROM AP_Gather G" +
                PerformerSql.Joins("G.EmpID") + " JOIN AP_SortResult R ON R.FSortID = ? AND R.FPerformerID = G.EmpID AND R.FPeriodID = G.PeriodID " +
                "WHERE COALESCE(G.IsAuditing, 0) = 0 AND " + (allInPeriod ? "G.PeriodID = (SELECT PeriodID FROM AP_Gather WHERE ID = ?)" : "G.ID = ?"),
                out gathers, DbUtils.MakeGuidInParam("FSortID", sortId), DbUtils.MakeGuidInParam("ID", gatherId));
            foreach (DataRow row in gathers.Rows)
            {
                string unitCode = DbUtils.GetStringValue(row["UnitCode"]);
                bool inRange = orgRanges == null || orgRanges.Length == 0;
                foreach (string range in orgRanges ?? new string[0])
                {
                    inRange = inRange || unitCode.StartsWith(range);
                }
                if (!inRange)
                {
                    continue;
                }
                List<IDbDataParameter> prams = new List<IDbDataParameter> { DbUtils.MakeGuidInParam("FSortResultID", DbUtils.GetGuidValue(row["SortResultID"])),
                    DbUtils.MakeGuidInParam("EditorID", editor), DbUtils.MakeDateTimeInParam("EditDate", DateTime.Now) };
                if (withLevel)
                {
                    prams.Add(DbUtils.MakeNVarCharInParam("AppraiseLevel", DbUtils.GetStringValue(row["FLevelName"]), 50));
                }
                prams.Add(DbUtils.MakeGuidInParam("ID", DbUtils.GetGuidValue(row["ID"])));
                DbUtils.RunCommand("UPDATE AP_Gather SET FSortResultID = ?, EditorID = ?, EditDate = ?" + (withLevel ? ", AppraiseLevel = ?" : "") + " WHERE ID = ?",
                    prams.ToArray());
            }
        }
    }

    #endregion
}
