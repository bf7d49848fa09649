using System;
using System.Collections;
using System.Data;
using System.Linq;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// The definition pages of the workflow module: the list of a service's processes (WfProcDefList: Process.GetList and
    /// ServiceDB.GetServiceOperate), the copy (WfProcCopy: ProcessManage.CopyWorkflow) and the web service that outer
    /// modules start the wage process with (K3WFWebService.StartProcess).
    /// </summary>
    public class WorkflowDefinitionTests
    {
        /// <summary>A designer's definition: the initiator fills in the bill, the approver approves it.</summary>
        private static string Xpdl(string processId, string code, string name, Guid filler, Guid approver)
        {
            return @"<Package Id='Global' Name='Global'>
  <Applications><Application Id='app-bill' Name='Bill'><ExtendedAttributes>
    <ExtendedAttribute Name='Url'>SLSystem/WageBill.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute>
  </ExtendedAttributes></Application></Applications>
  <Participants>
    <Participant Id='p-filler' Name='Filler'><ParticipantType Type='Employee'/>
      <ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + filler + @"</ExtendedAttribute></ExtendedAttributes></Participant>
    <Participant Id='p-approver' Name='Approver'><ParticipantType Type='Employee'/>
      <ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + approver + @"</ExtendedAttribute></ExtendedAttributes></Participant>
  </Participants>
  <WorkflowProcesses>
    <WorkflowProcess Id='" + processId + "' Name='" + name + @"'>
      <ProcessHeader><Created>2026-12-13</Created><Description>" + name + @"</Description><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader>
      <Activities>
        <Activity Id='a-start' Name='Start' Type='start'/>
        <Activity Id='a-fill' Name='Fill in' Type='manpower'><Implementation><Tool Id='app-bill' Type='APPLICATION'/></Implementation><Performer>p-filler</Performer></Activity>
        <Activity Id='a-approve' Name='Approve' Type='manpower'><Implementation><Tool Id='app-bill' Type='APPLICATION'/></Implementation><Performer>p-approver</Performer></Activity>
        <Activity Id='a-end' Name='End' Type='end'/>
      </Activities>
      <Transitions>
        <Transition Id='t-1' From='a-start' To='a-fill'/>
        <Transition Id='t-2' From='a-fill' To='a-approve'/>
        <Transition Id='t-3' From='a-approve' To='a-end'/>
      </Transitions>
      <ExtendedAttributes><ExtendedAttribute Name='Code'>" + code + @"</ExtendedAttribute>
        <ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes>
    </WorkflowProcess>
  </WorkflowProcesses>
</Package>";
        }

        private static void AddProcess(KDConnectionInfo connInfo, string processId, string code, string name, Guid service, Guid employee)
        {
            new ProcessManage().Add(connInfo, new Process
            {
                ProcessID = processId, Code = code, Name = name, ServiceId = service.ToString(), CreateDate = DateTime.Today,
                ValidFrom = new DateTime(2000, 1, 1), ValidTo = new DateTime(2099, 12, 31), AuthorID = connInfo.UserID,
                ProcessXml = Xpdl(processId, code, name, employee, employee)
            });
        }

        [Fact]
        public void TheListShowsTheServicesProcessesInUseAndFindsTheServicesOperations()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            Guid service = Guid.NewGuid(), other = Guid.NewGuid(), table = Guid.NewGuid(), key = Guid.NewGuid(), emp = WorkflowDatabase.AddEmployee("Lister");
            DbUtils.RunCommand("INSERT INTO HRMS_Tables (ID, Name, PrimaryKeyID) VALUES (?, 'Leave bills', ?)",
                DbUtils.MakeGuidInParam("ID", table), DbUtils.MakeGuidInParam("PrimaryKeyID", key));
            DbUtils.RunCommand("INSERT INTO HRMS_Fields (ID, TableID, Name, sys_field_name_) VALUES (?, ?, 'Bill', 'BillID')",
                DbUtils.MakeGuidInParam("ID", key), DbUtils.MakeGuidInParam("TableID", table));
            DbUtils.RunCommand("INSERT INTO HRMS_Services (ID, Name, TableID, IsUseWorkflow) VALUES (?, 'Leave', ?, 1)",
                DbUtils.MakeGuidInParam("ID", service), DbUtils.MakeGuidInParam("TableID", table));
            string bo = Guid.NewGuid().ToString();
            DbUtils.RunCommand("INSERT INTO T_WF_BusinessObject (FID, FName, FAlias, FRelativeTable) VALUES (?, 'LeaveBill', 'Leave bill', ?)",
                DbUtils.MakeVarCharInParam("FID", bo, 36), DbUtils.MakeVarCharInParam("FRelativeTable", table.ToString(), 100));
            DbUtils.RunCommand("INSERT INTO T_WF_Operate (FID, FName, FAlias, FBusinessObjectID, FTargetUrl) VALUES (?, 'Approve', 'Approve it', ?, 'ATSManage/Bill.aspx')",
                DbUtils.MakeVarCharInParam("FID", Guid.NewGuid().ToString(), 36), DbUtils.MakeVarCharInParam("FBusinessObjectID", bo, 36));
            string open = Guid.NewGuid().ToString(), closed = Guid.NewGuid().ToString();
            AddProcess(connInfo, open, "LV1", "Leave", service, emp);
            AddProcess(connInfo, closed, "LV2", "Old leave", service, emp);
            AddProcess(connInfo, Guid.NewGuid().ToString(), "OT1", "Overtime", other, emp);
            DbUtils.RunCommand("UPDATE t_wf_DefProcess SET FUseStatus = 0 WHERE FProcessID = ?", DbUtils.MakeVarCharInParam("FProcessID", closed, 36));

            DataTable inUse = Process.GetList(connInfo, "FServiceID='" + service + "' AND FUseStatus = 1", "FCreateDate").Tables[0];
            DataTable all = Process.GetList(connInfo, "FServiceID='" + service + "'", "FCreateDate").Tables[0];
            DataTable operations = Kingdee.Erp.Base.Workflow.ServiceDB.GetServiceOperate(service);

            Assert.Equal(new[] { open }, inUse.Rows.Cast<DataRow>().Select(r => r["FProcessID"].ToString()));
            Assert.Equal(2, all.Rows.Count);
            Assert.Equal("Approve", Assert.Single(operations.Rows.Cast<DataRow>())["OperateName"]);
        }

        [Fact]
        public void ACopyToAnotherServiceIsANewProcessOfThatServiceWithTheGivenNameAndCode()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            Guid service = Guid.NewGuid(), target = Guid.NewGuid(), emp = WorkflowDatabase.AddEmployee("Copier");
            foreach (Guid s in new[] { service, target })
            {
                DbUtils.RunCommand("INSERT INTO HRMS_Services (ID, Name, IsUseWorkflow) VALUES (?, 'Copy service', 1)", DbUtils.MakeGuidInParam("ID", s));
            }
            string source = Guid.NewGuid().ToString();
            AddProcess(connInfo, source, "CP1", "Overtime", service, emp);

            Hashtable copyParams = new Hashtable
            {
                { "SourceProcessId", new Guid(source) }, { "ProcessName", "Overtime copy" }, { "ProcessCode", "CP1C" },
                { "SourceServiceId", service }, { "ServiceId", target }, { "ValidFrom", new DateTime(2026, 12, 13) },
                { "ValidTo", new DateTime(2036, 12, 13) }, { "ProcessDesc", "copied" }, { "SourceFormId", Guid.Empty },
                { "IsCopyWFDef", true }, { "IsCopyWFForm", false }, { "IsCopyWFOwner", true }, { "IsCopyWFManager", false },
                { "IsCopyWFMessage", false }, { "AuthorId", new Guid(connInfo.UserID) }, { "CreateDate", DateTime.Now }, { "CultureName", "zh-CN" }
            };
            string copy = new ProcessManage().CopyWorkflow(copyParams);

            Process copied = new Process(connInfo, copy);
            Assert.NotEqual(source, copy);
            Assert.Equal("Overtime copy", copied.Name);
            Assert.Equal("CP1C", copied.Code);
            Assert.Equal(target.ToString(), copied.ServiceId);
            Assert.Contains("Id=\"" + copy + "\"", copied.ProcessXml);
        }

        [Fact]
        public void TheWebServiceStartsTheWageProcessForAnOuterBillAndTheApproverGetsTheWorkItem()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            WfClientManager clientManager = new WfClientManager();
            Guid service = Guid.NewGuid(), emp = WorkflowDatabase.AddEmployee("Wage clerk");
            const string wageProcess = "0bdb0a31-3b5f-477d-82ec-7baa85ae31a6";
            AddProcess(connInfo, wageProcess, "CS03", "Wage approval", service, emp);
            new ProcessManage().ProceDefRelease(connInfo, wageProcess);
            string bill = Guid.NewGuid().ToString();

            string procInstId = new K3WFWebService().StartProcess(bill, "Wage bill 2026-12");

            Assert.Equal(bill, procInstId);
            WorkItem approval = clientManager.Client.GetWorkItemListByProcInst(procInstId)
                .Single(w => w.Status == AssignmentStatus.Assigned.ToString());
            Assert.Equal(emp.ToString(), approval.ResourceId);
            Assert.Equal("a-approve", approval.ActivityDefinitionId);
        }

        /// <summary>The definition web service's copy (Workflow.asmx CopyProcessDefineById): a new process like the source.</summary>
        [Fact]
        public void TheWebServiceCopiesADefinitionAsANewProcessOfTheSameService()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            Guid service = Guid.NewGuid(), emp = WorkflowDatabase.AddEmployee("Copier");
            DbUtils.RunCommand("INSERT INTO HRMS_Services (ID, Name, IsUseWorkflow) VALUES (?, 'Copied service', 1)", DbUtils.MakeGuidInParam("ID", service));
            string source = Guid.NewGuid().ToString();
            AddProcess(connInfo, source, "WS1", "Request", service, emp);
            Kingdee.ERP.HRMS.Base.Workflow.ProcessOverReceiver.CreateRecord(new Guid(source), Guid.NewGuid(), Kingdee.ERP.HRMS.Base.Workflow.ReceiverTypes.None, Kingdee.ERP.HRMS.Base.Workflow.Conditions.None);

            string copy, message;
            Assert.True(new ProcessManage().CopyProcessDefineById(connInfo, source, out copy, out message), message);

            Process copied = new Process(connInfo, copy);
            Assert.NotEqual(source, copy);
            Assert.Equal("Request", copied.Name);
            Assert.Equal(service.ToString(), copied.ServiceId);
            Assert.False(new ProcessManage().CopyProcessDefineById(connInfo, Guid.NewGuid().ToString(), out copy, out message));
        }

        /// <summary>
        /// An old definition (FProcessXml oldData) is found and upgraded by the page's confirm (ProcessUpgrade.lbSure_Click):
        /// the XPDL the engine loads, with the definition's name and an empty application that keeps it unpublished; on a
        /// database without the old engine's tables, a runtime document that an older runtime stored under another code takes
        /// its content's code, its process definition follows, and the workflow version becomes 3.
        /// </summary>
        [Fact]
        public void AnOldDefinitionIsFoundAndUpgradedToXpdlTheEngineLoads()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            string old = Guid.NewGuid().ToString(), released = Guid.NewGuid().ToString();
            Guid service = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO t_Wf_DefProcess (FProcessID, FPackageId, FName, FProcessXml, FPublishStatus, FServiceID) VALUES (?, 'Global', 'Old request', 'oldData', 1, ?)",
                DbUtils.MakeVarCharInParam("FProcessID", old, 36), DbUtils.MakeVarCharInParam("FServiceID", service.ToString(), 36));
            AddProcess(connInfo, released, "UP1", "Leave", service, WorkflowDatabase.AddEmployee("Upgrader"));
            new ProcessManage().ProceDefRelease(connInfo, released);
            const string codeSql = "SELECT FDocumentHashCode FROM T_WF_RunProcessDef WHERE FProcessId = ?";
            int code = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(codeSql, DbUtils.MakeVarCharInParam("FProcessId", released, 36)));
            foreach (string table in new[] { "T_WF_RunXpdlDocument SET FHashCode = ? WHERE FHashCode", "T_WF_RunProcessDef SET FDocumentHashCode = ? WHERE FDocumentHashCode" })
                DbUtils.RunCommand("UPDATE " + table + " = ?", DbUtils.MakeInt32InParam("", unchecked(code + 1)), DbUtils.MakeInt32InParam("", code));
            Assert.True(Process.IsNeedUpgradeOldWorkflow(connInfo));

            // The application's paths, which the web host sets and the page's web settings read.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            System.IO.StringWriter output = new System.IO.StringWriter();
            System.Web.HttpContext context = new System.Web.HttpContext(new System.Web.HttpRequest("ProcessUpgrade.aspx", "http://127.0.0.1/Workflow/ProcessUpgrade.aspx", ""),
                new System.Web.HttpResponse(output));
            System.Web.SessionState.SessionStateUtility.AddHttpSessionStateToContext(context, new System.Web.SessionState.HttpSessionStateContainer("upgrade",
                new System.Web.SessionState.SessionStateItemCollection(), new System.Web.HttpStaticObjectsCollection(), 20, true,
                System.Web.HttpCookieMode.UseCookies, System.Web.SessionState.SessionStateMode.InProc, false));
            context.Session["ConnectionInfo"] = connInfo;
            System.Web.HttpContext.Current = context;
            try
            {
                HrWebUIV92.Workflow.ProcessUpgrade page = new HrWebUIV92.Workflow.ProcessUpgrade();
                // The request and response, as the host's ProcessRequest gives them to the page (Mono's Page.SetContext).
                typeof(System.Web.UI.Page).GetMethod("SetContext", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(page, new object[] { context });
                typeof(HrWebUIV92.Workflow.ProcessUpgrade).GetMethod("lbSure_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(page, new object[] { page, EventArgs.Empty });
            }
            finally { System.Web.HttpContext.Current = null; }

            Assert.Contains("工作流已经升级成功", output.ToString());
            Process upgraded = new Process(connInfo, old);
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.LoadXml(upgraded.ProcessXml);
            Assert.Equal(0, upgraded.PublishStatus);
            Assert.NotNull(xml.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/Applications/Application[@Id='" + Guid.Empty + "']"));
            Kingdee.Erp.Base.Workflow.Model.Process model = new Kingdee.Erp.Base.Workflow.Model.Package(xml).Processes[0];
            Assert.Equal("Old request", model.Name);
            Assert.Equal("end", model.StartActivity.OutgoingTransitions.Cast<Kingdee.Erp.Base.Workflow.Model.Transition>().Single().ToActivity.Type.ToString().ToLower());
            Assert.Equal(code, DbUtils.GetInt32Value(DbUtils.RunScalarCommand(codeSql, DbUtils.MakeVarCharInParam("FProcessId", released, 36))));
            Assert.Equal(code, Kingdee.Erp.Base.Workflow.Enactment.DefinitionManager.GetXpdlDocumentContent(code).GetHashCode());
            Assert.Equal(3, new ProcessInfo().GetDataBaseWorkFlowVersionNO(connInfo));
            DbUtils.RunCommand("DELETE FROM t_Wf_DefProcess WHERE FProcessID = ?", DbUtils.MakeVarCharInParam("FProcessID", old, 36));
        }
    }
}
