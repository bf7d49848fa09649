using System;
using System.Data;
using System.Linq;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Xunit;
using Process = Kingdee.Erp.Base.Workflow.Process;
using ProcessInstance = Kingdee.ERP.HRMS.Base.Workflow.ProcessInstance;
using ActivityInstance = Kingdee.ERP.HRMS.Base.Workflow.ActivityInstance;

namespace Workflow.Tests
{
    /// <summary>
    /// The yearly HR plan of a unit through the workflow, as OrganizationalManage/PositionPlanManage does it (the page checks
    /// the licence, so its facade calls are run here): a process of the plan's service (753AC3D9…) saved and published, owned
    /// by the company; the plan submitted by the employee of the department (lbnConfirm) and approved through the HRMS
    /// workflow wrapper (lbnAgree), its positions marked submitted (1), then approved (2).
    /// </summary>
    public class PositionPlanProcessTests
    {
        private const string Service = "753AC3D9-0190-4C87-8020-8933F78F62E9", Company = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0101",
            Department = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0102", Clerk = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301",
            Post = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0201";

        [Fact]
        public void A_units_plan_submitted_and_approved_ends_its_process_and_is_marked_approved()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0002", "employee");
            Guid manager = WorkflowDatabase.AddEmployee("规划审批人"), managerUser = Guid.NewGuid();
            WorkflowDatabase.AddUser(managerUser, manager);
            string processId = Guid.NewGuid().ToString();
            new ProcessManage().Add(connInfo, new Process
            {
                ProcessID = processId, Code = "HRPLAN", Name = "年度人力规划审批", ServiceId = Service, CreateDate = DateTime.Today,
                ValidFrom = new DateTime(2000, 1, 1), ValidTo = new DateTime(2099, 12, 31), AuthorID = connInfo.UserID,
                ProcessXml = "<Package Id='Global' Name='Global'><Applications><Application Id='app' Name='Plan'><ExtendedAttributes>"
                    + "<ExtendedAttribute Name='Url'>OrganizationalManage/PositionPlanManage.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute>"
                    + "</ExtendedAttributes></Application></Applications><Participants>"
                    + "<Participant Id='p-clerk' Name='Clerk'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + Clerk + "</ExtendedAttribute></ExtendedAttributes></Participant>"
                    + "<Participant Id='p-manager' Name='Manager'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + manager + "</ExtendedAttribute></ExtendedAttributes></Participant>"
                    + "</Participants><WorkflowProcesses><WorkflowProcess Id='" + processId + "' Name='年度人力规划审批'><ProcessHeader><Description>规划</Description>"
                    + "<ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader><Activities><Activity Id='a-start' Name='Start' Type='start'/>"
                    + "<Activity Id='a-fill' Name='Fill' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p-clerk</Performer></Activity>"
                    + "<Activity Id='a-approve' Name='Approve' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p-manager</Performer></Activity>"
                    + "<Activity Id='a-end' Name='End' Type='end'/></Activities><Transitions><Transition Id='t1' From='a-start' To='a-fill'/>"
                    + "<Transition Id='t2' From='a-fill' To='a-approve'/><Transition Id='t3' From='a-approve' To='a-end'/></Transitions>"
                    + "<ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes></WorkflowProcess></WorkflowProcesses></Package>"
            });
            new ProcessManage().ProceDefRelease(connInfo, processId);
            ServiceDB.AddProcessOwner(connInfo, processId, Company, 15);
            Position.ImportHRPlan(new Guid(Post), DateTime.Today.Year, 2);

            // lbnConfirm: the process the submitter owns for the plan's service, started for the unit; the plan is submitted.
            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(new Guid(Department));
            Assert.Equal(processId, ProcessManage.CheckProcess(Service, Employee.GetEmployee(new Guid(Clerk))));
            string instanceId = ProcessManage.StartProcess(processId, "张三", unit, "OrganizationalManage/PositionPlanManage.aspx?UnitCode=" + unit.Code, "[人事部]年度人力规划的申请");
            foreach (DataRow row in Position.GetPositionPlanInfo(unit.Code).Rows)
                Position.SetHrPlanCheckStatus((Guid)row["PositionID"], 1);

            // lbnAgree: the approver's activity completed; with no activity left the process is completed and the plan approved.
            ProcessInstance instance = ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(instanceId));
            ActivityInstance approval = instance.GetActiveActivityInstance();
            Assert.Equal("a-approve", approval.ActivityId);
            Assert.Equal(managerUser, approval.WorkItems[0].Participants[0].ID);
            Assert.Equal("1", Position.GetPositionPlanInfo(unit.Code).Rows[0]["CheckStatus"].ToString());
            approval.Complete(true);
            if (!instance.IsCompleted)
                approval.InsuranceTrans(true);
            Assert.Null(instance.GetActiveActivityInstance());
            instance.InsuranceComplete();
            foreach (DataRow row in Position.GetPositionPlanInfo(unit.Code).Rows)
                Position.SetHrPlanCheckStatus((Guid)row["PositionID"], 2);

            Assert.True(ProcessInstanceFactory.Instance.GetProcessInstance(new Guid(instanceId)).IsCompleted);
            DataRow plan = Position.GetPositionPlanInfo(unit.Code).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "人事专员", "总公司", "人事部", 2, "2" },
                new object[] { plan["PositionName"], plan["CompanyName"], plan["DepartmentName"], plan["M12"], plan["CheckStatus"].ToString() });
        }
    }
}
