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
    public class PreviseRuleTests
    {
        private static readonly Guid ProbationProject = new Guid("1B74F140-D628-4A0A-98D9-C7A880069797");
        private static readonly Guid BirthdayProject = new Guid("95E33B6B-8117-4067-B728-EC9546C84B56");

        public PreviseRuleTests()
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

        // A unit with a position, as the organisation pages leave it.
        private static Guid NewPosition(Guid unit, string code)
        {
            Guid position = Guid.NewGuid();
            Run("insert into ORG_Unit (ID, Code, Name, FullName, StatusID) values (?, ?, ?, ?, 1)", unit, code, "Sales", "Head/Sales");
            Run("insert into ORG_Position (ID, Name, UnitID, IsDelete) values (?, ?, ?, 0)", position, "Clerk", unit);
            return position;
        }

        // An employee in the position with a user of the program; returns the user's ID.
        private static Guid NewEmployee(Guid position, string name, DateTime enterDate)
        {
            Guid employee = Guid.NewGuid(), user = Guid.NewGuid();
            Run("insert into HM_Employees (EM_ID, Code, Name, Status, EMail) values (?, ?, ?, 1, ?)", employee, name, name, name + "@example.org");
            Run("insert into ORG_Position_Employee (EmID, PositionID, IsPrimary) values (?, ?, 1)", employee, position);
            Run("insert into HM_Em_WorkInfo (EM_ID, Type_, ProbationTerm, EnterDate) values (?, 2, 3, ?)", employee, enterDate);
            Run("insert into HRMS_Users (ID, Account, FEmpID) values (?, ?, ?)", user, name, employee);
            return user;
        }

        // A probation alert rule is set up for a unit as the alert pages do; its scheduled job runs,
        // the recipient gets the alert listing the employee, and the rule moves on a month.
        [Fact]
        public void A_probation_rule_alerts_its_recipient_and_moves_to_the_next_period()
        {
            Guid unit = Guid.NewGuid();
            string code = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid position = NewPosition(unit, code);
            // On probation for three months, ending in five days; the HR officer's probation ended long ago.
            NewEmployee(position, "E" + code, DateTime.Today.AddDays(5).AddMonths(-3));
            Guid officer = NewEmployee(position, "H" + code, DateTime.Today.AddYears(-2));
            // The mail settings page's single row: no mail, no text messages.
            if (DbUtils.GetInt32Value(DbUtils.RunScalarCommand("select count(*) from RC_MailSetting"), 0) == 0)
                Run("insert into RC_MailSetting (ID, SMTPAddress, IsSendEmail, IsSendSms) values (?, ?, ?, ?)", Guid.NewGuid(), "", false, false);
            // Saved from the rule page: the job keeps the site's address taken from the request.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/PreviseRule.aspx", ""), new HttpResponse(TextWriter.Null));
            Guid ruleId = PreviseRule.Create(ProbationProject, "Probation " + code, "", unit.ToString(), officer.ToString(), false, 0m, 1,
                DateTime.Today, Guid.Empty, "", "", Guid.Empty, Guid.Empty, 0, 2, 1m, 2, "");
            PreviseRule rule = PreviseRule.GetPreviseRule(ruleId);
            Assert.Equal(officer, rule.Recipients[0].ID);
            JobEntry job = SimpleSchedulerService.Instance.GetJob(rule.JobId);
            Assert.NotNull(job);

            // The scheduler runs the job outside any request.
            HttpContext.Current = null;
            new PreviseJob().Execute(job);

            DataTable sent;
            DbUtils.RunSelectCommand("select Subject, Body from MS_Message where RecieverID = ? and Subject like ?", out sent,
                DbUtils.MakeGuidInParam("", officer), DbUtils.MakeNVarCharInParam("", "%[Probation " + code + "]%", 100));
            Assert.Equal(1, sent.Rows.Count);
            Assert.Contains("E" + code, sent.Rows[0]["Body"].ToString());
            Assert.DoesNotContain("H" + code, sent.Rows[0]["Body"].ToString());
            PreviseRule next = PreviseRule.GetPreviseRule(ruleId);
            Assert.Equal(DateTime.Today.AddMonths(1), next.StartDateTime);
            Assert.NotNull(SimpleSchedulerService.Instance.GetJob(next.JobId));

            next.Delete();
            Assert.Null(PreviseRule.GetPreviseRule(ruleId));
        }

        // A birthday rule over a unit for the two weeks from today: its run lists the employee whose birthday
        // falls in them (in three days) and not the one whose birthday is in forty days.
        [Fact]
        public void A_birthday_rule_alerts_the_birthdays_inside_its_window_only()
        {
            Guid unit = Guid.NewGuid();
            string code = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid position = NewPosition(unit, code);
            Guid officer = NewEmployee(position, "B" + code, DateTime.Today.AddYears(-2));
            NewEmployee(position, "L" + code, DateTime.Today.AddYears(-2));
            Run("update HM_Employees set Birthday = ? where Name = ?", DateTime.Today.AddDays(3).AddYears(-30), "B" + code);
            Run("update HM_Employees set Birthday = ? where Name = ?", DateTime.Today.AddDays(40).AddYears(-30), "L" + code);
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

        // 带筛选方案、流程标志为否的规则（流程标志只对离退休预警有意义）。
        private static PreviseRule NonWorkflowSchemaRule()
        {
            Guid schema = Guid.NewGuid(), rule = Guid.NewGuid();
            Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema.CreateSchema(schema, Guid.NewGuid(), "S" + schema.ToString("N").Substring(0, 8), "Previse",
                false, false, false, "<Schema><Where><Field left=\"\" tableName=\"HM_Employees\" sysName=\"Status\" compare=\"=\" valueType=\"int\" value=\"1\""
                + " right=\"\" link=\"\" /></Where></Schema>", "", "", "");
            Run("insert into MS_Previse (ID, SchemaID, IsWorkFlow) values (?, ?, ?)", rule, schema, false);
            return PreviseRule.GetPreviseRule(rule);
        }

        // 离退休人员生日：查询仍限于作业填入的提醒区间（@minDate 至 @maxDate）。
        [Fact]
        public void A_retiree_birthday_rule_with_a_filter_schema_keeps_its_window()
        {
            Assert.Contains("@minDate", new PreviseJobBirthdayOfRetireEmp().GetSearchSql(NonWorkflowSchemaRule()));
        }

        // 借调到期：查询为作业绑定的两个日期（区间起止）各留一个 ? 标记。
        [Fact]
        public void A_secondment_rule_with_a_filter_schema_has_a_marker_for_each_bound_date()
        {
            Assert.Equal(2, new PreviseJobTempTransfer().GetSearchSql(NonWorkflowSchemaRule()).Split('?').Length - 1);
        }

        // The period units of a rule: 1 week, 2 month, 3 quarter, 4 year, anything else days.
        [Fact]
        public void The_next_alert_date_counts_in_the_rule_unit()
        {
            PreviseJob job = new PreviseJob();
            DateTime start = new DateTime(2024, 1, 31, 10, 0, 0), next;
            job.GetPreviseDate(start, 1, out next, 2); Assert.Equal(new DateTime(2024, 2, 14), next);
            job.GetPreviseDate(start, 2, out next, 1); Assert.Equal(new DateTime(2024, 2, 29), next);
            job.GetPreviseDate(start, 3, out next, 1); Assert.Equal(new DateTime(2024, 4, 30), next);
            job.GetPreviseDate(start, 4, out next, -1); Assert.Equal(new DateTime(2023, 1, 31), next);
            job.GetPreviseDate(start, 0, out next, -3); Assert.Equal(new DateTime(2024, 1, 28), next);
        }
    }
}
