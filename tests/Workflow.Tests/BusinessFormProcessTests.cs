using System;
using System.Linq;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Base.Workflow;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;
using DefaultDbSetting = Kingdee.Erp.Base.Workflow.Common.DefaultDbSetting;
using ProcessInstance = Kingdee.ERP.HRMS.Human.ProcessInstance;
using ProcessInstanceFactory = Kingdee.ERP.HRMS.Human.ProcessInstanceFactory;
using WorkItem = Kingdee.Erp.Base.Workflow.Client.WorkItem;

namespace Workflow.Tests
{
    /// <summary>
    /// A business form's process run with the HR adapter (WfClientManager hands in BOSAssemblyAdapter,
    /// part 004) as the pages run it: the form's process instance and data are saved, the process is
    /// started for it through AssignmentManager, the approver completes the work item, and on pass the
    /// service's business data handler closes the form's instance.
    /// </summary>
    public class BusinessFormProcessTests
    {
        [Fact]
        public void OnPassTheServiceHandlerCompletesTheFormsProcessInstance()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            Assert.False(string.IsNullOrEmpty(cs), "HR_DB_CONNECTION is not set: run the tests with scripts/test.sh");
            WorkflowRuntime.DbSetting = new DefaultDbSetting(cs, DbServerType.SqlServer);
            // The facade's DbUtils reads the connection from the thread's slot, as WebDbSetting does.
            System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("ConnectionString"), cs);

