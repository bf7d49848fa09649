using System;
using System.Linq;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using Xunit;
using ProcessInstance = Kingdee.Erp.Base.Workflow.Client.ProcessInstance;
using WorkItem = Kingdee.Erp.Base.Workflow.Client.WorkItem;

namespace Workflow.Tests
{
    /// <summary>
    /// Runs processes through the client API (WfClient.GetClient, as the pages get it) on
    /// PostgreSQL: load a definition, start an instance, complete work items.
    /// </summary>
    public class ProcessRunTests
    {
        private const string ApplicationsAndParticipants = @"
  <Applications>
    <Application Id='app-leave' Name='Leave bill'><ExtendedAttributes>
      <ExtendedAttribute Name='Url'>Leave/LeaveBill.aspx</ExtendedAttribute>
      <ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute>
      <ExtendedAttribute Name='BOName'>LeaveBill</ExtendedAttribute></ExtendedAttributes></Application>
  </Applications>
  <Participants>
    <Participant Id='p-manager' Name='Manager'><ParticipantType Type='Employee'/>
      <ExtendedAttributes><ExtendedAttribute Name='ParterId'>emp-manager</ExtendedAttribute></ExtendedAttributes></Participant>
    <Participant Id='p-director' Name='Director'><ParticipantType Type='Employee'/>
      <ExtendedAttributes><ExtendedAttribute Name='ParterId'>emp-director</ExtendedAttribute></ExtendedAttributes></Participant>
  </Participants>";

        /// <summary>Start, the manager, the director, end.</summary>
        private const string Activities = @"
      <Activities>
        <Activity Id='a-start' Name='Start' Type='start'/>
        <Activity Id='a-manager' Name='Manager approves' Type='manpower'><Implementation><Tool Id='app-leave' Type='APPLICATION'/></Implementation><Performer>p-manager</Performer></Activity>
        <Activity Id='a-director' Name='Director approves' Type='manpower'><Implementation><Tool Id='app-leave' Type='APPLICATION'/></Implementation><Performer>p-director</Performer></Activity>
        <Activity Id='a-end' Name='End' Type='end'/>
      </Activities>";

        /// <summary>The activities one after the other.</summary>
        private const string TwoStepProcess = @"<Package Id='pkg-two-step' Name='Two steps'>" + ApplicationsAndParticipants + @"
  <WorkflowProcesses>
    <WorkflowProcess Id='proc-two-step' Name='Two steps'>
      <ProcessHeader><Description>Two approvals</Description></ProcessHeader>
" + Activities + @"
      <Transitions>
        <Transition Id='t-1' From='a-start' To='a-manager'/>
        <Transition Id='t-2' From='a-manager' To='a-director'/>
        <Transition Id='t-3' From='a-director' To='a-end'/>
      </Transitions>
      <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes>
    </WorkflowProcess>
  </WorkflowProcesses>
</Package>";

        /// <summary>After the manager, more than three days go to the director, otherwise to the end.</summary>
        private const string RoutedProcess = @"<Package Id='pkg-routed' Name='Routed'>" + ApplicationsAndParticipants + @"
  <WorkflowProcesses>
    <WorkflowProcess Id='proc-routed' Name='Leave'>
      <ProcessHeader><Description>Leave request</Description></ProcessHeader>
      <DataFields>
        <DataField Id='Days' Name='Days'><DataType><BasicType Type='INTEGER'/></DataType></DataField>
      </DataFields>
" + Activities + @"
      <Transitions>
        <Transition Id='t-1' From='a-start' To='a-manager'/>
        <Transition Id='t-long' From='a-manager' To='a-director'><Condition Type='CONDITION'>Days &gt; 3</Condition></Transition>
        <Transition Id='t-short' From='a-manager' To='a-end'><Condition Type='OTHERWISE'/></Transition>
        <Transition Id='t-3' From='a-director' To='a-end'/>
      </Transitions>
      <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes>
    </WorkflowProcess>
  </WorkflowProcesses>
</Package>";

        /// <summary>Fill in, then the manager; not approved (ApproveResult 0) goes back to fill in.</summary>
        private const string ReturnableProcess = @"<Package Id='pkg-back' Name='Returnable'>" + ApplicationsAndParticipants + @"
  <WorkflowProcesses>
    <WorkflowProcess Id='proc-back' Name='Returnable'>
      <ProcessHeader><Description>Bill with a return</Description></ProcessHeader>
      <DataFields>
        <DataField Id='ApproveResult' Name='ApproveResult'><DataType><BasicType Type='INTEGER'/></DataType></DataField>
      </DataFields>
      <Activities>
        <Activity Id='a-start' Name='Start' Type='start'/>
        <Activity Id='a-fill' Name='Fill in' Type='manpower'><Implementation><Tool Id='app-leave' Type='APPLICATION'/></Implementation><Performer>p-director</Performer></Activity>
        <Activity Id='a-manager' Name='Manager approves' Type='manpower'><Implementation><Tool Id='app-leave' Type='APPLICATION'/></Implementation><Performer>p-manager</Performer></Activity>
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

