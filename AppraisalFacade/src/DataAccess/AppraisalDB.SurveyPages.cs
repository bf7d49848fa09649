using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 考核对象列表（评价分组、下达目标）

    /// <summary>
    /// 考核对象的列表：方案的考核对象（AP_Solution_Performers，职位按以其为主职位的员工展开，除去不参评人员）
    /// 与评价分组的成员（AP_GroupPerformer）。列：ID、PerformerID、PerformerName，员工另有 PositionName、UnitName。
    /// </summary>
    public class PerformerListDB
    {
        private const string EmployeeColumns = "E.EM_ID AS PerformerID, E.Name AS PerformerName, P.Name AS PositionName, U.Name AS UnitName ";

        private const string EmployeeJoins = "LEFT JOIN ORG_Position_Employee PP ON PP.EmID = E.EM_ID AND PP.IsPrimary = 1 " +
            "LEFT JOIN ORG_Position P ON P.ID = PP.PositionID LEFT JOIN ORG_Unit U ON U.ID = P.UnitID ";

        /// <summary>
        /// 方案的考核对象：units 为真时为组织单元（FObjectType 2），否则为员工（FObjectType 0 的员工和 FObjectType 1 职位上以其为主职位的员工）。
        /// exceptGroupId 不为空时除去同一周期其他评价分组的成员；periodId 不为空时除去在该周期已有目标的。
        /// 一名员工作为员工又经职位列入时出现两次（页面据此提示重复）。
        /// </summary>
        public static DataTable GetSolutionPerformers(Guid solutionId, bool units, Guid exceptGroupId, Guid periodId)
        {
            ArrayList prams = new ArrayList();
            string id = units ? "U.ID" : "E.EM_ID";
            string sql = units
                ? "SELECT U.ID, U.ID AS PerformerID, U.Name AS PerformerName FROM AP_Solution_Performers S INNER JOIN ORG_Unit U ON U.ID = S.position_id " +
                  "WHERE S.solution_id = ? AND S.FObjectType = 2"
                : "SELECT E.EM_ID AS ID, " + EmployeeColumns + "FROM AP_Solution_Performers S " +
                  "INNER JOIN ORG_Position_Employee PE ON (S.FObjectType = 0 AND PE.EmID = S.position_id AND PE.IsPrimary = 1) " +
                  "OR (S.FObjectType = 1 AND PE.PositionID = S.position_id AND PE.IsPrimary = 1) " +
                  "INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID " + EmployeeJoins +
                  "WHERE S.solution_id = ? AND S.FObjectType IN (0, 1) AND E.EM_ID NOT IN " +
                  "(SELECT employee_id FROM AP_Solution_NotIncludeEmpList WHERE solution_id = S.solution_id)";
            prams.Add(DbUtils.MakeGuidInParam("solution_id", solutionId));
            if (exceptGroupId != Guid.Empty)
            {
                sql += " AND " + id + " NOT IN (SELECT GP.FPerformerID FROM AP_GroupPerformer GP INNER JOIN AP_PeriodKPICategoryGroup G ON G.ID = GP.FGroupID " +
                    "WHERE G.ID <> ? AND G.PeriodId = (SELECT PeriodId FROM AP_PeriodKPICategoryGroup WHERE ID = ?))";
                prams.Add(DbUtils.MakeGuidInParam("ID", exceptGroupId));
                prams.Add(DbUtils.MakeGuidInParam("GroupID", exceptGroupId));
            }
            if (periodId != Guid.Empty)
            {
                sql += " AND NOT EXISTS (SELECT 1 FROM AP_Objective O WHERE O.PerformerID = " + id + " AND O.PeriodID = ?)";
                prams.Add(DbUtils.MakeGuidInParam("PeriodID", periodId));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + (units ? " ORDER BY U.Name" : " ORDER BY U.Name, E.Name"), out dataTable,
                (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
            return dataTable;
        }

        /// <summary>
        /// 评价分组的成员（ID 为成员行 FId）：units 为真时为组织单元（FObjectType 2），否则为员工（0）；
        /// periodId 不为空时只取在该周期还没有目标的。
        /// </summary>
        public static DataTable GetGroupPerformers(Guid groupId, bool units, Guid periodId)
        {
            string sql = units
                ? "SELECT GP.FId AS ID, U.ID AS PerformerID, U.Name AS PerformerName FROM AP_GroupPerformer GP INNER JOIN ORG_Unit U ON U.ID = GP.FPerformerID " +
                  "WHERE GP.FGroupID = ? AND GP.FObjectType = 2"
                : "SELECT GP.FId AS ID, " + EmployeeColumns + "FROM AP_GroupPerformer GP INNER JOIN HM_Employees E ON E.EM_ID = GP.FPerformerID " + EmployeeJoins +
                  "WHERE GP.FGroupID = ? AND GP.FObjectType = 0";
            DataTable dataTable;
            if (periodId == Guid.Empty)
            {
                DbUtils.RunSelectCommand(sql + " ORDER BY 3", out dataTable, DbUtils.MakeGuidInParam("FGroupID", groupId));
            }
            else
            {
                DbUtils.RunSelectCommand(sql + " AND NOT EXISTS (SELECT 1 FROM AP_Objective O WHERE O.PerformerID = GP.FPerformerID AND O.PeriodID = ?) ORDER BY 3",
                    out dataTable, DbUtils.MakeGuidInParam("FGroupID", groupId), DbUtils.MakeGuidInParam("PeriodID", periodId));
            }
            return dataTable;
        }

        /// <summary>
        /// 方案中分到职位级流程 processId（AP_SolutionProcess.FProcessType 2，FPositionID 为考核对象 ID）的考核对象记录，按类型。
        /// </summary>
        public static DataTable GetPerformersOfProcess(Guid solutionId, Guid processId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Solution_Performers WHERE solution_id = ? AND position_id IN (SELECT FPositionID FROM AP_SolutionProcess " +
                "WHERE FSolutionID = ? AND FProcessID = ? AND FProcessType = 2) ORDER BY FObjectType", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeGuidInParam("FSolutionID", solutionId),
                DbUtils.MakeGuidInParam("FProcessID", processId));
            return dataTable;
        }

        /// <summary>
        /// 员工是否在某个方案中以员工本人（FObjectType 0）为考核对象。
        /// </summary>
        public static bool IsEmployeePerformer(Guid employeeId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Solution_Performers WHERE position_id = ? AND FObjectType = 0",
                DbUtils.MakeGuidInParam("position_id", employeeId)), 0) > 0;
        }

        /// <summary>
        /// 方案为员工（作为员工本人，或经其主职位）指定的某类人员（AP_Solution_Employee：FPerformerID、EM_ID、FType）。
        /// </summary>
        public static DataTable GetNamedEmployees(Guid solutionId, Guid employeeId, int type)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT E.FPerformerID, E.EM_ID, E.FType FROM AP_Solution_Employee E INNER JOIN AP_Solution_Performers P ON P.id = E.FPerformerID " +
                "WHERE P.solution_id = ? AND E.FType = ? AND ((P.FObjectType = 0 AND P.position_id = ?) OR (P.FObjectType = 1 AND P.position_id IN " +
                "(SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1)))", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId),
                DbUtils.MakeInt32InParam("FType", type),
                DbUtils.MakeGuidInParam("position_id", employeeId),
                DbUtils.MakeGuidInParam("EmID", employeeId));
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 被调查者的调查明细与评价者（页面所用）

    public partial class SurveyEmployeeDB
    {
        /// <summary>
        /// 考核结果汇总行（AP_Gather.ID，即考核报表行的 ID）的考核对象，组织单元考核时为单元（OrgUnitID、Name）。
        /// </summary>
        public static DataTable GetGatherUnit(Guid gatherId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT G.ID, G.EmpID AS OrgUnitID, U.Name, G.PeriodID FROM AP_Gather G LEFT JOIN ORG_Unit U ON U.ID = G.EmpID WHERE G.ID = ?",
                out dataTable, DbUtils.MakeGuidInParam("ID", gatherId));
            return dataTable;
        }

        /// <summary>
        /// 被调查者的各项调查明细：ID（明细）、SurveyID、CheckType、Sequence、评价类别名称（Description、Description_CHT、Description_EN：
        /// 指定人取序号对应的子类别）、TotalCount（评价者人数）、SubmitCount（已提交人数），按调查序号。
        /// </summary>
        public static DataTable GetDetails(Guid mainId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT D.ID, D.SurveyID, D.CheckType, S.Sequence, T.Description, T.Description_CHT, T.Description_EN, " +
                "(SELECT COUNT(*) FROM AP_Survey_EmpCheckMain C WHERE C.EmpDetailID = D.ID) AS TotalCount, " +
                "(SELECT COUNT(*) FROM AP_Survey_EmpCheckMain C WHERE C.EmpDetailID = D.ID AND C.Status = 1) AS SubmitCount " +
                "FROM AP_Survey_EmpDetail D INNER JOIN AP_Survey S ON S.ID = D.SurveyID LEFT JOIN AP_SurveyType T ON T.FPeriodID IS NULL AND " +
                "((D.CheckType = 4 AND T.FParentID = 4 AND T.FSequence = S.Sequence) OR (D.CheckType <> 4 AND T.ID = D.CheckType)) " +
                "WHERE D.MainID = ? ORDER BY S.Sequence", out dataTable,
                DbUtils.MakeGuidInParam("MainID", mainId));
            return dataTable;
        }

        /// <summary>
        /// 明细 detailId 是否属于被调查者 mainId。
        /// </summary>
        public static bool IsDetailOf(Guid mainId, Guid detailId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Survey_EmpDetail WHERE ID = ? AND MainID = ?",
                DbUtils.MakeGuidInParam("ID", detailId),
                DbUtils.MakeGuidInParam("MainID", mainId)), 0) > 0;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 评价方案的评价人 AP_SurveyGroupChecker，评价关系

    /// <summary>
    /// 员工列的写法：ID/EM_ID、EName、ECode、PName（主职位）、UName、FullName（单元全称），别名 E 为 HM_Employees。
    /// </summary>
    internal static class CheckerColumns
    {
        internal const string Columns = "E.Name AS EName, E.Code AS ECode, P.Name AS PName, U.Name AS UName, U.FullName ";

        internal const string Joins = "LEFT JOIN ORG_Position_Employee PP ON PP.EmID = E.EM_ID AND PP.IsPrimary = 1 " +
            "LEFT JOIN ORG_Position P ON P.ID = PP.PositionID LEFT JOIN ORG_Unit U ON U.ID = P.UnitID ";
    }

    public class SurveyGroupCheckerDB
    {
        /// <summary>
        /// 评价方案的评价人（ID 为评价人的员工 ID），除去 exceptId（Guid.Empty 不除：它作为 NULL 传入，COALESCE 让比较不落空），按姓名。
        /// </summary>
        public static DataTable GetCheckers(Guid groupId, Guid exceptId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT E.EM_ID AS ID, " + CheckerColumns.Columns + "FROM AP_SurveyGroupChecker C INNER JOIN HM_Employees E ON E.EM_ID = C.CheckerID " +
                CheckerColumns.Joins + "WHERE C.GroupID = ? AND C.CheckerID <> COALESCE(?, '00000000-0000-0000-0000-000000000000') ORDER BY E.Name", out dataTable,
                DbUtils.MakeGuidInParam("GroupID", groupId),
                DbUtils.MakeGuidInParam("CheckerID", exceptId));
            return dataTable;
        }

        public static bool Exist(Guid groupId, Guid checkerId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_SurveyGroupChecker WHERE GroupID = ? AND CheckerID = ?",
                DbUtils.MakeGuidInParam("GroupID", groupId),
                DbUtils.MakeGuidInParam("CheckerID", checkerId)), 0) > 0;
        }

        public static void Add(Guid groupId, Guid checkerId, int type)
        {
            DbUtils.RunCommand("INSERT INTO AP_SurveyGroupChecker (ID, GroupID, CheckerID, FType) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("GroupID", groupId),
                DbUtils.MakeGuidInParam("CheckerID", checkerId),
                DbUtils.MakeInt32InParam("FType", type));
        }

        public static void Remove(Guid groupId, Guid checkerId)
        {
            DbUtils.RunCommand("DELETE FROM AP_SurveyGroupChecker WHERE GroupID = ? AND CheckerID = ?",
                DbUtils.MakeGuidInParam("GroupID", groupId),
                DbUtils.MakeGuidInParam("CheckerID", checkerId));
        }
    }

    public partial class SurveyEmployeeDB
    {
        private const string RelationName = "(SELECT MAX(T.Description) FROM AP_SurveyType T WHERE T.FPeriodID IS NULL AND " +
            "((D.CheckType = 4 AND T.FParentID = 4 AND T.FSequence = S.Sequence) OR (D.CheckType <> 4 AND T.ID = D.CheckType)))";

        /// <summary>
        /// 待评记录的评价人：ID（评价人）、EName、ECode、PName、UName、FullName、CheckMainID、Sequence、SurveyName（评价关系）。
        /// </summary>
        public static DataTable GetCheckerOfCheckMain(Guid checkMainId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT E.EM_ID AS ID, " + CheckerColumns.Columns + ", C.ID AS CheckMainID, S.Sequence, " + RelationName + " AS SurveyName " +
                "FROM AP_Survey_EmpCheckMain C INNER JOIN AP_Survey_EmpDetail D ON D.ID = C.EmpDetailID INNER JOIN AP_Survey S ON S.ID = D.SurveyID " +
                "INNER JOIN HM_Employees E ON E.EM_ID = C.CheckerID " + CheckerColumns.Joins + "WHERE C.ID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ID", checkMainId));
            return dataTable;
        }

        /// <summary>
        /// 评价人在周期中可选的被评价人：周期中按员工考核的被调查者（除本人），姓名含 name；
        /// EM_ID、EName、ECode、PName、UName、FullName、IsSelected（1 已是其评价人）。
        /// </summary>
        public static DataTable GetPerformersForChecker(Guid checkerId, Guid periodId, string name)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT E.EM_ID, " + CheckerColumns.Columns + ", CASE WHEN EXISTS (SELECT 1 FROM AP_Survey_EmpCheckMain C " +
                "INNER JOIN AP_Survey_EmpDetail D ON D.ID = C.EmpDetailID WHERE D.MainID = M.ID AND C.CheckerID = ?) THEN 1 ELSE 0 END AS IsSelected " +
                "FROM AP_Survey_EmpMain M INNER JOIN HM_Employees E ON E.EM_ID = M.EmpID " + CheckerColumns.Joins +
                "WHERE M.PeriodID = ? AND M.ExamType = 0 AND M.EmpID <> ? AND E.Name LIKE ? ORDER BY E.Name", out dataTable,
                DbUtils.MakeGuidInParam("CheckerID", checkerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("EmpID", checkerId),
                DbUtils.MakeNVarCharInParam("Name", "%" + (name ?? string.Empty) + "%", 200));
            return dataTable;
        }

        /// <summary>
        /// 评价人在周期中的待评记录（指定人类别）：EMPCHECKMAINID、PERFORMERID、EmpName、EName、ECode、PName、UName、FullName、
        /// CheckerSequence、CheckerSequenceName、STATUSID、Status。
        /// </summary>
        public static DataTable GetCheckMainsOfChecker(Guid checkerId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT C.ID AS EMPCHECKMAINID, M.EmpID AS PERFORMERID, E.Name AS EmpName, " + CheckerColumns.Columns +
                ", S.Sequence AS CheckerSequence, " + RelationName + " AS CheckerSequenceName, C.Status AS STATUSID, C.Status " +
                "FROM AP_Survey_EmpCheckMain C INNER JOIN AP_Survey_EmpDetail D ON D.ID = C.EmpDetailID INNER JOIN AP_Survey S ON S.ID = D.SurveyID " +
                "INNER JOIN AP_Survey_EmpMain M ON M.ID = D.MainID LEFT JOIN HM_Employees E ON E.EM_ID = M.EmpID " + CheckerColumns.Joins +
                "WHERE C.CheckerID = ? AND M.PeriodID = ? AND D.CheckType = 4 ORDER BY S.Sequence, E.Name", out dataTable,
                DbUtils.MakeGuidInParam("CheckerID", checkerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 周期所属方案中由被评人指定评价者的调查：ID（调查序号）、Description、Description_CHT、Description_EN，按序号。
        /// </summary>
        public static DataTable GetAssignerSurveys(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT S.Sequence AS ID, T.Description, T.Description_CHT, T.Description_EN FROM AP_Survey S " +
                "INNER JOIN AP_SurveyGroup G ON G.ID = S.GroupID INNER JOIN AP_Periods P ON P.SolutionID = G.SolutionID " +
                "INNER JOIN AP_SurveyType T ON T.FPeriodID IS NULL AND T.FParentID = 4 AND T.FSequence = S.Sequence WHERE P.ID = ? ORDER BY S.Sequence", out dataTable,
                DbUtils.MakeGuidInParam("ID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 评价方案中由被评人指定评价者的调查及评价关系名称（Description、Description_CHT、Description_EN），按序号。
        /// </summary>
        public static DataTable GetAssignerSurveysOfGroup(Guid groupId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT S.*, T.Description, T.Description_CHT, T.Description_EN FROM AP_Survey S " +
                "INNER JOIN AP_SurveyType T ON T.FPeriodID IS NULL AND T.FParentID = 4 AND T.FSequence = S.Sequence WHERE S.GroupID = ? ORDER BY S.Sequence",
                out dataTable, DbUtils.MakeGuidInParam("GroupID", groupId));
            return dataTable;
        }

        /// <summary>
        /// 把待评记录移到明细 detailId；reset 为真时清除其评分，改回未处理。
        /// </summary>
        public static void MoveCheckMain(Guid checkMainId, Guid detailId, bool reset)
        {
            if (reset)
            {
                DbUtils.RunCommand("DELETE FROM AP_Survey_Score WHERE CheckMainID = ?", DbUtils.MakeGuidInParam("CheckMainID", checkMainId));
                DbUtils.RunCommand("UPDATE AP_Survey_EmpCheckMain SET EmpDetailID = ?, Status = 0, Score = NULL WHERE ID = ?",
                    DbUtils.MakeGuidInParam("EmpDetailID", detailId),
                    DbUtils.MakeGuidInParam("ID", checkMainId));
            }
            else
            {
                DbUtils.RunCommand("UPDATE AP_Survey_EmpCheckMain SET EmpDetailID = ? WHERE ID = ?",
                    DbUtils.MakeGuidInParam("EmpDetailID", detailId),
                    DbUtils.MakeGuidInParam("ID", checkMainId));
            }
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 归档的调查 APD_360Questions

    public class HistorySurveyEmployeeDB
    {
        /// <summary>
        /// 考核对象在归档周期中的调查：EM_ID、PeriodID、EmpName、TotalScore（APD_Gather 的调查得分）；没有归档的调查时无行。
        /// </summary>
        public static DataTable GetSurveyEmployee(Guid periodId, Guid employeeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT Q.EM_ID, Q.PeriodID, MAX(Q.EmpName) AS EmpName, " +
                "(SELECT MAX(G.SurveyScore) FROM APD_Gather G WHERE G.EM_ID = Q.EM_ID AND G.PeriodID = Q.PeriodID) AS TotalScore " +
                "FROM APD_360Questions Q WHERE Q.PeriodID = ? AND Q.EM_ID = ? GROUP BY Q.EM_ID, Q.PeriodID", out dataTable,
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("EM_ID", employeeId));
            return dataTable;
        }

        /// <summary>
        /// 某评价类别（sequence 不小于 0 时只取该序号的调查）的评价者及其得分：ID（待评记录）、CheckerID、CheckerName、Score、
        /// Description（意见）、QuestionaryID、Sequence、Weight，按姓名。
        /// </summary>
        public static DataTable GetCheckers(Guid periodId, Guid employeeId, int checkType, int sequence)
        {
            string sql = "SELECT CheckMainID AS ID, AppraiserID AS CheckerID, MAX(AppraiserName) AS CheckerName, MAX(QuestionariesScore) AS Score, " +
                "MAX(Remark) AS Description, QuestionariesID AS QuestionaryID, FSurveySequence AS Sequence, MAX(FAppraiserTypeWeight) AS Weight " +
                "FROM APD_360Questions WHERE PeriodID = ? AND EM_ID = ? AND FAppraiserType = ?";
            string group = " GROUP BY CheckMainID, AppraiserID, QuestionariesID, FSurveySequence ORDER BY MAX(AppraiserName)";
            DataTable dataTable;
            if (sequence < 0)
            {
                DbUtils.RunSelectCommand(sql + group, out dataTable, DbUtils.MakeGuidInParam("PeriodID", periodId),
                    DbUtils.MakeGuidInParam("EM_ID", employeeId), DbUtils.MakeInt32InParam("FAppraiserType", checkType));
            }
            else
            {
                DbUtils.RunSelectCommand(sql + " AND FSurveySequence = ?" + group, out dataTable, DbUtils.MakeGuidInParam("PeriodID", periodId),
                    DbUtils.MakeGuidInParam("EM_ID", employeeId), DbUtils.MakeInt32InParam("FAppraiserType", checkType),
                    DbUtils.MakeInt32InParam("FSurveySequence", sequence));
            }
            return dataTable;
        }

        /// <summary>
        /// 问卷的评分范围：ScoreFrom、ScoreTo。
        /// </summary>
        public static DataTable GetQuestionaryScore(Guid questionaryId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT PointFrom AS ScoreFrom, PointTo AS ScoreTo FROM AP_Questionary WHERE ID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ID", questionaryId));
            return dataTable;
        }

        /// <summary>
        /// 评价者对考核对象逐题的归档评分（checkMainId 不为空时只取该待评记录的），按题号。
        /// </summary>
        public static DataTable GetAnswers(Guid employeeId, Guid periodId, int checkType, Guid questionaryId, Guid appraiserId, Guid checkMainId)
        {
            string sql = "SELECT * FROM APD_360Questions WHERE EM_ID = ? AND PeriodID = ? AND FAppraiserType = ? AND QuestionariesID = ? AND AppraiserID = ?";
            DataTable dataTable;
            if (checkMainId == Guid.Empty)
            {
                DbUtils.RunSelectCommand(sql + " ORDER BY QuestionNumber", out dataTable,
                    DbUtils.MakeGuidInParam("EM_ID", employeeId), DbUtils.MakeGuidInParam("PeriodID", periodId),
                    DbUtils.MakeInt32InParam("FAppraiserType", checkType), DbUtils.MakeGuidInParam("QuestionariesID", questionaryId),
                    DbUtils.MakeGuidInParam("AppraiserID", appraiserId));
            }
            else
            {
                DbUtils.RunSelectCommand(sql + " AND CheckMainID = ? ORDER BY QuestionNumber", out dataTable,
                    DbUtils.MakeGuidInParam("EM_ID", employeeId), DbUtils.MakeGuidInParam("PeriodID", periodId),
                    DbUtils.MakeInt32InParam("FAppraiserType", checkType), DbUtils.MakeGuidInParam("QuestionariesID", questionaryId),
                    DbUtils.MakeGuidInParam("AppraiserID", appraiserId), DbUtils.MakeGuidInParam("CheckMainID", checkMainId));
            }
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 评价方案的规则与说明，评价者类别的名称

    public class SurveyGroupRuleDB
    {
        /// <summary>
        /// 周期所属方案中，有由被评人指定评价者的调查（序号 3～7、12～16）而该调查没有指定人的评价方案（ID、NAME）。
        /// </summary>
        public static DataTable GetGroupsWithoutAssigner(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT G.ID, G.Name AS NAME FROM AP_SurveyGroup G INNER JOIN AP_Periods P ON P.SolutionID = G.SolutionID " +
                "INNER JOIN AP_Survey S ON S.GroupID = G.ID WHERE P.ID = ? AND ((S.Sequence > 2 AND S.Sequence < 8) OR (S.Sequence > 11 AND S.Sequence < 17)) " +
                "AND NOT EXISTS (SELECT 1 FROM AP_SurveyAssigner A WHERE A.SurveyID = S.ID) ORDER BY G.Name", out dataTable,
                DbUtils.MakeGuidInParam("ID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 周期所属方案中没有设置评价人（AP_SurveyGroupChecker）的评价方案（ID、NAME）。
        /// </summary>
        public static DataTable GetGroupsWithoutChecker(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT G.ID, G.Name AS NAME FROM AP_SurveyGroup G INNER JOIN AP_Periods P ON P.SolutionID = G.SolutionID " +
                "WHERE P.ID = ? AND NOT EXISTS (SELECT 1 FROM AP_SurveyGroupChecker C WHERE C.GroupID = G.ID) ORDER BY G.Name", out dataTable,
                DbUtils.MakeGuidInParam("ID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 评价方案的调查：Sequence、Weight、Name（对应的当前评价者类别名称，没有时为问卷名称），按序号。
        /// </summary>
        public static DataTable GetSurveyNames(Guid groupId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT S.Sequence, S.Weight, COALESCE((SELECT MAX(T.Description) FROM AP_SurveyType T WHERE T.FPeriodID IS NULL " +
                "AND T.FSequence = S.Sequence), Q.Name) AS Name FROM AP_Survey S LEFT JOIN AP_Questionary Q ON Q.ID = S.QuestionaryID " +
                "WHERE S.GroupID = ? ORDER BY S.Sequence", out dataTable,
                DbUtils.MakeGuidInParam("GroupID", groupId));
            return dataTable;
        }

        public static void UpdateCurrentSurveyType(int id, string description, string descriptionCht, string descriptionEn)
        {
            DbUtils.RunCommand("UPDATE AP_SurveyType SET Description = ?, Description_CHT = ?, Description_EN = ? WHERE ID = ? AND FPeriodID IS NULL",
                DbUtils.MakeNVarCharInParam("Description", description, 100),
                DbUtils.MakeNVarCharInParam("Description_CHT", descriptionCht, 100),
                DbUtils.MakeNVarCharInParam("Description_EN", descriptionEn, 100),
                DbUtils.MakeInt32InParam("ID", id));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 考核对象的考核结果列表（申诉、考核历史）

    public class EvaluationListDB
    {
        /// <summary>
        /// 考核对象在各周期的考核结果（AP_Gather）：PeriodID、EmpID、SolutionID、SolutionStatus、IsAuditStatus、PeriodFrom、DoState（周期状态）、
        /// UnitManagerId、PrincipalName（方案指定的组织单元负责人）、IsUseKPICategory、SolutionName、PeriodName、ObjectiveScore、
        /// QuestionaryScore（调查得分）、TotalScore、TotalEditScore、ConvertResult、FSortSequence、IsAuditing、AuditorName、AuditingDate、
        /// IsReference（1 已被结果排序引用）。solutionId、periodId 不为空时只取该方案、周期；minPeriodStatus 不小于 0 时只取状态不低于它的周期。
        /// </summary>
        public static DataTable GetResults(Guid employeeId, int examType, Guid solutionId, Guid periodId, int minPeriodStatus)
        {
            ArrayList prams = new ArrayList();
            string sql = "SELECT G.PeriodID, G.EmpID, S.ID AS SolutionID, S.Status AS SolutionStatus, G.IsAuditing AS IsAuditStatus, P.ValidFrom AS PeriodFrom, " +
                "P.Status AS DoState, M.EM_ID AS UnitManagerId, ME.Name AS PrincipalName, S.KPICategoryAndSendType AS IsUseKPICategory, " +
                "S.Name AS SolutionName, P.Name AS PeriodName, G.ObjectiveScore, G.SurveyScore AS QuestionaryScore, G.TotalScore, G.TotalEditScore, " +
                "G.AppraiseLevel AS ConvertResult, NULL AS FSortSequence, G.IsAuditing, G.Auditor AS AuditorName, G.AuditDate AS AuditingDate, " +
                "CASE WHEN G.FSortResultID IS NULL THEN 0 ELSE 1 END AS IsReference " +
                "FROM AP_Gather G INNER JOIN AP_Periods P ON P.ID = G.PeriodID INNER JOIN AP_Solutions S ON S.ID = P.SolutionID " +
                "LEFT JOIN (SELECT SP.solution_id, SP.position_id, MAX(CAST(SE.EM_ID AS varchar(36))) AS EM_ID FROM AP_Solution_Employee SE " +
                "INNER JOIN AP_Solution_Performers SP ON SP.id = SE.FPerformerID WHERE SE.FType = 0 GROUP BY SP.solution_id, SP.position_id) M " +
                "ON M.solution_id = S.ID AND M.position_id = G.EmpID LEFT JOIN HM_Employees ME ON CAST(ME.EM_ID AS varchar(36)) = M.EM_ID " +
                "WHERE G.EmpID = ? AND S.ExamType = ?";
            prams.Add(DbUtils.MakeGuidInParam("EmpID", employeeId));
            prams.Add(DbUtils.MakeInt32InParam("ExamType", examType));
            if (solutionId != Guid.Empty)
            {
                sql += " AND S.ID = ?";
                prams.Add(DbUtils.MakeGuidInParam("SolutionID", solutionId));
            }
            if (periodId != Guid.Empty)
            {
                sql += " AND P.ID = ?";
                prams.Add(DbUtils.MakeGuidInParam("PeriodID", periodId));
            }
            if (minPeriodStatus >= 0)
            {
                sql += " AND P.Status >= ?";
                prams.Add(DbUtils.MakeInt32InParam("Status", minPeriodStatus));
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY P.ValidFrom DESC, S.Name", out dataTable, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
            return dataTable;
        }
    }

    #endregion
}
