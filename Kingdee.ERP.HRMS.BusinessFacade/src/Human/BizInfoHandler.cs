using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.Human
{
    /// <summary>
    /// 业务数据处理程序：流程通过、不通过或终止时处理业务表单的数据（Service.BizInfoHandler）。
    /// </summary>
    public interface IBizInfoHandler
    {
        /// <summary>流程通过：bizObjId 为业务对象（流程实例）ID</summary>
        void Handle(ProcessInstance instance, IProcessData data, Guid bizObjId);
        /// <summary>流程通过（无页面请求时）：operatorAccount 为处理人的职员帐号</summary>
        void Handle(ProcessInstance instance, IProcessData data, string operatorAccount);
        void HandleOnNoPass(ProcessInstance instance, IProcessData data);
        void HandleOnTerminate(ProcessInstance instance, IProcessData data);
        void DeleteBusinissData(Guid bizObjId);
        void DeleteBusinissData(string tableName, Guid bizObjId);
        void GetHandleEmpInfo(ProcessInstance instance, IProcessData data, out string employeeName, out string unitName, out string positionName);
        /// <summary>流程定义保存或发布时，按业务的变量定义流程的关键数据</summary>
        void DefineKeyData(string processId, Service service);
        /// <summary>处理程序的名称</summary>
        string Name { get; }
        /// <summary>表单数据所指的流程对象（职员ID）；没有时为 Guid.Empty</summary>
        Guid GetProcessEmpID(Guid processId, IProcessData data);
        /// <summary>提交前检查表单数据；不能提交时返回 false 及原因</summary>
        bool DoCheckData(Guid processId, IProcessData data, out string message);
        /// <summary>提交时业务另存表单数据</summary>
        void TempSaveData(ProcessInstance instance, IProcessData data, Guid bizObjId);
        /// <summary>提交人（当前用户所属职员）的姓名</summary>
        string EmployeeName { get; }
    }

    /// <summary>
    /// 业务数据处理程序：通过时流程实例记为完成，不通过或终止时记为终止；
    /// 删除业务数据即删除业务表中该业务对象的行。流程所涉职员由关键数据“职员姓名”给出。
    /// </summary>
    public class BizInfoHandler : IBizInfoHandler
    {
        /// <summary>流程实例完成（通过）</summary>
        public const int StateCompleted = 5;
        /// <summary>流程实例终止（不通过或终止）</summary>
        public const int StateTerminated = 4;

        private readonly Service m_service;

        public BizInfoHandler(Service service)
        {
            m_service = service;
        }

        public Service Service
        {
            get { return m_service; }
        }

        /// <summary>
        /// 流程中某名称的关键数据
        /// </summary>
        public ProcessFormKeyData GetKeyData(string processId, string name)
        {
            return ProcessFormKeyData.GetInstance(new Guid(processId), name);
        }

        /// <summary>
        /// 按业务的变量（Wf_ServiceVariants）定义流程的关键数据（Wf_ProcesseVariants）；流程已有的同名关键数据不再建立
        /// </summary>
        public virtual void DefineKeyData(string processId, Service service)
        {
            DbUtils.RunCommand(@"INSERT INTO Wf_ProcesseVariants (Id, ProcessId, Name, DataType, DefaultValue, Name_CHT, Name_EN)
                    SELECT newid(), ?, S.Name, S.DataType, S.DefaultValue, S.Name_CHT, S.Name_EN FROM Wf_ServiceVariants S
                    WHERE S.ServiceId = ? AND NOT EXISTS (SELECT 1 FROM Wf_ProcesseVariants P WHERE P.ProcessId = ? AND P.Name = S.Name)",
                DbUtils.MakeGuidInParam("ProcessId", new Guid(processId)), DbUtils.MakeGuidInParam("ServiceId", service.ID),
                DbUtils.MakeGuidInParam("ProcessId2", new Guid(processId)));
        }

        public virtual void Handle(ProcessInstance instance, IProcessData data, Guid bizObjId)
        {
            ProcessInstance.UpdateState(bizObjId, StateCompleted);
        }

        public virtual void Handle(ProcessInstance instance, IProcessData data, string operatorAccount)
        {
            ProcessInstance.UpdateState(instance.Id, StateCompleted);
        }

        public virtual void HandleOnNoPass(ProcessInstance instance, IProcessData data)
        {
            ProcessInstance.UpdateState(instance.Id, StateTerminated);
        }

        public virtual void HandleOnTerminate(ProcessInstance instance, IProcessData data)
        {
            ProcessInstance.UpdateState(instance.Id, StateTerminated);
        }

        /// <summary>
        /// 处理程序的名称：其类名（推断）
        /// </summary>
        public virtual string Name
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// 删除业务表（业务的表）中该业务对象的行；业务没有表时不做什么
        /// </summary>
        public virtual void DeleteBusinissData(Guid bizObjId)
        {
            if (m_service != null && m_service.Table != null)
            {
                DeleteBusinissData(m_service.Table.SchemaData.TableName, bizObjId);
            }
        }

        public virtual void DeleteBusinissData(string tableName, Guid bizObjId)
        {
            DbUtils.RunCommand("DELETE FROM " + tableName + " WHERE ID = ?", DbUtils.MakeGuidInParam("ID", bizObjId));
        }

        /// <summary>
        /// 流程对象：关键数据“职员姓名”所填的职员；没有时为 Guid.Empty
        /// </summary>
        public virtual Guid GetProcessEmpID(Guid processId, IProcessData data)
        {
            return data.GetID(GetKeyData(processId.ToString(), "职员姓名"));
        }

        /// <summary>
        /// 通用业务的表单数据都可提交
        /// </summary>
        public virtual bool DoCheckData(Guid processId, IProcessData data, out string message)
        {
            message = string.Empty;
            return true;
        }

        /// <summary>
        /// 通用业务的表单数据随流程实例保存（Wf_ProcessInstances）；业务导入了数据字典的，另在业务表中记下业务对象
        /// （ID 为业务对象ID，EM_ID 为流程对象职员）：流程发起时引擎从业务表读业务对象，通过或删除时处理的也是这一行（推断）
        /// </summary>
        public virtual void TempSaveData(ProcessInstance instance, IProcessData data, Guid bizObjId)
        {
            if (m_service == null || m_service.Table == null)
            {
                return;
            }
            string tableName = m_service.Table.SchemaData.TableName;
            DbUtils.RunCommand("DELETE FROM " + tableName + " WHERE ID = ?", DbUtils.MakeGuidInParam("ID", bizObjId));
            DbUtils.RunCommand("INSERT INTO " + tableName + " (ID, EM_ID) VALUES (?, ?)", DbUtils.MakeGuidInParam("ID", bizObjId),
                DbUtils.MakeGuidInParam("EM_ID", GetProcessEmpID(new Guid(data.ProcessId), data)));
        }

        public virtual string EmployeeName
        {
            get
            {
                Employee employee = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee;
                return employee == null ? string.Empty : employee.Name;
            }
        }

        /// <summary>
        /// 流程所涉职员（关键数据“职员姓名”，没有时为发起人）的姓名、部门和主职位
        /// </summary>
        public virtual void GetHandleEmpInfo(ProcessInstance instance, IProcessData data, out string employeeName, out string unitName, out string positionName)
        {
            employeeName = "";
            unitName = "";
            positionName = "";
            Guid empId = data.GetID(GetKeyData(instance.ProcessId, "职员姓名"));
            if (empId == Guid.Empty)
            {
                empId = instance.InitiatorEmId;
            }
            Employee employee = empId == Guid.Empty ? null : Employee.GetEmployee(empId);
            if (employee == null)
            {
                return;
            }
            employeeName = employee.Name;
            unitName = employee.OrgUnitName;
            Position position = employee.PrimaryPosition;
            if (position != null)
            {
                positionName = position.Name;
            }
        }
    }

    /// <summary>
    /// 转正业务（处理程序 12）的数据处理程序：另管职员的流程状态（HM_Employees.ProcessStatus）。
    /// 提交时记下转正记录（Wf_biz_EmployeeIndueInfo，ID 为业务对象ID，IsValidStatus 0），流程通过时记录生效（1），职员为正式职员
    /// （HM_Em_WorkInfo.Type_ 1，转正撤消恢复为试用 2）、转正日期为所填日期，有转正后职级时为该职级（推断：通过即转正，如人事单据，
    /// 不另按转正日期排定时任务），不通过或终止时删除记录。
    /// </summary>
    public class InDutyHandler : BizInfoHandler
    {
        public InDutyHandler(Service service)
            : base(service)
        {
        }

        public override void TempSaveData(ProcessInstance instance, IProcessData data, Guid bizObjId)
        {
            DbUtils.RunCommand("INSERT INTO Wf_biz_EmployeeIndueInfo (ID, EM_ID, IsValidStatus) VALUES (?, ?, 0)", DbUtils.MakeGuidInParam("ID", bizObjId),
                DbUtils.MakeGuidInParam("EM_ID", GetProcessEmpID(new Guid(data.ProcessId), data)));
        }

        public override void Handle(ProcessInstance instance, IProcessData data, Guid bizObjId)
        {
            InDue(data, bizObjId);
            base.Handle(instance, data, bizObjId);
        }

        public override void Handle(ProcessInstance instance, IProcessData data, string operatorAccount)
        {
            InDue(data, instance.Id);
            base.Handle(instance, data, operatorAccount);
        }

        private void InDue(IProcessData data, Guid id)
        {
            DbUtils.RunCommand("UPDATE Wf_biz_EmployeeIndueInfo SET IsValidStatus = 1 WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
            DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET Type_ = 1, InDueDate = ?, GradeID = COALESCE(?, GradeID) WHERE EM_ID = ?",
                DbUtils.MakeDateTimeInParam("InDueDate", DateTime.Parse(data.GetValue(GetKeyData(data.ProcessId, "转正日期")))),
                DbUtils.MakeGuidInParam("GradeID", data.GetID(GetKeyData(data.ProcessId, "转正后职级"))),
                DbUtils.MakeGuidInParam("EM_ID", GetProcessEmpID(new Guid(data.ProcessId), data)));
        }

        public override void DeleteBusinissData(Guid bizObjId)
        {
            DeleteBusinissData("Wf_biz_EmployeeIndueInfo", bizObjId);
        }

        /// <summary>
        /// 记下职员的流程状态
        /// </summary>
        public void UpdateEmploeePorcessStatus(Guid empId, int status)
        {
            DbUtils.RunCommand("UPDATE HM_Employees SET ProcessStatus = ? WHERE EM_ID = ?",
                DbUtils.MakeInt32InParam("ProcessStatus", status), DbUtils.MakeGuidInParam("EM_ID", empId));
        }
    }
}