        private static WorkItem[] OpenItems(WfClient client, string procInstId)
        {
            return client.GetWorkItemListByProcInst(procInstId)
                .Where(w => w.Status == AssignmentStatus.Assigned.ToString() || w.Status == AssignmentStatus.Accepted.ToString()).ToArray();
        }

        [Fact]
        public void CompletingTheFirstWorkItemAssignsTheSecondActivity()
        {
            TestAdapter adapter = WorkflowDatabase.Connect();
            WfClient client = WfClient.GetClient(InvokeType.Assembly);
            client.LoadXpdlDocument(TwoStepProcess);

            ProcessInstance instance = client.CreateProcessInstance("pkg-two-step", "proc-two-step");
            client.StartProcessInstance(instance.Id);

            WorkItem[] first = OpenItems(client, instance.Id);
            Assert.Single(first);
            Assert.Equal("emp-manager", first[0].ResourceId);
            Assert.Equal("a-manager", first[0].ActivityDefinitionId);

            first[0].Complete();

            WorkItem[] second = OpenItems(client, instance.Id);
            Assert.Single(second);
            Assert.Equal("emp-director", second[0].ResourceId);
            Assert.Equal("a-director", second[0].ActivityDefinitionId);
            Assert.Equal(AssignmentStatus.Completed.ToString(), client.GetWorkItem(first[0].Id).Status);
            Assert.Contains("emp-director", adapter.PushedTo);
        }

