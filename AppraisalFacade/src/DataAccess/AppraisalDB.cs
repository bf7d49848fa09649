using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    // 绩效考核的数据访问：每张表一个 XxxDB（EntityDB：GetEntityData、EmptyTable、Save、Delete），
    // 以 Instance 提供单例；按条件的查询为静态方法，SQL 经 DbUtils 带参数执行。
    // 表结构见 db/schema/015-appraisal.sql。

    #region 考核方案 AP_Solutions

    /// <summary>
    /// 考核方案（AP_Solutions）。
    /// </summary>
    public partial class SolutionDB : EntityDB
    {
        public static readonly SolutionDB Instance = new SolutionDB();

        private SolutionDB() : base("AP_Solutions", "ID")
        {
        }
    }

    #endregion

    #region 考核周期 AP_Periods

    /// <summary>
    /// 考核周期（AP_Periods）：属于一个考核方案（SolutionID）。
    /// </summary>
    public partial class PeriodDB : EntityDB
    {
        public static readonly PeriodDB Instance = new PeriodDB();

        private PeriodDB() : base("AP_Periods", "ID")
        {
        }

        /// <summary>
        /// 方案下的周期，按 Sequence、ValidFrom 排序。
        /// </summary>
        public static DataTable GetPeriodsBySolution(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Periods WHERE SolutionID = ? ORDER BY Sequence, ValidFrom", out dataTable,
                DbUtils.MakeGuidInParam("SolutionID", solutionId));
            return dataTable;
        }

        /// <summary>
        /// 删除周期及其评价分组（成员、指标类别、周期指标）和目标。
        /// </summary>
        public static void Drop(Guid periodId)
        {
            string groups = "(SELECT ID FROM AP_PeriodKPICategoryGroup WHERE PeriodId = ?)";
            DbUtils.RunCommand("DELETE FROM AP_GroupPerformer WHERE FGroupID IN " + groups, DbUtils.MakeGuidInParam("PeriodId", periodId));
            DbUtils.RunCommand("DELETE FROM AP_PeriodKPI WHERE PeriodKPICategoryID IN (SELECT ID FROM AP_PeriodKPICategory WHERE GroupID IN " + groups + ")",
                DbUtils.MakeGuidInParam("PeriodId", periodId));
            DbUtils.RunCommand("DELETE FROM AP_PeriodKPICategory WHERE GroupID IN " + groups, DbUtils.MakeGuidInParam("PeriodId", periodId));
            DbUtils.RunCommand("DELETE FROM AP_PeriodKPICategoryGroup WHERE PeriodId = ?", DbUtils.MakeGuidInParam("PeriodId", periodId));
            DbUtils.RunCommand("DELETE FROM AP_Objective WHERE PeriodID = ?", DbUtils.MakeGuidInParam("PeriodID", periodId));
            DbUtils.RunCommand("DELETE FROM AP_Periods WHERE ID = ?", DbUtils.MakeGuidInParam("ID", periodId));
        }

        public static void UpdateStatus(Guid periodId, int status)
        {
            DbUtils.RunCommand("UPDATE AP_Periods SET Status = ? WHERE ID = ?",
                DbUtils.MakeInt32InParam("Status", status),
                DbUtils.MakeGuidInParam("ID", periodId));
        }
    }

    #endregion

    #region 目标 AP_Objective

    /// <summary>
    /// 考核目标（AP_Objective）：某考核对象（PerformerID）在某周期（PeriodID）的一项目标及其权重。
    /// </summary>
    public class ObjectiveDB : EntityDB
    {
        public static readonly ObjectiveDB Instance = new ObjectiveDB();

        private ObjectiveDB() : base("AP_Objective", "ID")
        {
        }

        /// <summary>
        /// 考核对象在周期内的目标，按 Code 排序。
        /// </summary>
        public static DataTable GetObjectives(Guid performerId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective WHERE PerformerID = ? AND PeriodID = ? ORDER BY Code", out dataTable,
                DbUtils.MakeGuidInParam("PerformerID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 周期内有目标的考核对象及其考核类型（ExamType）。
        /// </summary>
        public static DataTable GetPerformers(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT PerformerID, MAX(ExamType) AS ExamType FROM AP_Objective WHERE PeriodID = ? GROUP BY PerformerID", out dataTable,
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        /// <summary>
        /// 考核对象在周期内第一级目标（FLevel = 1）的权重合计。
        /// </summary>
        public static decimal GetTopLevelWeight(Guid performerId, Guid periodId)
        {
            return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand(
                "SELECT SUM(Weight) FROM AP_Objective WHERE PerformerID = ? AND PeriodID = ? AND FLevel = 1",
                DbUtils.MakeGuidInParam("PerformerID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId)), 0);
        }

        /// <summary>
        /// 考核对象在周期内某指标类别下目标的权重合计。
        /// </summary>
        public static decimal GetCategoryWeight(Guid periodId, Guid categoryId, Guid performerId)
        {
            return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand(
                "SELECT SUM(Weight) FROM AP_Objective WHERE PeriodID = ? AND ObjectiveCategoryID = ? AND PerformerID = ?",
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("ObjectiveCategoryID", categoryId),
                DbUtils.MakeGuidInParam("PerformerID", performerId)), 0);
        }
    }

    #endregion

    #region 目标考核流程实例 AP_Objective_ProcInsts

    /// <summary>
    /// 目标考核流程实例（AP_Objective_ProcInsts）：一个考核对象在一个周期内一条。
    /// </summary>
    public partial class ObjectiveProcInstsDB : EntityDB
    {
        public static readonly ObjectiveProcInstsDB Instance = new ObjectiveProcInstsDB();

        private ObjectiveProcInstsDB() : base("AP_Objective_ProcInsts", "ID")
        {
        }

        public static DataTable GetByPeriod(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective_ProcInsts WHERE PeriodID = ?", out dataTable,
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        public static DataTable GetByPerformer(Guid performerId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective_ProcInsts WHERE EmpID = ? AND PeriodID = ?", out dataTable,
                DbUtils.MakeGuidInParam("EmpID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        public static void UpdateField(Guid id, string field, IDbDataParameter value)
        {
            DbUtils.RunCommand("UPDATE AP_Objective_ProcInsts SET " + field + " = ? WHERE ID = ?",
                value, DbUtils.MakeGuidInParam("ID", id));
        }

        /// <summary>
        /// 删除流程实例的活动实例、目标明细。
        /// </summary>
        public static void Drop(Guid id)
        {
            IDbDataParameter[] prams = { DbUtils.MakeGuidInParam("ProcInstID", id) };
            DbUtils.RunCommand("DELETE FROM AP_Objective_DetailData WHERE ActivityInstID IN (SELECT ID FROM AP_Objective_Activities WHERE ProcInstID = ?)", prams);
            DbUtils.RunCommand("DELETE FROM AP_Objective_Activities WHERE ProcInstID = ?", DbUtils.MakeGuidInParam("ProcInstID", id));
        }
    }

    #endregion

    #region 目标考核活动实例 AP_Objective_Activities

    /// <summary>
    /// 目标考核活动实例（AP_Objective_Activities）：流程实例中的一个评分节点（Nodeid 为工作流活动实例）。
    /// </summary>
    public partial class ObjectiveActivityInstsDB : EntityDB
    {
        public static readonly ObjectiveActivityInstsDB Instance = new ObjectiveActivityInstsDB();

        private ObjectiveActivityInstsDB() : base("AP_Objective_Activities", "ID")
        {
        }

        /// <summary>
        /// 流程实例的活动实例，按创建先后（LocationIndex）。
        /// </summary>
        public static DataTable GetByProcInst(Guid procInstId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective_Activities WHERE ProcInstID = ? ORDER BY LocationIndex", out dataTable,
                DbUtils.MakeGuidInParam("ProcInstID", procInstId));
            return dataTable;
        }

        public static DataTable GetByNode(Guid procInstId, Guid wfActivityInstId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective_Activities WHERE ProcInstID = ? AND Nodeid = ?", out dataTable,
                DbUtils.MakeGuidInParam("ProcInstID", procInstId),
                DbUtils.MakeGuidInParam("Nodeid", wfActivityInstId));
            return dataTable;
        }

        public static int GetCount(Guid procInstId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Objective_Activities WHERE ProcInstID = ?",
                DbUtils.MakeGuidInParam("ProcInstID", procInstId)));
        }
    }

    #endregion

    #region 目标明细 AP_Objective_DetailData

    /// <summary>
    /// 活动实例对每个目标的评分明细（AP_Objective_DetailData：Point 分数，LevelScore 等级或节点配置）。
    /// </summary>
    public class ObjectiveDetailDataDB : EntityDB
    {
        public static readonly ObjectiveDetailDataDB Instance = new ObjectiveDetailDataDB();

        private ObjectiveDetailDataDB() : base("AP_Objective_DetailData", "ID")
        {
        }

        /// <summary>
        /// 活动实例的评分明细，连同所评目标的权重（Weight，AppraiseProcessFormControl 按它算节点合计）。
        /// </summary>
        public static DataTable GetByActivity(Guid activityInstId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT D.*, O.Weight FROM AP_Objective_DetailData D LEFT JOIN AP_Objective O ON O.ID = D.ObjectiveID " +
                "WHERE D.ActivityInstID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ActivityInstID", activityInstId));
            return dataTable;
        }

        public static DataTable GetDetail(Guid activityInstId, Guid objectiveId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective_DetailData WHERE ActivityInstID = ? AND ObjectiveID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ActivityInstID", activityInstId),
                DbUtils.MakeGuidInParam("ObjectiveID", objectiveId));
            return dataTable;
        }
    }

    #endregion

    #region 考核结果汇总 AP_Gather

    /// <summary>
    /// 考核结果汇总（AP_Gather）：一个考核对象（EmpID）在一个周期内一条，
    /// TotalScore = ObjectiveWeight * ObjectiveScore + SurveyWeight * SurveyScore。
    /// </summary>
    public partial class AppraiseGatherDB : EntityDB
    {
        public static readonly AppraiseGatherDB Instance = new AppraiseGatherDB();

        private AppraiseGatherDB() : base("AP_Gather", "ID")
        {
        }

        public static DataTable GetGather(Guid periodId, Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Gather WHERE PeriodID = ? AND EmpID = ?", out dataTable,
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("EmpID", performerId));
            return dataTable;
        }

        /// <summary>
        /// 写入目标得分并重算总分。
        /// </summary>
        /// <summary>
        /// 写入调查得分并重算总分。
        /// </summary>
        public static void UpdateSurveyScore(Guid periodId, Guid performerId, decimal score)
        {
            DbUtils.RunCommand("UPDATE AP_Gather SET SurveyScore = ?, TotalScore = (ObjectiveWeight * ObjectiveScore + SurveyWeight * ?) WHERE EmpID = ? AND PeriodID = ?",
                DbUtils.MakeDecimalInParam("SurveyScore", score),
                DbUtils.MakeDecimalInParam("Score", score),
                DbUtils.MakeGuidInParam("EmpID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
        }

        public static void UpdateObjectiveScore(Guid periodId, Guid performerId, decimal score)
        {
            DbUtils.RunCommand("UPDATE AP_Gather SET ObjectiveScore = ?, TotalScore = (ObjectiveWeight * ? + SurveyWeight * SurveyScore) WHERE EmpID = ? AND PeriodID = ?",
                DbUtils.MakeDecimalInParam("ObjectiveScore", score),
                DbUtils.MakeDecimalInParam("Score", score),
                DbUtils.MakeGuidInParam("EmpID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 汇总周期 AP_GatherPeriods

    /// <summary>
    /// 汇总周期（AP_GatherPeriods）：考核周期按它归并（AP_Periods.FGatherPeriodID）；
    /// 时间跨度取自 AP_GatherPeriodTimeSpan（FName, FName_CHT, FName_EN）。
    /// </summary>
    public class GatherPeriodsDB : EntityDB
    {
        public static readonly GatherPeriodsDB Instance = new GatherPeriodsDB();

        private GatherPeriodsDB() : base("AP_GatherPeriods", "FID")
        {
        }

        /// <summary>
        /// 全部汇总周期及其时间跨度名称（GatherPeriodTimeSpanName、_CHT、_EN），按编码、开始日期排序。
        /// </summary>
        public static DataTable GetAll()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.*, B.FName AS GatherPeriodTimeSpanName, B.FName_CHT AS GatherPeriodTimeSpanName_CHT, B.FName_EN AS GatherPeriodTimeSpanName_EN"
                + " FROM AP_GatherPeriods A LEFT JOIN AP_GatherPeriodTimeSpan B ON B.FID = A.FTimeSpan ORDER BY A.FCode, A.FStartDate", out dataTable);
            return dataTable;
        }

        /// <summary>
        /// 按一项条件查汇总周期（列同 GetAll）：field 为 FName、FStartDate、FEndDate 或 GatherPeriodTimeSpanName，
        /// operate 为 =、<>、like、not like（like 为包含）；日期的等于、不等于按日比较。
        /// </summary>
        public static DataTable Search(string field, string operate, string key)
        {
            string column;
            switch (field)
            {
                case "FStartDate": column = "A.FStartDate"; break;
                case "FEndDate": column = "A.FEndDate"; break;
                case "GatherPeriodTimeSpanName": column = "B.FName"; break;
                default: column = "A.FName"; break;
            }
            bool isDate = column.EndsWith("Date");
            bool negate = operate == "<>" || operate == "not like";
            string condition;
            IDbDataParameter[] prams;
            if (operate == "like" || operate == "not like")
            {
                condition = (isDate ? "CAST(" + column + " AS varchar(30))" : column) + " LIKE ?";
                prams = new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("Key", "%" + key + "%", 200) };
            }
            else if (isDate)
            {
                DateTime day = DateTime.Parse(key).Date;
                condition = column + " >= ? AND " + column + " < ?";
                prams = new IDbDataParameter[] { DbUtils.MakeDateTimeInParam("From", day), DbUtils.MakeDateTimeInParam("To", day.AddDays(1)) };
            }
            else
            {
                condition = column + " = ?";
                prams = new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("Key", key, 200) };
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.*, B.FName AS GatherPeriodTimeSpanName, B.FName_CHT AS GatherPeriodTimeSpanName_CHT, B.FName_EN AS GatherPeriodTimeSpanName_EN"
                + " FROM AP_GatherPeriods A LEFT JOIN AP_GatherPeriodTimeSpan B ON B.FID = A.FTimeSpan WHERE " + (negate ? "NOT " : "") + "(" + condition + ")"
                + " ORDER BY A.FCode, A.FStartDate", out dataTable, prams);
            return dataTable;
        }

        public static DataTable GetAllTimeSpan()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT FID, FName, FName_CHT, FName_EN FROM AP_GatherPeriodTimeSpan ORDER BY FIndex", out dataTable);
            return dataTable;
        }

        /// <summary>
        /// 除 exceptId 外，是否已有开始、结束日期都相同的汇总周期。
        /// </summary>
        public static bool ExistSameDates(DateTime startDate, DateTime endDate, Guid exceptId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_GatherPeriods WHERE FStartDate = ? AND FEndDate = ? AND (? IS NULL OR FID <> ?)",
                DbUtils.MakeDateTimeInParam("FStartDate", startDate),
                DbUtils.MakeDateTimeInParam("FEndDate", endDate),
                DbUtils.MakeGuidInParam("FID", exceptId), DbUtils.MakeGuidInParam("FID", exceptId))) > 0;
        }

        /// <summary>
        /// 是否有考核周期归入该汇总周期。
        /// </summary>
        public static bool IsReferenced(Guid id)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_Periods WHERE FGatherPeriodID = ?",
                DbUtils.MakeGuidInParam("FGatherPeriodID", id))) > 0;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 评价分组 AP_PeriodKPICategoryGroup / AP_GroupPerformer

    /// <summary>
    /// 考核周期内的评价分组（AP_PeriodKPICategoryGroup）；每个周期有一个默认分组（DefaultFlag = 1）。
    /// </summary>
    public class PeriodKPICategoryGroupDB : EntityDB
    {
        public static readonly PeriodKPICategoryGroupDB Instance = new PeriodKPICategoryGroupDB();

        private PeriodKPICategoryGroupDB() : base("AP_PeriodKPICategoryGroup", "ID")
        {
        }

        /// <summary>
        /// 周期内的分组，默认分组在前。
        /// </summary>
        /// <summary>
        /// 评价分组所属的周期。
        /// </summary>
        public static Guid GetPeriodId(Guid groupId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT PeriodId FROM AP_PeriodKPICategoryGroup WHERE ID = ?",
                DbUtils.MakeGuidInParam("ID", groupId)));
        }

        public static DataTable GetByPeriod(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_PeriodKPICategoryGroup WHERE PeriodId = ? ORDER BY DefaultFlag DESC, Name", out dataTable,
                DbUtils.MakeGuidInParam("PeriodId", periodId));
            return dataTable;
        }

        /// <summary>
        /// 考核对象在周期内所在分组的 ID；不在任何分组时为 Guid.Empty。
        /// </summary>
        public static Guid GetGroupOfPerformer(Guid periodId, Guid performerId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
                "SELECT G.ID FROM AP_PeriodKPICategoryGroup G INNER JOIN AP_GroupPerformer P ON P.FGroupID = G.ID WHERE G.PeriodId = ? AND P.FPerformerID = ?",
                DbUtils.MakeGuidInParam("PeriodId", periodId),
                DbUtils.MakeGuidInParam("FPerformerID", performerId)));
        }

        /// <summary>
        /// 周期内除 exceptId 外是否已有同名分组。
        /// </summary>
        public static bool ExistName(Guid periodId, Guid exceptId, string name)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_PeriodKPICategoryGroup WHERE PeriodId = ? AND ID <> ? AND Name = ?",
                DbUtils.MakeGuidInParam("PeriodId", periodId),
                DbUtils.MakeGuidInParam("ID", exceptId),
                DbUtils.MakeNVarCharInParam("Name", name, 100))) > 0;
        }

        /// <summary>
        /// 删除分组及其成员。
        /// </summary>
        public static void Drop(Guid id)
        {
            DbUtils.RunCommand("DELETE FROM AP_GroupPerformer WHERE FGroupID = ?", DbUtils.MakeGuidInParam("FGroupID", id));
            DbUtils.RunCommand("DELETE FROM AP_PeriodKPICategoryGroup WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
        }
    }

    /// <summary>
    /// 评价分组的成员（AP_GroupPerformer：FGroupID 分组，FPerformerID 考核对象，FObjectType 0 员工、2 组织）。
    /// </summary>
    public class GroupPerformerDB : EntityDB
    {
        public static readonly GroupPerformerDB Instance = new GroupPerformerDB();

        private GroupPerformerDB() : base("AP_GroupPerformer", "FId")
        {
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 过程管理期间 HM_EM_PlanPeriod / HM_EM_PlanInterval

    /// <summary>
    /// 过程管理（我的计划）期间（HM_EM_PlanPeriod），按过程管理频度（HM_EM_PlanInterval）划分。
    /// </summary>
    public class MyPlanPeriodDB : EntityDB
    {
        public static readonly MyPlanPeriodDB Instance = new MyPlanPeriodDB();

        private MyPlanPeriodDB() : base("HM_EM_PlanPeriod", "FID")
        {
        }

        /// <summary>
        /// 过程管理频度：FID、FName、FName_CHT、FName_EN、FIntervalType（0 周，1 半月，2 月，3 季，4 半年，5 年）。
        /// </summary>
        public static DataTable GetAll()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM HM_EM_PlanPeriod ORDER BY FWeekPlanInterval, FStartTime", out dataTable);
            return dataTable;
        }

        public static DataTable GetIntervals()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM HM_EM_PlanInterval ORDER BY FIntervalType", out dataTable);
            return dataTable;
        }

        public static DataTable GetInterval(Guid id)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM HM_EM_PlanInterval WHERE FID = ?", out dataTable,
                DbUtils.MakeGuidInParam("FID", id));
            return dataTable;
        }

        public static DataTable GetByInterval(Guid intervalId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM HM_EM_PlanPeriod WHERE FWeekPlanInterval = ? ORDER BY FStartTime", out dataTable,
                DbUtils.MakeGuidInParam("FWeekPlanInterval", intervalId));
            return dataTable;
        }

        /// <summary>
        /// 含某日的期间（可限定频度），按开始日期。
        /// </summary>
        public static DataTable GetContaining(DateTime date, Guid intervalId)
        {
            DataTable dataTable;
            if (intervalId == Guid.Empty)
            {
                DbUtils.RunSelectCommand("SELECT * FROM HM_EM_PlanPeriod WHERE FStartTime <= ? AND FEndTime >= ? ORDER BY FStartTime", out dataTable,
                    DbUtils.MakeDateTimeInParam("FStartTime", date),
                    DbUtils.MakeDateTimeInParam("FEndTime", date));
            }
            else
            {
                DbUtils.RunSelectCommand("SELECT * FROM HM_EM_PlanPeriod WHERE FStartTime <= ? AND FEndTime >= ? AND FWeekPlanInterval = ? ORDER BY FStartTime", out dataTable,
                    DbUtils.MakeDateTimeInParam("FStartTime", date),
                    DbUtils.MakeDateTimeInParam("FEndTime", date),
                    DbUtils.MakeGuidInParam("FWeekPlanInterval", intervalId));
            }
            return dataTable;
        }

        /// <summary>
        /// 是否已有与 startDate..endDate 重叠的期间。
        /// </summary>
        public static bool ExistOverlap(DateTime startDate, DateTime endDate)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM HM_EM_PlanPeriod WHERE FStartTime <= ? AND FEndTime >= ?",
                DbUtils.MakeDateTimeInParam("FStartTime", endDate),
                DbUtils.MakeDateTimeInParam("FEndTime", startDate))) > 0;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 历史考核记录 APD_Objective / APD_ObjectiveActivities / APD_ObjectiveDetail

    /// <summary>
    /// 历史考核目标（APD_Objective：EM_ID 考核对象，PeriodID 考核周期，Weight 权重，Point 得分）。
    /// </summary>
    public class HistoryObjectiveDB : EntityDB
    {
        public static readonly HistoryObjectiveDB Instance = new HistoryObjectiveDB();

        private HistoryObjectiveDB() : base("APD_Objective", "ID")
        {
        }

        public static DataTable GetObjectives(Guid performerId, Guid periodId)
        {
            DataTable dataTable;
            // 结果录入（ObjectiveAppraisalHistoryModify）按 ObjectiveWeight 读目标权重
            DbUtils.RunSelectCommand("SELECT O.*, O.Weight AS ObjectiveWeight FROM APD_Objective O WHERE O.EM_ID = ? AND O.PeriodID = ? ORDER BY O.Code", out dataTable,
                DbUtils.MakeGuidInParam("EM_ID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        public static decimal GetTotalWeight(Guid performerId, Guid periodId)
        {
            return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand("SELECT SUM(Weight) FROM APD_Objective WHERE EM_ID = ? AND PeriodID = ?",
                DbUtils.MakeGuidInParam("EM_ID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId)), 0);
        }
    }

    /// <summary>
    /// 历史考核的评估活动（APD_ObjectiveActivities：评估人、评估人权重、点评），
    /// 及其对各目标的评分（APD_ObjectiveDetail：Point 分数，LevelScoreID 等级）。
    /// </summary>
    public class HistoryObjectiveActivityDB : EntityDB
    {
        public static readonly HistoryObjectiveActivityDB Instance = new HistoryObjectiveActivityDB();

        private HistoryObjectiveActivityDB() : base("APD_ObjectiveActivities", "ID")
        {
        }

        public static DataTable GetActivities(Guid performerId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM APD_ObjectiveActivities WHERE EM_ID = ? AND PeriodId = ? ORDER BY Sequence", out dataTable,
                DbUtils.MakeGuidInParam("EM_ID", performerId),
                DbUtils.MakeGuidInParam("PeriodId", periodId));
            return dataTable;
        }

        public static DataTable GetDetail(Guid activityId)
        {
            DataTable dataTable;
            // 历史考核表与结果录入读 Score（分数）、LevelScoreFValue（等级的分值）、LevelScoreName（等级名称）
            DbUtils.RunSelectCommand("SELECT D.*, D.Point AS Score, L.FValue AS LevelScoreFValue, L.Name AS LevelScoreName FROM APD_ObjectiveDetail D"
                + " LEFT JOIN AP_LevelScore L ON L.ID = D.LevelScoreID WHERE D.ActivityID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ActivityID", activityId));
            return dataTable;
        }

        /// <summary>
        /// 写入活动对目标的评分（分数或等级），没有明细时新建。
        /// </summary>
        public static void SetDetail(Guid activityId, Guid objectiveId, IDbDataParameter point, IDbDataParameter levelScoreId)
        {
            IDbDataParameter[] keys = { DbUtils.MakeGuidInParam("ActivityID", activityId), DbUtils.MakeGuidInParam("ObjectiveID", objectiveId) };
            int count = DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM APD_ObjectiveDetail WHERE ActivityID = ? AND ObjectiveID = ?", keys));
            if (count == 0)
            {
                DbUtils.RunCommand("INSERT INTO APD_ObjectiveDetail (ID, ActivityID, ObjectiveID, Point, LevelScoreID) VALUES (?, ?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                    DbUtils.MakeGuidInParam("ActivityID", activityId),
                    DbUtils.MakeGuidInParam("ObjectiveID", objectiveId),
                    point, levelScoreId);
            }
            else
            {
                DbUtils.RunCommand("UPDATE APD_ObjectiveDetail SET Point = ?, LevelScoreID = ? WHERE ActivityID = ? AND ObjectiveID = ?",
                    point, levelScoreId,
                    DbUtils.MakeGuidInParam("ActivityID", activityId),
                    DbUtils.MakeGuidInParam("ObjectiveID", objectiveId));
            }
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    /// <summary>
    /// 历史考核周期（APD_SolutionPeriod，以 PeriodID 为键）。
    /// </summary>
    public partial class HistoryPeriodDB : EntityDB
    {
        public static readonly HistoryPeriodDB Instance = new HistoryPeriodDB();

        private HistoryPeriodDB() : base("APD_SolutionPeriod", "PeriodID")
        {
        }
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 等级 AP_LevelScoreGroup / AP_LevelScore

    /// <summary>
    /// 等级分组（AP_LevelScoreGroup）。
    /// </summary>
    public class LevelScoreGroupDB : EntityDB
    {
        public static readonly LevelScoreGroupDB Instance = new LevelScoreGroupDB();

        private LevelScoreGroupDB() : base("AP_LevelScoreGroup", "ID")
        {
        }

        /// <summary>
        /// 删除分组及其等级。
        /// </summary>
        public static void Drop(Guid groupId)
        {
            DbUtils.RunCommand("DELETE FROM AP_LevelScore WHERE GroupId = ?", DbUtils.MakeGuidInParam("GroupId", groupId));
            DbUtils.RunCommand("DELETE FROM AP_LevelScoreGroup WHERE ID = ?", DbUtils.MakeGuidInParam("ID", groupId));
        }

        public static decimal GetMaxMetricOfQuestionary(Guid questionaryId)
        {
            return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand(
                "SELECT MAX(G.LevelScoreMetric) FROM AP_LevelScoreGroup G INNER JOIN AP_Questions Q ON Q.LevelGroupId = G.ID WHERE Q.QuestionaryId = ?",
                DbUtils.MakeGuidInParam("QuestionaryId", questionaryId)), 0);
        }

        public static DataTable GetByType(int type)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_LevelScoreGroup WHERE Type = ? ORDER BY Code", out dataTable,
                DbUtils.MakeInt32InParam("Type", type));
            return dataTable;
        }
    }

    /// <summary>
    /// 等级（AP_LevelScore：GroupId 所属分组，FValue 分值）。
    /// </summary>
    public class LevelScoreDB : EntityDB
    {
        public static readonly LevelScoreDB Instance = new LevelScoreDB();

        private LevelScoreDB() : base("AP_LevelScore", "ID")
        {
        }

        public static DataTable GetByGroup(Guid groupId)
        {
            DataTable dataTable;
            // 评分下拉框的值 dataValue 为“等级ID（大写）|分值”（AppraiseProcessFormControl 按 | 拆开，推断）
            DbUtils.RunSelectCommand("SELECT L.*, UPPER(CAST(L.ID AS varchar)) || '|' || CAST(COALESCE(L.FValue, 0) AS varchar) AS dataValue FROM AP_LevelScore L WHERE L.GroupId = ? ORDER BY L.Code", out dataTable,
                DbUtils.MakeGuidInParam("GroupId", groupId));
            return dataTable;
        }

        public static decimal GetMaxValue(Guid groupId)
        {
            return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand("SELECT MAX(FValue) FROM AP_LevelScore WHERE GroupId = ?",
                DbUtils.MakeGuidInParam("GroupId", groupId)), 0);
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 指标类别 AP_KPICategory / AP_PeriodKPICategory

    /// <summary>
    /// 指标类别（AP_KPICategory，ParentId 为上级）。
    /// </summary>
    public class KPICategoryDB : EntityDB
    {
        public static readonly KPICategoryDB Instance = new KPICategoryDB();

        private KPICategoryDB() : base("AP_KPICategory", "ID")
        {
        }

        public static Guid GetIdByCode(string code)
        {
            return KPIDB.GetIdByCode("AP_KPICategory", code);
        }

        /// <summary>
        /// 全部类别，按编码；leafFlag 为 1 的类别没有下级类别。
        /// </summary>
        public static DataTable GetAll()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.*, CASE WHEN EXISTS (SELECT 1 FROM AP_KPICategory C WHERE C.ParentId = A.ID) THEN 0 ELSE 1 END AS leafFlag"
                + " FROM AP_KPICategory A ORDER BY A.Code", out dataTable);
            return dataTable;
        }

        public static DataTable GetChildren(Guid parentId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ID FROM AP_KPICategory WHERE ParentId = ? ORDER BY Code", out dataTable,
                DbUtils.MakeGuidInParam("ParentId", parentId));
            return dataTable;
        }
    }

    /// <summary>
    /// 评价分组中的指标类别及其权重（AP_PeriodKPICategory；Weight -1 为未设）。
    /// </summary>
    public partial class PeriodKPICategoryDB : EntityDB
    {
        public static readonly PeriodKPICategoryDB Instance = new PeriodKPICategoryDB();

        private PeriodKPICategoryDB() : base("AP_PeriodKPICategory", "ID")
        {
        }

        private const string SelectWithCategory = "SELECT A.*, A.ID AS CategoryID, B.Code, B.Name, B.FullName, B.ParentId, B.FLevel FROM AP_PeriodKPICategory A"
            + " LEFT JOIN AP_KPICategory B ON B.ID = A.KPICategoryID ";

        public static DataTable GetByGroup(Guid groupId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(SelectWithCategory + "WHERE A.GroupID = ? ORDER BY B.Code", out dataTable,
                DbUtils.MakeGuidInParam("GroupID", groupId));
            return dataTable;
        }

        public static DataTable GetByPeriod(Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(SelectWithCategory + "INNER JOIN AP_PeriodKPICategoryGroup G ON G.ID = A.GroupID WHERE G.PeriodId = ? ORDER BY B.Code", out dataTable,
                DbUtils.MakeGuidInParam("PeriodId", periodId));
            return dataTable;
        }

        public static DataTable GetByGroupAndCategory(Guid groupId, Guid kpiCategoryId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ID FROM AP_PeriodKPICategory WHERE GroupID = ? AND KPICategoryID = ?", out dataTable,
                DbUtils.MakeGuidInParam("GroupID", groupId),
                DbUtils.MakeGuidInParam("KPICategoryID", kpiCategoryId));
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 申诉 AP_AppealSolution / AP_Appeal

    /// <summary>
    /// 考核方案的申诉流程设置（AP_AppealSolution）。
    /// </summary>
    public class AppealSolutionDB : EntityDB
    {
        public static readonly AppealSolutionDB Instance = new AppealSolutionDB();

        private AppealSolutionDB() : base("AP_AppealSolution", "FId")
        {
        }

        /// <summary>
        /// 按 FSolutionID 或 FProcessID 取设置的 FId；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetIdBy(string field, Guid value)
        {
            if (field != "FSolutionID" && field != "FProcessID")
                throw new ArgumentException("field");
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT FId FROM AP_AppealSolution WHERE " + field + " = ?",
                DbUtils.MakeGuidInParam(field, value)));
        }
    }

    /// <summary>
    /// 绩效申诉（AP_Appeal）。
    /// </summary>
    public class AppealDB : EntityDB
    {
        public static readonly AppealDB Instance = new AppealDB();

        private AppealDB() : base("AP_Appeal", "FId")
        {
        }

        public static DataTable GetAppeal(Guid solutionId, Guid performerId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.FId FROM AP_Appeal A INNER JOIN AP_AppealSolution S ON S.FId = A.FAppealID"
                + " WHERE S.FSolutionID = ? AND A.FPerformerID = ? AND A.FPeriodID = ? ORDER BY A.FSubmitDate DESC", out dataTable,
                DbUtils.MakeGuidInParam("FSolutionID", solutionId),
                DbUtils.MakeGuidInParam("FPerformerID", performerId),
                DbUtils.MakeGuidInParam("FPeriodID", periodId));
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    /// <summary>
    /// 目标变更日志（AP_ObjectiveChangeLog）。
    /// </summary>
    public class ObjectiveChangeLogDB : EntityDB
    {
        public static readonly ObjectiveChangeLogDB Instance = new ObjectiveChangeLogDB();

        private ObjectiveChangeLogDB() : base("AP_ObjectiveChangeLog", "ID")
        {
        }

        /// <summary>
        /// 按 ObjectiveID 或 PerformerID 取日志，按时间。
        /// </summary>
        public static DataTable GetBy(string field, Guid value)
        {
            if (field != "ObjectiveID" && field != "PerformerID")
                throw new ArgumentException("field");
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_ObjectiveChangeLog WHERE " + field + " = ? ORDER BY LogTime", out dataTable,
                DbUtils.MakeGuidInParam(field, value));
            return dataTable;
        }
    }
}
