using System;
using System.Linq;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;
using ProcessInstance = Kingdee.ERP.HRMS.Base.Workflow.ProcessInstance;
using ActivityInstance = Kingdee.ERP.HRMS.Base.Workflow.ActivityInstance;
using WorkItem = Kingdee.Erp.Base.Workflow.Client.WorkItem;

namespace Workflow.Tests
{
    /// <summary>
    /// The approval form (MultiApproveUI/ClientGetData's submit): the approver's record (MultiApprove, the business object
    /// of the wizard's approval application) is written and the work item submitted with it (AssignmentManager); the engine
    /// takes its opinion (FApproveOpinion) as ApproveResult, and the definition goes the way the result names.
    /// </summary>
    public class ApprovalFormTests
    {
        private Guid m_clerk, m_manager, m_clerkUser, m_managerUser;
        private KDConnectionInfo m_connInfo;

        private string StartProcess()
        {
            m_clerkUser = Guid.NewGuid(); m_managerUser = Guid.NewGuid();
            m_connInfo = WorkflowDatabase.ConnectAs(m_managerUser.ToString(), "Manager");
            m_clerk = WorkflowDatabase.AddEmployee("Clerk"); m_manager = WorkflowDatabase.AddEmployee("Manager");
            WorkflowDatabase.AddUser(m_clerkUser, m_clerk);
            WorkflowDatabase.AddUser(m_managerUser, m_manager);
            string processId = Guid.NewGuid().ToString();
            WfClient client = new WfClientManager().Client;
            string xpdl = @"<Package Id='Global' Name='Global'>
  <Applications>
    <Application Id='app-approve' Name='Approve'><ExtendedAttributes>
      <ExtendedAttribute Name='Url'>workflow/multiapprove/multiapprove.aspx?BOT=MultiApprove&amp;ShowBill=true</ExtendedAttribute>
      <ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute><ExtendedAttribute Name='BusinessObjectName'>MultiApprove</ExtendedAttribute></ExtendedAttributes>
      <FormalParameters>
        <FormalParameter Id='p-bill' Name='BillId' Mode='In' Index='0'/><FormalParameter Id='p-url' Name='BillUrl' Mode='In' Index='1'/>
        <FormalParameter Id='MultiApprove_fApproveOpinion' Mode='Out' Index='2' RefObj='MultiApprove' RefObjProperty='fApproveOpinion'/>
      </FormalParameters></Application>
  </Applications>
  <Participants>
    <Participant Id='p-clerk' Name='Clerk'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + m_clerk + @"</ExtendedAttribute></ExtendedAttributes></Participant>
    <Participant Id='p-manager' Name='Manager'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + m_manager + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  </Participants>
  <WorkflowProcesses>
    <WorkflowProcess Id='" + processId + @"' Name='Request'>
      <ProcessHeader><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader>
      <DataFields><DataField Id='ApproveResult' Name='ApproveResult'><DataType><BasicType Type='INTEGER'/></DataType></DataField></DataFields>
      <Activities>
        <Activity Id='a-start' Name='Start' Type='start'/>
        <Activity Id='a-fill' Name='Fill in' Type='manpower'><Implementation><Tool Id='app-approve' Type='APPLICATION'><ActualParameters><ActualParameter>ID</ActualParameter><ActualParameter>Fill in_url</ActualParameter><ActualParameter>ApproveResult</ActualParameter></ActualParameters></Tool></Implementation><Performer>p-clerk</Performer></Activity>
        <Activity Id='a-approve' Name='Approve' Type='manpower'><Implementation><Tool Id='app-approve' Type='APPLICATION'><ActualParameters><ActualParameter>ID</ActualParameter><ActualParameter>Fill in_url</ActualParameter><ActualParameter>ApproveResult</ActualParameter></ActualParameters></Tool></Implementation><Performer>p-manager</Performer></Activity>
        <Activity Id='a-end' Name='End' Type='end'/>
      </Activities>
      <Transitions>
        <Transition Id='t-1' From='a-start' To='a-fill'/><Transition Id='t-2' From='a-fill' To='a-approve'/>
        <Transition Id='t-pass' From='a-approve' To='a-end'><Condition Type='CONDITION'>ApproveResult == 1</Condition></Transition>
        <Transition Id='t-back' From='a-approve' To='a-fill'><Condition Type='CONDITION'>ApproveResult == 0</Condition></Transition>
      </Transitions>
      <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes>
    </WorkflowProcess>
  </WorkflowProcesses>
</Package>";
            client.LoadXpdlDocument(xpdl);
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FName, FPublishStatus, FProcessXml) VALUES (?, 'Global', 'Request', 1, ?)",
                DbUtils.MakeVarCharInParam("FProcessID", processId, 36), DbUtils.MakeTextInParam("FProcessXml", xpdl));
            Kingdee.Erp.Base.Workflow.Client.ProcessInstance instance = client.CreateProcessInstance("Global", processId);
            instance.Start();
            return instance.Id;
        }

        private WorkItem OpenItem(string procInstId)
        {
            return new WfClientManager().Client.GetWorkItemListByProcInst(procInstId).Single(w => w.Status == AssignmentStatus.Assigned.ToString());
        }

        /// <summary>The form's submit: the approver's record, then the work item submitted with it.</summary>
        private void Submit(string procInstId, int opinion, string cause)
        {
            WorkItem item = OpenItem(procInstId);
            MultiApprove approve = new MultiApprove(m_connInfo)
            {
                ID = Guid.NewGuid().ToString(), BillId = procInstId, Name = "Request", Url = "request", ActivityDefId = item.ActivityDefinitionId
            };
            approve.Approve(item.ResourceName, m_managerUser.ToString(), opinion, false, cause, true);
            Assert.True(AssignmentManager.SubmitAssignment(m_connInfo, approve, item.ResourceId, item.ResourceName, "Approve", item.Id, "", "", ""));
        }

        [Fact]
        public void DisagreeingSendsTheBillBackToFillInAndAgreeingEndsIt()
        {
            string procInstId = StartProcess();
            Submit(procInstId, 1, "filled in");

            Submit(procInstId, 0, "too dear");
            Assert.Equal("a-fill", OpenItem(procInstId).ActivityDefinitionId);
            Assert.Equal(1, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT FIsRejected FROM T_WF_MultiApprove WHERE FBillId = ? AND FCause = 'too dear'",
                DbUtils.MakeVarCharInParam("FBillId", procInstId, 36))));

            Submit(procInstId, 1, "filled in again");
            Submit(procInstId, 1, "agreed");
            Assert.Equal("closed.completed", new WfClientManager().Client.GetProcessInstance(procInstId).State);
        }

        /// <summary>
        /// The status page (ShowProcessInsStatus): each activity of the definition with its instance, its handlers and how it
        /// was handled; an activity not yet run shows the users its participants name.
        /// </summary>
        [Fact]
        public void TheStatusShowsEachActivityWithItsHandlersAndResult()
        {
            string procInstId = StartProcess();
            Submit(procInstId, 1, "filled in");

            ProcessInstance instance = ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(procInstId));
            Activity fill = instance.Definition.StartActivity.PostActivities[0];
            Activity approve = fill.PostActivities[0];
            Activity end = instance.Definition.Activities["a-end"];
            ActivityInstance filled = instance.GetActivityInstance(fill);
            Assert.True(filled.IsComplated);
            Assert.Equal(m_clerkUser, filled.Actors[0].ID);
            Assert.Equal("同意", filled.TranslateOperationType());
            ActivityInstance approving = instance.GetActivityInstance(approve);
            Assert.False(approving.IsComplated);
            Assert.Equal(m_managerUser, approving.WorkItems[0].Participants[0].ID);
            Assert.Null(instance.GetActivityInstance(end));
            Assert.Equal(m_managerUser, ParticipantUtils.GetUserList(approve.Participants, approve, instance, true)[0].ID);
        }
    }
}
