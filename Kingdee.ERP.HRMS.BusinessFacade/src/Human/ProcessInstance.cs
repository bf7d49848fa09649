using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Base.Workflow;

namespace Kingdee.ERP.HRMS.Human
{
    /// <summary>
    /// 业务表单的流程实例（Wf_ProcessInstances）：其ID即交给工作流的业务对象ID，
    /// 保存流程定义、发起职员、状态及表单填入的流程数据。
    /// 状态：1 运行中，4 终止（不通过），5 完成（通过）。
    /// </summary>
    [Serializable]
    public class ProcessInstance
    {
        private Guid m_id;
        private string m_processId;
        private int m_state;
        private Guid m_initiatorEmId;
        private IProcessData m_processData;

        public ProcessInstance()
        {
        }

        protected internal ProcessInstance(DataRow row)
        {
            m_id = DbUtils.GetGuidValue(row["Id"]);
            m_processId = DbUtils.GetGuidValue(row["DefinitionId"]).ToString();
            m_state = DbUtils.GetInt32Value(row["State"], 0);
            m_initiatorEmId = DbUtils.GetGuidValue(row["InitiatorEmId"]);
            m_processData = Kingdee.ERP.HRMS.Base.Workflow.ProcessFormData.FromXmlString(m_processId, DbUtils.GetStringValue(row["ProcessData"]));
        }

        /// <summary>
        /// 没有表单行的流程实例（如考核、人力规划直接在引擎中发起的流程）：ID、流程定义与状态取自引擎
        /// </summary>
        protected ProcessInstance(Guid id, string processId, int state, Guid initiatorEmId)
        {
            m_id = id;
            m_processId = processId;
            m_state = state;
            m_initiatorEmId = initiatorEmId;
        }

        #region 属性
        public Guid Id
        {
            get { return m_id; }
        }

        /// <summary>
        /// 流程定义ID
        /// </summary>
        public string ProcessId
        {
            get { return m_processId; }
        }

        public int State
        {
            get { return m_state; }
        }

        public Guid InitiatorEmId
        {
            get { return m_initiatorEmId; }
        }

        /// <summary>
        /// 表单填入的流程数据；设置时写回流程实例（“我的待办”中保存表单）
        /// </summary>
        public IProcessData ProcessData
        {
            get { return m_processData; }
            set
            {
                m_processData = value;
                if (m_id != Guid.Empty && value != null)
                {
                    DbUtils.RunCommand("UPDATE Wf_ProcessInstances SET ProcessData = ? WHERE Id = ?",
                        DbUtils.MakeTextInParam("ProcessData", value.CopyToXmlString()), DbUtils.MakeGuidInParam("Id", m_id));
                }
            }
        }

        /// <summary>
        /// 流程对象（表单所办理的职员，即 InitiatorEmId）；设置时写回流程实例
        /// </summary>
        public Guid ProcessEmpID
        {
            get { return m_initiatorEmId; }
            set
            {
                m_initiatorEmId = value;
                if (m_id != Guid.Empty)
                {
                    DbUtils.RunCommand("UPDATE Wf_ProcessInstances SET InitiatorEmId = ? WHERE Id = ?",
                        DbUtils.MakeGuidInParam("InitiatorEmId", value), DbUtils.MakeGuidInParam("Id", m_id));
                }
            }
        }
        #endregion

        /// <summary>
        /// 建立流程实例，保存表单的流程数据
        /// </summary>
        public void InsertProcessInstance(Guid id, Guid processId, int state, string processDataXml, Guid empId)
        {
            DbUtils.RunCommand(@"INSERT INTO Wf_ProcessInstances (Id, DefinitionId, State, ProcessData, InitiatorEmId, CreateTime)
                    VALUES (?, ?, ?, ?, ?, getdate())",
                DbUtils.MakeGuidInParam("Id", id), DbUtils.MakeGuidInParam("DefinitionId", processId),
                DbUtils.MakeInt32InParam("State", state), DbUtils.MakeTextInParam("ProcessData", processDataXml),
                DbUtils.MakeGuidInParam("InitiatorEmId", empId));
        }

        /// <summary>
        /// 重新提交时更新流程实例的状态、数据和发起职员
        /// </summary>
        public void UpdateProcessInstance(Guid id, int state, string processDataXml, Guid empId)
        {
            DbUtils.RunCommand("UPDATE Wf_ProcessInstances SET State = ?, ProcessData = ?, InitiatorEmId = ? WHERE Id = ?",
                DbUtils.MakeInt32InParam("State", state), DbUtils.MakeTextInParam("ProcessData", processDataXml),
                DbUtils.MakeGuidInParam("InitiatorEmId", empId), DbUtils.MakeGuidInParam("Id", id));
        }

