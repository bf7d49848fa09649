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
    /// The fire bill as HumanFire (HumanManage/HumanFire.aspx, which checks the licence: its calls after the check are run here)
    /// submits it through the fire service's process (E0C8A753…, handler 2).
    /// </summary>
    public class HumanFireSubmitTests
    {
        private const string FireService = "E0C8A753-D8E6-4224-AF80-9751D09A2120";

        /// <summary>
        /// HumanFire's PutData fills the fire variants and Operate submits: the bill waits in the flow (IsValidStatus 0) with the
        /// fire type, reason and post; the manager's approval puts it in force: the employee is out of service and out of his post
        /// from the fire date.
        /// </summary>
        [Fact]
        public void AFireSubmittedAndApprovedTakesTheEmployeeOutOfService()
        {
            Guid emp = Guid.NewGuid(), unit = Guid.NewGuid(), post = Guid.NewGuid(), clerk = Guid.NewGuid(), manager = Guid.NewGuid(), clerkUser = Guid.NewGuid();
            string processId = Guid.NewGuid().ToString();
            WorkflowDatabase.ConnectAs(clerkUser.ToString(), "Clerk");
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID) VALUES (?, ?, 'Fire Unit', 1)", G(unit),
                DbUtils.MakeNVarCharInParam("Code", "F" + unit.ToString("N").Substring(0, 8), 400));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, UnitID, IsDelete) VALUES (?, 'Fire Post', ?, 0)", G(post), G(unit));
            foreach (Guid e in new[] { emp, clerk, manager })
            {
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, 'Fired Clerk', 1)", G(e),
                    DbUtils.MakeNVarCharInParam("Code", e.ToString().Substring(0, 8), 50));
                DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) VALUES (?, ?, ?, 1)", G(Guid.NewGuid()), G(e),
                    G(e == emp ? post : Guid.NewGuid()));
            }
            DbUtils.RunCommand(@"INSERT INTO Wf_biz_InPositionInfo (ID, EM_ID, PositionID, IsPrimary, IsCurStatus) VALUES (?, ?, ?, 1, 1)",
                G(Guid.NewGuid()), G(emp), G(post));
            WorkflowDatabase.AddUser(clerkUser, clerk);
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FServiceID, FPublishStatus) VALUES (?, 'Global', ?, 1)",
                DbUtils.MakeVarCharInParam("FProcessID", processId, 36), DbUtils.MakeVarCharInParam("FServiceID", FireService.ToLower(), 36));
            DbUtils.RunCommand("INSERT INTO HRMS_ServiceProcesses (ProcessId, OwnerId, OwnerType) VALUES (?, ?, 13)",
                DbUtils.MakeVarCharInParam("ProcessId", processId, 36), DbUtils.MakeVarCharInParam("OwnerId", clerk.ToString(), 36));
            WfClientManager client = new WfClientManager();
            client.Client.LoadXpdlDocument(@"<Package Id='Global' Name='Global'><Applications><Application Id='app' Name='Form'><ExtendedAttributes>
  <ExtendedAttribute Name='Url'>MessageCenter/WorkflowForm.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute>
  </ExtendedAttributes></Application></Applications><Participants>
  <Participant Id='p-clerk' Name='Clerk'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + clerk + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  <Participant Id='p-manager' Name='Manager'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + manager + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  </Participants><WorkflowProcesses><WorkflowProcess Id='" + processId + @"' Name='Fire'><ProcessHeader><Description>Fire</Description>
  <ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader><Activities><Activity Id='a-start' Name='Start' Type='start'/>
  <Activity Id='a-fill' Name='Fill in' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p-clerk</Performer></Activity>
  <Activity Id='a-manager' Name='Approve' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p-manager</Performer></Activity>
  <Activity Id='a-end' Name='End' Type='end'/></Activities><Transitions><Transition Id='t-1' From='a-start' To='a-fill'/>
  <Transition Id='t-2' From='a-fill' To='a-manager'/><Transition Id='t-3' From='a-manager' To='a-end'/></Transitions>
  <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes></WorkflowProcess></WorkflowProcesses></Package>");
            Service service = ServiceFactory.Instance.GetService(new Guid(FireService));
            service.BizInfoHandler.DefineKeyData(processId, service);

            IProcessData data = ProcessDataFactory.CreateProcessData(new ServiceOperation(service).GetProcessId());
            Set(data, "辞退对象", "Fired Clerk", emp);
            Set(data, "职位", "Fire Post", post);
            Set(data, "部门", "Fire Unit", unit);
            Set(data, "辞退日期", "2026-07-31", Guid.Empty);
            Set(data, "辞退类别", "违纪", Guid.Empty);
            Set(data, "辞退原因", "屡次旷工", Guid.Empty);
            string procInst = new ServiceOperation(data, service).Submit();

            DataRow bill = new FireWithdraw().GetEmpLastRecord(emp).Rows[0];
            Guid id = (Guid)bill["ID"];
            Assert.Equal(0, new Fire(id).IsValidStatus);
            Assert.Equal(new object[] { "违纪", "屡次旷工", post }, new object[] { Column(id, "FireType"), Column(id, "Reason"), Column(id, "PositionID") });

            client.Client.GetWorkItemListByProcInst(procInst).Single(w => w.Status == AssignmentStatus.Assigned.ToString()).Complete();

            Assert.Equal(1, new Fire(id).IsValidStatus);
            Assert.Equal(2, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT Status FROM HM_Employees WHERE EM_ID = ?", G(emp))));
            Assert.Equal(new DateTime(2026, 7, 31), DbUtils.RunScalarCommand("SELECT DimissionTime FROM HM_Employees WHERE EM_ID = ?", G(emp)));
            Assert.Equal(0L, Convert.ToInt64(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM ORG_Position_Employee WHERE EmID = ?", G(emp))));
        }

        private static void Set(IProcessData data, string name, string value, Guid id)
        {
            ProcessFormKeyData key = ProcessFormKeyData.GetInstance(new Guid(data.ProcessId), name);
            data.SetValue(key, value);
            if (id != Guid.Empty)
                data.SetValueID(key, id.ToString());
        }

        private static object Column(Guid bill, string column)
        {
            return DbUtils.RunScalarCommand("SELECT " + column + " FROM Wf_biz_FireInfo WHERE ID = ?", G(bill));
        }

        private static IDbDataParameter G(Guid id)
        {
            return DbUtils.MakeGuidInParam("ID", id);
        }
    }
}
