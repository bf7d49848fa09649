using System;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Base.Workflow;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;
using ProcessInstance = Kingdee.ERP.HRMS.Base.Workflow.ProcessInstance;
using ActivityInstance = Kingdee.ERP.HRMS.Base.Workflow.ActivityInstance;

namespace Workflow.Tests
{
    /// <summary>
    /// The HRMS workflow wrapper (Kingdee.ERP.HRMS.Base.Workflow: Process, ProcessInstance, ActivityInstance) as the
    /// appraisal service and the approval pages use it, over the engine with the HR adapter: a process created and
    /// started from its definition, its activities completed with an approval result that picks the way on.
    /// </summary>
    public class HrmsProcessTests
    {
        [Fact]
        public void AnApprovalResultTakesTheProcessBackToFillInOrToItsEnd()
        {
            Guid clerkUser = Guid.NewGuid(), managerUser = Guid.NewGuid();
            WorkflowDatabase.ConnectAs(clerkUser.ToString(), "Clerk");
            Guid clerk = WorkflowDatabase.AddEmployee("Clerk"), manager = WorkflowDatabase.AddEmployee("Manager");
            WorkflowDatabase.AddUser(clerkUser, clerk);
            WorkflowDatabase.AddUser(managerUser, manager);
            string processId = Guid.NewGuid().ToString();
            string xpdl = @"<Package Id='Global' Name='Global'>
  <Applications>
    <Application Id='app-form' Name='Form'><ExtendedAttributes>
      <ExtendedAttribute Name='Url'>Appraisal/ObjectiveAppraisalForm.aspx</ExtendedAttribute>
      <ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute></ExtendedAttributes></Application>
  </Applications>
  <Participants>
    <Participant Id='p-clerk' Name='Clerk'><ParticipantType Type='Employee'/>
      <ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + clerk + @"</ExtendedAttribute></ExtendedAttributes></Participant>
    <Participant Id='p-manager' Name='Manager'><ParticipantType Type='Employee'/>
      <ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + manager + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  </Participants>
  <WorkflowProcesses>
    <WorkflowProcess Id='" + processId + @"' Name='Appraisal'>
      <ProcessHeader><Description>Appraisal</Description><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader>
      <DataFields>
        <DataField Id='ApproveResult' Name='ApproveResult'><DataType><BasicType Type='INTEGER'/></DataType></DataField>
      </DataFields>
      <Activities>
        <Activity Id='a-start' Name='Start' Type='start'/>
        <Activity Id='a-fill' Name='Fill in' Type='manpower'><Implementation><Tool Id='app-form' Type='APPLICATION'/></Implementation><Performer>p-clerk</Performer></Activity>
        <Activity Id='a-manager' Name='Manager approves' Type='manpower'><Implementation><Tool Id='app-form' Type='APPLICATION'/></Implementation><Performer>p-manager</Performer></Activity>
        <Activity Id='a-end' Name='End' Type='end'/>
      </Activities>
      <Transitions>
        <Transition Id='t-1' From='a-start' To='a-fill'/>
        <Transition Id='t-2' From='a-fill' To='a-manager'/>
        <Transition Id='t-pass' From='a-manager' To='a-end'><Condition Type='CONDITION'>ApproveResult == 1</Condition></Transition>
        <Transition Id='t-back' From='a-manager' To='a-fill'><Condition Type='CONDITION'>ApproveResult == 0</Condition></Transition>
      </Transitions>
      <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes>
    </WorkflowProcess>
  </WorkflowProcesses>
</Package>";
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FName, FProcessXml, FPublishStatus) VALUES (?, 'Global', 'Appraisal', ?, 1)",
                DbUtils.MakeVarCharInParam("FProcessID", processId, 36), DbUtils.MakeTextInParam("FProcessXml", xpdl));
            new WfClientManager().Client.LoadXpdlDocument(xpdl);

            Process process = ProcessFactory.Instance.GetProcess(new Guid(processId));
            Assert.Equal("a-fill", process.StartActivity.PostActivities[0].Id);
            ProcessInstance instance = process.CreateProcessInstance();
            instance.Start(false);
            ActivityInstance fill = instance.CreateStartActivityInstance();
            fill.Active();
            Assert.Equal("a-fill", fill.ActivityId);

            fill.Complete(true);
            ActivityInstance approval = instance.GetActiveActivityInstance();
            Assert.Equal("a-manager", approval.ActivityId);
            Assert.Equal(managerUser, approval.WorkItems[0].Participants[0].ID);
            Assert.Equal(managerUser, approval.PreActors[0].ID);

            approval.Complete(false);
            ActivityInstance again = instance.GetActiveActivityInstance();
            Assert.Equal("a-fill", again.ActivityId);
            Assert.False(instance.IsCompleted);
            Assert.Equal(managerUser, approval.Actors[0].ID);

            again.Complete(true);
            instance.GetActiveActivityInstance().Complete(true);
            Assert.True(instance.IsCompleted);
            Assert.Null(instance.GetActiveActivityInstance());
            Assert.Equal(new Guid(processId), ProcessInstanceFactory.Instance.GetProcessInstance(instance.Id).ProcessId);
            Assert.Equal(instance.Id, ActivityInstanceFactory.Instance.GetActivityInstance(fill.Id).ProcessInstance.Id);
        }
    }
}
