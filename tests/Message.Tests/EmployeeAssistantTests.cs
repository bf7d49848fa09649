using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Msg = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message;
using Xunit;

namespace Message.Tests
{
    /// <summary>
    /// The lists of the message centre (MessageCenter/EmployeeAssistant): a user's to-do tasks and an agent's
    /// tasks of his principals, through the facade queries the page calls.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class EmployeeAssistantTests
    {
        public EmployeeAssistantTests()
        {
            TestDatabase.Connect();
        }

        private static string[] Tasks(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r["IDAndUrl"].ToString()).ToArray();
        }

        // A task sent to a user is listed among his to-do tasks as "id|url" (the address the page opens with msgid),
        // and once the opened form marks it dealt, among his dealt ones.
        [Fact]
        public void A_task_is_listed_to_do_and_after_it_is_dealt_done()
        {
            Guid sender = User.GetUser("administrator").ID;
            Guid reciever = User.GetUser("employee").ID;
            string url = "../TRManage/QuestionnaireCheck.aspx?qiid=" + Guid.NewGuid();
            Guid id = Msg.SendTaskForSingle(reciever, sender, "问卷", "请填写", url, Guid.NewGuid());
            string row = id + "|" + url;

            Assert.Contains(row, Tasks(Msg.GetTask(reciever, (int)DenyDealStatus.NotDeal)));
            Assert.DoesNotContain(row, Tasks(Msg.GetTask(reciever, (int)DenyDealStatus.Deal)));

            Msg.UpdateDealStatus(id);
            Assert.DoesNotContain(row, Tasks(Msg.GetTask(reciever, (int)DenyDealStatus.NotDeal)));
            Assert.Contains(row, Tasks(Msg.GetTask(reciever, (int)DenyDealStatus.Deal)));
        }

        // An enabled proxy for a process shows the agent his principal's task of that process, with the proxy's ID
        // appended to its address; a task of another process or of a disabled proxy is not his.
        [Fact]
        public void An_agent_sees_his_principals_task_with_the_proxy()
        {
            User principal = User.GetUser("employee");
            Guid agent = Guid.NewGuid(), proxy = Guid.NewGuid(), process = Guid.NewGuid(), assignment = Guid.NewGuid();
            DbUtils.RunCommand("insert into HR_WF_Proxy (FID, FAgentID, FPrincipalID, FStartDate, FEndDate, FStatus) values (?, ?, ?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("", proxy), DbUtils.MakeGuidInParam("", agent), DbUtils.MakeGuidInParam("", principal.Owner.ID),
                DbUtils.MakeDateTimeInParam("", DateTime.Now.AddDays(-1)), DbUtils.MakeDateTimeInParam("", DateTime.Now.AddDays(1)));
            DbUtils.RunCommand("insert into HR_WF_ProxyProcess (FID, FProxyID, FProcessID) values (?, ?, ?)", DbUtils.MakeGuidInParam("", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("", proxy), DbUtils.MakeVarCharInParam("", process.ToString(), 36));
            DbUtils.RunCommand("insert into T_WF_RunAssignment (FID, FProcessDefId, FResourceId, FStatus) values (?, ?, ?, 0)",
                DbUtils.MakeVarCharInParam("", assignment.ToString(), 36), DbUtils.MakeVarCharInParam("", process.ToString(), 36),
                DbUtils.MakeVarCharInParam("", principal.Owner.ID.ToString(), 36));
            string url = "workflow/multiapprove/multiapprove.aspx?BOT=MultiApprove&ShowBill=true&assignmentId=" + assignment + "&Operation=Approve";
            Guid id = Msg.SendTaskForSingle(principal.ID, Guid.Empty, "审批", "", url, assignment);
            Guid other = Msg.SendTaskForSingle(principal.ID, Guid.Empty, "审批", "", url.Replace(assignment.ToString(), Guid.NewGuid().ToString()), Guid.NewGuid());

            string[] tasks = Tasks(Msg.GetTask(Msg.GetProxyTaskQuery(agent, (int)DenyDealStatus.NotDeal)));
            Assert.Equal(new[] { id + "|" + url + "&ProxyID=" + proxy }, tasks);
            Assert.DoesNotContain(tasks, t => t.StartsWith(other.ToString()));

            DbUtils.RunCommand("update HR_WF_Proxy set FStatus = 2 where FID = ?", DbUtils.MakeGuidInParam("", proxy));
            Assert.Empty(Tasks(Msg.GetTask(Msg.GetProxyTaskQuery(agent, (int)DenyDealStatus.NotDeal))));
        }
    }
}
