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
    public class SolutionDB : EntityDB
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
    public class PeriodDB : EntityDB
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
                "SELECT SUM(Weight) FROM AP_Objective WHERE PeriodID = ? AND KPICategoryID = ? AND PerformerID = ?",
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("KPICategoryID", categoryId),
                DbUtils.MakeGuidInParam("PerformerID", performerId)), 0);
        }
    }

    #endregion

    #region 目标考核流程实例 AP_Objective_ProcInsts

    /// <summary>
    /// 目标考核流程实例（AP_Objective_ProcInsts）：一个考核对象在一个周期内一条。
    /// </summary>
    public class ObjectiveProcInstsDB : EntityDB
    {
        public static readonly ObjectiveProcInstsDB Instance = new ObjectiveProcInstsDB();

        private ObjectiveProcInstsDB() : base("AP_Objective_ProcInsts", "ID")
        {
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
        /// 删除流程实例及其活动实例、目标明细。
        /// </summary>
        public static void Drop(Guid id)
        {
            IDbDataParameter[] prams = { DbUtils.MakeGuidInParam("ProcInstID", id) };
            DbUtils.RunCommand("DELETE FROM AP_Objective_DetailData WHERE ActivityInstID IN (SELECT ID FROM AP_Objective_Activities WHERE ProcInstID = ?)", prams);
            DbUtils.RunCommand("DELETE FROM AP_Objective_Activities WHERE ProcInstID = ?", DbUtils.MakeGuidInParam("ProcInstID", id));
            DbUtils.RunCommand("DELETE FROM AP_Objective_ProcInsts WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
        }
    }

    #endregion

    #region 目标考核活动实例 AP_Objective_Activities

    /// <summary>
    /// 目标考核活动实例（AP_Objective_Activities）：流程实例中的一个评分节点（Nodeid 为工作流活动实例）。
    /// </summary>
    public class ObjectiveActivityInstsDB : EntityDB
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

        public static DataTable GetByActivity(Guid activityInstId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_Objective_DetailData WHERE ActivityInstID = ?", out dataTable,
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
    public class AppraiseGatherDB : EntityDB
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
