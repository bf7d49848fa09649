using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 考核流程与节点

    /// <summary>
    /// 考核方案的审批流程（AP_SolutionProcess）与流程定义（t_Wf_DefProcess）的查询。
    /// </summary>
    public static class ProcessActivityDB
    {
        /// <summary>
        /// 方案级流程（FProcessType 1）的流程 ID；没有时为 null。
        /// </summary>
        public static object GetSolutionProcessId(Guid solutionId)
        {
            return DbUtils.RunScalarCommand("SELECT FProcessID FROM AP_SolutionProcess WHERE FSolutionID = ? AND FProcessType = 1",
                DbUtils.MakeGuidInParam("FSolutionID", solutionId));
        }

        /// <summary>
        /// 方案的申诉流程，连同流程定义的编码、名称、说明、状态和申诉数。
        /// </summary>
        public static DataTable GetAppealProcesses(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT S.FProcessID, P.FCode, P.FName, P.FDescription, P.FPublishStatus, " +
                "(SELECT COUNT(*) FROM AP_Appeal A WHERE A.FAppealID = S.FId) AS AppealRecordCount " +
                "FROM AP_AppealSolution S LEFT JOIN t_Wf_DefProcess P ON P.FProcessID = CAST(S.FProcessID AS varchar(36)) " +
                "WHERE S.FSolutionID = ? ORDER BY P.FCode", out dataTable,
                DbUtils.MakeGuidInParam("FSolutionID", solutionId));
            return dataTable;
        }

        /// <summary>
        /// 流程定义的 XPDL 文档；没有时为 null。
        /// </summary>
        public static object GetProcessXml(Guid processId)
        {
            return DbUtils.RunScalarCommand("SELECT FProcessXml FROM t_Wf_DefProcess WHERE FProcessID = ?",
                DbUtils.MakeVarCharInParam("FProcessID", processId.ToString(), 36));
        }
    }

    /// <summary>
    /// 考核表中流程节点各显示项的设置（AP_ProcessActivitySet）：一个方案、节点、项（FKey）一行。
    /// </summary>
    public class ProcessActivitySetDB : EntityDB
    {
        public static readonly ProcessActivitySetDB Instance = new ProcessActivitySetDB();

        private ProcessActivitySetDB() : base("AP_ProcessActivitySet", "FID")
        {
        }

        public static DataTable GetBySolution(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_ProcessActivitySet WHERE FSolutionId = ?", out dataTable,
                DbUtils.MakeGuidInParam("FSolutionId", solutionId));
            return dataTable;
        }
    }

    #endregion

    #region 目标考核流程实例 AP_Objective_ProcInsts

    public partial class ObjectiveProcInstsDB
    {
        /// <summary>
        /// 考核对象在方案各周期的流程实例，最近的周期在前：WfProcInstId 与其工作流流程定义 FProcessDefId。
        /// </summary>
        public static DataTable GetProcessInfo(Guid solutionId, Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT P.WfProcInstID AS WfProcInstId, O.FProcessDefId FROM AP_Objective_ProcInsts P " +
                "INNER JOIN AP_Periods R ON R.ID = P.PeriodID " +
                "LEFT JOIN T_WF_RunObject O ON O.FKey = CAST(P.WfProcInstID AS varchar(36)) AND O.FObjectType = 'WfProcess' " +
                "WHERE R.SolutionID = ? AND P.EmpID = ? ORDER BY R.ValidFrom DESC", out dataTable,
                DbUtils.MakeGuidInParam("SolutionID", solutionId),
                DbUtils.MakeGuidInParam("EmpID", performerId));
            return dataTable;
        }
    }

    #endregion

    #region 目标考核活动实例 AP_Objective_Activities

    public partial class ObjectiveActivityInstsDB
    {
        /// <summary>
        /// 工作流活动实例（T_WF_RunObject）所属活动定义的 ID；没有时为空串。
        /// </summary>
        public static string GetActivityDefinitionId(Guid wfActivityInstId)
        {
            return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FActivityDefId FROM T_WF_RunObject WHERE FKey = ?",
                DbUtils.MakeVarCharInParam("FKey", wfActivityInstId.ToString(), 36)));
        }

        public static void UpdateField(Guid id, string field, IDbDataParameter value)
        {
            DbUtils.RunCommand("UPDATE AP_Objective_Activities SET " + field + " = ? WHERE ID = ?",
                value, DbUtils.MakeGuidInParam("ID", id));
        }

        /// <summary>
        /// 员工是否为工作流活动实例分派的处理人之一（T_WF_RunAssignment）。
        /// </summary>
        public static bool IsAssigned(Guid wfActivityInstId, Guid employeeId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM T_WF_RunAssignment WHERE FNodeInstID = ? AND FResourceId = ?",
                DbUtils.MakeVarCharInParam("FNodeInstID", wfActivityInstId.ToString(), 36),
                DbUtils.MakeVarCharInParam("FResourceId", employeeId.ToString(), 36))) > 0;
        }

        /// <summary>
        /// 记下评分节点的点评与反馈（状态不变）。
        /// </summary>
        public static void UpdateRemark(Guid procInstId, Guid wfActivityInstId, string comment, string feedback)
        {
            DbUtils.RunCommand("UPDATE AP_Objective_Activities SET Comment = ?, Feedback = ? WHERE ProcInstID = ? AND Nodeid = ?",
                DbUtils.MakeNVarCharInParam("Comment", comment, 2000),
                DbUtils.MakeNVarCharInParam("Feedback", feedback, 2000),
                DbUtils.MakeGuidInParam("ProcInstID", procInstId),
                DbUtils.MakeGuidInParam("Nodeid", wfActivityInstId));
        }
    }

    #endregion

    #region 节点处理人 AP_Objective_ActivitiesActor

    /// <summary>
    /// 节点处理人（AP_Objective_ActivitiesActor）。
    /// </summary>
    public class ObjectiveActivityInstsActorDB : EntityDB
    {
        public static readonly ObjectiveActivityInstsActorDB Instance = new ObjectiveActivityInstsActorDB();

        private ObjectiveActivityInstsActorDB() : base("AP_Objective_ActivitiesActor", "FID")
        {
        }

        /// <summary>
        /// 一条批量评估消息（FMessageID）下处理人在节点上的考核对象（评价分组 groupId 内），连同流程实例、
        /// 工作流活动实例与任务、节点的总分与评语、考核结果的等级，以及对象的名称、职位、组织单元。
        /// </summary>
        public static DataTable GetBatchPerformers(Guid nodeDefineId, Guid actorId, Guid periodId, Guid messageId, int examType, Guid groupId)
        {
            // 员工：FullName 为姓名（与考核表控件相同），组织单元：FullName 为全称。
            string performer = examType == 0
                ? "E.Name, E.Name AS FullName, S.ID AS positionid, S.Name AS positionname, U.Name AS unitname"
                : "U.Name, U.FullName, NULL AS positionid, NULL AS positionname, U.Name AS unitname";
            string join = examType == 0
                ? " LEFT JOIN HM_Employees E ON E.EM_ID = P.EmpID LEFT JOIN ORG_Position_Employee D ON D.EmID = P.EmpID AND D.IsPrimary = 1" +
                  " LEFT JOIN ORG_Position S ON S.ID = D.PositionID LEFT JOIN ORG_Unit U ON U.ID = S.UnitID"
                : " LEFT JOIN ORG_Unit U ON U.ID = P.EmpID";
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT P.EmpID AS ID, " + performer + ", A.FActivityInstID, P.ID AS Procinstid, " +
                "(SELECT MIN(W.FID) FROM T_WF_RunAssignment W WHERE W.FNodeInstID = CAST(A.FActivityInstID AS varchar(36)) " +
                "AND W.FResourceId = CAST(A.FActorID AS varchar(36))) AS AssignmentId, P.WfProcInstID, R.SolutionID, " +
                "G.AppraiseLevel, G.AppraiseLevelId AS AppraiseLevelID, V.Score AS Totalpoint, V.Comment " +
                "FROM AP_Objective_ActivitiesActor A INNER JOIN AP_Objective_ProcInsts P ON P.ID = A.FProcInstID " +
                "INNER JOIN AP_Periods R ON R.ID = P.PeriodID " +
                "LEFT JOIN AP_Objective_Activities V ON V.ProcInstID = P.ID AND V.Nodeid = A.FActivityInstID " +
                "LEFT JOIN AP_Gather G ON G.PeriodID = P.PeriodID AND G.EmpID = P.EmpID" + join +
                " WHERE A.FNodeDefineID = ? AND A.FActorID = ? AND P.PeriodID = ? AND A.FMessageID = ? AND COALESCE(P.ExamType, 0) = ?" +
                " AND P.EmpID IN (SELECT FPerformerID FROM AP_GroupPerformer WHERE FGroupID = ?)", out dataTable,
                DbUtils.MakeGuidInParam("FNodeDefineID", nodeDefineId),
                DbUtils.MakeGuidInParam("FActorID", actorId),
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("FMessageID", messageId),
                DbUtils.MakeInt32InParam("ExamType", examType),
                DbUtils.MakeGuidInParam("FGroupID", groupId));
            return dataTable;
        }

        public static void UpdateActivity(Guid id, Guid activityInstId, Guid messageId)
        {
            DbUtils.RunCommand("UPDATE AP_Objective_ActivitiesActor SET FActivityInstID = ?, FMessageID = ? WHERE FID = ?",
                DbUtils.MakeGuidInParam("FActivityInstID", activityInstId), DbUtils.MakeGuidInParam("FMessageID", messageId), DbUtils.MakeGuidInParam("FID", id));
        }

        public static DataTable GetNodePerformers(Guid nodeDefineId, Guid actorId, Guid periodId, int examType, Guid groupId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.FID, A.FProcInstID, A.FMessageID, CASE WHEN COALESCE(P.ExamType, 0) = 1 THEN NULL ELSE P.EmpID END AS EM_ID, " +
                "CASE WHEN COALESCE(P.ExamType, 0) = 1 THEN P.EmpID END AS OrgID, COALESCE(E.Name, U.Name) AS Name " +
                "FROM AP_Objective_ActivitiesActor A INNER JOIN AP_Objective_ProcInsts P ON P.ID = A.FProcInstID " +
                "LEFT JOIN HM_Employees E ON E.EM_ID = P.EmpID LEFT JOIN ORG_Unit U ON U.ID = P.EmpID " +
                "WHERE A.FNodeDefineID = ? AND A.FActorID = ? AND P.PeriodID = ? AND COALESCE(P.ExamType, 0) = ? " +
                "AND (? IS NULL OR P.EmpID IN (SELECT FPerformerID FROM AP_GroupPerformer WHERE FGroupID = ?))", out dataTable,
                DbUtils.MakeGuidInParam("FNodeDefineID", nodeDefineId),
                DbUtils.MakeGuidInParam("FActorID", actorId),
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeInt32InParam("ExamType", examType),
                DbUtils.MakeGuidInParam("G0", groupId),
                DbUtils.MakeGuidInParam("FGroupID", groupId));
            return dataTable;
        }

        public static DataTable GetMessageStatus(Guid nodeDefineId, Guid periodId, Guid actorId, Guid messageId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.FProcInstID, (SELECT MAX(W.FStatus) FROM T_WF_RunAssignment W WHERE W.FNodeInstID = CAST(A.FActivityInstID AS varchar(36)) " +
                "AND W.FResourceId = CAST(A.FActorID AS varchar(36))) AS Status FROM AP_Objective_ActivitiesActor A " +
                "INNER JOIN AP_Objective_ProcInsts P ON P.ID = A.FProcInstID WHERE A.FNodeDefineID = ? AND P.PeriodID = ? AND A.FActorID = ? AND A.FMessageID = ?",
                out dataTable,
                DbUtils.MakeGuidInParam("FNodeDefineID", nodeDefineId),
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("FActorID", actorId),
                DbUtils.MakeGuidInParam("FMessageID", messageId));
            return dataTable;
        }

        public static void DeleteByMessage(Guid messageId)
        {
            DbUtils.RunCommand("DELETE FROM AP_Objective_ActivitiesActor WHERE FMessageID = ?", DbUtils.MakeGuidInParam("FMessageID", messageId));
        }

        public static DataTable GetMessages(Guid procInstId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT FMessageID AS Fmessageid FROM AP_Objective_ActivitiesActor WHERE FProcInstID = ? AND FMessageID IS NOT NULL",
                out dataTable, DbUtils.MakeGuidInParam("FProcInstID", procInstId));
            return dataTable;
        }

        public static DataTable GetByMessage(Guid messageId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective_ActivitiesActor WHERE FMessageID = ?", out dataTable, DbUtils.MakeGuidInParam("FMessageID", messageId));
            return dataTable;
        }

        /// <summary>
        /// 处理人在节点上处理的流程实例中，该节点评分为 status 的考核对象（PerformerId）。
        /// </summary>
        public static DataTable GetSubmitPerformers(Guid nodeDefineId, Guid actorId, int examType, int status)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT P.EmpID AS PerformerId FROM AP_Objective_ActivitiesActor A " +
                "INNER JOIN AP_Objective_ProcInsts P ON P.ID = A.FProcInstID " +
                "INNER JOIN AP_Objective_Activities S ON S.ProcInstID = A.FProcInstID AND S.Nodeid = A.FActivityInstID " +
                "WHERE A.FNodeDefineID = ? AND A.FActorID = ? AND COALESCE(P.ExamType, 0) = ? AND COALESCE(S.Status, 0) = ?", out dataTable,
                DbUtils.MakeGuidInParam("FNodeDefineID", nodeDefineId),
                DbUtils.MakeGuidInParam("FActorID", actorId),
                DbUtils.MakeInt32InParam("ExamType", examType),
                DbUtils.MakeInt32InParam("Status", status));
            return dataTable;
        }
    }

    #endregion

    #region 评估人的目标总结 AP_ObjectiveAppraiser

    /// <summary>
    /// 评估人的一次目标总结（AP_ObjectiveAppraiser，表见 016-appraisal-period.sql）。
    /// </summary>
    public class ObjectiveAppraiserDB : EntityDB
    {
        public static readonly ObjectiveAppraiserDB Instance = new ObjectiveAppraiserDB();

        private ObjectiveAppraiserDB() : base("AP_ObjectiveAppraiser", "FID")
        {
        }
    }

    #endregion

    #region 历史考核记录的评估活动：角色方案（APD_Objective_RoleSchema / APD_Objective_Role）与自定义表单

    public static class HistoryActivityRecordDB
    {
        private const string ActivityKeys = "EM_ID = ? AND PeriodId = ?";

        public static int CountRoleActivities(Guid periodId, Guid performerId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM APD_ObjectiveActivities WHERE " + ActivityKeys + " AND FObjectiveRoleID IS NOT NULL",
                Keys(periodId, performerId)));
        }

        /// <summary>
        /// 考核记录的评估活动所用角色的方案：FID、FName。
        /// </summary>
        public static DataTable GetSchemeOfRecord(Guid periodId, Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT S.FID, S.FName FROM APD_ObjectiveActivities A " +
                "INNER JOIN APD_Objective_Role R ON R.FID = A.FObjectiveRoleID " +
                "INNER JOIN APD_Objective_RoleSchema S ON S.FID = R.FRoleSchemaID WHERE A.EM_ID = ? AND A.PeriodId = ?",
                out dataTable, Keys(periodId, performerId));
            return dataTable;
        }

        public static DataTable GetRoles(Guid schemeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT FID, FName, FWeight, FNumber FROM APD_Objective_Role WHERE FRoleSchemaID = ? ORDER BY FNumber",
                out dataTable, DbUtils.MakeGuidInParam("FRoleSchemaID", schemeId));
            return dataTable;
        }

        /// <summary>
        /// 删除考核记录的评估活动及其评分。
        /// </summary>
        public static void DeleteActivities(Guid periodId, Guid performerId)
        {
            DbUtils.RunCommand("DELETE FROM APD_ObjectiveDetail WHERE ActivityID IN (SELECT ID FROM APD_ObjectiveActivities WHERE " + ActivityKeys + ")",
                Keys(periodId, performerId));
            DbUtils.RunCommand("DELETE FROM APD_ObjectiveActivities WHERE " + ActivityKeys, Keys(periodId, performerId));
        }

        public static void InsertActivity(Guid periodId, Guid performerId, int sequence, string name, decimal weight, Guid roleId)
        {
            DbUtils.RunCommand("INSERT INTO APD_ObjectiveActivities (ID, EM_ID, PeriodId, Sequence, ActivityName, AppraiserWeight, FObjectiveRoleID) " +
                "VALUES (?, ?, ?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("EM_ID", performerId),
                DbUtils.MakeGuidInParam("PeriodId", periodId),
                DbUtils.MakeInt32InParam("Sequence", sequence),
                DbUtils.MakeNVarCharInParam("ActivityName", name, 100),
                DbUtils.MakeDecimalInParam("AppraiserWeight", weight),
                DbUtils.MakeGuidInParam("FObjectiveRoleID", roleId));
        }

        public static bool ExistName(Guid exceptSchemeId, string name)
        {
            if (exceptSchemeId == Guid.Empty)
            {
                return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM APD_Objective_RoleSchema WHERE FName = ?",
                    DbUtils.MakeNVarCharInParam("FName", name, 100))) > 0;
            }
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM APD_Objective_RoleSchema WHERE FName = ? AND FID <> ?",
                DbUtils.MakeNVarCharInParam("FName", name, 100),
                DbUtils.MakeGuidInParam("FID", exceptSchemeId))) > 0;
        }

        /// <summary>
        /// 考核记录的评估活动：ID、ActivityName、AppraiserName、AppraiserPosition、Comment、ActivityWeight（评估人权重）、
        /// LocationIndex（顺序）；没有活动时为一行空值。
        /// </summary>
        public static DataTable GetActivitiesInfo(Guid periodId, Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.ID, A.ActivityName, A.AppraiserName, A.AppraiserPosition, A.Comment, " +
                "A.AppraiserWeight AS ActivityWeight, A.Sequence AS LocationIndex FROM (SELECT ? AS EM_ID, ? AS PeriodId) K " +
                "LEFT JOIN APD_ObjectiveActivities A ON A.EM_ID = K.EM_ID AND A.PeriodId = K.PeriodId ORDER BY A.Sequence",
                out dataTable, Keys(periodId, performerId));
            return dataTable;
        }

        /// <summary>
        /// 考核记录各评估活动在表单上的显示项（APD_ProcessActivitySet），连同活动的顺序 LocationIndex。
        /// </summary>
        public static DataTable GetActivitySet(Guid periodId, Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT S.FObjectiveActivitieId, S.FSequence, S.FKey, S.FIsShow, S.FCustomName, A.Sequence AS LocationIndex " +
                "FROM APD_ProcessActivitySet S INNER JOIN APD_ObjectiveActivities A ON A.ID = S.FObjectiveActivitieId " +
                "WHERE A.EM_ID = ? AND A.PeriodId = ? ORDER BY A.Sequence, S.FSequence", out dataTable, Keys(periodId, performerId));
            return dataTable;
        }

        /// <summary>
        /// 考核记录中各评估活动对各目标的评分：ObjectiveID、ActivityID、LocationIndex、Score、FSummarize、
        /// LevelScoreID、LevelScoreName、FCompetencyLevelId。
        /// </summary>
        public static DataTable GetObjectiveDetail(Guid periodId, Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT D.ObjectiveID, D.ActivityID, A.Sequence AS LocationIndex, D.Point AS Score, D.FSummarize, " +
                "D.LevelScoreID, L.Name AS LevelScoreName, D.FCompetencyLevelId FROM APD_ObjectiveDetail D " +
                "INNER JOIN APD_ObjectiveActivities A ON A.ID = D.ActivityID LEFT JOIN AP_LevelScore L ON L.ID = D.LevelScoreID " +
                "WHERE A.EM_ID = ? AND A.PeriodId = ? ORDER BY A.Sequence", out dataTable, Keys(periodId, performerId));
            return dataTable;
        }

        private static IDbDataParameter[] Keys(Guid periodId, Guid performerId)
        {
            return new IDbDataParameter[] { DbUtils.MakeGuidInParam("EM_ID", performerId), DbUtils.MakeGuidInParam("PeriodId", periodId) };
        }
    }

    #endregion
}
