using System;
using System.Data;
using System.Linq;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;
using static Appraisal.Tests.F7GatherPeriodTests;
using H = System.Web.UI.HtmlControls;
using W = System.Web.UI.WebControls;

namespace Appraisal.Tests
{
    [Collection("Database")]
    public class SurveyTests
    {
        public SurveyTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        private static Period NewSchemeAndPeriod(out Solution solution)
        {
            solution = Solution.CreateSolution(1, "方案 " + Guid.NewGuid().ToString("N").Substring(0, 6), "", AppraiseMethod.Both,
                ObjectiveCreateMode.Free, null, Guid.Empty, 0, 100, 0.6m, 0.4m, false, 0, new DateTime(2026, 1, 1), DateTime.MinValue,
                Guid.Empty, true, 100, 0, 0, 0, 0, 0, 0, Guid.Empty);
            return solution.CreatePeriod("2026", Guid.NewGuid(), "", new DateTime(2026, 1, 1), new DateTime(2026, 12, 31),
                new DateTime(2026, 12, 1), new DateTime(2027, 1, 15), "评估表", "考核", 1, 1, Guid.Empty,
                PeriodStartMode.ahead, DateTime.MinValue);
        }

        private static Employee Emp(Guid id)
        {
            Employee employee = new Employee();
            employee.ID = id;
            return employee;
        }

        private static Guid NewEmployee(string name, Guid positionId)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("EM_ID", id), DbUtils.MakeNVarCharInParam("Name", name, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("EmID", id), DbUtils.MakeGuidInParam("PositionID", positionId));
            return id;
        }

        // As CheckerSelectPerformerManage and ProcessCheckerManager add a checker to a named survey and
        // move him to another; a move onto another questionnaire drops his answers.
        [Fact]
        public void A_checker_is_added_moved_and_sent_the_questionnaire_again()
        {
            Solution solution;
            Period period = NewSchemeAndPeriod(out solution);
            Questionary q1 = Questionary.GetQuestionary(Questionary.CreateQuestionary("问卷一", Guid.NewGuid(), 0, 100, DateTime.Today));
            Questionary q2 = Questionary.GetQuestionary(Questionary.CreateQuestionary("问卷二", Guid.NewGuid(), 0, 100, DateTime.Today));
            SurveyGroup group = solution.CreateSurveyGroup("默认评价", 1);
            group.SetSurvey(3, q1, 0.5m, 0, 0);
            group.SetSurvey(4, q1, 0.25m, 0, 0);
            group.SetSurvey(5, q2, 0.25m, 0, 0);
            Guid performer = Guid.NewGuid(), checker = Guid.NewGuid();
            Survey.DistributeQuestionary(period.Id, solution.Id, "", "", performer.ToString());
            SurveyEmployee surveyed = SurveyEmployee.GetSurveyEmployee(performer, period.Id, 0);

            Assert.Equal("0", surveyed.AddSurveyType(Survey.AssignerCheckType, 3, checker, false));
            Assert.Equal("2", surveyed.AddSurveyType(Survey.AssignerCheckType, 3, checker, false));
            Assert.Equal("1", surveyed.AddSurveyType(Survey.AssignerCheckType, 6, checker, false));
            DataRow mine = SurveyEmployee.GetSelectedPerformerByChecker(checker, period.Id).Rows[0];
            Guid checkMain = (Guid)mine["EMPCHECKMAINID"];
            Assert.Equal(performer, (Guid)mine["PERFORMERID"]);
            surveyed.SetResultForChecker(checkMain, 80, "好", true);
            Assert.Equal(40m, SurveyEmployee.GetSurveyEmployee(surveyed.Id).TotalScore);

            // Same questionnaire: the score moves with him; another questionnaire: it is dropped.
            Assert.Equal("0", SurveyEmployee.GetSurveyEmployee(surveyed.Id).ModifyEmpSurveyType(4, 3, checker, checkMain));
            Assert.Equal(20m, SurveyEmployee.GetSurveyEmployee(surveyed.Id).TotalScore);
            Assert.Equal("3", SurveyEmployee.GetSurveyEmployee(surveyed.Id).ModifyEmpSurveyType(5, 4, checker, checkMain));
            surveyed = SurveyEmployee.GetSurveyEmployee(surveyed.Id);
            Assert.Equal(0m, surveyed.TotalScore);
            DataTable status = surveyed.GetCompletedStatusTable(0);
            DataRow five = status.Select("Sequence = 5")[0];
            Assert.Equal(1, DbUtils.GetInt32Value(five["TotalCount"], 0));
            Assert.Equal(0, DbUtils.GetInt32Value(five["SubmitCount"], 0));

            // Submitted again, then sent again: the answer no longer counts.
            surveyed.SetResultForChecker(checkMain, 60, "", true);
            Assert.Equal(15m, SurveyEmployee.GetSurveyEmployee(surveyed.Id).TotalScore);
            SurveyEmployee.GetSurveyEmployee(surveyed.Id).SendQuestionaryAgain(new string[] { checker + "/" + five["ID"] });
            Assert.Equal(0m, SurveyEmployee.GetSurveyEmployee(surveyed.Id).TotalScore);
            Assert.Equal(0, DbUtils.GetInt32Value(SurveyEmployee.GetSelectedPerformerByChecker(checker, period.Id).Rows[0]["STATUSID"], -1));
        }