        /// <summary>
        /// A process as the appraisal wizard (CreateEvateProcessWizard_confirm) writes it: participants with the id
        /// as an attribute, a route between the steps, an approval application without a URL; relations by code.
        /// </summary>
        [Fact]
        public void AProcessOfTheAppraisalWizardPassesItsRouteToTheNextStep()
        {
            WorkflowDatabase.Connect();
            WfClient client = WfClient.GetClient(InvokeType.Assembly);
            client.LoadXpdlDocument(@"<Package Id='pkg-wizard' Name='Wizard'><Applications><Application Id='app-approve' Name='Approve'><ExtendedAttributes>
  <ExtendedAttribute Name='Operate' IsStatic='False'>Approve</ExtendedAttribute></ExtendedAttributes></Application></Applications>
  <Participants><Participant Name='Manager' ParterId='emp-manager' Id='p-m'><ParticipantType Type='HUMAN'/></Participant>
    <Participant Name='Director' ParterId='emp-director' Id='p-d'><ParticipantType Type='HUMAN'/></Participant></Participants>
  <WorkflowProcesses><WorkflowProcess Id='proc-wizard' Name='Wizard'><Activities>
    <Activity Id='a-start' Name='Start' Type='start'/>
    <Activity Id='a-manager' Name='Self' Type='manpower'><Implementation><Tool Id='app-approve' Type='APPLICATION'/></Implementation><Performer>p-m</Performer></Activity>
    <Activity Id='a-route' Name='Route' Type='router'><Route/><StartMode><Automatic>Automatic</Automatic></StartMode><FinishMode><Automatic>Automatic</Automatic></FinishMode></Activity>
    <Activity Id='a-director' Name='Superior' Type='manpower'><Implementation><Tool Id='app-approve' Type='APPLICATION'/></Implementation><Performer>p-d</Performer></Activity>
    <Activity Id='a-end' Name='End' Type='end'/></Activities>
  <Transitions><Transition Id='t-1' From='a-start' To='a-manager'/><Transition Id='t-2' From='a-manager' To='a-route'/>
    <Transition Id='t-3' From='a-route' To='a-director'/><Transition Id='t-4' From='a-director' To='a-end'/></Transitions>
  </WorkflowProcess></WorkflowProcesses></Package>");

            ProcessInstance instance = client.CreateProcessInstance("pkg-wizard", "proc-wizard");
            client.StartProcessInstance(instance.Id);
            OpenItems(client, instance.Id).Single().Complete();

            WorkItem next = OpenItems(client, instance.Id).Single();
            Assert.Equal("emp-director", next.ResourceId);
            Assert.Equal("a-director", next.ActivityDefinitionId);

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(@"<Participant Name='直接上级' ParterId='5DB0E580-29A2-443C-BBBC-0AAE3EA11FA3' Id='p-r'><ParticipantType Type='RELATION'/><ExtendedAttributes>
  <ExtendedAttribute Name='referenceObjId'>ProcessInitator</ExtendedAttribute><ExtendedAttribute name='referenceType'>ProcessInitator</ExtendedAttribute>
  <ExtendedAttribute Name='relationType'>4</ExtendedAttribute></ExtendedAttributes></Participant>");
            Kingdee.Erp.Base.Workflow.Model.Participant relation = new Kingdee.Erp.Base.Workflow.Model.Participant(doc.DocumentElement);
            Assert.Equal("Supervisor", relation.RelationType.ToString());
            Assert.Equal(Kingdee.Erp.Base.Workflow.Model.RelationRefercenceType.PerformerByRelation, relation.RefercenceType);
        }

        [Fact]
        public void TheTransitionConditionRoutesTheProcess()
        {
            WorkflowDatabase.Connect();
            WfClient client = WfClient.GetClient(InvokeType.Assembly);
            client.LoadXpdlDocument(RoutedProcess);

            ProcessInstance longLeave = client.CreateProcessInstance("pkg-routed", "proc-routed");
            client.SetProcessInstanceContextItemValue(longLeave.Id, "Days", 5);
            client.StartProcessInstance(longLeave.Id);
            client.CompleteAssignment(OpenItems(client, longLeave.Id).Single().Id);

            ProcessInstance shortLeave = client.CreateProcessInstance("pkg-routed", "proc-routed");
            client.SetProcessInstanceContextItemValue(shortLeave.Id, "Days", 2);
            client.StartProcessInstance(shortLeave.Id);
            client.CompleteAssignment(OpenItems(client, shortLeave.Id).Single().Id);

            Assert.Equal("emp-director", OpenItems(client, longLeave.Id).Single().ResourceId);
            Assert.Empty(OpenItems(client, shortLeave.Id));
            Assert.Equal("closed.completed", client.GetProcessInstance(shortLeave.Id).State);
        }

        /// <summary>
        /// The receivers that the process page adds (ProcessOverReceiver, AddProcessOverReceiver) are told when the
        /// process ends as the engine reads their condition: a terminated process is not passed.
        /// </summary>
        [Fact]
        public void ATerminatedProcessIsReportedToTheReceiversOfNotPassedOnly()
        {
            TestAdapter adapter = WorkflowDatabase.Connect();
            // The facade's DbUtils reads the connection from the thread's slot, as WebDbSetting does.
            System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("ConnectionString"), Environment.GetEnvironmentVariable("HR_DB_CONNECTION"));
            WfClient client = WfClient.GetClient(InvokeType.Assembly);
            string processId = Guid.NewGuid().ToString();
            client.LoadXpdlDocument(TwoStepProcess.Replace("proc-two-step", processId));
            Guid notPassed = Guid.NewGuid(), passed = Guid.NewGuid(), all = Guid.NewGuid();
            ProcessOverReceiver.CreateRecord(new Guid(processId), notPassed, ReceiverTypes.Employee, Conditions.NotAgree, 0);
            ProcessOverReceiver.CreateRecord(new Guid(processId), passed, ReceiverTypes.Employee, Conditions.Agree, 0);
            ProcessOverReceiver.CreateRecord(new Guid(processId), all, ReceiverTypes.Employee, Conditions.All, 0);
            ProcessInstance instance = client.CreateProcessInstance("pkg-two-step", processId);
            client.SetProcessInstanceContextItemValue(instance.Id, "@BizObjId", Guid.NewGuid().ToString());
            client.StartProcessInstance(instance.Id);

            Kingdee.Erp.Base.Workflow.Enactment.WfFactory.GetWfProcess(instance.Id).Terminate();

            Assert.Contains(notPassed.ToString(), adapter.SentTo);
            Assert.Contains(all.ToString(), adapter.SentTo);
            Assert.DoesNotContain(passed.ToString(), adapter.SentTo);
        }

        [Fact]
        public void AReassignedWorkItemGoesToTheNewResourceAndCannotBeReassignedAgain()
        {
            WorkflowDatabase.Connect();
            WfClient client = WfClient.GetClient(InvokeType.Assembly);
            client.LoadXpdlDocument(TwoStepProcess);
            ProcessInstance instance = client.CreateProcessInstance("pkg-two-step", "proc-two-step");
            client.StartProcessInstance(instance.Id);
            WorkItem managers = OpenItems(client, instance.Id).Single();

            string clerksId = client.ReassignWorkItem(managers.Id, "emp-clerk");

            WorkItem clerks = OpenItems(client, instance.Id).Single();
            Assert.Equal(clerksId, clerks.Id);
            Assert.Equal("emp-clerk", clerks.ResourceId);
            Assert.Equal(AssignmentStatus.Canceled.ToString(), client.GetWorkItem(managers.Id).Status);
            Assert.Throws<Kingdee.Erp.Base.Workflow.WfException>(() => client.ReassignWorkItem(managers.Id, "emp-director"));
        }

        /// <summary>
        /// ChooseBackActivity lists, for the manager's activity, the activities that its not-approved transition
        /// leads back to and that were done, with who did them.
        /// </summary>
        [Fact]
        public void TheBackActivitiesOfAnApprovalAreTheDoneActivitiesItsNotApprovedTransitionLeadsTo()
        {
            WorkflowDatabase.Connect();
            WfClient client = WfClient.GetClient(InvokeType.Assembly);
            client.LoadXpdlDocument(ReturnableProcess);
            ProcessInstance instance = client.CreateProcessInstance("pkg-back", "proc-back");
            client.StartProcessInstance(instance.Id);
            OpenItems(client, instance.Id).Single().Complete();
            WorkItem managers = OpenItems(client, instance.Id).Single();
            client.SetProcessInstanceContextItemValue(instance.Id, "ApproveResult", 1);

            System.Data.DataTable back = client.GetIncomingActivityInstance(managers.ActivityInstanceId);

            System.Data.DataRow row = Assert.Single(back.Select());
            Assert.Equal("a-fill", row["FActivityDefId"]);
            Assert.Equal("emp-director", row["FResourceId"]);
            // Reading them leaves the process's ApproveResult as it was: the approved item still ends the process.
            managers.Complete();
            Assert.Equal(1, client.GetProcessInstanceContextItemValue(instance.Id, "ApproveResult"));
            Assert.Equal("closed.completed", client.GetProcessInstance(instance.Id).State);
        }

        /// <summary>
        /// The next activity that the user picks (KDBasePage.ShowNextActivity, GetSelectedActivityInfo's "id|count")
        /// is the way on that CompleteAssignment takes: the approval's other way, to the end, is left.
        /// </summary>
        [Fact]
        public void CompletingWithAChosenNextActivityRoutesToIt()
        {
            // AssignmentManager's static constructor hands the runtime the HR adapter: run it before the test's.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AssignmentManager).TypeHandle);
            WorkflowDatabase.Connect();
            WfClient client = WfClient.GetClient(InvokeType.Assembly);
            // After the manager the process splits (AND) to the director and to the end.
            client.LoadXpdlDocument(TwoStepProcess.Replace("pkg-two-step", "pkg-choose").Replace("proc-two-step", "proc-choose")
                .Replace("<Performer>p-manager</Performer>", "<Performer>p-manager</Performer><TransitionRestrictions><TransitionRestriction><Split Type='AND'/></TransitionRestriction></TransitionRestrictions>")
                .Replace("<Transition Id='t-3' From='a-director' To='a-end'/>",
                    "<Transition Id='t-3' From='a-director' To='a-end'/><Transition Id='t-4' From='a-manager' To='a-end'/>"));
            ProcessInstance instance = client.CreateProcessInstance("pkg-choose", "proc-choose");
            client.StartProcessInstance(instance.Id);
            WorkItem managers = OpenItems(client, instance.Id).Single();

            AssignmentManager.CompleteAssignment(managers.Id, Guid.NewGuid().ToString(), "LeaveBill", "a-director|1", "");

            Assert.Equal("a-director", OpenItems(client, instance.Id).Single().ActivityDefinitionId);
            Assert.Equal("open.running", client.GetProcessInstance(instance.Id).State);
        }

        /// <summary>
        /// The approver's submit (AssignmentManager.SubmitAssignment, as the approval pages and services call it):
        /// not approved, back to the activity chosen in ChooseBackActivity; approved, on to the end.
        /// </summary>
        [Fact]
        public void ANotApprovedItemGoesBackToTheChosenActivityAndAnApprovedOneEndsTheProcess()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AssignmentManager).TypeHandle);
            WorkflowDatabase.Connect();
            WfClient client = WfClient.GetClient(InvokeType.Assembly);
            client.LoadXpdlDocument(ReturnableProcess);
            ProcessInstance instance = client.CreateProcessInstance("pkg-back", "proc-back");
            client.StartProcessInstance(instance.Id);
            OpenItems(client, instance.Id).Single().Complete();
            System.Collections.ArrayList next;
            bool allFollowed;
            string noHandler;

            AssignmentManager.SubmitAssignment(OpenItems(client, instance.Id).Single().Id, 0, "a-fill|1", out next, out allFollowed, out noHandler);
            WorkItem returned = OpenItems(client, instance.Id).Single();
            Assert.Equal("a-fill", returned.ActivityDefinitionId);
            Assert.Equal("emp-director", returned.ResourceId);

            returned.Complete();
            AssignmentManager.SubmitAssignment(OpenItems(client, instance.Id).Single().Id, 1, "", out next, out allFollowed, out noHandler);
            Assert.Equal("closed.completed", client.GetProcessInstance(instance.Id).State);
        }
    }
}
