using System;
using System.Linq;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// The designer saves a service's process (ProcessManage.Add) and publishes it (ProceDefRelease, as
    /// ServiceOperationPage does); a page's submit (e.g. the attendance bill of GetDataForClient) then finds,
    /// with ProcessManage.CheckProcess, the service's process that the employee owns and starts it for the bill.
    /// </summary>
    public class ProcessManageTests
    {
        [Fact]
        public void StartProcessStartsTheServiceProcessTheEmployeeOwnsForTheBill()
        {
            // The session's connection of the signed-in clerk (outside a request: the runtime's setting).
            Guid clerkUser = Guid.NewGuid(), service = Guid.NewGuid();
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(clerkUser.ToString(), "Clerk");
            Guid clerk = WorkflowDatabase.AddEmployee("Clerk"), manager = WorkflowDatabase.AddEmployee("Manager");
            string processId = Guid.NewGuid().ToString(), otherProcessId = Guid.NewGuid().ToString();
            WorkflowDatabase.AddUser(clerkUser, clerk);
            DbUtils.RunCommand("INSERT INTO HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn, HandlerID) VALUES (?, ?, 1, 0, 0)",
                DbUtils.MakeGuidInParam("ID", service), DbUtils.MakeNVarCharInParam("Name", "Leave bill " + service, 100));
            // Two processes of the service: the clerk owns the first, the manager the other (published).
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FServiceID, FPublishStatus) VALUES (?, 'Global', ?, 1)",
                DbUtils.MakeVarCharInParam("FProcessID", otherProcessId, 36), DbUtils.MakeVarCharInParam("FServiceID", service.ToString(), 36));
            foreach (string[] p in new[] { new[] { processId, clerk.ToString() }, new[] { otherProcessId, manager.ToString() } })
            {
                DbUtils.RunCommand("INSERT INTO HRMS_ServiceProcesses (ProcessId, OwnerId, OwnerType) VALUES (?, ?, 13)",
                    DbUtils.MakeVarCharInParam("ProcessId", p[0], 36), DbUtils.MakeVarCharInParam("OwnerId", p[1], 36));
            }

            WfClientManager clientManager = new WfClientManager();
            ProcessManage manage = new ProcessManage();
            manage.Add(connInfo, new Process
            {
                ProcessID = processId, Code = "LB", Name = "Leave bill", ServiceId = service.ToString(), CreateDate = DateTime.Today,
                ValidFrom = new DateTime(2000, 1, 1), ValidTo = new DateTime(2099, 12, 31), ProcessXml = @"<Package Id='Global' Name='Global'>
  <Applications>
    <Application Id='app-bill' Name='Bill'><ExtendedAttributes>
      <ExtendedAttribute Name='Url'>ATSManage/Bill.aspx</ExtendedAttribute>
      <ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute></ExtendedAttributes></Application>
  </Applications>
  <Participants>
    <Participant Id='p-initiator' Name='Initiator'><ParticipantType Type='Employee'/>
      <ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + clerk + @"</ExtendedAttribute></ExtendedAttributes></Participant>
    <Participant Id='p-manager' Name='Manager'><ParticipantType Type='Employee'/>
      <ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + manager + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  </Participants>
  <WorkflowProcesses>
    <WorkflowProcess Id='" + processId + @"' Name='Leave bill'>
      <ProcessHeader><Description>Leave bill</Description><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader>
      <Activities>
        <Activity Id='a-start' Name='Start' Type='start'/>
        <Activity Id='a-fill' Name='Fill in' Type='manpower'><Implementation><Tool Id='app-bill' Type='APPLICATION'/></Implementation><Performer>p-initiator</Performer></Activity>
        <Activity Id='a-manager' Name='Manager approves' Type='manpower'><Implementation><Tool Id='app-bill' Type='APPLICATION'/></Implementation><Performer>p-manager</Performer></Activity>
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
</Package>"
            });
            manage.ProceDefRelease(connInfo, processId);

            Employee employee = Employee.GetEmployee(clerk);
            string found = ProcessManage.CheckProcess(service.ToString(), employee);
            ATSFlowObjBF bill = new ATSFlowObjBF { ID = Guid.NewGuid(), ObjectName = "ATSLeaveBill" };
            string procInstId = ProcessManage.StartProcess(found, employee.Name, bill, "ATSManage/Bill.aspx?id=" + bill.ID, "Leave");

            Assert.Equal(processId, found);
            WorkItem approval = clientManager.Client.GetWorkItemListByProcInst(procInstId)
                .Single(w => w.Status == AssignmentStatus.Assigned.ToString());
            Assert.Equal(manager.ToString(), approval.ResourceId);
            Assert.Equal("a-manager", approval.ActivityDefinitionId);
        }
    }
}