        // PeriodStart refuses a period whose survey methods name no checkers.
        [Fact]
        public void A_period_starts_only_when_its_survey_methods_name_their_checkers()
        {
            Solution solution;
            Period period = NewSchemeAndPeriod(out solution);
            Questionary q = Questionary.GetQuestionary(Questionary.CreateQuestionary("问卷", Guid.NewGuid(), 0, 100, DateTime.Today));
            SurveyGroup group = solution.CreateSurveyGroup("评价甲", 1);
            group.SetSurvey(0, q, 0.4m, 0, 0);
            Survey named = group.SetSurvey(12, q, 0.6m, 0, 0);

            Assert.Equal("评价甲", SurveyGroup.CheckGroupRule(period.Id, 0).Rows[0]["NAME"]);
            named.AddPerformer(Emp(Guid.NewGuid()));
            Assert.Equal(0, SurveyGroup.CheckGroupRule(period.Id, 0).Rows.Count);

            Assert.Equal(1, SurveyGroup.CheckGroupRule(period.Id, 1).Rows.Count);
            Guid checker = Guid.NewGuid();
            SurveyGroupChecker.AddSurveyGroupChecker(group.Id, checker, 0);
            Assert.True(SurveyGroupChecker.IsExistCheckerInSurveyGroup(group.Id, checker));
            Assert.Equal(0, SurveyGroup.CheckGroupRule(period.Id, 1).Rows.Count);
            Assert.Equal("问卷(40%), 指定人6(60%)", SurveyGroup.GetSurveyGroup(group.Id).SurveyDetail);
            SurveyGroupChecker.DelSurveyGroupChecker(group.Id, checker);
            solution.Delete();
        }

