using System;
using System.Collections;
using System.Data;
using System.Linq;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR_SLBF;
using Kingdee.HR_SLBF.SLSystemBF;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;
using DefaultDbSetting = Kingdee.Erp.Base.Workflow.Common.DefaultDbSetting;

namespace Salary.Tests
{
    /// <summary>
    /// A salary bill's rows as GetDataForClient's AddEmpsSLHistoryRecord adds two employees to it (WfSLBillInfo.AddBillSchemaInfo,
    /// DefSLItemGrade), WfSLAdjustmentApply saves and submits it and WfSLApplyRpt reports it (WfSLBill).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SalaryBillTests
    {
        public SalaryBillTests()
        {
            TestDatabase.Connect();
        }

        // The bill takes the scheme's items and property, each row its employee's code and amount before; the saved amounts
        // go into the approval with the bill and, when the bill takes effect, into the employees' salary history.
        [Fact]
        public void Adjustment_bill_rows_are_saved_submitted_and_take_effect()
        {
            SalarySetup s = new SalarySetup();
            Guid old = Guid.NewGuid(), billID = Guid.NewGuid();
            DefSLItemGrade grading = new DefSLItemGrade();
            grading.InertSalaryHistory(old, Guid.Empty, s.Employees[0], s.SchemeID, 0, Guid.Empty);
            new SLSalaryModify().SLSalaryGradeEditSave(old, "HR_PL_SalaryLayout_DefAmount", s.Field, 3000m);
            new SLSalaryModify().SLSalaryAudit(new object[] { old, 1, Guid.Empty });

            WfSLBill bill = new WfSLBill();
            bill.ID = billID;
            bill.Subject = s.Code;
            bill.VersionID = s.SchemeID;
            bill.ServiceType = 2;
            bill.Working = 1;
            bill.Save();
            WfSLBillInfo.AddBillSchemaInfo(billID, s.SchemeID, 2);
            ArrayList tables = new ArrayList(new[] { "HM_Employees" }), fields = new ArrayList(new[] { "Code" });
            Guid[] rows = { Guid.NewGuid(), Guid.NewGuid() };
            for (int i = 0; i < 2; i++)
            {
                grading.InertSalaryHistory(rows[i], billID, s.Employees[i], s.SchemeID, 3, Guid.Empty);
                grading.UpdateEmpSalaryProp(billID, s.Employees[i], tables, fields);
                DefSLItemGrade.UpdateEmpSalaryBeforeItem(rows[i], s.Employees[i], s.SchemeID, 2);
            }
            Assert.Equal(2, DefSLItemGrade.GetBillEmployeeInfo(billID).Count);

            bill = new WfSLBill(billID);
            Assert.Equal(s.Field, bill.GetSalaryItemSchema().Rows[0]["FEmpField"]);
            Assert.Equal("HM_Employees!Code", bill.GetSalaryPropSchema().Rows[0]["SqlFieldName"]);
            string select = "A.FID as [A.FID], A.[HM_Employees!Code] as [A.HM_Employees!Code], B." + s.Field + "_ as [B." + s.Field + "_A], B." + s.Field + " as [B." + s.Field + "_B]";
            DataTable data = bill.GetKDSpreadData(select);
            Assert.Equal(new[] { s.Code + "0", s.Code + "1" }, new[] { data.Rows[0]["A.HM_Employees!Code"].ToString(), data.Rows[1]["A.HM_Employees!Code"].ToString() });
            Assert.Equal(3000m, Convert.ToDecimal(data.Rows[0]["B." + s.Field + "_A"]));

            DataTable changed = new DataTable();
            foreach (string column in new[] { "A.FID", "B." + s.Field + "_B", "B.FIsAgree" })
            {
                changed.Columns.Add(column);
            }
            changed.Rows.Add(rows[0].ToString(), "3300", "1");
            changed.Rows.Add(rows[1].ToString(), "4000", "1");
            bill.SaveData(changed, s.Code + "调薪");
            bill.SetStatus(2);
            Assert.Equal(2, Convert.ToInt32(DbUtils.RunScalarCommand("select FStatus from HR_PL_SalaryLayout_DefAmount where FID = ?", DbUtils.MakeGuidInParam("FID", rows[1]))));
            Assert.Single(bill.GetSLApplyData(select, s.Employees[1].ToString()).Rows);
            bill.SetStatus(4);
            DataTable history = SLReport.GetSlHistoryData("C.Code, B." + s.Field, s.Employees[0] + "," + s.Employees[1], "");
            Assert.Equal(3, history.Rows.Count);
            Assert.Equal(4000m, Convert.ToDecimal(history.Select("Code = '" + s.Code + "1'")[0][1]));
            Assert.Equal(s.Code + "调薪", new WfSLBillInfo(billID).Subject);
        }

        // A wage bill submitted as WfSLWageApply does it (ProcessManage.StartProcess with the bill, then SetStatus(2)) waits
        // for the approver of the process's first activity, its rows in approval; the approver's submit as the page's resubmit
        // does it (AssignmentSubmit: operation EditFixedBill, the bill as business object WfSalaryBill) ends the process.
        [Fact]
        public void Wage_bill_is_submitted_to_a_published_process_and_approved()
        {
            SalarySetup s = new SalarySetup();
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            KDConnectionInfo connInfo = new KDConnectionInfo
            {
                ConnectionString = cs, UserID = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0002", UserName = "employee",
                RepositoryConnInfo = new KDConnectionInfo { ConnectionString = cs }
            };
            WorkflowRuntime.DbSetting = new DefaultDbSetting(connInfo);
            // The process's service, as the process service page creates one (the end of the process reads it).
            Guid service = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_Services (ID, Name, IsUseWorkflow, IsBuildIn) VALUES (?, ?, 1, 0)",
                DbUtils.MakeGuidInParam("ID", service), DbUtils.MakeNVarCharInParam("Name", s.Code + "审批", 100));
            string processId = Guid.NewGuid().ToString(), fill = Guid.NewGuid().ToString(), approve = Guid.NewGuid().ToString(), end = Guid.NewGuid().ToString();
            string xpdl = "<Package Id='Global' Name='Global'><Applications><Application Id='app' Name='Bill'><ExtendedAttributes>"
                + "<ExtendedAttribute Name='Url'>SLSystem/WfSLWageApply.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute>"
                + "</ExtendedAttributes></Application></Applications><Participants><Participant Id='p' Name='Employee'><ParticipantType Type='Employee'/>"
                + "<ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + s.Employees[1] + "</ExtendedAttribute></ExtendedAttributes></Participant></Participants>"
                + "<WorkflowProcesses><WorkflowProcess Id='" + processId + "' Name='定薪审批'><ProcessHeader><Description>定薪</Description><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader><Activities>"
                + "<Activity Id='start' Name='Start' Type='start'/>"
                + "<Activity Id='" + fill + "' Name='Fill' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p</Performer></Activity>"
                + "<Activity Id='" + approve + "' Name='Approve' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p</Performer></Activity>"
                + "<Activity Id='" + end + "' Name='End' Type='end'/></Activities><Transitions><Transition Id='t1' From='start' To='" + fill + "'/>"
                + "<Transition Id='t2' From='" + fill + "' To='" + approve + "'/><Transition Id='t3' From='" + approve + "' To='" + end + "'/></Transitions>"
                + "<ExtendedAttributes><ExtendedAttribute Name='StartActivity'>start</ExtendedAttribute></ExtendedAttributes></WorkflowProcess></WorkflowProcesses></Package>";
            new ProcessManage().Add(connInfo, new Process
            {
                ProcessID = processId, Code = s.Code, Name = "定薪审批", ServiceId = service.ToString(), CreateDate = DateTime.Today,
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
            WfSLBillInfo.AddBillSchemaInfo(bill.ID, s.SchemeID, 1);
            Guid row = Guid.NewGuid();
            new DefSLItemGrade().InertSalaryHistory(row, bill.ID, s.Employees[0], s.SchemeID, 1, Guid.Empty);

            string procInst = ProcessManage.StartProcess(processId, s.Code + "员工0", bill, "SLSystem/WfSLWageApply.aspx?Working=1&BillID=" + bill.ID, "定薪审批申请：" + s.Code);
            bill.SetStatus(2);
            WorkItem approval = new WfClientManager().Client.GetWorkItemListByProcInst(procInst).Single(w => w.Status == AssignmentStatus.Assigned.ToString());
            Assert.Equal(approve, approval.ActivityDefinitionId);
            Assert.Equal(s.Employees[1].ToString(), approval.ResourceId);
            Assert.Equal(2, new WfSLBillInfo(bill.ID).State);
            Assert.Equal(2, Convert.ToInt32(DbUtils.RunScalarCommand("select FStatus from HR_PL_SalaryLayout_DefAmount where FID = ?", DbUtils.MakeGuidInParam("FID", row))));

            Assert.True(AssignmentManager.SubmitAssignment(connInfo, null, s.Employees[1].ToString(), approval.ResourceName, "EditFixedBill", approval.Id,
                bill.ID.ToString(), "WfSalaryBill", "", "", ""));
            Assert.DoesNotContain(new WfClientManager().Client.GetWorkItemListByProcInst(procInst), w => w.Status == AssignmentStatus.Assigned.ToString());
        }
    }
}
