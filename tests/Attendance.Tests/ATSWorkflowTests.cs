using System;
using System.Data;
using System.Linq;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;
using DefaultDbSetting = Kingdee.Erp.Base.Workflow.Common.DefaultDbSetting;

namespace Attendance.Tests
{
    /// <summary>
    /// An overtime bill submitted to a published process as GetDataForClient.aspx does it (SubmitATSFlowData:
    /// ProcessManage.StartProcess with the ATSFlowObjBF of the sub-bill) and approved (SubmitByChooseNext:
    /// AssignmentManager.CompleteAssignment to the end activity).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ATSWorkflowTests
    {
        [Fact]
        public void Overtime_bill_is_submitted_to_the_process_and_its_approval_ends_the_process()
        {
            TestDatabase.Connect();
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            KDConnectionInfo connInfo = new KDConnectionInfo
            {
                ConnectionString = cs, UserID = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0002", UserName = "employee",
                RepositoryConnInfo = new KDConnectionInfo { ConnectionString = cs }
            };
            WorkflowRuntime.DbSetting = new DefaultDbSetting(connInfo);
            Guid emp = Guid.NewGuid(), bill = Guid.NewGuid(), service = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_Services (ID, Name, IsUseWorkflow) VALUES (?, '考勤加班申请', 1)", DbUtils.MakeGuidInParam("ID", service));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, '加班审批员工', 1)",
                DbUtils.MakeGuidInParam("EM_ID", emp), DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("E"), 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("EmID", emp), DbUtils.MakeGuidInParam("PositionID", Guid.NewGuid()));
            string processId = Guid.NewGuid().ToString(), fill = Guid.NewGuid().ToString(), approve = Guid.NewGuid().ToString(), end = Guid.NewGuid().ToString();
            string xpdl = "<Package Id='Global' Name='Global'><Applications><Application Id='app' Name='Bill'><ExtendedAttributes>"
                + "<ExtendedAttribute Name='Url'>ATSManage/WfATSHoliday.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute>"
                + "</ExtendedAttributes></Application></Applications><Participants><Participant Id='p' Name='Employee'><ParticipantType Type='Employee'/>"
                + "<ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + emp + "</ExtendedAttribute></ExtendedAttributes></Participant></Participants>"
                + "<WorkflowProcesses><WorkflowProcess Id='" + processId + "' Name='加班审批'><ProcessHeader><Description>加班</Description><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader><Activities>"
                + "<Activity Id='start' Name='Start' Type='start'/>"
                + "<Activity Id='" + fill + "' Name='Fill' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p</Performer></Activity>"
                + "<Activity Id='" + approve + "' Name='Approve' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p</Performer></Activity>"
                + "<Activity Id='" + end + "' Name='End' Type='end'/></Activities><Transitions><Transition Id='t1' From='start' To='" + fill + "'/>"
                + "<Transition Id='t2' From='" + fill + "' To='" + approve + "'/><Transition Id='t3' From='" + approve + "' To='" + end + "'/></Transitions>"
                + "<ExtendedAttributes><ExtendedAttribute Name='StartActivity'>start</ExtendedAttribute></ExtendedAttributes></WorkflowProcess></WorkflowProcesses></Package>";
            new ProcessManage().Add(connInfo, new Process
            {
                ProcessID = processId, Code = TestDatabase.Unique("OT"), Name = "加班审批", ServiceId = service.ToString(), CreateDate = DateTime.Today,
                ValidFrom = new DateTime(2000, 1, 1), ValidTo = new DateTime(2099, 12, 31), AuthorID = connInfo.UserID, ProcessXml = xpdl
            });
            new ProcessManage().ProceDefRelease(connInfo, processId);

            DataTable rows = new DataTable();
            foreach (string c in new[] { "FOverTimeID", "FEmpID", "FBillID", "FSheetNo", "FDateTime", "FStartTime", "FEndTime",
                "FRestTime", "FHours", "FReason", "FStatus", "FIsAgree", "FAuditUser", "FAuditTime", "FAgreeUser", "FRemark",
                "FOperator", "FOperatorIP", "FOperatorHost", "FOperateTime", "FSubmitDate", "FType" })
                rows.Columns.Add(c, typeof(string));
            rows.Rows.Add("0", emp.ToString(), bill.ToString(), "OT-WF", "2026-12-01", "2026-12-01 18:00", "2026-12-01 21:00", "0", "3", "", "0", "False",
                Guid.Empty.ToString(), "2026-12-01", "", "", Guid.Empty.ToString(), "127.0.0.1", "host", "2026-12-01", "2026-12-01", "");
            Assert.Equal("OK@", new WfATSOverTimesBF().SaveOverTimeBill(rows, "加班申请", bill.ToString(), connInfo.UserID, new Guid(processId), 0, "SaveATSFlowData"));
            ATSFlowObjBF flow = new ATSFlowObjBF { ID = Guid.NewGuid(), ObjectName = "HR_ATS_OverTimeInfo" };
            int infoID = Convert.ToInt32(flow.GetBatchBillList(bill.ToString(), "3").Rows[0]["FInfoID"]);
            flow.UpDateSubBillID(infoID, flow.ID, 3);

            string procInst = ProcessManage.StartProcess(processId, "加班审批员工", flow, "ATSManage/WfATSHoliday.aspx?serviceType=3", "考勤职员加班申请-加班申请");
            flow.SetBillStatus(flow.ID, 2, 3);

            WorkItem approval = new WfClientManager().Client.GetWorkItemListByProcInst(procInst)
                .Single(w => w.Status == AssignmentStatus.Assigned.ToString());
            Assert.Equal(approve, approval.ActivityDefinitionId);
            Assert.Equal(emp.ToString(), approval.ResourceId);
            Assert.NotEqual("closed.completed", flow.ChkFlowCompleted(new Guid(procInst), Guid.Empty));
            Assert.Equal(2, new WfATSOverTimesBF(infoID).Status);

            AssignmentManager.CompleteAssignment(approval.Id, procInst, flow.ObjectName, end, "");
            Assert.Equal("closed.completed", flow.ChkFlowCompleted(new Guid(procInst), Guid.Empty));
        }
    }
}