        // The default evaluation group holds the scheme's performers (a position by its holders) that no
        // other group of the period holds; objectives already given leave a performer out of a re-send.
        [Fact]
        public void The_default_group_holds_the_performers_no_other_group_holds()
        {
            Solution solution;
            Period period = NewSchemeAndPeriod(out solution);
            Guid positionId = Guid.NewGuid();
            Guid a = NewEmployee("甲", positionId), b = NewEmployee("乙", positionId), c = NewEmployee("丙", Guid.NewGuid());
            solution.AddPerformer(Position.GetPosition(positionId));
            solution.AddPerformer(Emp(c));
            Guid defaultGroup = Guid.NewGuid(), other = Guid.NewGuid();
            foreach (Guid g in new[] { defaultGroup, other })
                DbUtils.RunCommand("INSERT INTO AP_PeriodKPICategoryGroup (ID, PeriodId, Name, DefaultFlag) VALUES (?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("ID", g), DbUtils.MakeGuidInParam("PeriodId", period.Id),
                    DbUtils.MakeNVarCharInParam("Name", g.ToString(), 100), DbUtils.MakeInt32InParam("DefaultFlag", g == defaultGroup ? 1 : 0));
            GroupPerformer member = new GroupPerformer();
            member.FId = Guid.NewGuid();
            member.FGroupID = other;
            member.FPerformerID = b;
            member.FObjectType = 0;
            member.Save();

            DataTable inDefault = SolutionPerformer.GetPerformerListNotInGroup(solution.Id, defaultGroup, "0");
            Assert.Equal(new[] { a, c }.OrderBy(x => x), inDefault.Rows.Cast<DataRow>().Select(r => (Guid)r["PerformerID"]).OrderBy(x => x));
            Assert.Equal(b, (Guid)GroupPerformer.GetPerformerListInGroup(other, "0").Rows[0]["PerformerID"]);

            DbUtils.RunCommand("INSERT INTO AP_Objective (ID, PerformerID, PeriodID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("PerformerID", a), DbUtils.MakeGuidInParam("PeriodID", period.Id));
            DataTable notSent = SolutionPerformer.GetPerformerListNotInGroupNotObjective(solution.Id, defaultGroup, "0");
            Assert.Equal(c, (Guid)notSent.Rows[0]["PerformerID"]);
            Assert.Equal(1, notSent.Rows.Count);
            Assert.Equal(1, GroupPerformer.GetPerformerInGroupNotObjective(period.Id, other, "0").Rows.Count);
        }

        // A 360-degree-only scheme as the pages run it: SolutionModify saves the send mode, PeriodStart starts the
        // period without objectives and gives its performers a result, PersonalSummary reads it and sends the
        // questionnaire, QuestionarySurvey opens it and the submitted score is gathered; opened again it stays submitted.
        [Fact]
        public void A_survey_only_period_starts_sends_and_gathers_the_answer()
        {
            Solution solution = Solution.CreateSolution(1, "360 " + Guid.NewGuid().ToString("N").Substring(0, 6), "", AppraiseMethod.Survey,
                ObjectiveCreateMode.Free, null, Guid.Empty, 0, 100, 0m, 1m, false, 0, new DateTime(2026, 1, 1), DateTime.MinValue,
                Guid.Empty, true, 100, 0, 0, 0, 0, 0, 0, Guid.Empty);
            Period period = solution.CreatePeriod("2026", Guid.NewGuid(), "", new DateTime(2026, 1, 1), new DateTime(2026, 12, 31),
                new DateTime(2026, 12, 1), new DateTime(2027, 1, 15), "评估表", "考核", 1, 1, Guid.Empty, PeriodStartMode.ahead, DateTime.MinValue);
            solution.FSendSurveyMode = SendSurveyModeEnum.AutoSend;
            Assert.Equal(SendSurveyModeEnum.AutoSend, Solution.GetSolution(solution.Id).FSendSurveyMode);

            Guid positionId = Guid.NewGuid();
            Guid performer = NewEmployee("甲", positionId), checker = NewEmployee("乙", Guid.NewGuid());
            solution.AddPerformer(Position.GetPosition(positionId));
            Questionary questionary = Questionary.GetQuestionary(Questionary.CreateQuestionary("问卷", Guid.NewGuid(), 0, 10, DateTime.Today));
            questionary.AppendItem(1, "沟通", "", 100, 0, Guid.Empty, Guid.Empty);
            solution.CreateSurveyGroup("默认评价", 1).SetSurvey(3, questionary, 1m, 0, 0).AddPerformer(Emp(checker));

            Period.StartPeriod(period.Id);
            DataRow gather = AppraiseGather.GetResult(period.Id, performer).Rows[0];
            Assert.Equal("甲", WorkPlanSummary.GetEmployeeInfo((Guid)gather["ID"], performer).Rows[0]["empName"].ToString().Split(',')[0]);
            Survey.DistributeQuestionary(period.Id, solution.Id, "", "", performer.ToString());
            Guid checkMain = (Guid)SurveyEmployee.GetSelectedPerformerByChecker(checker, period.Id).Rows[0]["EMPCHECKMAINID"];
            SurveyEmployee.ModifyCheckMainStatus(checkMain, SurveyEmployee.CheckStatusDoing);
            DataRow opened = SurveyEmployee.GetEmpNameAndQuestionaryId(checkMain).Rows[0];
            Assert.False(DbUtils.GetBooleanValue(opened["Status"]));
            Assert.Equal(Survey.AssignerCheckType, DbUtils.GetInt32Value(opened["CheckType"], 0));

            SurveyEmployee.GetSurveyEmployee((Guid)opened["ID"]).SetResultForChecker(checkMain, 70, "", true);
            Assert.Equal(70m, DbUtils.GetDecimalValue(AppraiseGather.GetResult(period.Id, performer).Rows[0]["SurveyScore"], 0));
            SurveyEmployee.ModifyCheckMainStatus(checkMain, SurveyEmployee.CheckStatusDoing);
            Assert.True(DbUtils.GetBooleanValue(SurveyEmployee.GetEmpNameAndQuestionaryId(checkMain).Rows[0]["Status"]));
        }

        // QuestionarySurvey's 提交 under the must-mark rule with a question left unmarked: the rule's alert stays and
        // nothing says the questionnaire was submitted.
        [Fact]
        public void A_questionnaire_with_an_unmarked_question_is_not_reported_submitted_under_the_must_mark_rule()
        {
            Solution solution;
            Period period = NewSchemeAndPeriod(out solution);
            Questionary questionary = Questionary.GetQuestionary(Questionary.CreateQuestionary("问卷", Guid.NewGuid(), 0, 10, DateTime.Today));
            questionary.AppendItem(1, "沟通", "", 50, 0, Guid.Empty, Guid.Empty);
            questionary.AppendItem(2, "协作", "", 50, 0, Guid.Empty, Guid.Empty);
            solution.CreateSurveyGroup("默认评价", 1).SetSurvey(3, questionary, 1m, 0, 0);
            Guid performer = Guid.NewGuid(), checker = Guid.NewGuid();
            Survey.DistributeQuestionary(period.Id, solution.Id, "", "", performer.ToString());
            SurveyEmployee.GetSurveyEmployee(performer, period.Id, 0).AddSurveyType(Survey.AssignerCheckType, 3, checker, false);
            var literal = new W.Literal();
            var page = Page<HrWebUIV92.Appraisal.QuestionarySurvey>("Score1=8&Score2=", "ltscript", literal, "Transact", new H.HtmlInputHidden { Value = "submit" },
                "Score", new H.HtmlInputHidden(), "MsgId", new H.HtmlInputHidden(), "tbSummary", new W.TextBox(),
                "ImageSave", new Kingdee.ERP.Web.UI.WebControls.KDErpButton(), "ImageSubmit", new Kingdee.ERP.Web.UI.WebControls.KDErpButton());
            var state = (System.Web.UI.StateBag)typeof(System.Web.UI.Control).GetProperty("ViewState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
            state["ItemID"] = SurveyEmployee.GetSelectedPerformerByChecker(checker, period.Id).Rows[0]["EMPCHECKMAINID"].ToString();
            state["QuestionaryId"] = questionary.Id.ToString();
            state["SurveyMustMark"] = SurveyMustMarkMode.MustMark;
            try
            {
                Click(page, "lbtSubmit_Click");
                Assert.DoesNotContain("提交成功", literal.Text);
                Assert.Contains("请完成所有题目的评价", literal.Text);
            }
            finally { System.Web.HttpContext.Current = null; }
        }

        // SurveyGroupEmployeeManage frames Trees/SurveyGroupEmployeeTree: the solution's performer posts with the employees
        // who hold them; the employee ticked there is added to the survey group and listed as its member.
        [Fact]
        public void The_survey_groups_performer_tree_lists_a_posts_employee_who_then_joins_the_group()
        {
            Solution solution;
            NewSchemeAndPeriod(out solution);
            Guid position = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, UnitID, IsDelete) VALUES (?, '评价专员', ?, 0)",
                DbUtils.MakeGuidInParam("ID", position), DbUtils.MakeGuidInParam("UnitID", new Guid("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0102")));
            Guid employee = NewEmployee("抽样对象", position);
            solution.AddPerformer(Position.GetPosition(position));

            Solution again = Solution.GetSolution(solution.Id);
            Assert.Equal(position, again.Performes[0].ID);
            DataRow node = Assert.Single(SurveyGroupEmployee.GetEmployeeByTree(solution.Id, position).Rows.Cast<DataRow>());
            Assert.Equal(new object[] { employee, "抽样对象" }, new object[] { node["EM_ID"], node["Name"].ToString().Trim() });

            SurveyGroup group = solution.CreateSurveyGroup("抽样群体", 0);
            SurveyGroupEmployee.AddSurveyGroupEmployee(group.Id, employee, 0);
            DataRow member = Assert.Single(SurveyGroupEmployee.GetEmployeeBySolutionSurveyGroup(group.Id, "").Rows.Cast<DataRow>());
            Assert.Equal(employee, member["Id"]);
        }
    }
}