            Guid clerk = Guid.NewGuid(), manager = Guid.NewGuid(), clerkUser = Guid.NewGuid(), service = Guid.NewGuid();
            string processId = Guid.NewGuid().ToString();
            foreach (Guid emp in new[] { clerk, manager })
            {
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)",
                    DbUtils.MakeGuidInParam("EM_ID", emp), DbUtils.MakeNVarCharInParam("Code", emp.ToString().Substring(0, 8), 50),
                    DbUtils.MakeNVarCharInParam("Name", emp == clerk ? "Clerk" : "Manager", 50));
                DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)",
                    DbUtils.MakeGuidInParam("EmID", emp), DbUtils.MakeGuidInParam("PositionID", Guid.NewGuid()));
            }
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account, FEmpID) VALUES (?, 'clerk', ?)",
                DbUtils.MakeGuidInParam("ID", clerkUser), DbUtils.MakeGuidInParam("FEmpID", clerk));
            // A custom form service (handler 0, not built in) whose process is this one.
            DbUtils.RunCommand("INSERT INTO HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn, HandlerID) VALUES (?, ?, 1, 0, 0)",
                DbUtils.MakeGuidInParam("ID", service), DbUtils.MakeNVarCharInParam("Name", "Leave " + service, 100));
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FServiceID, FPublishStatus) VALUES (?, 'Global', ?, 1)",
                DbUtils.MakeVarCharInParam("FProcessID", processId, 36), DbUtils.MakeVarCharInParam("FServiceID", service.ToString(), 36));
            DbUtils.RunCommand("INSERT INTO Wf_ProcesseVariants (Id, ProcessId, Name) VALUES (?, ?, '职员姓名')",
                DbUtils.MakeGuidInParam("Id", Guid.NewGuid()), DbUtils.MakeGuidInParam("ProcessId", new Guid(processId)));

            KDConnectionInfo connInfo = new KDConnectionInfo
            {
                ConnectionString = cs, UserID = clerkUser.ToString(), UserName = "Clerk",
                RepositoryConnInfo = new KDConnectionInfo { ConnectionString = cs }
            };
            WfClientManager clientManager = new WfClientManager();
            Assert.Equal("BOSAssemblyAdapter", WorkflowRuntime.Adapter.GetType().Name);
            clientManager.Client.LoadXpdlDocument(@"<Package Id='Global' Name='Global'>
  <Applications>
    <Application Id='app-form' Name='Form'><ExtendedAttributes>
      <ExtendedAttribute Name='Url'>MessageCenter/WorkflowForm.aspx</ExtendedAttribute>
      <ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute></ExtendedAttributes></Application>
  </Applications>
  <Participants>
    <Participant Id='p-clerk' Name='Clerk'><ParticipantType Type='Employee'/>
      <ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + clerk + @"</ExtendedAttribute></ExtendedAttributes></Participant>
    <Participant Id='p-manager' Name='Manager'><ParticipantType Type='Employee'/>
      <ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + manager + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  </Participants>
  <WorkflowProcesses>
    <WorkflowProcess Id='" + processId + @"' Name='Leave form'>
      <ProcessHeader><Description>Leave form</Description><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader>
      <Activities>
        <Activity Id='a-start' Name='Start' Type='start'/>
        <Activity Id='a-fill' Name='Fill in' Type='manpower'><Implementation><Tool Id='app-form' Type='APPLICATION'/></Implementation><Performer>p-clerk</Performer></Activity>
        <Activity Id='a-manager' Name='Manager approves' Type='manpower'><Implementation><Tool Id='app-form' Type='APPLICATION'/></Implementation><Performer>p-manager</Performer></Activity>
        <Activity Id='a-end' Name='End' Type='end'/>
      </Activities>
      <Transitions>
        <Transition Id='t-1' From='a-start' To='a-fill'/>
        <Transition Id='t-2' From='a-fill' To='a-manager'/>
        <Transition Id='t-3' From='a-manager' To='a-end'/>
      </Transitions>
      <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes>
    </WorkflowProcess>
  </WorkflowProcesses>
</Package>");

            // The form saves its process instance with the process data it filled in.
            Guid bizObjId = Guid.NewGuid();
            IProcessData data = ProcessDataFactory.CreateProcessData(processId);
            ProcessFormKeyData employeeName = ProcessFormKeyData.GetInstance(new Guid(processId), "职员姓名");
            data.SetValue(employeeName, "Clerk");
            data.SetValueID(employeeName, clerk.ToString());
            new ProcessInstance().InsertProcessInstance(bizObjId, new Guid(processId), 1, data.CopyToXmlString(), clerk);

            string procInstId;
            Assert.True(AssignmentManager.StartProcess(connInfo, processId, bizObjId.ToString(), "Leave form", "Leave form", "", "Leave", out procInstId));
            WorkItem approval = clientManager.Client.GetWorkItemListByProcInst(procInstId)
                .Single(w => w.Status == AssignmentStatus.Assigned.ToString());
            Assert.Equal(manager.ToString(), approval.ResourceId);
            Assert.Equal(1, ProcessInstanceFactory.Instance.GetProcessInstance(bizObjId).State);

            approval.Complete();

            ProcessInstance form = ProcessInstanceFactory.Instance.GetProcessInstance(bizObjId);
            Assert.Equal(BizInfoHandler.StateCompleted, form.State);
            Assert.Equal(clerk, form.ProcessData.GetID(employeeName));
            Assert.Equal("closed.completed", clientManager.Client.GetProcessInstance(procInstId).State);
        }

        /// <summary>
        /// The engine's call when a confirmation (in-duty, handler 12) process is not passed: the
        /// employee named by the key data 职员姓名 gets process status 3 and the form's instance ends.
        /// </summary>
        [Fact]
        public void AnInDutyProcessNotPassedMarksTheEmployeeAndTerminatesTheForm()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            Assert.False(string.IsNullOrEmpty(cs), "HR_DB_CONNECTION is not set: run the tests with scripts/test.sh");
            WorkflowRuntime.DbSetting = new DefaultDbSetting(cs, DbServerType.SqlServer);
            System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("ConnectionString"), cs);

            Guid employee = Guid.NewGuid(), service = Guid.NewGuid(), bizObjId = Guid.NewGuid();
            string processId = Guid.NewGuid().ToString();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status, ProcessStatus) VALUES (?, ?, 'Probationer', 1, 1)",
                DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeNVarCharInParam("Code", employee.ToString().Substring(0, 8), 50));
            DbUtils.RunCommand("INSERT INTO HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn, HandlerID) VALUES (?, ?, 1, 1, 12)",
                DbUtils.MakeGuidInParam("ID", service), DbUtils.MakeNVarCharInParam("Name", "In duty " + service, 100));
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FServiceID, FPublishStatus) VALUES (?, 'Global', ?, 1)",
                DbUtils.MakeVarCharInParam("FProcessID", processId, 36), DbUtils.MakeVarCharInParam("FServiceID", service.ToString(), 36));
            DbUtils.RunCommand("INSERT INTO Wf_ProcesseVariants (Id, ProcessId, Name) VALUES (?, ?, '职员姓名')",
                DbUtils.MakeGuidInParam("Id", Guid.NewGuid()), DbUtils.MakeGuidInParam("ProcessId", new Guid(processId)));
            IProcessData data = ProcessDataFactory.CreateProcessData(processId);
            data.SetValueID(ProcessFormKeyData.GetInstance(new Guid(processId), "职员姓名"), employee.ToString());
            new ProcessInstance().InsertProcessInstance(bizObjId, new Guid(processId), 1, data.CopyToXmlString(), employee);

            new WfClientManager();
            WorkflowRuntime.Adapter.HandleServiceData(processId, bizObjId.ToString(), false, employee.ToString());

            Assert.Equal("3", Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployeeProcessStatus(employee));
            Assert.Equal(BizInfoHandler.StateTerminated, ProcessInstanceFactory.Instance.GetProcessInstance(bizObjId).State);
        }
    }
}
