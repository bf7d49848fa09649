using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 目标的查询 AP_Objective

    /// <summary>
    /// 目标页面的查询（AP_Objective 与周期、方案、考核对象）。表结构见 db/schema/015-appraisal.sql、016-appraisal-objective.sql。
    /// </summary>
    public static class ObjectiveListDB
    {
        /// <summary>
        /// 目标查询的 FROM 部分；页面拼的条件按这些别名：A 目标，C 指标类别，D 员工的主职（ORG_Position_Employee），
        /// P 周期，H 方案，L 汇总周期，E 员工，U 组织单元，S 职位。
        /// </summary>
        private const string SearchFrom = " FROM AP_Objective A"
            + " LEFT JOIN AP_KPICategory C ON C.ID = A.ObjectiveCategoryID"
            + " INNER JOIN AP_Periods P ON P.ID = A.PeriodID"
            + " INNER JOIN AP_Solutions H ON H.ID = P.SolutionID"
            + " LEFT JOIN AP_GatherPeriods L ON L.FID = P.FGatherPeriodID"
            + " LEFT JOIN HM_Employees E ON E.EM_ID = A.PerformerID"
            + " LEFT JOIN ORG_Position_Employee D ON D.EmID = A.PerformerID AND D.IsPrimary = 1"
            + " LEFT JOIN ORG_Position S ON S.ID = COALESCE(D.PositionID, A.PerformerID)"
            + " LEFT JOIN ORG_Unit U ON U.ID = COALESCE(S.UnitID, A.PerformerID)";

        /// <summary>
        /// 按页面拼好的条件（以 " and " 开头）查目标：A.*、FullName、CategoryName、EmpName、UnitName、PositionName、
        /// GatherPeriodName、SolutionName、ObjectiveWeightType、MaxScore 与最后一个评分节点的分数 Point。
        /// </summary>
        public static DataTable Search(string filter, string order)
        {
            string sql = "SELECT A.*, C.FullName, C.Name AS CategoryName, E.Name AS EmpName, U.Name AS UnitName, S.Name AS PositionName,"
                + " L.FName AS GatherPeriodName, H.Name AS SolutionName, H.ObjectiveWeightType, H.MaxScore,"
                + " (SELECT T.Point FROM AP_Objective_DetailData T INNER JOIN AP_Objective_Activities V ON V.ID = T.ActivityInstID"
                + " WHERE T.ObjectiveID = A.ID AND T.Point IS NOT NULL ORDER BY V.LocationIndex DESC LIMIT 1) AS Point"
                + SearchFrom + " WHERE 1 = 1 " + filter
                + (string.IsNullOrEmpty(order) ? " ORDER BY A.Code, A.CreateDataTime" : " " + order);
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable);
            return dataTable;
        }

        /// <summary>
        /// 下级目标（FParentID 为 parentId），按编码。
        /// </summary>
        /// <summary>
        /// 周期的目标及其指标类别名 CategoryName，按编码排序。
        /// </summary>
        public static DataTable GetByPeriods(Guid[] periodIds)
        {
            string marks;
            IDbDataParameter[] prams = IdParams(periodIds, out marks);
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.ID, A.FParentID, A.Content, C.Name AS CategoryName FROM AP_Objective A"
                + " LEFT JOIN AP_KPICategory C ON C.ID = A.ObjectiveCategoryID WHERE A.PeriodID IN (" + marks + ")"
                + " ORDER BY A.Code, A.CreateDataTime", out dataTable, prams);
            return dataTable;
        }

        public static DataTable GetChildren(Guid parentId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective WHERE FParentID = ? ORDER BY Code, CreateDataTime", out dataTable,
                DbUtils.MakeGuidInParam("FParentID", parentId));
            return dataTable;
        }

        /// <summary>
        /// 员工的直接上级：任员工主职的上级职位（ORG_Position.ParentID）的第一位员工；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetDirectSuperior(Guid employeeId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT D.EmID FROM ORG_Position_Employee A"
                + " INNER JOIN ORG_Position B ON B.ID = A.PositionID"
                + " INNER JOIN ORG_Position_Employee D ON D.PositionID = B.ParentID"
                + " INNER JOIN HM_Employees E ON E.EM_ID = D.EmID AND E.Status = 1"
                + " WHERE A.EmID = ? AND A.IsPrimary = 1 ORDER BY D.IsPrimary DESC",
                DbUtils.MakeGuidInParam("EmID", employeeId)));
        }

        /// <summary>
        /// 员工任职的组织单元（ID、NAME、FULLNAME、ACode 单元编码），primary 为主职或兼职。
        /// </summary>
        public static DataTable GetUnitsOfEmployee(Guid employeeId, bool primary)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT U.ID, U.Name AS NAME, U.FullName AS FULLNAME, U.Code AS ACode FROM ORG_Position_Employee A"
                + " INNER JOIN ORG_Position B ON B.ID = A.PositionID INNER JOIN ORG_Unit U ON U.ID = B.UnitID"
                + " WHERE A.EmID = ? AND A.IsPrimary = ? ORDER BY U.Code", out dataTable,
                DbUtils.MakeGuidInParam("EmID", employeeId),
                DbUtils.MakeInt32InParam("IsPrimary", primary ? 1 : 0));
            return dataTable;
        }

        /// <summary>
        /// 编码为 code 的单元及其全部下级单元（ID、NAME、FULLNAME、ACode），按编码。
        /// </summary>
        public static DataTable GetUnitAndDescendants(string code)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ID, Name AS NAME, FullName AS FULLNAME, Code AS ACode FROM ORG_Unit"
                + " WHERE (Code = ? OR Code LIKE ?) AND StatusID = 1 ORDER BY Code", out dataTable,
                DbUtils.MakeNVarCharInParam("Code", code, 400),
                DbUtils.MakeNVarCharInParam("Like", code + ".%", 400));
            return dataTable;
        }

        /// <summary>
        /// 编码为 code 的单元（ID、NAME、FULLNAME、ACode）。
        /// </summary>
        public static DataTable GetUnitByCode(string code)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ID, Name AS NAME, FullName AS FULLNAME, Code AS ACode FROM ORG_Unit WHERE Code = ?", out dataTable,
                DbUtils.MakeNVarCharInParam("Code", code, 400));
            return dataTable;
        }

        /// <summary>
        /// 员工所在评价分组（AP_GroupPerformer）用到的指标类别 ID，按编码。
        /// </summary>
        public static DataTable GetCategoriesOfPerformer(Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT B.ID, B.Code FROM AP_GroupPerformer G"
                + " INNER JOIN AP_PeriodKPICategory A ON A.GroupID = G.FGroupID"
                + " INNER JOIN AP_KPICategory B ON B.ID = A.KPICategoryID"
                + " WHERE G.FPerformerID = ? ORDER BY B.Code", out dataTable,
                DbUtils.MakeGuidInParam("FPerformerID", performerId));
            return dataTable;
        }

        /// <summary>
        /// 考核对象在周期内某指标类别下的目标数。
        /// </summary>
        public static int Count(Guid periodId, Guid performerId, Guid categoryId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_Objective WHERE PeriodID = ? AND PerformerID = ? AND ObjectiveCategoryID = ?",
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("PerformerID", performerId),
                DbUtils.MakeGuidInParam("ObjectiveCategoryID", categoryId)));
        }

        /// <summary>
        /// 考核对象在周期内由考核方案下达、不允许修改的目标数（IsCanModify = false）。
        /// </summary>
        public static int CountFromSolution(Guid performerId, Guid periodId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_Objective WHERE PerformerID = ? AND PeriodID = ? AND IsCanModify = false",
                DbUtils.MakeGuidInParam("PerformerID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId)));
        }

        /// <summary>
        /// 这些考核对象（员工本人或其所任职位、组织单元）之一所在的、未关闭（Status &lt;&gt; 2）的方案 ID，按方案顺序。
        /// </summary>
        public static DataTable GetSolutionsOfPerformers(Guid[] performerIds)
        {
            DataTable dataTable;
            if (performerIds.Length == 0)
            {
                DbUtils.RunSelectCommand("SELECT ID, Sequence FROM AP_Solutions WHERE 1 = 0", out dataTable);
                return dataTable;
            }
            string marks = "?" + new string(',', performerIds.Length - 1).Replace(",", ",?");
            IDbDataParameter[] prams = new IDbDataParameter[performerIds.Length * 2];
            for (int i = 0; i < performerIds.Length; i++)
            {
                prams[i] = DbUtils.MakeGuidInParam("position_id" + i, performerIds[i]);
                prams[performerIds.Length + i] = DbUtils.MakeGuidInParam("EmID" + i, performerIds[i]);
            }
            DbUtils.RunSelectCommand("SELECT S.ID, S.Sequence FROM AP_Solutions S WHERE S.Status <> 2 AND S.ID IN "
                + "(SELECT P.solution_id FROM AP_Solution_Performers P WHERE P.position_id IN (" + marks + ") "
                + "OR (P.FObjectType = 1 AND P.position_id IN (SELECT E.PositionID FROM ORG_Position_Employee E WHERE E.EmID IN (" + marks + "))))"
                + " ORDER BY S.Sequence", out dataTable, prams);
            return dataTable;
        }

        /// <summary>
        /// 这些目标所在的周期（列 periodId），每个周期一行。
        /// </summary>
        public static DataTable GetPeriodsOfObjectives(Guid[] objectiveIds)
        {
            DataTable dataTable;
            if (objectiveIds.Length == 0)
            {
                DbUtils.RunSelectCommand("SELECT PeriodID AS periodId FROM AP_Objective WHERE 1 = 0", out dataTable);
                return dataTable;
            }
            IDbDataParameter[] prams = new IDbDataParameter[objectiveIds.Length];
            for (int i = 0; i < objectiveIds.Length; i++)
            {
                prams[i] = DbUtils.MakeGuidInParam("ID" + i, objectiveIds[i]);
            }
            string marks = "?" + new string(',', objectiveIds.Length - 1).Replace(",", ",?");
            DbUtils.RunSelectCommand("SELECT DISTINCT PeriodID AS periodId FROM AP_Objective WHERE ID IN (" + marks + ")", out dataTable, prams);
            return dataTable;
        }

        /// <summary>
        /// 员工为其组织单元负责人（FType 0）或目标下达人（FType 1）的组织单元考核对象（FObjectType 2）：
        /// unitid、unitname、em_id（单元负责人）、emname，按单元编码。
        /// </summary>
        public static DataTable GetUnitPerformers(Guid employeeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT P.position_id AS unitid, U.Name AS unitname, U.Code, M.EM_ID AS em_id, E.Name AS emname"
                + " FROM AP_Solution_Performers P INNER JOIN ORG_Unit U ON U.ID = P.position_id"
                + " INNER JOIN AP_Solution_Employee M ON M.FPerformerID = P.id AND M.FType = 0"
                + " INNER JOIN HM_Employees E ON E.EM_ID = M.EM_ID"
                + " WHERE P.FObjectType = 2 AND (M.EM_ID = ? OR EXISTS (SELECT 1 FROM AP_Solution_Employee S"
                + " WHERE S.FPerformerID = P.id AND S.FType = 1 AND S.EM_ID = ?)) ORDER BY U.Code", out dataTable,
                DbUtils.MakeGuidInParam("EM_ID", employeeId),
                DbUtils.MakeGuidInParam("Sender", employeeId));
            return dataTable;
        }

        /// <summary>
        /// 周期内的全部目标，按编码。
        /// </summary>
        public static DataTable GetByPeriod(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective WHERE PeriodID = ? ORDER BY Code, CreateDataTime", out dataTable,
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 周期内评价分组的考核对象的目标数：默认分组为不在周期内其他分组中的考核对象，否则为分组成员。
        /// </summary>
        public static int CountInGroup(bool isDefault, Guid groupId, Guid periodId)
        {
            string sql = isDefault
                ? "SELECT COUNT(*) FROM AP_Objective A WHERE A.PeriodID = ? AND NOT EXISTS (SELECT 1 FROM AP_GroupPerformer G"
                    + " INNER JOIN AP_PeriodKPICategoryGroup K ON K.ID = G.FGroupID WHERE K.PeriodId = A.PeriodID AND G.FGroupID <> ? AND G.FPerformerID = A.PerformerID)"
                : "SELECT COUNT(*) FROM AP_Objective A WHERE A.PeriodID = ? AND EXISTS (SELECT 1 FROM AP_GroupPerformer G"
                    + " WHERE G.FGroupID = ? AND G.FPerformerID = A.PerformerID)";
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql,
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("FGroupID", groupId)));
        }

        /// <summary>
        /// 历史周期中有目标（APD_Objective）的考核对象：方案 solutionId 在汇总周期 gatherPeriodId 内已归档的周期（APD_SolutionPeriod）。
        /// 员工：ID、Name、PerformerName、PositionName、UnitName；组织单元：ID、Name、PerformerName、FullName、UnitName（全称）。
        /// </summary>
        public static DataTable GetHistoryPerformers(Guid gatherPeriodId, Guid solutionId, bool isUnit)
        {
            string sql = isUnit
                ? "SELECT DISTINCT U.ID, U.Name, U.Name AS PerformerName, U.FullName, U.FullName AS UnitName, U.Code FROM APD_Objective A"
                    + " INNER JOIN APD_SolutionPeriod S ON S.PeriodID = A.PeriodID INNER JOIN ORG_Unit U ON U.ID = A.EM_ID"
                    + " WHERE S.FGatherPeriodId = ? AND S.SolutionID = ? ORDER BY U.Code"
                : "SELECT DISTINCT E.EM_ID AS ID, E.Name, E.Name AS PerformerName, P.Name AS PositionName, U.Name AS UnitName FROM APD_Objective A"
                    + " INNER JOIN APD_SolutionPeriod S ON S.PeriodID = A.PeriodID INNER JOIN HM_Employees E ON E.EM_ID = A.EM_ID"
                    + " LEFT JOIN ORG_Position_Employee D ON D.EmID = E.EM_ID AND D.IsPrimary = 1"
                    + " LEFT JOIN ORG_Position P ON P.ID = D.PositionID LEFT JOIN ORG_Unit U ON U.ID = P.UnitID"
                    + " WHERE S.FGatherPeriodId = ? AND S.SolutionID = ? ORDER BY E.Name";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable,
                DbUtils.MakeGuidInParam("FGatherPeriodId", gatherPeriodId),
                DbUtils.MakeGuidInParam("SolutionID", solutionId));
            return dataTable;
        }

        private static IDbDataParameter[] IdParams(Guid[] ids, out string marks)
        {
            IDbDataParameter[] prams = new IDbDataParameter[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                prams[i] = DbUtils.MakeGuidInParam("ID" + i, ids[i]);
            }
            marks = ids.Length == 0 ? "NULL" : "?" + new string(',', ids.Length - 1).Replace(",", ",?");
            return prams;
        }

        /// <summary>
        /// 这些目标的考核对象在方案中指定的目标下达人（FType 1）：ObjectiveID、Sender_id。
        /// </summary>
        public static DataTable GetSenders(Guid[] objectiveIds)
        {
            string marks;
            IDbDataParameter[] prams = IdParams(objectiveIds, out marks);
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.ID AS ObjectiveID, E.EM_ID AS Sender_id FROM AP_Objective A"
                + " INNER JOIN AP_Periods P ON P.ID = A.PeriodID"
                + " INNER JOIN AP_Solution_Performers S ON S.solution_id = P.SolutionID AND S.position_id = A.PerformerID"
                + " INNER JOIN AP_Solution_Employee E ON E.FPerformerID = S.id AND E.FType = 1"
                + " WHERE A.ID IN (" + marks + ")", out dataTable, prams);
            return dataTable;
        }

        /// <summary>
        /// 员工的直接上级（emid）：任员工主职的上级职位的员工。
        /// </summary>
        public static DataTable GetSuperiors(Guid employeeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT D.EmID AS emid FROM ORG_Position_Employee A"
                + " INNER JOIN ORG_Position B ON B.ID = A.PositionID"
                + " INNER JOIN ORG_Position_Employee D ON D.PositionID = B.ParentID"
                + " WHERE A.EmID = ? AND A.IsPrimary = 1", out dataTable,
                DbUtils.MakeGuidInParam("EmID", employeeId));
            return dataTable;
        }

        /// <summary>
        /// 这些目标的 ID、Code、Content、Comment，按编码。
        /// </summary>
        public static DataTable GetByIds(Guid[] objectiveIds)
        {
            string marks;
            IDbDataParameter[] prams = IdParams(objectiveIds, out marks);
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ID, Code, Content, Comment FROM AP_Objective WHERE ID IN (" + marks + ") ORDER BY Code",
                out dataTable, prams);
            return dataTable;
        }

        /// <summary>
        /// 考核对象有目标的周期（PeriodID），使用中的方案、后开始的周期在前。
        /// </summary>
        public static DataTable GetPeriodsOfPerformer(Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT P.ID AS PeriodID FROM AP_Periods P INNER JOIN AP_Solutions S ON S.ID = P.SolutionID"
                + " WHERE P.ID IN (SELECT A.PeriodID FROM AP_Objective A WHERE A.PerformerID = ?)"
                + " ORDER BY CASE WHEN S.Status = 1 THEN 0 ELSE 1 END, P.ValidFrom DESC", out dataTable,
                DbUtils.MakeGuidInParam("PerformerID", performerId));
            return dataTable;
        }

        /// <summary>
        /// 考核对象在方案的周期内的目标：ObjectiveID、Code、CategoryName、Content、Comment、Weight、Point（最后一个评分节点的分数）。
        /// </summary>
        public static DataTable GetForAppeal(Guid performerId, Guid solutionId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.ID AS ObjectiveID, A.Code, C.Name AS CategoryName, A.Content, A.Comment, A.Weight,"
                + " (SELECT T.Point FROM AP_Objective_DetailData T INNER JOIN AP_Objective_Activities V ON V.ID = T.ActivityInstID"
                + " WHERE T.ObjectiveID = A.ID AND T.Point IS NOT NULL ORDER BY V.LocationIndex DESC LIMIT 1) AS Point"
                + " FROM AP_Objective A LEFT JOIN AP_KPICategory C ON C.ID = A.ObjectiveCategoryID"
                + " INNER JOIN AP_Periods P ON P.ID = A.PeriodID"
                + " WHERE A.PerformerID = ? AND A.PeriodID = ? AND P.SolutionID = ? ORDER BY A.Code", out dataTable,
                DbUtils.MakeGuidInParam("PerformerID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("SolutionID", solutionId));
            return dataTable;
        }

        /// <summary>
        /// 考核对象在周期内的目标与其类别名称（ObjectiveCategoryName）、必要程度名称（EssentialityName），按编码。
        /// </summary>
        public static DataTable GetForCustom(Guid performerId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.*, C.Name AS ObjectiveCategoryName, E.Name AS EssentialityName FROM AP_Objective A"
                + " LEFT JOIN AP_KPICategory C ON C.ID = A.ObjectiveCategoryID LEFT JOIN AP_Essentiality E ON E.ID = A.EssentialityId"
                + " WHERE A.PerformerID = ? AND A.PeriodID = ? ORDER BY A.Code, A.CreateDataTime", out dataTable,
                DbUtils.MakeGuidInParam("PerformerID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 考核对象在周期内的目标，列同历史目标（APD_Objective）：ID、EM_ID、PeriodID、Code、Content、Weight（按权重考核时除以 100）、
        /// Point（最后一个评分节点的分数）、FormulaID，按编码。
        /// </summary>
        public static DataTable GetAsHistory(Guid performerId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.ID, A.PerformerID AS EM_ID, A.PeriodID, A.Code, A.Content,"
                + " CASE WHEN H.ObjectiveWeightType = 0 THEN A.Weight / 100 ELSE A.Weight END AS Weight,"
                + " (SELECT T.Point FROM AP_Objective_DetailData T INNER JOIN AP_Objective_Activities V ON V.ID = T.ActivityInstID"
                + " WHERE T.ObjectiveID = A.ID AND T.Point IS NOT NULL ORDER BY V.LocationIndex DESC LIMIT 1) AS Point, A.FormulaID"
                + " FROM AP_Objective A INNER JOIN AP_Periods P ON P.ID = A.PeriodID INNER JOIN AP_Solutions H ON H.ID = P.SolutionID"
                + " WHERE A.PerformerID = ? AND A.PeriodID = ? ORDER BY A.Code, A.CreateDataTime", out dataTable,
                DbUtils.MakeGuidInParam("PerformerID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 考核对象在周期内的评分节点，列同历史评估活动（APD_ObjectiveActivities）：ID、ActivityName（空）、AppraiserName、
        /// AppraiserPosition（评估人主职）、AppraiserWeight（节点权重 / 10）、Comment，按节点先后。
        /// </summary>
        public static DataTable GetActivitiesAsHistory(Guid performerId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT V.ID, '' AS ActivityName, COALESCE(E.Name, '') AS AppraiserName, S.Name AS AppraiserPosition,"
                + " V.ActivityWeight / 10 AS AppraiserWeight, V.Comment"
                + " FROM AP_Objective_Activities V INNER JOIN AP_Objective_ProcInsts I ON I.ID = V.ProcInstID"
                + " LEFT JOIN HM_Employees E ON E.EM_ID = V.ActorID"
                + " LEFT JOIN ORG_Position_Employee D ON D.EmID = V.ActorID AND D.IsPrimary = 1 LEFT JOIN ORG_Position S ON S.ID = D.PositionID"
                + " WHERE I.EmpID = ? AND I.PeriodID = ? ORDER BY V.LocationIndex", out dataTable,
                DbUtils.MakeGuidInParam("EmpID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 评分节点对各目标的评分，列同历史评分表：ObjectiveID、Score（分数）、LevelScoreFValue（等级分）、FCompetencyLevelId（空）、Remark。
        /// </summary>
        public static DataTable GetDetailAsHistory(Guid activityInstId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ObjectiveID, Point AS Score, LevelScore AS LevelScoreFValue, CAST(NULL AS uuid) AS FCompetencyLevelId, Remark"
                + " FROM AP_Objective_DetailData WHERE ActivityInstID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ActivityInstID", activityInstId));
            return dataTable;
        }

        /// <summary>
        /// 周期内这些考核对象的目标，按编码。
        /// </summary>
        public static DataTable GetByPerformers(Guid periodId, Guid[] performerIds)
        {
            string marks;
            IDbDataParameter[] ids = IdParams(performerIds, out marks);
            IDbDataParameter[] prams = new IDbDataParameter[ids.Length + 1];
            prams[0] = DbUtils.MakeGuidInParam("PeriodID", periodId);
            ids.CopyTo(prams, 1);
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective WHERE PeriodID = ? AND PerformerID IN (" + marks + ") ORDER BY Code", out dataTable, prams);
            return dataTable;
        }

        /// <summary>
        /// 这些流程实例中各评分节点对目标的评分：ProcInstID、ActivityInstID、ObjectiveID、Point、LevelScoreID、LevelScoreName。
        /// ActivityInstID 为节点的工作流活动实例（AP_Objective_Activities.NodeID）：批量评估表以它对照 FActivityInstID。
        /// </summary>
        public static DataTable GetDetailsOfProcInsts(Guid[] procInstIds)
        {
            string marks;
            IDbDataParameter[] prams = IdParams(procInstIds, out marks);
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.ProcInstID, A.NodeID AS ActivityInstID, D.ObjectiveID, D.Point, D.LevelScoreID, L.Name AS LevelScoreName"
                + " FROM AP_Objective_DetailData D INNER JOIN AP_Objective_Activities A ON A.ID = D.ActivityInstID"
                + " LEFT JOIN AP_LevelScore L ON L.ID = D.LevelScoreID WHERE A.ProcInstID IN (" + marks + ")", out dataTable, prams);
            return dataTable;
        }
    }

    #endregion
}
