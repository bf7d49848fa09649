using System;
using System.Data;
using System.IO;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.Common.Schedule;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Message.Tests
{
    [Collection(TestDatabase.Collection)]
    public class BirthdayAlertTests
    {
        private static readonly Guid BirthdayProject = new Guid("95E33B6B-8117-4067-B728-EC9546C84B56");

        public BirthdayAlertTests()
        {
            TestDatabase.Connect();
        }

        private static void Run(string sql, params object[] values)
        {
            IDbDataParameter[] prams = new IDbDataParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
                prams[i] = Kingdee.ERP.HRMS.DataAccess.EntityDB.MakeParam("p" + i, values[i], values[i].GetType());
            DbUtils.RunCommand(sql, prams);
        }

        private static Guid NewEmployee(Guid position, string name, DateTime birthday)
        {
            Guid employee = Guid.NewGuid(), user = Guid.NewGuid();
            Run("insert into HM_Employees (EM_ID, Code, Name, Status, Birthday) values (?, ?, ?, 1, ?)", employee, name, name, birthday);
            Run("insert into ORG_Position_Employee (EmID, PositionID, IsPrimary) values (?, ?, 1)", employee, position);
            Run("insert into HRMS_Users (ID, Account, FEmpID) values (?, ?, ?)", user, name, employee);
            return user;
        }

        // A birthday rule over a unit for the two weeks from today: its run lists the employee whose birthday
        // falls in them (in three days) and not the one whose birthday is in forty days.
        [Fact]
        public void A_birthday_rule_alerts_the_birthdays_inside_its_window_only()
        {
            Guid unit = Guid.NewGuid(), position = Guid.NewGuid();
            string code = Guid.NewGuid().ToString("N").Substring(0, 8);
            Run("insert into ORG_Unit (ID, Code, Name, FullName, StatusID) values (?, ?, ?, ?, 1)", unit, code, "Sales", "Head/Sales");
            Run("insert into ORG_Position (ID, Name, UnitID, IsDelete) values (?, ?, ?, 0)", position, "Clerk", unit);
            Guid officer = NewEmployee(position, "B" + code, DateTime.Today.AddDays(3).AddYears(-30));
            NewEmployee(position, "L" + code, DateTime.Today.AddDays(40).AddYears(-30));
            if (DbUtils.GetInt32Value(DbUtils.RunScalarCommand("select count(*) from RC_MailSetting"), 0) == 0)
                Run("insert into RC_MailSetting (ID, SMTPAddress, IsSendEmail, IsSendSms) values (?, ?, ?, ?)", Guid.NewGuid(), "", false, false);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/PreviseRule.aspx", ""), new HttpResponse(TextWriter.Null));
            // No lead time, run each week, the window two weeks (unit 1) from the start.
            Guid ruleId = PreviseRule.Create(BirthdayProject, "Birthday " + code, "", unit.ToString(), officer.ToString(), false, 0m, 1,
                DateTime.Today, Guid.Empty, "", "", Guid.Empty, Guid.Empty, 0, 1, 2m, 1, "");
            JobEntry job = SimpleSchedulerService.Instance.GetJob(PreviseRule.GetPreviseRule(ruleId).JobId);
            HttpContext.Current = null;
            new PreviseJob().Execute(job);

            DataTable sent;
            DbUtils.RunSelectCommand("select Body from MS_Message where RecieverID = ? and Subject like ?", out sent,
                DbUtils.MakeGuidInParam("", officer), DbUtils.MakeNVarCharInParam("", "%[Birthday " + code + "]%", 100));
            Assert.Equal(1, sent.Rows.Count);
            Assert.Contains("B" + code, sent.Rows[0]["Body"].ToString());
            Assert.DoesNotContain("L" + code, sent.Rows[0]["Body"].ToString());
            PreviseRule.GetPreviseRule(ruleId).Delete();
        }
    }
}
