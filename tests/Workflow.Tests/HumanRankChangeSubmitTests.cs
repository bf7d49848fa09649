using System;
using System.Data;
using System.Linq;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Human;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// The rank change as HumanRankChange (HumanManage/HumanRankChange.aspx, which checks the licence: its calls after the check
    /// are run here) submits it through the rank-change service's process (FA952CF9…, handler 8).
    /// </summary>
    public class HumanRankChangeSubmitTests
    {
        private const string RankChangeService = "FA952CF9-604D-4B24-9702-3D9E1D8174EF";

        /// <summary>
        /// HumanRankChange's PutData fills the row's key data and Operate submits: the bill waits in the flow (FIsValidStatus 0)
        /// with the old and new job level, type, dates and reason; the manager's approval puts it in force: the employee's job
        /// level is the new one, and the withdraw page lists the bill as in force.
        /// </summary>
        [Fact]
        public void ARankChangeSubmittedAndApprovedGivesTheEmployeeTheNewJobLevel()
        {
            Guid emp = Guid.NewGuid(), unit = Guid.NewGuid(), post = Guid.NewGuid(), job = Guid.NewGuid(), oldLevel = Guid.NewGuid(),
                newLevel = Guid.NewGuid(), type = Guid.NewGuid(), clerkUser = Guid.NewGuid();
            string processId = Guid.NewGuid().ToString();
            WorkflowDatabase.ConnectAs(clerkUser.ToString(), "Clerk");
            Guid clerk = WorkflowDatabase.AddEmployee("Clerk"), manager = WorkflowDatabase.AddEmployee("Manager");
            DbUtils.RunCommand("INSERT INTO ORG_Job (ID, Name) VALUES (?, 'Rank Job')", G(job));
            DbUtils.RunCommand("INSERT INTO Org_JobClass (ID, Name, JobID) VALUES (?, 'Rank 1', ?)", G(oldLevel), G(job));
            DbUtils.RunCommand("INSERT INTO Org_JobClass (ID, Name, JobID) VALUES (?, 'Rank 2', ?)", G(newLevel), G(job));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, 'Ranked Clerk', 1)", G(emp),
                DbUtils.MakeNVarCharInParam("Code", emp.ToString().Substring(0, 8), 50));
            DbUtils.RunCommand("INSERT INTO HM_Em_WorkInfo (EM_ID, GradeID) VALUES (?, ?)", G(emp), G(oldLevel));
            WorkflowDatabase.AddUser(clerkUser, clerk);
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FServiceID, FPublishStatus) VALUES (?, 'Global', ?, 1)",
                DbUtils.MakeVarCharInParam("FProcessID", processId, 36), DbUtils.MakeVarCharInParam("FServiceID", RankChangeService.ToLower(), 36));
            DbUtils.RunCommand("INSERT INTO HRMS_ServiceProcesses (ProcessId, OwnerId, OwnerType) VALUES (?, ?, 13)",
                DbUtils.MakeVarCharInParam("ProcessId", processId, 36), DbUtils.MakeVarCharInParam("OwnerId", clerk.ToString(), 36));
            WfClientManager client = new WfClientManager();
            client.Client.LoadXpdlDocument(@"<Package Id='Global' Name='Global'><Applications><Application Id='app' Name='Form'><ExtendedAttributes>
  <ExtendedAttribute Name='Url'>MessageCenter/WorkflowForm.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute>
  </ExtendedAttributes></Application></Applications><Participants>
  <Participant Id='p-clerk' Name='Clerk'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + clerk + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  <Participant Id='p-manager' Name='Manager'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + manager + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  </Participants><WorkflowProcesses><WorkflowProcess Id='" + processId + @"' Name='Rank change'><ProcessHeader><Description>Rank change</Description>
  <ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader><Activities><Activity Id='a-start' Name='Start' Type='start'/>
  <Activity Id='a-fill' Name='Fill in' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p-clerk</Performer></Activity>
  <Activity Id='a-manager' Name='Approve' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p-manager</Performer></Activity>
  <Activity Id='a-end' Name='End' Type='end'/></Activities><Transitions><Transition Id='t-1' From='a-start' To='a-fill'/>
  <Transition Id='t-2' From='a-fill' To='a-manager'/><Transition Id='t-3' From='a-manager' To='a-end'/></Transitions>
  <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes></WorkflowProcess></WorkflowProcesses></Package>");
            Service service = ServiceFactory.Instance.GetService(new Guid(RankChangeService));
            service.BizInfoHandler.DefineKeyData(processId, service);

            IProcessData data = ProcessDataFactory.CreateProcessData(new ServiceOperation(service).GetProcessId());
            Set(data, "职员", "Ranked Clerk", emp);
            Set(data, "组织单元", "Rank Unit", unit);
            Set(data, "职位", "Rank Post", post);
            Set(data, "职务", "Rank Job", job);
            Set(data, "变动前职级", "Rank 1", oldLevel);
            Set(data, "变动后职级", "Rank 2", newLevel);
            Set(data, "变动类型", "晋升", type);
            Set(data, "组织单元全称", "总公司_Rank Unit", Guid.Empty);
            Set(data, "申请日期", "2026/7/20", Guid.Empty);
            Set(data, "生效日期", "2026/8/1", Guid.Empty);
            Set(data, "原因", "考核优秀", Guid.Empty);
            Set(data, "同步工资生效日期", "2026/8/1", Guid.Empty);
            string procInst = new ServiceOperation(data, service).Submit();

            DataTable bills;
            DbUtils.RunSelectCommand("SELECT * FROM HR_Wf_biz_RankChangeInfo WHERE EM_ID = ?", out bills, G(emp));
            DataRow bill = bills.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { 0, unit, post, job, oldLevel, newLevel, type, "晋升", new DateTime(2026, 8, 1), "考核优秀" },
                new[] { "FIsValidStatus", "FUnitID", "FPositionID", "FJobID", "FOldJobLevelID", "FNewJobLevelID", "FRankChangeTypeID",
                    "FRankChangeTypeName", "FValidDate", "FReason" }.Select(c => bill[c]).ToArray());

            client.Client.GetWorkItemListByProcInst(procInst).Single(w => w.Status == AssignmentStatus.Assigned.ToString()).Complete();

            Assert.Equal(newLevel, DbUtils.RunScalarCommand("SELECT GradeID FROM HM_Em_WorkInfo WHERE EM_ID = ?", G(emp)));
            DataRow listed = RankChangeHandler.GetRankChangeInfo(new[] { emp.ToString() }).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { bill["ID"], 1, "Rank 2" }, new[] { listed["ID"], listed["FISVALIDSTATUS_NUM"], listed["FNewJobLevelName"] });
        }

        private static void Set(IProcessData data, string name, string value, Guid id)
        {
            ProcessFormKeyData key = ProcessFormKeyData.GetInstance(new Guid(data.ProcessId), name);
            data.SetValue(key, value);
            if (id != Guid.Empty)
                data.SetValueID(key, id.ToString());
        }

        private static IDbDataParameter G(Guid id)
        {
            return DbUtils.MakeGuidInParam("ID", id);
        }
    }
}
