using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 问卷 AP_Questionary、题目 AP_Questions、逐题得分 AP_Survey_Score

    public class QuestionaryDB : EntityDB
    {
        public static readonly QuestionaryDB Instance = new QuestionaryDB();

        private QuestionaryDB() : base("AP_Questionary", "ID")
        {
        }

        public static string GetUnitName(Guid unitId)
        {
            return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Name FROM ORG_Unit WHERE ID = ?", DbUtils.MakeGuidInParam("ID", unitId)));
        }

        /// <summary>
        /// 所属公司的编码以某个范围编码开头的问卷，按名称。
        /// </summary>
        public static DataTable GetInRange(string[] rangeCodes)
        {
            string sql = "SELECT Q.ID FROM AP_Questionary Q INNER JOIN ORG_Unit U ON U.ID = Q.CompanyID WHERE 1 = 0";
            IDbDataParameter[] prams = new IDbDataParameter[rangeCodes.Length];
            for (int i = 0; i < rangeCodes.Length; i++)
            {
                sql += " OR U.Code LIKE ?";
                prams[i] = DbUtils.MakeNVarCharInParam("Code" + i, rangeCodes[i] + "%", 400);
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY Q.Name", out dataTable, prams);
            return dataTable;
        }

        /// <summary>
        /// 所属公司在 rangeCodes 内、且为周期所属方案的调查所用的问卷。
        /// </summary>
        public static DataTable GetInRangeOfPeriod(string[] rangeCodes, Guid periodId)
        {
            string sql = "SELECT Q.ID FROM AP_Questionary Q INNER JOIN ORG_Unit U ON U.ID = Q.CompanyID WHERE Q.ID IN " +
                "(SELECT S.QuestionaryID FROM AP_Survey S INNER JOIN AP_SurveyGroup G ON G.ID = S.GroupID " +
                "INNER JOIN AP_Periods P ON P.SolutionID = G.SolutionID WHERE P.ID = ?) AND (1 = 0";
            IDbDataParameter[] prams = new IDbDataParameter[rangeCodes.Length + 1];
            prams[0] = DbUtils.MakeGuidInParam("PeriodID", periodId);
            for (int i = 0; i < rangeCodes.Length; i++)
            {
                sql += " OR U.Code LIKE ?";
                prams[i + 1] = DbUtils.MakeNVarCharInParam("Code" + i, rangeCodes[i] + "%", 400);
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + ") ORDER BY Q.Name", out dataTable, prams);
            return dataTable;
        }

        public static bool ExistName(Guid companyId, string name, Guid exceptId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Questionary WHERE CompanyID = ? AND Name = ? AND ID <> ?",
                DbUtils.MakeGuidInParam("CompanyID", companyId),
                DbUtils.MakeNVarCharInParam("Name", name, 100),
                DbUtils.MakeGuidInParam("ID", exceptId))) > 0;
        }
    }

    public class QuestionDB : EntityDB
    {
        public static readonly QuestionDB Instance = new QuestionDB();

        private QuestionDB() : base("AP_Questions", "ID")
        {
        }

        public static DataTable GetByQuestionary(Guid questionaryId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Questions WHERE QuestionaryId = ? ORDER BY number", out dataTable,
                DbUtils.MakeGuidInParam("QuestionaryId", questionaryId));
            return dataTable;
        }

        public static decimal GetWeightSum(Guid questionaryId)
        {
            return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand("SELECT SUM(Weight) FROM AP_Questions WHERE QuestionaryId = ?",
                DbUtils.MakeGuidInParam("QuestionaryId", questionaryId)), 0);
        }

        public static int GetMaxNumber(Guid questionaryId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT MAX(number) FROM AP_Questions WHERE QuestionaryId = ?",
                DbUtils.MakeGuidInParam("QuestionaryId", questionaryId)), 0);
        }

        public static Guid GetIdByNumber(Guid questionaryId, int number)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_Questions WHERE QuestionaryId = ? AND number = ?",
                DbUtils.MakeGuidInParam("QuestionaryId", questionaryId),
                DbUtils.MakeInt32InParam("number", number)));
        }

        /// <summary>
        /// 题号 number 起的题目题号加 step（1 或 -1）。
        /// </summary>
        public static void ShiftNumbers(Guid questionaryId, int number, int step)
        {
            DbUtils.RunCommand("UPDATE AP_Questions SET number = number + ? WHERE QuestionaryId = ? AND number >= ?",
                DbUtils.MakeInt32InParam("step", step),
                DbUtils.MakeGuidInParam("QuestionaryId", questionaryId),
                DbUtils.MakeInt32InParam("number", number));
        }

        public static void SetScore(Guid checkMainId, Guid questionId, decimal score)
        {
            IDbDataParameter[] key = { DbUtils.MakeGuidInParam("CheckMainID", checkMainId), DbUtils.MakeGuidInParam("QuestionID", questionId) };
            DbUtils.RunCommand("DELETE FROM AP_Survey_Score WHERE CheckMainID = ? AND QuestionID = ?", key);
            DbUtils.RunCommand("INSERT INTO AP_Survey_Score (CheckMainID, QuestionID, Score) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("CheckMainID", checkMainId),
                DbUtils.MakeGuidInParam("QuestionID", questionId),
                DbUtils.MakeDecimalInParam("Score", score));
        }

        public static decimal GetScore(Guid checkMainId, Guid questionId)
        {
            return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand("SELECT Score FROM AP_Survey_Score WHERE CheckMainID = ? AND QuestionID = ?",
                DbUtils.MakeGuidInParam("CheckMainID", checkMainId),
                DbUtils.MakeGuidInParam("QuestionID", questionId)), 0);
        }

        public static DataTable GetScores(Guid checkMainId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT QuestionID, Score FROM AP_Survey_Score WHERE CheckMainID = ?", out dataTable,
                DbUtils.MakeGuidInParam("CheckMainID", checkMainId));
            return dataTable;
        }
    }

    #endregion

    #region 评价方案 AP_SurveyGroup、调查 AP_Survey、指定评价者 AP_SurveyAssigner、分配 AP_SurveyGroupEmployee

    public class SurveyGroupDB : EntityDB
    {
        public static readonly SurveyGroupDB Instance = new SurveyGroupDB();

        private SurveyGroupDB() : base("AP_SurveyGroup", "ID")
        {
        }

        public static void Modify(Guid groupId, string name, int defaultFlag)
        {
            DbUtils.RunCommand("UPDATE AP_SurveyGroup SET Name = ?, DefaultFlag = ? WHERE ID = ?",
                DbUtils.MakeNVarCharInParam("Name", name, 100),
                DbUtils.MakeInt32InParam("DefaultFlag", defaultFlag),
                DbUtils.MakeGuidInParam("ID", groupId));
        }

        public static void Drop(Guid groupId)
        {
            Delete("ID", groupId);
        }

        /// <summary>
        /// 删除方案的评价方案，连同其调查、指定评价者和考核对象分配。
        /// </summary>
        public static void DropBySolution(Guid solutionId)
        {
            Delete("SolutionID", solutionId);
        }

        /// <summary>
        /// 删除 field（ID 或 SolutionID）为 value 的评价方案及其调查、指定评价者、考核对象分配。
        /// </summary>
        private static void Delete(string field, Guid value)
        {
            string groups = "(SELECT ID FROM AP_SurveyGroup WHERE " + field + " = ?)";
            DbUtils.RunCommand("DELETE FROM AP_SurveyAssigner WHERE SurveyID IN (SELECT ID FROM AP_Survey WHERE GroupID IN " + groups + ")",
                DbUtils.MakeGuidInParam(field, value));
            DbUtils.RunCommand("DELETE FROM AP_Survey WHERE GroupID IN " + groups, DbUtils.MakeGuidInParam(field, value));
            DbUtils.RunCommand("DELETE FROM AP_SurveyGroupEmployee WHERE GroupID IN " + groups, DbUtils.MakeGuidInParam(field, value));
            DbUtils.RunCommand("DELETE FROM AP_SurveyGroup WHERE " + field + " = ?", DbUtils.MakeGuidInParam(field, value));
        }
    }

    public class SurveyDB : EntityDB
    {
        public static readonly SurveyDB Instance = new SurveyDB();

        private SurveyDB() : base("AP_Survey", "ID")
        {
        }

        public static DataTable GetByGroup(Guid groupId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Survey WHERE GroupID = ? ORDER BY Sequence", out dataTable,
                DbUtils.MakeGuidInParam("GroupID", groupId));
            return dataTable;
        }

        public static Guid GetIdBySequence(Guid groupId, int sequence)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_Survey WHERE GroupID = ? AND Sequence = ?",
                DbUtils.MakeGuidInParam("GroupID", groupId),
                DbUtils.MakeInt32InParam("Sequence", sequence)));
        }

        public static DataTable GetAssigners(Guid surveyId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT EmpID FROM AP_SurveyAssigner WHERE SurveyID = ?", out dataTable,
                DbUtils.MakeGuidInParam("SurveyID", surveyId));
            return dataTable;
        }

        public static void AddAssigner(Guid surveyId, Guid employeeId)
        {
            DbUtils.RunCommand("INSERT INTO AP_SurveyAssigner (SurveyID, EmpID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("SurveyID", surveyId),
                DbUtils.MakeGuidInParam("EmpID", employeeId));
        }

        public static void ClearAssigners(Guid surveyId)
        {
            DbUtils.RunCommand("DELETE FROM AP_SurveyAssigner WHERE SurveyID = ?", DbUtils.MakeGuidInParam("SurveyID", surveyId));
        }

        public static void Drop(Guid surveyId)
        {
            ClearAssigners(surveyId);
            DbUtils.RunCommand("DELETE FROM AP_Survey WHERE ID = ?", DbUtils.MakeGuidInParam("ID", surveyId));
        }
    }

    public partial class SurveyGroupEmployeeDB
    {
        public static void Add(Guid groupId, Guid employeeId, int examType)
        {
            DbUtils.RunCommand("INSERT INTO AP_SurveyGroupEmployee (ID, GroupID, EmpID, ExamType) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("GroupID", groupId),
                DbUtils.MakeGuidInParam("EmpID", employeeId),
                DbUtils.MakeInt32InParam("ExamType", examType));
        }

        public static void Remove(Guid groupId, Guid employeeId)
        {
            DbUtils.RunCommand("DELETE FROM AP_SurveyGroupEmployee WHERE GroupID = ? AND EmpID = ?",
                DbUtils.MakeGuidInParam("GroupID", groupId),
                DbUtils.MakeGuidInParam("EmpID", employeeId));
        }

        public static void DropByGroup(Guid groupId)
        {
            DbUtils.RunCommand("DELETE FROM AP_SurveyGroupEmployee WHERE GroupID = ?", DbUtils.MakeGuidInParam("GroupID", groupId));
        }

        public static DataTable GetMembers(Guid groupId, string keyword, bool units)
        {
            string sql = units
                ? "SELECT U.ID AS Id, U.Name FROM AP_SurveyGroupEmployee G INNER JOIN ORG_Unit U ON U.ID = G.EmpID WHERE G.GroupID = ? AND U.Name LIKE ? ORDER BY U.Name"
                : "SELECT E.EM_ID AS Id, E.Name, P.Name AS PositionName, U.Name AS UnitName FROM AP_SurveyGroupEmployee G INNER JOIN HM_Employees E ON E.EM_ID = G.EmpID " +
                  "LEFT JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1 LEFT JOIN ORG_Position P ON P.ID = PE.PositionID " +
                  "LEFT JOIN ORG_Unit U ON U.ID = P.UnitID WHERE G.GroupID = ? AND E.Name LIKE ? ORDER BY E.Name";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable,
                DbUtils.MakeGuidInParam("GroupID", groupId),
                DbUtils.MakeNVarCharInParam("Name", "%" + (keyword ?? string.Empty) + "%", 200));
            return dataTable;
        }

        public static DataTable GetPerformerUnits(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT U.ID AS UnitID, U.FullName FROM AP_Solution_Performers S INNER JOIN ORG_Unit U ON U.ID = S.position_id " +
                "WHERE S.solution_id = ? AND S.FObjectType = 2 ORDER BY U.Name", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId));
            return dataTable;
        }

        public static DataTable GetPerformerEmployees(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT DISTINCT E.EM_ID AS First, E.Name AS EName, P.Name AS PName, U.Name AS UName FROM AP_Solution_Performers S " +
                "INNER JOIN ORG_Position_Employee PE ON (S.FObjectType = 1 AND PE.PositionID = S.position_id) OR (S.FObjectType = 0 AND PE.EmID = S.position_id) " +
                "INNER JOIN HM_Employees E ON E.EM_ID = PE.EmID LEFT JOIN ORG_Position_Employee PP ON PP.EmID = E.EM_ID AND PP.IsPrimary = 1 " +
                "LEFT JOIN ORG_Position P ON P.ID = PP.PositionID LEFT JOIN ORG_Unit U ON U.ID = P.UnitID WHERE S.solution_id = ? ORDER BY E.Name", out dataTable,
                DbUtils.MakeGuidInParam("solution_id", solutionId));
            return dataTable;
        }

        /// <summary>
        /// 员工所分到的方案中的评价方案；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetAssignedGroup(Guid solutionId, Guid employeeId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
                "SELECT E.GroupID FROM AP_SurveyGroupEmployee E INNER JOIN AP_SurveyGroup G ON G.ID = E.GroupID WHERE G.SolutionID = ? AND E.EmpID = ?",
                DbUtils.MakeGuidInParam("SolutionID", solutionId),
                DbUtils.MakeGuidInParam("EmpID", employeeId)));
        }

        /// <summary>
        /// 员工所用的评价方案：分到的，否则方案的默认评价方案；都没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetGroupOfEmployee(Guid solutionId, Guid employeeId)
        {
            Guid groupId = GetAssignedGroup(solutionId, employeeId);
            if (groupId != Guid.Empty)
            {
                return groupId;
            }
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_SurveyGroup WHERE SolutionID = ? AND DefaultFlag = 1",
                DbUtils.MakeGuidInParam("SolutionID", solutionId)));
        }
    }

    #endregion

    #region 评价者类别 AP_SurveyType

    public class SurveyTypeDB
    {
        /// <summary>
        /// 周期留存的评价者类别（periodId 为 Guid.Empty 时为当前的类别），按 ID。
        /// </summary>
        public static DataTable GetByPeriod(Guid periodId)
        {
            DataTable dataTable;
            if (periodId == Guid.Empty)
            {
                DbUtils.RunSelectCommand("SELECT * FROM AP_SurveyType WHERE FPeriodID IS NULL ORDER BY ID", out dataTable);
            }
            else
            {
                DbUtils.RunSelectCommand("SELECT * FROM AP_SurveyType WHERE FPeriodID = ? ORDER BY ID", out dataTable,
                    DbUtils.MakeGuidInParam("FPeriodID", periodId));
            }
            return dataTable;
        }
    }

    #endregion

    #region 被调查者 AP_Survey_EmpMain、AP_Survey_EmpDetail、AP_Survey_EmpCheckMain

    public partial class SurveyEmployeeDB : EntityDB
    {
        public static readonly SurveyEmployeeDB Instance = new SurveyEmployeeDB();

        private SurveyEmployeeDB() : base("AP_Survey_EmpMain", "ID")
        {
        }

        public static DataTable GetByPeriod(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ID FROM AP_Survey_EmpMain WHERE PeriodID = ?", out dataTable,
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        public static Guid GetMainId(Guid periodId, Guid employeeId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_Survey_EmpMain WHERE PeriodID = ? AND EmpID = ?",
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("EmpID", employeeId)));
        }

        public static Guid CreateMain(Guid periodId, Guid employeeId, int examType)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Survey_EmpMain (ID, PeriodID, EmpID, ExamType, TotalScore, PatchedType) VALUES (?, ?, ?, ?, 0, false)",
                DbUtils.MakeGuidInParam("ID", id),
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("EmpID", employeeId),
                DbUtils.MakeInt32InParam("ExamType", examType));
            return id;
        }

        public static Guid GetDetailId(Guid mainId, Guid surveyId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_Survey_EmpDetail WHERE MainID = ? AND SurveyID = ?",
                DbUtils.MakeGuidInParam("MainID", mainId),
                DbUtils.MakeGuidInParam("SurveyID", surveyId)));
        }

        public static Guid CreateDetail(Guid mainId, Guid surveyId, int checkType)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Survey_EmpDetail (ID, MainID, SurveyID, CheckType) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", id),
                DbUtils.MakeGuidInParam("MainID", mainId),
                DbUtils.MakeGuidInParam("SurveyID", surveyId),
                DbUtils.MakeInt32InParam("CheckType", checkType));
            return id;
        }

        public static Guid GetCheckMainId(Guid detailId, Guid checkerId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_Survey_EmpCheckMain WHERE EmpDetailID = ? AND CheckerID = ?",
                DbUtils.MakeGuidInParam("EmpDetailID", detailId),
                DbUtils.MakeGuidInParam("CheckerID", checkerId)));
        }

        public static Guid CreateCheckMain(Guid detailId, Guid checkerId)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO AP_Survey_EmpCheckMain (ID, EmpDetailID, CheckerID, Status) VALUES (?, ?, ?, 0)",
                DbUtils.MakeGuidInParam("ID", id),
                DbUtils.MakeGuidInParam("EmpDetailID", detailId),
                DbUtils.MakeGuidInParam("CheckerID", checkerId));
            return id;
        }

        public static void SetCheckResult(Guid checkMainId, decimal score, string description, int status)
        {
            DbUtils.RunCommand("UPDATE AP_Survey_EmpCheckMain SET Score = ?, Description = ?, Status = ? WHERE ID = ?",
                DbUtils.MakeDecimalInParam("Score", score),
                DbUtils.MakeNVarCharInParam("Description", description, 4000),
                DbUtils.MakeInt32InParam("Status", status),
                DbUtils.MakeGuidInParam("ID", checkMainId));
        }

        public static void SetCheckStatus(Guid checkMainId, int status)
        {
            DbUtils.RunCommand("UPDATE AP_Survey_EmpCheckMain SET Status = ? WHERE ID = ?",
                DbUtils.MakeInt32InParam("Status", status),
                DbUtils.MakeGuidInParam("ID", checkMainId));
        }

        /// <summary>
        /// 改状态，状态为 keptStatus 的记录不改。
        /// </summary>
        public static void SetCheckStatus(Guid checkMainId, int status, int keptStatus)
        {
            DbUtils.RunCommand("UPDATE AP_Survey_EmpCheckMain SET Status = ? WHERE ID = ? AND Status <> ?",
                DbUtils.MakeInt32InParam("Status", status),
                DbUtils.MakeGuidInParam("ID", checkMainId),
                DbUtils.MakeInt32InParam("Status", keptStatus));
        }

        public static object GetCheckMainDescription(Guid checkMainId)
        {
            return DbUtils.RunScalarCommand("SELECT Description FROM AP_Survey_EmpCheckMain WHERE ID = ?", DbUtils.MakeGuidInParam("ID", checkMainId));
        }

        /// <summary>
        /// 各项调查已完成评价的平均分（AvgScore，没有时为 NULL）及其权重（Weight）。
        /// </summary>
        public static DataTable GetDetailAverages(Guid mainId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT D.ID, S.Weight, (SELECT AVG(C.Score) FROM AP_Survey_EmpCheckMain C WHERE C.EmpDetailID = D.ID AND C.Status = 1) AS AvgScore " +
                "FROM AP_Survey_EmpDetail D INNER JOIN AP_Survey S ON S.ID = D.SurveyID WHERE D.MainID = ?", out dataTable,
                DbUtils.MakeGuidInParam("MainID", mainId));
            return dataTable;
        }

        /// <summary>
        /// 被调查者某评价类别（sequence 不小于 0 时只取该序号的调查）的评价者。
        /// </summary>
        public static DataTable GetCheckers(Guid mainId, int checkType, int sequence)
        {
            string sql = "SELECT C.ID, C.CheckerID, E.Name AS CheckerName, P.Name AS CheckerPosition, C.Score, C.Status, C.Description, " +
                "S.QuestionaryID, S.Sequence FROM AP_Survey_EmpCheckMain C INNER JOIN AP_Survey_EmpDetail D ON D.ID = C.EmpDetailID " +
                "INNER JOIN AP_Survey S ON S.ID = D.SurveyID LEFT JOIN HM_Employees E ON E.EM_ID = C.CheckerID " +
                "LEFT JOIN ORG_Position_Employee PE ON PE.EmID = C.CheckerID AND PE.IsPrimary = 1 LEFT JOIN ORG_Position P ON P.ID = PE.PositionID " +
                "WHERE D.MainID = ? AND D.CheckType = ?";
            DataTable dataTable;
            if (sequence < 0)
            {
                DbUtils.RunSelectCommand(sql + " ORDER BY C.Status, E.Name", out dataTable,
                    DbUtils.MakeGuidInParam("MainID", mainId), DbUtils.MakeInt32InParam("CheckType", checkType));
            }
            else
            {
                DbUtils.RunSelectCommand(sql + " AND S.Sequence = ? ORDER BY C.Status, E.Name", out dataTable,
                    DbUtils.MakeGuidInParam("MainID", mainId), DbUtils.MakeInt32InParam("CheckType", checkType),
                    DbUtils.MakeInt32InParam("Sequence", sequence));
            }
            return dataTable;
        }

        public static void DropCheckMain(Guid mainId, int checkType, Guid checkMainId)
        {
            IDbDataParameter[] prams = { DbUtils.MakeGuidInParam("ID", checkMainId), DbUtils.MakeGuidInParam("MainID", mainId), DbUtils.MakeInt32InParam("CheckType", checkType) };
            string mine = "(SELECT C.ID FROM AP_Survey_EmpCheckMain C INNER JOIN AP_Survey_EmpDetail D ON D.ID = C.EmpDetailID WHERE C.ID = ? AND D.MainID = ? AND D.CheckType = ?)";
            DbUtils.RunCommand("DELETE FROM AP_Survey_Score WHERE CheckMainID IN " + mine, prams);
            DbUtils.RunCommand("DELETE FROM AP_Survey_EmpCheckMain WHERE ID IN " + mine,
                DbUtils.MakeGuidInParam("ID", checkMainId), DbUtils.MakeGuidInParam("MainID", mainId), DbUtils.MakeInt32InParam("CheckType", checkType));
        }

        /// <summary>
        /// 待评记录所属的被调查者、问卷、周期与方案（见 SurveyEmployee.GetEmpNameAndQuestionaryId）。
        /// </summary>
        public static DataTable GetCheckMainInfo(Guid checkMainId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT M.ID, M.PeriodID, P.SolutionID AS solutionId, S.QuestionaryID, P.Name AS periodName, M.ExamType, " +
                "S.IsViewPlanProcess, P.ValidFrom AS PeriodStartDate, SO.FWeekPlanIntervalID, P.Status AS PeriodStatus, " +
                "E.Name AS EmpName, U.Name AS UnitUName, E.EM_ID AS EmpID, EU.Name AS EmpUName, EP.Name AS EmpPName, " +
                "(SELECT MIN(UE.Name) FROM ORG_Position UP INNER JOIN ORG_Position_Employee UPE ON UPE.PositionID = UP.ID INNER JOIN HM_Employees UE ON UE.EM_ID = UPE.EmID " +
                "WHERE UP.UnitID = M.EmpID AND UP.IsPrincipal = 1) AS UnitEName, (SELECT MIN(UP.Name) FROM ORG_Position UP WHERE UP.UnitID = M.EmpID AND UP.IsPrincipal = 1) AS UnitPName, " +
                "SO.FSendSurveyMode, D.CheckType, D.SurveyID AS surveyID, C.Status " +
                "FROM AP_Survey_EmpCheckMain C INNER JOIN AP_Survey_EmpDetail D ON D.ID = C.EmpDetailID " +
                "INNER JOIN AP_Survey_EmpMain M ON M.ID = D.MainID INNER JOIN AP_Survey S ON S.ID = D.SurveyID " +
                "INNER JOIN AP_Periods P ON P.ID = M.PeriodID INNER JOIN AP_Solutions SO ON SO.ID = P.SolutionID " +
                "LEFT JOIN HM_Employees E ON E.EM_ID = M.EmpID LEFT JOIN ORG_Unit U ON U.ID = M.EmpID " +
                "LEFT JOIN ORG_Position_Employee EPE ON EPE.EmID = M.EmpID AND EPE.IsPrimary = 1 LEFT JOIN ORG_Position EP ON EP.ID = EPE.PositionID " +
                "LEFT JOIN ORG_Unit EU ON EU.ID = EP.UnitID WHERE C.ID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ID", checkMainId));
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 个人绩效总结 AP_WorkPlanSummary

    public class WorkPlanSummaryDB : EntityDB
    {
        public static readonly WorkPlanSummaryDB Instance = new WorkPlanSummaryDB();

        private WorkPlanSummaryDB() : base("AP_WorkPlanSummary", "FID")
        {
        }

        public static Guid GetId(Guid gatherPeriodId, Guid performerId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT FID FROM AP_WorkPlanSummary WHERE FGatherPeriodID = ? AND FPerformerID = ?",
                DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId),
                DbUtils.MakeGuidInParam("FPerformerID", performerId)));
        }

        public static Guid GetGatherPeriodOfPeriod(Guid periodId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT FGatherPeriodID FROM AP_Periods WHERE ID = ?",
                DbUtils.MakeGuidInParam("ID", periodId)));
        }

        public static DataTable GetByPeriod(Guid periodId, Guid employeeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT W.* FROM AP_WorkPlanSummary W INNER JOIN AP_Periods P ON P.FGatherPeriodID = W.FGatherPeriodID " +
                "WHERE P.ID = ? AND W.FPerformerID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ID", periodId),
                DbUtils.MakeGuidInParam("FPerformerID", employeeId));
            return dataTable;
        }

        public static DataTable GetGatherInfo(Guid gatherId, Guid employeeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT G.PeriodID, COALESCE(E.Name, '') + ',' + COALESCE(U.Name, '') + ',' + COALESCE(PO.Name, '') AS empName, S.Name AS solutionName, " +
                "P.ValidFrom AS valid_from, P.ValidTo AS valid_to, G.FWorkPlanSummaryID, G.ID AS GatherID, S.ID AS SolutionID FROM AP_Gather G INNER JOIN AP_Periods P ON P.ID = G.PeriodID " +
                "INNER JOIN AP_Solutions S ON S.ID = P.SolutionID LEFT JOIN HM_Employees E ON E.EM_ID = G.EmpID LEFT JOIN ORG_Position_Employee PE ON PE.EmID = G.EmpID AND PE.IsPrimary = 1 " +
                "LEFT JOIN ORG_Position PO ON PO.ID = PE.PositionID LEFT JOIN ORG_Unit U ON U.ID = PO.UnitID WHERE G.ID = ? AND G.EmpID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ID", gatherId),
                DbUtils.MakeGuidInParam("EmpID", employeeId));
            return dataTable;
        }

        public static void LinkToGather(Guid gatherId, Guid summaryId)
        {
            DbUtils.RunCommand("UPDATE AP_Gather SET FWorkPlanSummaryID = ? WHERE ID = ?",
                DbUtils.MakeGuidInParam("FWorkPlanSummaryID", summaryId),
                DbUtils.MakeGuidInParam("ID", gatherId));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 过程管理收件人 HM_EM_ProcessRecipients

    public class ProcessRecipientsDB
    {
        public static DataTable GetRecipients(Guid senderId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT E.EM_ID AS ID, E.Name, P.Name AS PositionName, E.EMail FROM HM_EM_ProcessRecipients R " +
                "INNER JOIN HM_Employees E ON E.EM_ID = R.FRecipientID LEFT JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1 " +
                "LEFT JOIN ORG_Position P ON P.ID = PE.PositionID WHERE R.FSenderID = ? ORDER BY E.Name", out dataTable,
                DbUtils.MakeGuidInParam("FSenderID", senderId));
            return dataTable;
        }

        public static DataTable GetRecipientUserIds(Guid senderId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT U.ID AS UserId FROM HM_EM_ProcessRecipients R INNER JOIN HRMS_Users U ON U.FEmpID = R.FRecipientID " +
                "WHERE R.FSenderID = ? AND U.Deleted = false", out dataTable,
                DbUtils.MakeGuidInParam("FSenderID", senderId));
            return dataTable;
        }

        public static bool Exist(Guid senderId, Guid recipientId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HM_EM_ProcessRecipients WHERE FSenderID = ? AND FRecipientID = ?",
                DbUtils.MakeGuidInParam("FSenderID", senderId),
                DbUtils.MakeGuidInParam("FRecipientID", recipientId))) > 0;
        }

        public static void Add(Guid senderId, Guid recipientId)
        {
            DbUtils.RunCommand("INSERT INTO HM_EM_ProcessRecipients (FSenderID, FRecipientID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("FSenderID", senderId),
                DbUtils.MakeGuidInParam("FRecipientID", recipientId));
        }

        public static void Remove(Guid senderId, Guid recipientId)
        {
            DbUtils.RunCommand("DELETE FROM HM_EM_ProcessRecipients WHERE FSenderID = ? AND FRecipientID = ?",
                DbUtils.MakeGuidInParam("FSenderID", senderId),
                DbUtils.MakeGuidInParam("FRecipientID", recipientId));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 过程管理执行设置 HM_EM_ProcessManageExecutor

    public class ProcessManageExecutorDB : EntityDB
    {
        public static readonly ProcessManageExecutorDB Instance = new ProcessManageExecutorDB();

        private ProcessManageExecutorDB() : base("HM_EM_ProcessManageExecutor", "FEmployeeID")
        {
        }
    }

    #endregion
}
