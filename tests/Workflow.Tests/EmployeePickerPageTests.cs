using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Xunit;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Workflow.Tests
{
    /// <summary>
    /// The workflow pages whose employees come from the employee picker (Public/F7Select, SelectType=employee): their handlers
    /// read the picked employee's ID from the hidden input the picker's hand-back fills (WfProxyEdit's principal and agent,
    /// which WfProxyCondition's filter then finds; AddProcessOverReceiver's 员工 class; WfActInsControl's new executor).
    /// </summary>
    public class EmployeePickerPageTests
    {
        // A request of the page as administrator, as the host's ProcessRequest gives it (Mono's Page.SetContext), with the
        // session's user and connection.
        private static void Open(System.Web.UI.Page page, string path, string query, KDConnectionInfo connInfo)
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest(path, "http://127.0.0.1/" + path, query), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("administrator"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current.Session["UserID"] = connInfo.UserID;
            HttpContext.Current.Session["ConnectionInfo"] = connInfo;
            typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
        }

        private static void Set(object page, params object[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2)
                page.GetType().GetField((string)fields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, fields[i + 1]);
        }

        private static void Click(object page, string handler)
        {
            page.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
        }

        // WfProxyEdit as an administrator fills it: the principal and the agent picked, the dates, no process chosen.
        private static void FillProxy(Kingdee.Erp.Base.Workflow.workflow.WfProxyEdit page, HtmlInputHidden proxyId, Guid principal, Guid agent)
        {
            Kingdee.Web.UI.WebControls.KDGrid processes = new Kingdee.Web.UI.WebControls.KDGrid();
            page.Controls.Add(processes);
            Set(page, "AdminType", SysManagerType.Super, "hidProcessIds", new HtmlInputHidden(), "hidProxyId", proxyId, "txtNote", new HtmlTextArea(),
                "dgItemList", processes, "txtPrincipal", new HtmlInputText { Value = "Principal" },
                "hidPrincipalEmployee", new HtmlInputHidden { Value = principal.ToString() }, "txtAgentEmployee", new HtmlInputText { Value = "Agent" },
                "hidAgentEmployee", new HtmlInputHidden { Value = agent.ToString() },
                "hidStartDate", new HtmlInputHidden { Value = "2026-12-20" }, "hidEndDate", new HtmlInputHidden { Value = "2026-12-31" });
        }

        // 审批代理 → 新增 as administrator: the principal and the agent picked, with the dates, are saved by 保存 (btnSave_Click);
        // the proxy list's filter (WfProxyCondition's agent, handed to ProxyDB as "未启用~已启用~停用~已失效~代理人~被代理人")
        // finds it by its agent and not by another employee.
        [Fact]
        public void A_proxy_saved_with_the_picked_principal_and_agent_is_found_by_its_agent()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            connInfo.UserID = DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Users WHERE Account = 'administrator'").ToString();
            Guid principal = WorkflowDatabase.AddEmployee("Principal"), agent = WorkflowDatabase.AddEmployee("Agent");
            Kingdee.Erp.Base.Workflow.workflow.WfProxyEdit page = new Kingdee.Erp.Base.Workflow.workflow.WfProxyEdit();
            try
            {
                Open(page, "Workflow/WfProxyEdit.aspx", "", connInfo);
                HtmlInputHidden proxyId = new HtmlInputHidden();
                FillProxy(page, proxyId, principal, agent);
                Click(page, "btnSave_Click");

                Assert.NotEqual("", proxyId.Value);
                ProxyInfo saved = new Proxy().GetProxyInfo(new Guid(proxyId.Value));
                Assert.Equal(principal, saved.PrincipalID);
                Assert.Equal(agent, saved.AgentID);
                Assert.Equal(new DateTime(2026, 12, 31), saved.EndDate);
            }
            finally { HttpContext.Current = null; }

            Func<Guid, IEnumerable<string>> byAgent = id => new Proxy().GetProxyList(new Dictionary<string, object>
                { { "select", "" }, { "where", "" }, { "sort", "" }, { "advance", "1~1~~~" + id + "~" }, { "PrincipalRangesCode", "" } })
                .Rows.Cast<System.Data.DataRow>().Select(r => r["FPrincipalID"].ToString());
            Assert.Equal(new[] { principal.ToString() }, byAgent(agent));
            Assert.Empty(byAgent(principal));
        }

        // 审批代理 → 复制, then 保存 twice on the same page: the first save makes the copy, the second saves that copy again.
        [Fact]
        public void A_copied_proxy_saved_twice_is_one_copy()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            connInfo.UserID = DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Users WHERE Account = 'administrator'").ToString();
            Guid principal = WorkflowDatabase.AddEmployee("Principal"), agent = WorkflowDatabase.AddEmployee("Agent");
            ProxyInfo source = new ProxyInfo { AgentID = agent, PrincipalID = principal, CreatorID = new Guid(connInfo.UserID),
                StartDate = new DateTime(2026, 12, 20), EndDate = new DateTime(2026, 12, 31) }.Save();
            Kingdee.Erp.Base.Workflow.workflow.WfProxyEdit page = new Kingdee.Erp.Base.Workflow.workflow.WfProxyEdit();
            HtmlInputHidden proxyId = new HtmlInputHidden();
            try
            {
                Open(page, "Workflow/WfProxyEdit.aspx", "operate=copy&Id=" + source.ID, connInfo);
                FillProxy(page, proxyId, principal, agent);
                Click(page, "btnSave_Click");
                Click(page, "btnSave_Click");
            }
            finally { HttpContext.Current = null; }

            Assert.Equal(2L, Convert.ToInt64(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_WF_Proxy WHERE FAgentID = ?",
                DbUtils.MakeGuidInParam("FAgentID", agent))));
            Assert.NotEqual(source.ID.ToString(), proxyId.Value);
        }

        // 结束通知 → 新增 with the class 员工: the employee picked is the receiver that 确定 (lb_create) records for the process.
        [Fact]
        public void An_end_notice_receiver_of_the_employee_class_is_the_picked_employee()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            Guid process = Guid.NewGuid(), employee = WorkflowDatabase.AddEmployee("Receiver");
            HrWebUIV92.Workflow.AddProcessOverReceiver page = new HrWebUIV92.Workflow.AddProcessOverReceiver();
            try
            {
                Open(page, "Workflow/AddProcessOverReceiver.aspx", "ProcessID=" + process, connInfo);
                Set(page, "inp_ProcessID", new HtmlInputHidden { Value = process.ToString() }, "obj_name", new HtmlInputHidden { Value = "Receiver" },
                    "obj_receiverID", new HtmlInputHidden { Value = employee.ToString() }, "obj_receiverType", new HtmlInputHidden { Value = "employee" },
                    "obj_condition", new HtmlInputHidden { Value = "Agree" }, "cb_isCanViewBill", new HtmlInputCheckBox(),
                    "cb_continue", new HtmlInputCheckBox(), "tx_Name", new TextBox(), "has_change", new HtmlInputHidden(), "message", new Literal());
                Click(page, "lb_create_click");
            }
            finally { HttpContext.Current = null; }

            ProcessOverReceiver receiver = (ProcessOverReceiver)Assert.Single(ProcessOverReceiver.ListReceiversOfProcess(process).ToArray());
            Assert.Equal(employee, receiver.ReceiverID);
            Assert.Equal(ReceiverTypes.Employee, receiver.Type);
            Assert.Equal(Conditions.Agree, receiver.Condition);
        }

        // 活动属性 (WfActInsControl) → 重新指定执行人: the employee picked (hdEmpId) gets the running activity; the chosen executor's
        // work item is marked reassigned.
        [Fact]
        public void The_picked_employee_becomes_the_executor_of_the_running_activity()
        {
            KDConnectionInfo connInfo = WorkflowDatabase.ConnectAs(Guid.NewGuid().ToString(), "administrator");
            Guid first = WorkflowDatabase.AddEmployee("First"), next = WorkflowDatabase.AddEmployee("Next");
            WorkflowDatabase.AddUser(Guid.NewGuid(), first);
            Kingdee.Erp.Base.Workflow.Client.WfClient client = new Kingdee.Erp.Base.Workflow.Client.WfClientManager().Client;
            string process = Guid.NewGuid().ToString();
            client.LoadXpdlDocument(@"<Package Id='Global' Name='Global'><Applications><Application Id='app' Name='Bill'><ExtendedAttributes>
  <ExtendedAttribute Name='Url'>Leave/Bill.aspx</ExtendedAttribute><ExtendedAttribute Name='Operate'>Approve</ExtendedAttribute></ExtendedAttributes></Application></Applications>
  <Participants><Participant Id='p' Name='First'><ParticipantType Type='Employee'/><ExtendedAttributes><ExtendedAttribute Name='ParterId'>" + first + @"</ExtendedAttribute></ExtendedAttributes></Participant></Participants>
  <WorkflowProcesses><WorkflowProcess Id='" + process + @"' Name='Leave'><ProcessHeader><ValidFrom>2000-01-01</ValidFrom><ValidTo>2099-12-31</ValidTo></ProcessHeader>
  <Activities><Activity Id='a-start' Name='Start' Type='start'/><Activity Id='a-approve' Name='Approve' Type='manpower'><Implementation><Tool Id='app' Type='APPLICATION'/></Implementation><Performer>p</Performer></Activity>
  <Activity Id='a-end' Name='End' Type='end'/></Activities><Transitions><Transition Id='t-1' From='a-start' To='a-approve'/><Transition Id='t-2' From='a-approve' To='a-end'/></Transitions>
  <ExtendedAttributes><ExtendedAttribute Name='StartActivity'>a-start</ExtendedAttribute></ExtendedAttributes></WorkflowProcess></WorkflowProcesses></Package>");
            Kingdee.Erp.Base.Workflow.Client.ProcessInstance instance = client.CreateProcessInstance("Global", process);
            instance.Start();
            Kingdee.Erp.Base.Workflow.Client.WorkItem item = client.GetWorkItemListByProcInst(instance.Id).Single();

            Kingdee.Erp.Base.Workflow.WfActInsControl page = new Kingdee.Erp.Base.Workflow.WfActInsControl();
            try
            {
                Open(page, "Workflow/WfActInsControl.aspx", "itemId=" + item.ActivityInstanceId, connInfo);
                ListBox executors = new ListBox();
                executors.Items.Add(new ListItem("First", first.ToString()));
                executors.SelectedIndex = 0;
                Literal script = new Literal();
                Set(page, "lbPerson", executors, "hdPersonSelectedIndex", new HtmlInputHidden(), "hdEmpId", new HtmlInputHidden { Value = next.ToString() },
                    "txtPart", new TextBox { Text = "Next" }, "ltScript", script);
                Click(page, "lbtnPerson_Click");
                Assert.Contains("重新指定执行人成功", script.Text);
            }
            finally { HttpContext.Current = null; }

            // The executors the page lists (LoadPerson: the work items neither canceled, completed, rejected nor delegated).
            string[] closed = { "Canceled", "Completed", "Rejected", "Delegated" };
            Assert.Equal(new[] { next.ToString() }, client.GetWorkItemListByActivityInst(item.ActivityInstanceId)
                .Where(w => !closed.Contains(w.Status)).Select(w => w.ResourceId));
        }
    }
}
