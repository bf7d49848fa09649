using System;
using System.Linq;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.HR_SLBF;
using Kingdee.HR_SLBF.SLSystemBF;
using Xunit;
using DefaultDbSetting = Kingdee.Erp.Base.Workflow.Common.DefaultDbSetting;

namespace Salary.Tests
{
    /// <summary>
    /// A wage bill's approval step submitted as WfSLWageApply's resubmit does it (AssignmentSubmit: operation EditFixedBill, the
    /// bill as business object WfSalaryBill).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class WfSLBillApprovalTests
    {
        public WfSLBillApprovalTests()
        {
            TestDatabase.Connect();
        }

        // A process of two steps for one employee, of a process service, made and published as the designer's save and ReleaseTip do; the
        // bill started on it waits in the approval step, and the approver's submit ends the process.
        [Fact]
        public void Submitted_wage_bill_is_approved_and_its_process_ends()
        {
            SalarySetup s = new SalarySetup();
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            KDConnectionInfo connInfo = new KDConnectionInfo
            {
                ConnectionString = cs, UserID = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0002", UserName = "employee",
                RepositoryConnInfo = new KDConnectionInfo { ConnectionString = cs }
            };
            WorkflowRuntime.DbSetting = new DefaultDbSetting(connInfo);
            // The process's service, as the process service page creates one.
            Guid service = Guid.NewGuid();
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand("INSERT INTO HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn) VALUES (?, ?, 1, 0)",
                Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("ID", service), Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("Name", s.Code + "审批", 100));
            string processId = Guid.NewGuid().ToString(), fill = Guid.NewGuid().ToString(), approve = Guid.NewGuid().ToString();
            string xpdl = "<Package Id='Global' Name='Global'><Applications><Application Id='app' Name='Bill'><ExtendedAttributes>"
                + "<ExtendedAttribute Name='Url'>SLSystem/WfSLWageApply.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute>"
                + "</ExtendedAttributes></Application></Applications><Participants><Participant Id='p' Name='Employee'><ParticipantType Type='Employee'/>"
                + "<ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + s.Employees[1] + "</ExtendedAttribute></ExtendedAttributes></Participant></Participants>"
                + "<WorkflowProcesses><WorkflowProcess Id='" + processId + "' Name='薪酬申请审批'><ProcessHeader><Description>定薪</Description><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader><Activities>"
                + "<Activity Id='start' Name='Start' Type='start'/>"
                + "<Activity Id='" + fill + "' Name='Fill' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p</Performer></Activity>"
                + "<Activity Id='" + approve + "' Name='Approve' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p</Performer></Activity>"
                + "<Activity Id='end' Name='End' Type='end'/></Activities><Transitions><Transition Id='t1' From='start' To='" + fill + "'/>"
                + "<Transition Id='t2' From='" + fill + "' To='" + approve + "'/><Transition Id='t3' From='" + approve + "' To='end'/></Transitions>"
                + "<ExtendedAttributes><ExtendedAttribute Name='StartActivity'>start</ExtendedAttribute></ExtendedAttributes></WorkflowProcess></WorkflowProcesses></Package>";
            new ProcessManage().Add(connInfo, new Process
            {
                ProcessID = processId, Code = s.Code, Name = "薪酬申请审批", ServiceId = service.ToString(), CreateDate = DateTime.Today,
                ValidFrom = new DateTime(2000, 1, 1), ValidTo = new DateTime(2099, 12, 31), AuthorID = connInfo.UserID, ProcessXml = xpdl
            });
            new ProcessManage().ProceDefRelease(connInfo, processId);

            WfSLBill bill = new WfSLBill();
            bill.ID = Guid.NewGuid();
            bill.Subject = s.Code;
            bill.VersionID = s.SchemeID;
            bill.ServiceType = 1;
            bill.Working = 1;
            bill.Save();
            string procInst = ProcessManage.StartProcess(processId, s.Code + "员工0", bill, "SLSystem/WfSLWageApply.aspx?Working=1&BillID=" + bill.ID, "定薪审批申请：" + s.Code);
            bill.SetStatus(2);
            WfClientManager manager = new WfClientManager();
            WorkItem item = manager.Client.GetWorkItemListByProcInst(procInst).Single(w => w.Status == AssignmentStatus.Assigned.ToString());

            Assert.True(AssignmentManager.SubmitAssignment(connInfo, null, s.Employees[1].ToString(), item.ResourceName, "EditFixedBill", item.Id,
                bill.ID.ToString(), "WfSalaryBill", "", "", ""));
            Assert.DoesNotContain(manager.Client.GetWorkItemListByProcInst(procInst), w => w.Status == AssignmentStatus.Assigned.ToString());
        }
    }
}
