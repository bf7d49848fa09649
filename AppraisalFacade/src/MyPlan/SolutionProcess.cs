using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核方案的审批流程（AP_SolutionProcess）：方案级流程（ProcessType 1，Solution.SetProcess(processId)）
    /// 与职位级流程（2：先作为方案的待分配流程登记，再由 Solution.SetProcess(positionId, processId) 分给职位）。
    /// 流程定义本身在工作流的 t_Wf_DefProcess。
    /// </summary>
    public partial class SolutionProcess
    {
        private readonly Guid _id;
        private readonly string _name;
        private readonly int _processType;

        private SolutionProcess(Guid id, string name, int processType)
        {
            _id = id;
            _name = name;
            _processType = processType;
        }

        #region 属性

        /// <summary>
        /// 流程 ID（t_Wf_DefProcess.FProcessID）。
        /// </summary>
        public Guid Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// 1 方案级流程，2 职位级流程。
        /// </summary>
        public int ProcessType
        {
            get { return _processType; }
        }

        /// <summary>
        /// 流程类型的值（同 ProcessType；SolutionModify 的流程列表按此名取行属性 type）。
        /// </summary>
        public int ProcessTypeValue
        {
            get { return _processType; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 方案的流程（SolutionProcess 的 ArrayList），方案级的在前，每个流程一次。
        /// </summary>
        public static ArrayList GetProcessList(Guid solutionId)
        {
            ArrayList list = new ArrayList();
            ArrayList seen = new ArrayList();
            foreach (DataRow row in SolutionProcessDB.GetBySolution(solutionId).Rows)
            {
                Guid processId = DbUtils.GetGuidValue(row["FProcessID"]);
                if (!seen.Contains(processId))
                {
                    seen.Add(processId);
                    list.Add(new SolutionProcess(processId, DbUtils.GetStringValue(row["FName"]), DbUtils.GetInt32Value(row["FProcessType"], 2)));
                }
            }
            return list;
        }

        /// <summary>
        /// 流程定义的名称；没有时为空串。
        /// </summary>
        public static string GetProcessName(Guid processId)
        {
            return DbUtils.GetStringValue(SolutionProcessDB.GetProcessName(processId));
        }

        /// <summary>
        /// 把流程登记为方案的职位级流程（尚未分给职位）。
        /// </summary>
        public static void SetTempPositionProcess(Guid solutionId, Guid processId)
        {
            if (!SolutionProcessDB.Exist(solutionId, processId, 2))
            {
                SolutionProcessDB.Insert(solutionId, processId, Guid.Empty, 2);
            }
        }

        /// <summary>
        /// 从方案去掉一个职位级流程（连同分给职位的）。
        /// </summary>
        public static void DeleteTempPositionProcess(Guid solutionId, Guid processId)
        {
            SolutionProcessDB.Delete(solutionId, processId, 2);
        }

        #endregion
    }

    public partial class Solution
    {
        /// <summary>
        /// 设方案级流程（Guid.Empty 为去掉）。
        /// </summary>
        public void SetProcess(Guid processId)
        {
            SolutionProcessDB.DeleteSolutionLevel(Id);
            if (processId != Guid.Empty)
            {
                SolutionProcessDB.Insert(Id, processId, Guid.Empty, 1);
            }
        }

        /// <summary>
        /// 设方案级流程（null 为去掉，SolutionModify）。
        /// </summary>
        public void SetProcess(Kingdee.ERP.HRMS.Base.Workflow.Process process)
        {
            SetProcess(process == null ? Guid.Empty : process.Id);
        }

        /// <summary>
        /// 去掉方案的方案级流程。
        /// </summary>
        public static void DeleteSolutionProcess(Guid solutionId)
        {
            SolutionProcessDB.DeleteSolutionLevel(solutionId);
        }

        /// <summary>
        /// 把职位级流程分给职位（processId 为 Guid.Empty 时去掉该职位的流程）。
        /// </summary>
        public void SetProcess(Guid positionId, Guid processId)
        {
            SolutionProcessDB.DeletePosition(Id, positionId);
            if (processId != Guid.Empty)
            {
                SolutionProcessDB.Insert(Id, processId, positionId, 2);
            }
        }
    }
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    using Kingdee.ERP.HRMS.Data;

    /// <summary>
    /// 方案的审批流程（AP_SolutionProcess）。
    /// </summary>
    public static class SolutionProcessDB
    {
        public static DataTable GetBySolution(Guid solutionId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT S.FProcessID, S.FProcessType, P.FName FROM AP_SolutionProcess S " +
                "LEFT JOIN t_Wf_DefProcess P ON P.FProcessID = CAST(S.FProcessID AS varchar(36)) WHERE S.FSolutionID = ? " +
                "ORDER BY S.FProcessType, P.FName", out dataTable,
                DbUtils.MakeGuidInParam("FSolutionID", solutionId));
            return dataTable;
        }

        public static object GetProcessName(Guid processId)
        {
            return DbUtils.RunScalarCommand("SELECT FName FROM t_Wf_DefProcess WHERE FProcessID = ?",
                DbUtils.MakeVarCharInParam("FProcessID", processId.ToString(), 36));
        }

        public static bool Exist(Guid solutionId, Guid processId, int processType)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_SolutionProcess WHERE FSolutionID = ? AND FProcessID = ? AND FProcessType = ? AND FPositionID IS NULL",
                DbUtils.MakeGuidInParam("FSolutionID", solutionId),
                DbUtils.MakeGuidInParam("FProcessID", processId),
                DbUtils.MakeInt32InParam("FProcessType", processType))) > 0;
        }

        public static void Insert(Guid solutionId, Guid processId, Guid positionId, int processType)
        {
            DbUtils.RunCommand("INSERT INTO AP_SolutionProcess (FID, FSolutionID, FProcessID, FPositionID, FProcessType) VALUES (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("FID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("FSolutionID", solutionId),
                DbUtils.MakeGuidInParam("FProcessID", processId),
                positionId == Guid.Empty ? DbUtils.MakeGuidInParam("FPositionID") : DbUtils.MakeGuidInParam("FPositionID", positionId),
                DbUtils.MakeInt32InParam("FProcessType", processType));
        }

        public static void Delete(Guid solutionId, Guid processId, int processType)
        {
            DbUtils.RunCommand("DELETE FROM AP_SolutionProcess WHERE FSolutionID = ? AND FProcessID = ? AND FProcessType = ?",
                DbUtils.MakeGuidInParam("FSolutionID", solutionId),
                DbUtils.MakeGuidInParam("FProcessID", processId),
                DbUtils.MakeInt32InParam("FProcessType", processType));
        }

        public static void DeleteSolutionLevel(Guid solutionId)
        {
            DbUtils.RunCommand("DELETE FROM AP_SolutionProcess WHERE FSolutionID = ? AND FProcessType = 1",
                DbUtils.MakeGuidInParam("FSolutionID", solutionId));
        }

        public static void DeletePosition(Guid solutionId, Guid positionId)
        {
            DbUtils.RunCommand("DELETE FROM AP_SolutionProcess WHERE FSolutionID = ? AND FPositionID = ?",
                DbUtils.MakeGuidInParam("FSolutionID", solutionId),
                DbUtils.MakeGuidInParam("FPositionID", positionId));
        }
    }
}
