using System;
using System.Data;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Xunit;
using static Appraisal.Tests.F7GatherPeriodTests;

namespace Appraisal.Tests
{
    // The reminders' 指定接收人 as the F7 page hands them back: SearchNotSendDown splits hdRecipientId on ";", the
    // SendMsgForAppraiseNotFinish facade on ","; each chosen employee's user gets the reminder about 张三 (the sign-in seed's
    // employee, signed in as employee, who sends it).
    [Collection("Database")]
    public class F7ReminderRecipientTests
    {
        private const string ZhangUser = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0002";
        private readonly Guid solution = Guid.NewGuid(), period = Guid.NewGuid();

        public F7ReminderRecipientTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
            DbUtils.RunCommand("INSERT INTO AP_Solutions (ID, Name, ExamType, AppraiseMethod, Status) VALUES (?, '催办方案', 0, 0, 1)", DbUtils.MakeGuidInParam("ID", solution));
            DbUtils.RunCommand("INSERT INTO AP_Periods (ID, SolutionID, Name, ValidFrom, ValidTo, Status) VALUES (?, ?, '第一季度', '2026-01-01', '2026-03-31', 1)",
                DbUtils.MakeGuidInParam("ID", period), DbUtils.MakeGuidInParam("SolutionID", solution));
            DbUtils.RunCommand("INSERT INTO AP_Solution_Performers (id, solution_id, position_id, FObjectType) VALUES (?, ?, '6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301', 0)",
                DbUtils.MakeGuidInParam("id", Guid.NewGuid()), DbUtils.MakeGuidInParam("solution_id", solution));
        }

        // A chosen recipient: an employee with a user of his own; returns the user.
        private static Guid Recipient(string name, out Guid employee)
        {
            Guid user = Guid.NewGuid();
            employee = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeNVarCharInParam("Name", name, 50));
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account, FEmpID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", user),
                DbUtils.MakeNVarCharInParam("Account", user.ToString("N").Substring(0, 12), 50), DbUtils.MakeGuidInParam("FEmpID", employee));
            return user;
        }

        private static string Received(Guid user)
        {
            return Convert.ToString(DbUtils.RunScalarCommand("SELECT MAX(Subject || ' ' || COALESCE(Body, '')) FROM MS_Message WHERE RecieverID = ?", DbUtils.MakeGuidInParam("RecieverID", user)));
        }

        private DropDownList Periods()
        {
            var list = new DropDownList();
            list.Items.Add(new ListItem("第一季度", period.ToString()));
            return list;
        }

        [Fact]
        public void The_not_issued_reminder_goes_to_each_chosen_recipient()
        {
            Guid b, c, userB = Recipient("接收甲", out b), userC = Recipient("接收乙", out c);
            var literal = new Literal();
            var page = Page<HrWebUIV92.Appraisal.SearchNotSendDown>("examType=0", "ddlPeriod", Periods(), "lblStarNote", new Label(),
                "chkChecked", new CheckBox(), "chkObjectSender", new CheckBox(), "chkSendPerson", new CheckBox { Checked = true },
                "hdRecipientId", new HtmlInputHidden { Value = b + ";" + c + ";" }, "hdSendType", new HtmlInputHidden { Value = "0" }, "ltscript", literal,
                "hdSelectedDataSource", new HtmlInputHidden(), "hdSelectedId", new HtmlInputHidden());
            Give(page, "dgItemList", Grid(page, "dgItemList_GetDataSource"));
            typeof(HrWebUIV92.Appraisal.SearchNotSendDown).GetProperty("examType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(page, 0);
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            try
            {
                Click(page, "lbSend_Click");
                Assert.Contains("消息已发送", literal.Text);
                Assert.Contains("张三", Received(userB));
                Assert.Contains("催办方案", Received(userC));
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void The_not_finished_reminder_goes_to_each_chosen_recipient()
        {
            Guid b, c, userB = Recipient("催办甲", out b), userC = Recipient("催办乙", out c);
            var page = Page<HrWebUIV92.Appraisal.SendMsgForAppraiseNotFinish>("", "ddlPeriod", Periods(), "hdSelectedId", new HtmlInputHidden { Value = ZhangUser + "|" + ZhangUser },
                "chkChecked", new CheckBox(), "chkObjectSender", new CheckBox(), "chkSendPerson", new CheckBox { Checked = true },
                "hdRecipientId", new HtmlInputHidden { Value = b + "," + c }, "hdSendType", new HtmlInputHidden { Value = "0" }, "ltscript", new Literal());
            Give(page, "dgItemList", Grid(page, "dgItemList_GetDataSource"));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            try
            {
                Click(page, "lbSend_Click");
                Assert.Contains("张三", Received(userB));
                Assert.Contains("张三", Received(userC));
            }
            finally { HttpContext.Current = null; }
        }
    }
}
