using System;
using System.Data;
using System.Linq;
using System.Web;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;
using DefaultDbSetting = Kingdee.Erp.Base.Workflow.Common.DefaultDbSetting;

namespace Attendance.Tests
{
    /// <summary>
    /// A leave application as ATSManage/WfATSHolidayExt.aspx makes it: the row saved (GetDataForClient SaveATSFlowData),
    /// read back as the page shows it, submitted (SubmitATSFlowData) to the leave service's process, whose approval
    /// (the approval form) receives the bill's approval address as BillUrl.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class LeaveApplicationTests
    {
        const string LeaveService = "51B0029C-391B-43C1-BAB9-141BA9EA9DB9";

        [Fact]
        public void Saved_leave_is_read_back_and_its_approval_opens_the_bill()
        {
            TestDatabase.Connect();
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            KDConnectionInfo connInfo = new KDConnectionInfo
            {
                ConnectionString = cs, UserID = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0002", UserName = "employee",
                RepositoryConnInfo = new KDConnectionInfo { ConnectionString = cs }
            };
            WorkflowRuntime.DbSetting = new DefaultDbSetting(connInfo);
            Guid emp = Guid.NewGuid(), bill = Guid.NewGuid();
            int type = new Random().Next(100000, 900000);
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, '请假申请员工', 1)",
                DbUtils.MakeGuidInParam("EM_ID", emp), DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("E"), 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("EmID", emp), DbUtils.MakeGuidInParam("PositionID", Guid.NewGuid()));
            DbUtils.RunCommand("INSERT INTO HR_ATS_HolidayType (FID, FCode, FName, FUnit, FStatus) VALUES (?, ?, '年假', '731858e3-ae70-4f8b-9b87-5203dba8ee65', 1)",
                DbUtils.MakeInt32InParam("FID", type), DbUtils.MakeNVarCharInParam("FCode", "T" + type, 50));
            string processId = Guid.NewGuid().ToString(), fill = Guid.NewGuid().ToString(), approve = Guid.NewGuid().ToString();
            string xpdl = "<Package Id='Global' Name='Global'><Applications><Application Id='fill' Name='Fill'><ExtendedAttributes>"
                + "<ExtendedAttribute Name='Url'>ATSManage/WfATSHolidayExt.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>New</ExtendedAttribute></ExtendedAttributes></Application>"
                + "<Application Id='approve' Name='Approve'><ExtendedAttributes><ExtendedAttribute Name='Url'>workflow/multiapprove/multiapprove.aspx</ExtendedAttribute>"
                + "<ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute></ExtendedAttributes><FormalParameters><FormalParameter Id='b' Name='BillId' Mode='In' Index='0'/>"
                + "<FormalParameter Id='u' Name='BillUrl' Mode='In' Index='1'/></FormalParameters></Application></Applications>"
                + "<Participants><Participant Id='p' Name='Employee'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + emp
                + "</ExtendedAttribute></ExtendedAttributes></Participant></Participants><WorkflowProcesses><WorkflowProcess Id='" + processId + "' Name='假期审批'>"
                + "<ProcessHeader><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader><Activities><Activity Id='start' Name='Start' Type='start'/>"
                + "<Activity Id='" + fill + "' Name='假期申请' Type='manpower'><Implementation><Tool Id='fill' Type='APPLICATION'/></Implementation><Performer>p</Performer></Activity>"
                + "<Activity Id='" + approve + "' Name='审批' Type='manpower'><Implementation><Tool Id='approve' Type='APPLICATION'><ActualParameters><ActualParameter>@BizObjId</ActualParameter>"
                + "<ActualParameter>假期申请_url</ActualParameter></ActualParameters></Tool></Implementation><Performer>p</Performer></Activity><Activity Id='end' Name='End' Type='end'/>"
                + "</Activities><Transitions><Transition Id='t1' From='start' To='" + fill + "'/><Transition Id='t2' From='" + fill + "' To='" + approve + "'/>"
                + "<Transition Id='t3' From='" + approve + "' To='end'/></Transitions><ExtendedAttributes><ExtendedAttribute Name='StartActivity'>start</ExtendedAttribute>"
                + "</ExtendedAttributes></WorkflowProcess></WorkflowProcesses></Package>";
            new ProcessManage().Add(connInfo, new Process
            {
                ProcessID = processId, Code = TestDatabase.Unique("L"), Name = "假期审批", ServiceId = LeaveService, CreateDate = DateTime.Today,
                ValidFrom = new DateTime(2000, 1, 1), ValidTo = new DateTime(2099, 12, 31), AuthorID = connInfo.UserID, ProcessXml = xpdl
            });
            new ProcessManage().ProceDefRelease(connInfo, processId);

            // The page's row (ID 0: new), saved with Status 0 and read back for the page.
            DataTable rows = WfATSHolodayBF.EmptyTable;
            rows.Columns.Add("EmpCode"); rows.Columns.Add("EmpName"); rows.Columns.Add("IsChangedDetail");
            rows.Rows.Add(rows.NewRow());
            DataRow row = rows.Rows[0];
            row["FHolidayID"] = 0; row["FEmpID"] = emp; row["FBillID"] = bill; row["FHolidayTypeID"] = type; row["FSheetNo"] = "QJ-1";
            row["FUnit"] = new Guid("731858e3-ae70-4f8b-9b87-5203dba8ee65"); row["FStartTime"] = new DateTime(2098, 3, 2, 8, 0, 0);
            row["FEndTime"] = new DateTime(2098, 3, 3, 17, 0, 0); row["FLeaveLength"] = 0; row["FRefLength"] = 0; row["FStatus"] = 1; row["IsChangedDetail"] = "1";
            WfATSHolodayBF bf = new WfATSHolodayBF();
            Assert.Equal("OK@", bf.SaveHolidayBill(rows, "年假申请", bill.ToString(), connInfo.UserID, new Guid(processId), 0, "SaveATSFlowData"));
            DataRow shown = new ATSSubjectInfo().GetBillEmployeeInfo(bill, "1", 0).Rows.Cast<DataRow>().Single();
            Assert.Equal("请假申请员工", shown["EmpName"]);
            Assert.Equal(2m, Convert.ToDecimal(shown["FLeaveLength"]));
            Assert.Equal("QJ-1", ATSSubjectInfo.GetSheetNoByBillID(bill, "1"));
            Assert.Equal(0, ATSSubjectInfo.GetStatusByBillID(bill));

            // Submitted as GetDataForClient's SubmitATSSingleFlowData starts it, with the approval address it writes.
            ATSFlowObjBF flow = new ATSFlowObjBF { ID = Guid.NewGuid(), ObjectName = "HR_ATS_Holiday" };
            flow.SetBatchBillStatus(bill, 1);
            flow.UpDateSubBillID(Convert.ToInt32(shown["FHolidayID"]), flow.ID, 1);
            string url = "ATSManage/WfATSHolidayExt.aspx?&serviceType=1&BillId=" + bill + "&Subject=" + HttpUtility.UrlEncode("年假申请") + "&Approved=1&ProcessID=" + processId;
            string procInst = ProcessManage.StartProcess(processId, "请假申请员工", flow, url, "考勤职员假期申请-年假申请");
            WorkItem approval = new WfClientManager().Client.GetWorkItemListByProcInst(procInst).Single(w => w.Status == AssignmentStatus.Assigned.ToString());
            Assert.Equal(approve, approval.ActivityDefinitionId);
            Assert.StartsWith("workflow/multiapprove/multiapprove.aspx?BillId=" + flow.ID + "&BillUrl=" + HttpUtility.UrlEncode(url) + "&", approval.Url);
        }
    }
}
