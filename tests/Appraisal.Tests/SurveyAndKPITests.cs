using System;
using System.Collections;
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
    public class SurveyAndKPITests
    {
        public SurveyAndKPITests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        // As SolutionCreate_Step4 creates a scheme (no unit, objectives 60 %, surveys 40 %) and its period.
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

        // A scheme created as the page does keeps its settings and its performers.
        [Fact]
        public void A_scheme_is_created_with_its_performers()
        {
            Solution solution;
            NewSchemeAndPeriod(out solution);
            Solution loaded = Solution.GetSolution(solution.Id);
            Assert.Equal(0.4m, loaded.GetAppraiseMethodWeight(AppraiseMethod.Survey));
            Assert.Equal(ObjectiveWeightEnum.Weight, loaded.ObjectiveWeightType);

            Employee employee = Emp(Guid.NewGuid());
            Assert.False(loaded.ExistsPerformer(employee));
            loaded.AddPerformer(employee);
            Assert.True(loaded.ExistsPerformer(employee));
            MyTriplet triplet = (MyTriplet)loaded.PerformersList[0];
            Assert.Equal(employee.ID, (Guid)triplet.First);
            Assert.Equal((int)Solution.PerformerTypeEnum.Employee, (int)triplet.Four);
            loaded.Delete();
        }

        // A questionnaire goes out to the named checkers, they score, and the survey score is gathered
        // into the period's result.
        [Fact]
        public void A_survey_is_scored_by_its_checkers_and_gathered()
        {
            Solution solution;
            Period period = NewSchemeAndPeriod(out solution);
            Guid questionaryId = Questionary.CreateQuestionary("问卷", Guid.NewGuid(), 0, 10, DateTime.Today);
            Questionary questionary = Questionary.GetQuestionary(questionaryId);
            questionary.AppendItem(1, "沟通", "", 100, 0, Guid.Empty, Guid.Empty);

            SurveyGroup group = solution.CreateSurveyGroup("默认评价", 1);
            Survey named = group.SetSurvey(3, questionary, 0.75m, 0, 0);
            Survey others = group.SetSurvey(4, questionary, 0.25m, 0, 0);
            Guid performer = Guid.NewGuid(), checkerA = Guid.NewGuid(), checkerB = Guid.NewGuid(), checkerC = Guid.NewGuid();
            named.AddPerformer(Emp(checkerA));
            named.AddPerformer(Emp(checkerB));
            others.AddPerformer(Emp(checkerC));

            // The gathered result row exists once the period has started (Period.StartPeriod).
            AppraiseGatherRow(period.Id, performer);
            Survey.DistributeQuestionary(period.Id, solution.Id, "", "", performer.ToString());
            Survey.DistributeQuestionary(period.Id, solution.Id, "", "", performer.ToString());
            SurveyEmployee surveyed = (SurveyEmployee)SurveyEmployee.List(period.Id)[0];
            DataTable checkers = surveyed.GetDetailStatusForChecker(Survey.AssignerCheckType, 0);
            Assert.Equal(3, checkers.Rows.Count);

            foreach (DataRow row in checkers.Rows)
            {
                Guid checkMain = (Guid)row["ID"];
                Guid checker = (Guid)row["CheckerID"];
                SurveyEmployee.ModifyCheckMainStatus(checkMain, SurveyEmployee.CheckStatusDoing);
                Assert.Equal(questionaryId, (Guid)SurveyEmployee.GetEmpNameAndQuestionaryId(checkMain).Rows[0]["QuestionaryID"]);
                decimal score = checker == checkerA ? 80 : checker == checkerB ? 60 : 90;
                ((Question)questionary.Items[0]).SetScoreForChecker(checkMain, score / 10);
                SurveyEmployee.GetSurveyEmployee(surveyed.Id).SetResultForChecker(checkMain, score, "好", checker != checkerC);
            }
            // C saved without submitting: the named survey averages 70, the other counts nothing.
            surveyed = SurveyEmployee.GetSurveyEmployee(surveyed.Id);
            Assert.Equal(52.5m, surveyed.TotalScore);
            DataTable gather = AppraiseGather.GetResult(period.Id, performer);
            Assert.Equal(52.5m, DbUtils.GetDecimalValue(gather.Rows[0]["SurveyScore"], 0));
            Assert.Equal(0.4m * 52.5m, DbUtils.GetDecimalValue(gather.Rows[0]["TotalScore"], 0));

            // Revoking B's right leaves A's 80 for the named survey.
            DataRow b = surveyed.GetDetailScoreForChecker(Survey.AssignerCheckType, 0).Select("CheckerID = '" + checkerB + "'")[0];
            surveyed.CancelRight(Survey.AssignerCheckType, new string[] { b["ID"].ToString() });
            Assert.Equal(60m, SurveyEmployee.GetSurveyEmployee(surveyed.Id).TotalScore);
        }

        // As QuestionModify inserts a question at a number: the later ones move down, the weight left shrinks.
        [Fact]
        public void A_question_inserted_at_a_number_moves_the_later_ones()
        {
            Questionary questionary = Questionary.GetQuestionary(Questionary.CreateQuestionary("问卷", Guid.NewGuid(), 0, 5, DateTime.Today));
            questionary.AppendItem(1, "一", "", 40, 0, Guid.Empty, Guid.Empty);
            questionary.AppendItem(2, "二", "", 30, 0, Guid.Empty, Guid.Empty);
            questionary.UpdateQuestionNum(2, true);
            questionary.AppendItem(2, "新", "", 20, 0, Guid.Empty, Guid.Empty);
            Assert.Equal(new[] { "一", "新", "二" }, questionary.Items.Cast<Question>().Select(q => q.Content).ToArray());
            Assert.Equal(3, questionary.GetMaxNum());
            Assert.Equal(10m, questionary.SpareWeight);

            Question dropped = (Question)questionary.Items[1];
            questionary.UpdateQuestionNum(dropped.Sequence, false);
            dropped.Delete();
            Assert.Equal(2, Question.GetQuestion(Questionary.LocationQuestion(questionary.Id, 2)).Sequence);
        }

        // QuestionModify adds a question at a taken number whose weight is no number: it is refused and no question moves.
        [Fact]
        public void A_question_whose_weight_is_no_number_moves_no_other_question()
        {
            Questionary questionary = Questionary.GetQuestionary(Questionary.CreateQuestionary("问卷", Guid.NewGuid(), 0, 5, DateTime.Today));
            questionary.AppendItem(1, "一", "", 40, 0, Guid.Empty, Guid.Empty);
            var page = Page<HrWebUIV92.Appraisal.QuestionModify>("", "lbError", new W.Label(), "txtNumber", new W.TextBox { Text = "1" },
                "txtPercent", new W.TextBox { Text = "四十" }, "txtContent", new W.TextBox { Text = "新" }, "txtAnswer", new W.TextBox(),
                "mode1", new H.HtmlInputRadioButton { Checked = true }, "ddlLevel", new W.DropDownList(), "ddlFixLevel", new W.DropDownList(),
                "logid", new H.HtmlInputHidden(), "cbContinue", new H.HtmlInputCheckBox(), "ltscript", new W.Literal());
            ((System.Web.UI.StateBag)typeof(System.Web.UI.Control).GetProperty("ViewState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(page))["QuestionaryID"] = questionary.Id.ToString();
            try
            {
                Click(page, "OKBtn_Click");
                Assert.Equal(new[] { "1 一" }, Questionary.GetQuestionary(questionary.Id).Items.Cast<Question>().Select(q => q.Sequence + " " + q.Content).ToArray());
            }
            finally { System.Web.HttpContext.Current = null; }
        }

        private static void AppraiseGatherRow(Guid periodId, Guid performerId)
        {
            DbUtils.RunCommand("INSERT INTO AP_Gather (ID, PeriodID, EmpID, ObjectiveWeight, SurveyWeight) VALUES (?, ?, ?, 0.6, 0.4)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("PeriodID", periodId), DbUtils.MakeGuidInParam("EmpID", performerId));
        }

        [Fact]
        public void The_survey_score_is_the_weighted_sum_of_the_averages()
        {
            Assert.Equal(52.5m, SurveyEmployee.GatherScore(new decimal[] { 70, 0 }, new decimal[] { 0.75m, 0.25m }));
            Assert.Equal(0m, SurveyEmployee.GatherScore(new decimal[0], new decimal[0]));
        }

        // An indicator of the library is taken into a period's evaluation group, its child follows, and
        // the essentiality levels share out the weights.
        [Fact]
        public void A_KPI_is_used_on_a_period_and_weighted_by_essentiality()
        {
            Solution solution;
            Period period = NewSchemeAndPeriod(out solution);
            KPICategory category = new KPICategory();
            category.Code = "C" + Guid.NewGuid().ToString("N").Substring(0, 6);
            category.Name = "业绩";
            category.Insert();

            KPI kpi = new KPI();
            kpi.CategoryID = category.ID;
            kpi.Code = category.Code + ".01";
            kpi.Content = "销售额";
            kpi.Standard = "达成率";
            kpi.Store();
            Guid kpiId = KPI.IsExistKPIToGuid(kpi.Code);
            Assert.True(KPI.IsExistKPIContent(category.ID, "销售额"));
            Assert.False(KPI.IsExistKPIContent(category.ID, "销售额", kpiId));
            KPI second = new KPI();
            second.CategoryID = category.ID;
            second.Code = category.Code + ".02";
            second.Content = "回款";
            second.Store();

            PeriodKPICategoryGroup group = new PeriodKPICategoryGroup();
            group.PeriodId = period.Id;
            group.Name = "默认评价分组";
            group.DefaultFlag = 1;
            group.Insert();
            PeriodKPICategory periodCategory = new PeriodKPICategory();
            periodCategory.GroupID = group.ID;
            periodCategory.KPICategoryID = category.ID;
            periodCategory.Insert();
            foreach (Guid target in new Guid[] { kpiId, KPI.IsExistKPIToGuid(second.Code) })
            {
                PeriodKPI periodKPI = new PeriodKPI();
                periodKPI.PeriodKPICategoryId = periodCategory.ID;
                periodKPI.TargetId = target;
                periodKPI.Insert(0);
            }
            Assert.True(PeriodKPI.IsExistGuideline(group.ID, kpiId));
            Assert.True(KPI.IsExistPeriodKPI(kpiId));
            ArrayList used = PeriodKPI.GetListInGroup(group.ID);
            Assert.Equal(2, used.Count);
            Assert.Equal("销售额", ((PeriodKPI)PeriodKPI.List(period.Id)[0]).Content);

            EssentialityGroup levels = new EssentialityGroup();
            levels.ID = Guid.NewGuid();
            levels.Name = "必要程度" + Guid.NewGuid().ToString("N").Substring(0, 4);
            levels.Save();
            Guid high = NewLevel(levels.ID, "高", 3), low = NewLevel(levels.ID, "低", 1);
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("PeriodKPICategoryID");
            dt.Columns.Add("EssentialityId");
            dt.Rows.Add(((PeriodKPI)used[0]).ID.ToString(), periodCategory.ID.ToString(), high.ToString());
            dt.Rows.Add(((PeriodKPI)used[1]).ID.ToString(), periodCategory.ID.ToString(), low.ToString());
            PeriodKPI.SetKpiWeight(dt, Guid.Empty);
            Assert.Equal(75m, PeriodKPI.GetPeriodKPI(((PeriodKPI)used[0]).ID).Weight);
            Assert.Equal("25%", PeriodKPI.GetPeriodKPI(((PeriodKPI)used[1]).ID).WeightString);
            Assert.True(PeriodKPI.IsExistRefEssentiality(solution.Id));
            Assert.True(Essentiality.IsExistRef(high));

            PeriodKPI.Delete(((PeriodKPI)used[0]).ID);
            Assert.False(PeriodKPI.IsExistGuideline(group.ID, kpiId));
            solution.Delete();
        }

        private static Guid NewLevel(Guid groupId, string name, int value)
        {
            Essentiality level = new Essentiality();
            level.ID = Guid.NewGuid();
            level.GroupId = groupId;
            level.Name = name + Guid.NewGuid().ToString("N").Substring(0, 4);
            level.Value = value;
            level.Save();
            return level.ID;
        }

        [Fact]
        public void Essentiality_weights_share_out_100_and_keep_the_rounding_on_the_last()
        {
            Assert.Equal(new decimal[] { 33.33m, 33.33m, 33.34m }, PeriodKPI.EssentialityWeights(new int[] { 1, 1, 1 }));
            Assert.Equal(new decimal[] { 0m, 0m }, PeriodKPI.EssentialityWeights(new int[] { 0, 0 }));
        }
    }
}
