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

        internal ProcessInstance(DataRow row)
        {
            m_id = DbUtils.GetGuidValue(row["Id"]);
            m_processId = DbUtils.GetGuidValue(row["DefinitionId"]).ToString();
            m_state = DbUtils.GetInt32Value(row["State"], 0);
            m_initiatorEmId = DbUtils.GetGuidValue(row["InitiatorEmId"]);
            m_processData = Kingdee.ERP.HRMS.Base.Workflow.ProcessFormData.FromXmlString(m_processId, DbUtils.GetStringValue(row["ProcessData"]));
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

        public IProcessData ProcessData
        {
            get { return m_processData; }
            set { m_processData = value; }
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
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT Id, DefinitionId, State, InitiatorEmId, ProcessData FROM Wf_ProcessInstances WHERE Id = ?", out dt,
                DbUtils.MakeGuidInParam("Id", id));
            return dt == null || dt.Rows.Count == 0 ? null : new ProcessInstance(dt.Rows[0]);
        }
    }
}