        /// <summary>
        /// 该流程是否已有同一流程对象（职员）的表单在流程中（状态 1）；exceptId 为重新提交的流程实例本身
        /// </summary>
        public bool IsExistedRunningWF(Guid processId, Guid empId)
        {
            return IsExistedRunningWF(processId, empId, Guid.Empty);
        }

        public bool IsExistedRunningWF(Guid processId, Guid empId, Guid exceptId)
        {
            // Guid.Empty 以 NULL 传入，故不排除时不带 Id 条件
            string sql = "SELECT COUNT(*) FROM Wf_ProcessInstances WHERE DefinitionId = ? AND InitiatorEmId = ? AND State = 1";
            object count = exceptId == Guid.Empty
                ? DbUtils.RunScalarCommand(sql, DbUtils.MakeGuidInParam("DefinitionId", processId), DbUtils.MakeGuidInParam("InitiatorEmId", empId))
                : DbUtils.RunScalarCommand(sql + " AND Id <> ?", DbUtils.MakeGuidInParam("DefinitionId", processId),
                    DbUtils.MakeGuidInParam("InitiatorEmId", empId), DbUtils.MakeGuidInParam("Id", exceptId));
            return DbUtils.GetInt32Value(count, 0) > 0;
        }

        /// <summary>
        /// 连入表单所属的业务单据（休假申请、调出申请）
        /// </summary>
        public void UpdateProcessInsBizInfoID(Guid id, Guid bizInfoId)
        {
            DbUtils.RunCommand("UPDATE Wf_ProcessInstances SET BizInfoID = ? WHERE Id = ?",
                DbUtils.MakeGuidInParam("BizInfoID", bizInfoId), DbUtils.MakeGuidInParam("Id", id));
        }

        /// <summary>
        /// 该流程中职员 empId 只保存、尚未提交（状态 0）的表单（ID）；页面把职员称为 permissionID（推断）
        /// </summary>
        public DataTable GetExistedWfForm(Guid processId, Guid empId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT Id AS ID FROM Wf_ProcessInstances WHERE DefinitionId = ? AND InitiatorEmId = ? AND State = 0 ORDER BY CreateTime DESC", out dt,
                DbUtils.MakeGuidInParam("DefinitionId", processId), DbUtils.MakeGuidInParam("InitiatorEmId", empId));
            return dt;
        }

        /// <summary>
        /// 同上，且连入给定业务单据（休假申请、调出申请）的表单
        /// </summary>
        public DataTable GetExistedWfForm(Guid processId, Guid empId, Guid bizInfoId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT Id AS ID FROM Wf_ProcessInstances WHERE DefinitionId = ? AND InitiatorEmId = ? AND State = 0 AND BizInfoID = ? ORDER BY CreateTime DESC", out dt,
                DbUtils.MakeGuidInParam("DefinitionId", processId), DbUtils.MakeGuidInParam("InitiatorEmId", empId),
                DbUtils.MakeGuidInParam("BizInfoID", bizInfoId));
            return dt;
        }

        /// <summary>
        /// 流程对象 processEmpId 在该流程中只保存、尚未提交的表单（其行数即份数）
        /// </summary>
        public DataTable GetExistedWfFormCount(Guid processId, Guid processEmpId)
        {
            return GetExistedWfForm(processId, processEmpId);
        }

        /// <summary>
        /// 表单连入的业务单据（FBizInfoID）；没有时为空表
        /// </summary>
        public DataTable GetbizInfoID(Guid processInstanceId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT BizInfoID AS FBizInfoID FROM Wf_ProcessInstances WHERE Id = ? AND BizInfoID IS NOT NULL", out dt,
                DbUtils.MakeGuidInParam("Id", processInstanceId));
            return dt;
        }

        /// <summary>
        /// 流程实例的表单行；没有时为 null
        /// </summary>
        protected internal static DataRow GetRow(Guid id)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT Id, DefinitionId, State, InitiatorEmId, ProcessData FROM Wf_ProcessInstances WHERE Id = ?", out dt,
                DbUtils.MakeGuidInParam("Id", id));
            return dt == null || dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        /// <summary>
        /// 流程结束时记下其状态（4 终止，5 完成）
        /// </summary>
        internal static void UpdateState(Guid id, int state)
        {
            DbUtils.RunCommand("UPDATE Wf_ProcessInstances SET State = ? WHERE Id = ?",
                DbUtils.MakeInt32InParam("State", state), DbUtils.MakeGuidInParam("Id", id));
        }
    }

    public class ProcessInstanceFactory
    {
        private static readonly ProcessInstanceFactory s_instance = new ProcessInstanceFactory();

        private ProcessInstanceFactory()
        {
        }

        public static ProcessInstanceFactory Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// 按ID取流程实例；不存在时为 null
        /// </summary>
        public ProcessInstance GetProcessInstance(Guid id)
        {
            DataRow row = ProcessInstance.GetRow(id);
            return row == null ? null : new ProcessInstance(row);
        }
    }
}
