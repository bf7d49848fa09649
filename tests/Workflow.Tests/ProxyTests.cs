using System;
using Kingdee.ERP.HRMS.Base.Workflow;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// The approval proxies of the proxy list page (wfProxyList: Proxy, ProxyInfo over 019's ProxyDB).
    /// </summary>
    public class ProxyTests
    {
        /// <summary>
        /// Enabling a proxy (the list's CheckChangeToEnable, then action=updatestatus): a new proxy may be
        /// enabled, is enabled by UpdateProxyStatus, and then can neither be enabled again nor deleted;
        /// it is read back with its agent and its published process.
        /// </summary>
        [Fact]
        public void EnablingAProxyChangesItsStatusAndWhatMayBeDoneWithIt()
        {
            Connect();
            Guid agent = Guid.NewGuid(), principal = Guid.NewGuid(), creator = Guid.NewGuid(), id = Guid.NewGuid();
            string process = Guid.NewGuid().ToString();
            Run("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, 'PX01', 'Proxy Agent')", agent);
            Run("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, 'PX02', 'Proxy Principal')", principal);
            Run("INSERT INTO HRMS_Users (ID, Account) VALUES (?, 'proxyadmin')", creator);
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FCode, FName, FPublishStatus, FUseStatus) VALUES (?, 'PX', 'Leave', 1, 1)",
                DbUtils.MakeNVarCharInParam("FProcessID", process, 36));
            DbUtils.RunCommand(@"INSERT INTO HR_WF_Proxy (FID, FAgentID, FPrincipalID, FNote, FStartDate, FEndDate, FCreateDate, FCreatorID, FStatus)
                    VALUES (?, ?, ?, 'holiday', ?, ?, ?, ?, 0)",
                DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeGuidInParam("FAgentID", agent), DbUtils.MakeGuidInParam("FPrincipalID", principal),
                DbUtils.MakeDateTimeInParam("FStartDate", DateTime.Today), DbUtils.MakeDateTimeInParam("FEndDate", DateTime.Today.AddDays(7)),
                DbUtils.MakeDateTimeInParam("FCreateDate", DateTime.Now), DbUtils.MakeGuidInParam("FCreatorID", creator));
            new Kingdee.Erp.Base.Workflow.ProxyDB().AddProcess(id, new Guid(process));

            Proxy proxy = new Proxy();
            string message;
            ProxyInfo info = proxy.GetProxyInfos(id + ",").Find(p => p.ID == id);
            Assert.Equal(ProxyStatus.NotEnable, info.Status);
            Assert.True(info.CheckedChangeToEnable(out message));

            Assert.Equal(1, proxy.UpdateProxyStatus(ProxyStatus.Enabled, id));

            info = proxy.GetProxyInfo(id);
            Assert.Equal(ProxyStatus.Enabled, info.Status);
            Assert.Equal("Proxy Agent", info.Agent);
            Assert.Equal(new[] { new Guid(process) }, info.ProcessList);
            Assert.False(info.CheckedChangeToEnable(out message));
            Assert.False(info.CheckedDelete(out message));
            Assert.NotEqual(string.Empty, message);
        }

        /// <summary>
        /// Saving a proxy (WfProxyEdit: ProxyInfo.Save, 019's ProxyDB.Insert, whose T-SQL batch declares the
        /// principal's and the agent's position names and sets them from queries): the new proxy is not enabled and
        /// carries both primary positions' full names.
        /// </summary>
        [Fact]
        public void SavingAProxyKeepsThePositionsOfPrincipalAndAgent()
        {
            Connect();
            Guid unit = Guid.NewGuid(), agent = Guid.NewGuid(), principal = Guid.NewGuid(), creator = Guid.NewGuid(), newAgent = Guid.NewGuid();
            Run("INSERT INTO HRMS_Users (ID, Account) VALUES (?, 'proxysaver')", creator);
            Run("INSERT INTO ORG_Unit (ID, Code, Name, FullName) VALUES (?, 'PXU', 'Unit', 'Group_Unit')", unit);
            foreach (Guid employee in new[] { agent, principal, newAgent })
            {
                Guid position = Guid.NewGuid();
                Run("INSERT INTO HM_Employees (EM_ID, Code, Name) VALUES (?, 'PX', 'Proxy')", employee);
                DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, UnitID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", position),
                    DbUtils.MakeNVarCharInParam("Name", employee == agent ? "Clerk" : employee == newAgent ? "Driver" : "Manager", 50), DbUtils.MakeGuidInParam("UnitID", unit));
                DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) VALUES (?, ?, ?, 1)",
                    DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EmID", employee), DbUtils.MakeGuidInParam("PositionID", position));
            }

            ProxyInfo info = new ProxyInfo();
            info.AgentID = agent;
            info.PrincipalID = principal;
            info.CreatorID = creator;
            info.StartDate = DateTime.Today;
            info.EndDate = DateTime.Today.AddDays(3);
            info.Note = "trip";
            info = info.Save();

            Assert.Equal(ProxyStatus.NotEnable, info.Status);
            Assert.Equal("Group_Unit/Manager", DbUtils.RunScalarCommand("SELECT FPrincipalPositionFullName FROM HR_WF_Proxy WHERE FID = ?",
                DbUtils.MakeGuidInParam("FID", info.ID)));
            Assert.Equal("Group_Unit/Clerk", DbUtils.RunScalarCommand("SELECT FAgentPositionFullName FROM HR_WF_Proxy WHERE FID = ?",
                DbUtils.MakeGuidInParam("FID", info.ID)));

            // Saved again (UPDATE … FROM the positions).
            info.Note = "trip and training";
            info = info.Save();
            Assert.Equal("trip and training", info.Note);
            Assert.Equal("Group_Unit/Manager", DbUtils.RunScalarCommand("SELECT FPrincipalPositionFullName FROM HR_WF_Proxy WHERE FID = ?",
                DbUtils.MakeGuidInParam("FID", info.ID)));

            // Saved with another agent: the agent's position name is the new agent's.
            info.AgentID = newAgent;
            info = info.Save();
            Assert.Equal("Group_Unit/Driver", DbUtils.RunScalarCommand("SELECT FAgentPositionFullName FROM HR_WF_Proxy WHERE FID = ?",
                DbUtils.MakeGuidInParam("FID", info.ID)));
        }

        /// <summary>
        /// A service's process variants (ServiceVariantManag, CreateServiceVariant): a new variant is listed with its
        /// type, its name is taken, and it may be dropped; a built-in one (IsAllowChange 0) may not.
        /// </summary>
        [Fact]
        public void ServiceVariantIsCreatedListedAndDropped()
        {
            Connect();
            Guid service = Guid.NewGuid(), builtIn = Guid.NewGuid();
            ProcessServiceVariantFactory factory = ProcessServiceVariantFactory.Instance;
            Guid id = factory.CreateProcessServiceVariant(service, DataType.Employee, "Applicant", "");
            DbUtils.RunCommand("INSERT INTO Wf_ServiceVariants (Id, ServiceId, Name, DataType, IsAllowChange) VALUES (?, ?, 'Unit', 15, 0)",
                DbUtils.MakeGuidInParam("Id", builtIn), DbUtils.MakeGuidInParam("ServiceId", service));

            System.Data.DataTable list = factory.GetProcessServiceVariantList(service);
            Assert.Equal(2, list.Rows.Count);
            Assert.Equal("13", list.Select("Name = 'Applicant'")[0]["DataType"].ToString());
            Assert.True(factory.ExistsVariant("Applicant", service));
            Assert.False(factory.ExistsVariant("Applicant", Guid.NewGuid()));
            Assert.False(factory.IsAllowUpdate(builtIn));
            Assert.True(factory.IsAllowUpdate(id));

            factory.DropProcessServiceVariant(id);
            Assert.False(factory.ExistsVariant("Applicant", service));
        }

        /// <summary>
        /// An agent submitting in the principal's stead (ProxyModeLocker around the submit, as MultiApproveUI/ClientGetData and
        /// the appraisal service do): the HR adapter records him as the work item's agent when he takes it; after the block
        /// the runtime holds no proxy.
        /// </summary>
        [Fact]
        public void TheAgentWhoSubmitsInProxyModeIsRecordedOnTheWorkItem()
        {
            Guid agentUser = Guid.NewGuid(), id = Guid.NewGuid();
            WorkflowDatabase.ConnectAs(agentUser.ToString(), "Agent");
            Guid agent = WorkflowDatabase.AddEmployee("Agent"), principal = WorkflowDatabase.AddEmployee("Principal");
            WorkflowDatabase.AddUser(agentUser, agent);
            string process = Guid.NewGuid().ToString();
            DbUtils.RunCommand(@"INSERT INTO HR_WF_Proxy (FID, FAgentID, FPrincipalID, FStartDate, FEndDate, FCreatorID, FStatus)
                    VALUES (?, ?, ?, ?, ?, ?, 0)", DbUtils.MakeGuidInParam("FID", id), DbUtils.MakeGuidInParam("FAgentID", agent),
                DbUtils.MakeGuidInParam("FPrincipalID", principal), DbUtils.MakeDateTimeInParam("FStartDate", DateTime.Today),
                DbUtils.MakeDateTimeInParam("FEndDate", DateTime.Today.AddDays(7)), DbUtils.MakeGuidInParam("FCreatorID", agentUser));
            new Proxy().UpdateProxyStatus(ProxyStatus.Enabled, id);
            Kingdee.Erp.Base.Workflow.Client.WfClient client = new Kingdee.Erp.Base.Workflow.Client.WfClientManager().Client;
            client.LoadXpdlDocument(@"<Package Id='Global' Name='Global'><Applications><Application Id='app' Name='Bill'><ExtendedAttributes>
  <ExtendedAttribute Name='Url'>Leave/Bill.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute></ExtendedAttributes></Application></Applications>
  <Participants><Participant Id='p' Name='Principal'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + principal + @"</ExtendedAttribute></ExtendedAttributes></Participant></Participants>
  <WorkflowProcesses><WorkflowProcess Id='" + process + @"' Name='Leave'><ProcessHeader><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader>
  <Activities><Activity Id='a-start' Name='Start' Type='start'/><Activity Id='a-approve' Name='Approve' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p</Performer></Activity>
  <Activity Id='a-end' Name='End' Type='end'/></Activities><Transitions><Transition Id='t-1' From='a-start' To='a-approve'/><Transition Id='t-2' From='a-approve' To='a-end'/></Transitions>
  <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes></WorkflowProcess></WorkflowProcesses></Package>");
            Kingdee.Erp.Base.Workflow.Client.ProcessInstance instance = client.CreateProcessInstance("Global", process);
            instance.Start();
            string item = client.GetWorkItemListByProcInst(instance.Id)[0].Id;

            using (new Kingdee.HR.Base.ProxyModeLocker(id.ToString(), item))
            {
                client.CompleteAssignment(item);
            }

            Assert.Equal(agent, DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT FAgentID FROM T_WF_RunAssignment WHERE FID = ?",
                DbUtils.MakeVarCharInParam("FID", item, 36))));
            Assert.Null(Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.WfProxy);
        }

        private static void Connect()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            Assert.False(string.IsNullOrEmpty(cs), "HR_DB_CONNECTION is not set: run the tests with scripts/test.sh");
            System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static void Run(string sql, Guid id)
        {
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("ID", id));
        }
    }
}
