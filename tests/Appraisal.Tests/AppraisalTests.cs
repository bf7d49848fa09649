using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Kingdee.ERP.HRMS.BusinessFacade.MyPlan;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Xunit;

namespace Appraisal.Tests
{
    [Collection("Database")]
    public class AppraisalTests
    {
        public AppraisalTests()
        {
            // scripts/test.sh starts the database (scripts/db.sh) and sets HR_DB_CONNECTION;
            // DbUtils reads it from the thread's "ConnectionString" slot.
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        // The scheme row as SolutionCreate_Step4 leaves it; Solution.CreateSolution itself waits for
        // part 011's OrganizationalUnit (see the README).
        private static Solution NewSolution(ObjectiveWeightEnum weightType, decimal maxScore, int weightOver)
        {
            DataTable table = SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid id = Guid.NewGuid();
            row["ID"] = id;
            row["Name"] = "绩效方案 " + id.ToString("N").Substring(0, 6);
            row["ObjectiveWeightType"] = (int)weightType;
            row["MaxScore"] = maxScore;
            row["WeightOver"] = weightOver;
            table.Rows.Add(row);
            SolutionDB.Instance.Save(table);
            return Solution.GetSolution(id);
        }

        private static Period NewPeriod(Solution solution)
        {
            return solution.CreatePeriod("2026 上半年", Guid.NewGuid(), "", new DateTime(2026, 1, 1), new DateTime(2026, 6, 30),
                new DateTime(2026, 6, 1), new DateTime(2026, 7, 15), "绩效目标评估表", "绩效目标考核", 0, 1, Guid.Empty,
                PeriodStartMode.ahead, DateTime.MinValue);
        }

        // As ObjectiveCreate.aspx adds a first-level objective.
        private static Objective AddObjective(Period period, Guid performer, string code, decimal weight)
        {
            return Objective.CreateObjective(code, period.ValidFrom, period.ValidTo, Guid.Empty, weight, "目标 " + code, "", Guid.NewGuid(),
                performer, false, period.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false,
                (int)ExamTypeEnum.PersonExam, Guid.Empty, Guid.Empty, 1, "", "");
        }

        // As AppraiseProcessService.SaveInputInfo records one step's scores and the total.
        private static void Score(ObjectiveProcInsts procInsts, int flag, params decimal[] scores)
        {
            Guid wfActivity = Guid.NewGuid();
            ObjectiveActivityInsts step = ObjectiveActivityInsts.CreateActivityInsts(procInsts.Id, wfActivity, Guid.NewGuid());
            int i = 0;
            foreach (Objective objective in procInsts.ObjectiveCollection)
            {
                ObjectiveDetailData.CreateObjectiveDetailData(step.Id, objective.Id);
                ObjectiveDetailData.UpdateObjectiveDetailData(step.Id, objective.Id, "", scores[i++]);
            }
            ObjectiveActivityInsts.UpdateActivityInsts(procInsts.Id, wfActivity, 0, "点评", "", flag, false);
            procInsts.Score = ObjectiveProcInsts.CalculateTotalScore(procInsts);
        }

        // Define a scheme and period, add objectives with weights, start, score and gather the result.
        [Fact]
        public void A_period_is_appraised_and_the_result_gathered()
        {
            Solution solution = NewSolution(ObjectiveWeightEnum.Weight, 100, 0);
            solution.SetAppraiseMethodWeight(AppraiseMethod.Objective, 0.6m);
            solution.SetAppraiseMethodWeight(AppraiseMethod.Survey, 0.4m);
            solution.SaveChanges();
            Period period = NewPeriod(solution);
            // SolutionCreate_Step4 gives the new period its default evaluation group.
            PeriodKPICategoryGroup group = new PeriodKPICategoryGroup();
            group.PeriodId = period.Id;
            group.Name = "默认评价分组";
            group.DefaultFlag = 1;
            group.Insert();
            Guid performer = Guid.NewGuid();
            Assert.Equal(group.ID, PeriodKPICategoryGroup.GetGroupId(period.Id, performer));
            Objective first = AddObjective(period, performer, "A01", 60);
            ObjectiveChangeEventAudit.WriteEntry(first.Id, "新建目标");
            AddObjective(period, performer, "A02", 40);
            Assert.Equal("新建目标", (string)((DataRowView)Assert.Single(ObjectiveChangeEventAudit.List(performer.ToString())))["Action"]);
            Assert.Equal(100m, Objective.GetTotailWeight(performer, period.Id));
            Assert.Equal(solution.Id.ToString(), Period.GetSolutionId(period.Id));

            Assert.Equal(string.Empty, AppraiseGather.GetGatherId(performer, period.Id));
            Period.StartPeriod(period.Id);
            Assert.Equal(PeriodStatus.Started, Period.GetPeriod(period.Id).Status);
            Assert.NotEqual(string.Empty, AppraiseGather.GetGatherId(performer, period.Id));

            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(performer, period.Id);
            Assert.Equal(ObjectiveProcInstsType.Doing, procInsts.Status);
            Score(procInsts, (int)ObjectiveProcInstsType.OK, 90, 80);
            ArrayList steps = ObjectiveProcInsts.GetObjectiveProcInsts(procInsts.Id).ObjectiveActivityInstsCollection;
            Assert.Equal(ObjectiveActivityType.Submitted, ((ObjectiveActivityInsts)Assert.Single(steps)).Status);

            // 90 * 60 % + 80 * 40 % = 86 for the one whole-weight step; the total takes 60 % of it.
            Assert.Equal(86m, ObjectiveProcInsts.GetObjectiveProcInsts(procInsts.Id).Score);
            DataRow result = AppraiseGather.GetResult(period.Id, performer).Rows[0];
            Assert.Equal(86m, Convert.ToDecimal(result["ObjectiveScore"]));
            Assert.Equal(51.6m, Convert.ToDecimal(result["TotalScore"]));

            // The result is revised (AppraisalReport_PatchInput.aspx) and audited (AppraisalResult_Audit.aspx).
            AppraisalResultManage manage = AppraisalResultManage.GetAppraisalResultManage(period.Id, performer);
            manage.EditScore(55m, "补录加分", "良", Guid.NewGuid(), "张三", "经理", "总部", new DateTime(2026, 7, 20));
            new AppraisalResultManage(result["ID"].ToString()).Audit("李四", "总监", "总部");
            AppraisalResultManage audited = AppraisalResultManage.GetAppraisalResultManage(period.Id, performer);
            Assert.Equal(51.6m, audited.TotalScore);
            Assert.Equal(55m, audited.TotalEditScore);
            Assert.Equal("良", audited.ConvertResult);
            Assert.Equal(1, AppraisalResultManage.GetIsAuditing(period.Id, performer));
        }

        // The scoring form that an appraiser's message opens (ObjectiveAppraisalForm with its AppraiseProcessFormControl) adds
        // each step's column from the step's detail rows and weighs each score by the objective's weight (drs[0]["Weight"]):
        // the rows carry the weights of the objectives they score.
        [Fact]
        public void A_steps_detail_rows_carry_the_weights_of_the_objectives_they_score()
        {
            Period period = NewPeriod(NewSolution(ObjectiveWeightEnum.Weight, 100, 0));
            PeriodKPICategoryGroup group = new PeriodKPICategoryGroup();
            group.PeriodId = period.Id;
            group.Name = "默认评价分组";
            group.DefaultFlag = 1;
            group.Insert();
            Guid performer = Guid.NewGuid();
            AddObjective(period, performer, "S01", 60);
            AddObjective(period, performer, "S02", 40);
            Period.StartPeriod(period.Id);
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(performer, period.Id);
            Score(procInsts, (int)ObjectiveProcInstsType.OK, 90, 85);

            ObjectiveActivityInsts step = (ObjectiveActivityInsts)Assert.Single(ObjectiveProcInsts.GetObjectiveProcInsts(procInsts.Id).ObjectiveActivityInstsCollection);
            DataTable details = step.DetailData;
            Assert.Equal(new[] { 40m, 60m }, details.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["Weight"])).OrderBy(w => w).ToArray());
            Assert.Equal(60m, Convert.ToDecimal(details.Select("Point = 90")[0]["Weight"]));
        }

        // As AppealMaintain.aspx saves an appeal against the scheme's appeal process and finds it again;
        // a period reset (AppraiseProcessService) removes the period's appeals.
        [Fact]
        public void An_appeal_is_saved_found_and_removed_with_its_period()
        {
            Solution solution = NewSolution(ObjectiveWeightEnum.Weight, 100, 0);
            Period period = NewPeriod(solution);
            Guid performer = Guid.NewGuid();
            Assert.Equal(Guid.Empty, AppealSolution.GetAppealID(solution.Id));
            AppealSolution process = new AppealSolution();
            process.FId = Guid.NewGuid();
            process.FProcessID = Guid.NewGuid();
            process.FSolutionID = solution.Id;
            process.Save();

            Appeal appeal = new Appeal();
            appeal.FId = Guid.NewGuid();
            appeal.FAppealID = AppealSolution.GetAppealID(solution.Id);
            appeal.FPerformerID = performer;
            appeal.FPeriodID = period.Id;
            appeal.FSubmitDate = DateTime.Now;
            appeal.FReason = "目标权重有误";
            appeal.Save();

            Appeal found = Appeal.GetAppeal(solution.Id, performer, period.Id);
            Assert.Equal("目标权重有误", found.FReason);
            Assert.False(found.FIsSubmitProcess);
            Assert.Null(Appeal.GetAppeal(solution.Id, Guid.NewGuid(), period.Id));
            Appeal.DeleteAppealInPeriod(period.Id);
            Assert.Null(Appeal.GetAppeal(solution.Id, performer, period.Id));
        }

        // The weight rule the period start rests on (ObjectiveCreate: weights must reach 100 %, or the
        // scheme's full score, before the appraisal starts).
        [Fact]
        public void A_period_starts_only_when_the_weights_add_up()
        {
            Period byWeight = NewPeriod(NewSolution(ObjectiveWeightEnum.Weight, 100, 0));
            Guid performer = Guid.NewGuid();
            AddObjective(byWeight, performer, "W01", 60);
            AddObjective(byWeight, performer, "W02", 30);
            string reason = string.Empty;
            Assert.False(byWeight.CanStart(ref reason));
            Assert.Contains("90.00", reason);
            Assert.Throws<InvalidOperationException>(() => Period.StartPeriod(byWeight.Id));
            Assert.Equal(PeriodStatus.Inactive, Period.GetPeriod(byWeight.Id).Status);

            Period overAllowed = NewPeriod(NewSolution(ObjectiveWeightEnum.Weight, 100, 1));
            AddObjective(overAllowed, performer, "O01", 120);
            Assert.True(overAllowed.CanStart(ref reason));

            Period byScore = NewPeriod(NewSolution(ObjectiveWeightEnum.Score, 150, 0));
            AddObjective(byScore, performer, "S01", 100);
            Assert.False(byScore.CanStart(ref reason));
            AddObjective(byScore, performer, "S02", 50);
            Assert.True(byScore.CanStart(ref reason));

            Solution unused = NewSolution(ObjectiveWeightEnum.Weight, 100, 0);
            Period empty = NewPeriod(unused);
            Assert.False(empty.CanStart(ref reason));

            // A scheme that never started is deleted with its periods and objectives (SolutionDrop.aspx).
            byWeight.Solution.DeletePeriod(byWeight.Id);
            Assert.Null(Period.GetPeriod(byWeight.Id));
            Assert.Empty(Objective.GetObjectiveList(performer, byWeight.Id));
            unused.Delete();
            Assert.Null(Solution.GetSolution(unused.Id));
            Assert.Null(Period.GetPeriod(empty.Id));
        }

        // The scoring rule: by score the points add up as given, a step that sends the form back
        // does not count.
        [Fact]
        public void Scores_by_score_add_up_and_a_rejected_step_does_not_count()
        {
            Solution solution = NewSolution(ObjectiveWeightEnum.Score, 100, 0);
            Period period = NewPeriod(solution);
            Guid performer = Guid.NewGuid();
            AddObjective(period, performer, "S01", 70);
            AddObjective(period, performer, "S02", 30);
            Period.StartPeriod(period.Id);
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(performer, period.Id);

            Score(procInsts, (int)ObjectiveProcInstsType.BACK, 10, 5);
            Assert.Equal(0m, ObjectiveProcInsts.GetObjectiveProcInsts(procInsts.Id).Score);
            Score(procInsts, (int)ObjectiveProcInstsType.OK, 65, 25);
            Assert.Equal(90m, ObjectiveProcInsts.GetObjectiveProcInsts(procInsts.Id).Score);
        }
    
        // The category weight rule ObjectiveCreate.aspx checks a new objective against: a category with
        // its own weight keeps what its objectives leave; one without shares its parent's weight with
        // its unset siblings, after the siblings that have one.
        [Fact]
        public void A_category_leaves_what_its_weight_allows()
        {
            Period period = NewPeriod(NewSolution(ObjectiveWeightEnum.Weight, 100, 0));
            PeriodKPICategoryGroup group = new PeriodKPICategoryGroup();
            group.PeriodId = period.Id;
            group.Name = "默认评价分组";
            group.DefaultFlag = 1;
            group.Insert();
            KPICategory parent = NewCategory(Guid.Empty, "业绩");
            KPICategory sales = NewCategory(parent.ID, "销售");
            KPICategory service = NewCategory(parent.ID, "服务");
            KPICategory quality = NewCategory(parent.ID, "质量");
            Guid parentItem = NewPeriodCategory(group.ID, parent.ID, 60);
            Guid salesItem = NewPeriodCategory(group.ID, sales.ID, 20);
            Guid serviceItem = NewPeriodCategory(group.ID, service.ID, -1);
            NewPeriodCategory(group.ID, quality.ID, -1);

            Guid performer = Guid.NewGuid();
            Objective sold = AddCategoryObjective(period, performer, sales.ID, 5);
            AddCategoryObjective(period, performer, quality.ID, 15);
            PeriodKPICategory calculator = new PeriodKPICategory();
            Assert.Equal(15m, calculator.GetCategoryRemainWeight(period.Id, salesItem, performer, Guid.Empty));
            Assert.Equal(20m, calculator.GetCategoryRemainWeight(period.Id, salesItem, performer, sold.Id));
            Assert.Equal(25m, calculator.GetCategoryRemainWeight(period.Id, serviceItem, performer, Guid.Empty));
            Assert.Equal(parentItem, PeriodKPICategory.GetId(group.ID, parent.ID));
        }

        // PeriodCompetencyRef.aspx offers competencies only to the group's leaf categories.
        [Fact]
        public void Only_leaf_categories_of_a_group_are_offered()
        {
            PeriodKPICategoryGroup group = new PeriodKPICategoryGroup();
            group.PeriodId = NewPeriod(NewSolution(ObjectiveWeightEnum.Weight, 100, 0)).Id;
            group.Name = "默认评价分组";
            group.Insert();
            KPICategory parent = NewCategory(Guid.Empty, "素质");
            NewPeriodCategory(group.ID, parent.ID, 60);
            Guid childItem = NewPeriodCategory(group.ID, NewCategory(parent.ID, "沟通").ID, -1);
            ArrayList leaves = PeriodKPICategory.LeafCagegoryListInGroup(group.ID);
            Assert.Equal(1, leaves.Count);
            Assert.Equal(childItem, ((PeriodKPICategory)leaves[0]).ID);
        }

        // ChooseGatherPeriods.aspx searches gather periods on one condition; a date equals by the day.
        [Fact]
        public void Gather_periods_are_searched_on_one_condition()
        {
            GatherPeriods period = new GatherPeriods();
            period.FID = Guid.NewGuid();
            period.FName = "季度 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            period.FStartDate = new DateTime(2031, 3, 1, 8, 30, 0);
            period.FEndDate = new DateTime(2031, 5, 31);
            period.Save();
            Func<DataTable, bool> found = dt => dt.Rows.Cast<DataRow>().Any(r => r["FName"].ToString() == period.FName);
            Assert.True(found(period.GetPeriodsWithPosition("FStartDate", "=", "2031-03-01")));
            Assert.False(found(period.GetPeriodsWithPosition("FStartDate", "<>", "2031-03-01")));
            Assert.False(found(period.GetPeriodsWithPosition("FName", "not like", period.FName.Substring(3))));
            period.Delete();
        }

        // GatherPeriodAdd.aspx saves a gather period and refuses a second one with the same dates.
        [Fact]
        public void A_gather_period_is_saved_once_for_its_dates()
        {
            GatherPeriods period = new GatherPeriods();
            period.FID = Guid.NewGuid();
            period.FName = "周期 " + Guid.NewGuid().ToString("N").Substring(0, 6);
            period.FTimeSpan = Guid.Empty;
            period.FStartDate = new DateTime(2032, 4, 1);
            period.FEndDate = new DateTime(2032, 6, 30);
            period.Save();
            Assert.True(GatherPeriods.IsExistSameStartEndDate(new DateTime(2032, 4, 1), new DateTime(2032, 6, 30)));
            Assert.False(GatherPeriods.IsExistSameStartEndDate(new DateTime(2032, 4, 1), new DateTime(2032, 6, 30), period.FID));
            Assert.False(GatherPeriods.IsExistSameStartEndDate(new DateTime(2032, 4, 2), new DateTime(2032, 6, 30)));
            period.Delete();
        }

        // APDObjectiveReferenceCategoryTree.aspx marks each category of the reference tree as a leaf or not.
        [Fact]
        public void The_category_list_marks_the_leaves()
        {
            KPICategory parent = NewCategory(Guid.Empty, "业绩 " + Guid.NewGuid().ToString("N").Substring(0, 6));
            KPICategory child = NewCategory(parent.ID, "回款");
            DataTable list = KPICategory.DataTableList();
            Func<Guid, string> leaf = id => list.Select("ID = '" + id + "'").Single()["leafFlag"].ToString();
            Assert.Equal("0", leaf(parent.ID));
            Assert.Equal("1", leaf(child.ID));
        }

        // AppraisalSummarySetting.aspx reads each part of the summary from the system parameters and saves it back.
        [Fact]
        public void The_summary_parts_are_read_and_saved()
        {
            Func<string> talkRecord = () => Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSystemParamValue("HRAppraisal", "TalkRecord").Rows[0]["FValue"].ToString();
            string before = talkRecord();
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRAppraisal", "TalkRecord", before == "1" ? "0" : "1");
            Assert.NotEqual(before, talkRecord());
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRAppraisal", "TalkRecord", before);
        }

        private static KPICategory NewCategory(Guid parentId, string name)
        {
            KPICategory category = new KPICategory();
            category.Name = name;
            category.ParentId = parentId;
            category.Insert();
            return category;
        }

        private static Guid NewPeriodCategory(Guid groupId, Guid categoryId, decimal weight)
        {
            PeriodKPICategory item = new PeriodKPICategory();
            item.GroupID = groupId;
            item.KPICategoryID = categoryId;
            item.Weight = weight;
            item.Insert();
            return item.ID;
        }

        private static Objective AddCategoryObjective(Period period, Guid performer, Guid categoryId, decimal weight)
        {
            return Objective.CreateObjective("C" + weight, period.ValidFrom, period.ValidTo, categoryId, weight, "目标", "", Guid.NewGuid(),
                performer, false, period.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false,
                (int)ExamTypeEnum.PersonExam, Guid.Empty, Guid.Empty, 1, "", "");
        }

        // Scoring by grade (LevelScoreType.LevelScore): a step picks a level per objective, the
        // level's score counts, weighted by the objective's weight.
        [Fact]
        public void Scores_by_grade_take_the_level_score()
        {
            LevelScoreGroup scale = new LevelScoreGroup();
            scale.ID = Guid.NewGuid();
            scale.Name = "五级制 " + scale.ID.ToString("N").Substring(0, 6);
            scale.LevelScoreMetric = 100;
            scale.Save();
            Guid good = NewLevel(scale.ID, "良", 80);
            Guid fair = NewLevel(scale.ID, "中", 60);
            Assert.Equal(80m, LevelScoreGroup.GetMaxLevelScoreByGroupId(scale.ID));

            Solution solution = NewSolution(ObjectiveWeightEnum.Weight, 100, 0);
            solution.LevelScoreType = LevelScoreTypeEnum.LevelScore;
            solution.LevelScoreGroupId = scale.ID;
            solution.SaveChanges();
            Assert.True(LevelScoreGroup.IsExistRefSolution(scale.ID, default(LevelTypeEnum)));
            Period period = NewPeriod(solution);
            Guid performer = Guid.NewGuid();
            Objective first = AddObjective(period, performer, "L01", 50);
            Objective second = AddObjective(period, performer, "L02", 50);
            Period.StartPeriod(period.Id);
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(performer, period.Id);

            Guid wfActivity = Guid.NewGuid();
            ObjectiveActivityInsts step = ObjectiveActivityInsts.CreateActivityInsts(procInsts.Id, wfActivity, Guid.NewGuid());
            ObjectiveDetailData.UpdateObjectiveDetailData(step.Id, first.Id, "", LevelScore.GetPointByLevelID(good), good, Guid.Empty);
            ObjectiveDetailData.UpdateObjectiveDetailData(step.Id, second.Id, "", LevelScore.GetPointByLevelID(fair), fair, Guid.Empty);
            ObjectiveActivityInsts.UpdateActivityInsts(procInsts.Id, wfActivity, 0, "", "", (int)ObjectiveProcInstsType.OK, false);

            Assert.Equal(70m, ObjectiveProcInsts.CalculateTotalScore(procInsts));
        }

        private static Guid NewLevel(Guid groupId, string name, decimal value)
        {
            LevelScore level = new LevelScore();
            level.ID = Guid.NewGuid();
            level.GroupId = groupId;
            level.Name = name;
            level.FValue = value;
            level.Save();
            return level.ID;
        }

        // As ClientGetData.aspx (SaveObjectiveScoreRemark) records a history appraisal: each appraiser's
        // score and comment, then each objective's point = sum of score * appraiser weight, times its weight.
        [Fact]
        public void A_history_appraisal_is_scored()
        {
            Guid performer = Guid.NewGuid();
            Guid period = Guid.NewGuid();
            DataTable objectives = HistoryObjectiveDB.Instance.EmptyTable;
            foreach (var o in new[] { Tuple.Create("H01", 0.7m), Tuple.Create("H02", 0.3m) })
            {
                DataRow row = objectives.NewRow();
                row["ID"] = Guid.NewGuid(); row["EM_ID"] = performer; row["PeriodID"] = period; row["Code"] = o.Item1; row["Weight"] = o.Item2;
                objectives.Rows.Add(row);
            }
            HistoryObjectiveDB.Instance.Save(objectives);
            DataTable activities = HistoryObjectiveActivityDB.Instance.EmptyTable;
            foreach (var a in new[] { Tuple.Create(1, 0.8m), Tuple.Create(2, 0.2m) })
            {
                DataRow row = activities.NewRow();
                row["ID"] = Guid.NewGuid(); row["EM_ID"] = performer; row["PeriodId"] = period; row["Sequence"] = a.Item1; row["AppraiserWeight"] = a.Item2;
                activities.Rows.Add(row);
            }
            HistoryObjectiveActivityDB.Instance.Save(activities);
            Assert.Equal(1m, HistoryObjectiveActivity.GetTotailWeight(performer, period));

            decimal[][] scores = { new[] { 90m, 70m }, new[] { 80m, 60m } };
            ArrayList steps = HistoryObjectiveActivity.GetHistoryObjectiveActivityList(performer, period);
            ArrayList items = HistoryObjective.GetHistoryObjectiveList(performer, period);
            for (int i = 0; i < steps.Count; i++)
            {
                HistoryObjectiveActivity step = (HistoryObjectiveActivity)steps[i];
                step.Comment = "点评 " + i;
                for (int j = 0; j < items.Count; j++)
                    HistoryObjectiveActivity.UpdateObjectiveActivityScore(step.Id, ((HistoryObjective)items[j]).Id, scores[i][j]);
            }
            HistoryObjectiveActivity.UpdateObjectiveActivityScore(((HistoryObjectiveActivity)steps[1]).Id, ((HistoryObjective)items[1]).Id, 50m);
            for (int j = 0; j < items.Count; j++)
            {
                HistoryObjective item = (HistoryObjective)items[j];
                decimal point = 0;
                foreach (HistoryObjectiveActivity step in steps)
                    point += Convert.ToDecimal(step.DetailData.Select("ObjectiveID='" + item.Id + "'")[0]["Point"]) * step.AppraiserWeight;
                item.Point = point * item.Weight;
            }

            HistoryObjectiveActivity second = (HistoryObjectiveActivity)HistoryObjectiveActivity.GetHistoryObjectiveActivityList(performer, period)[1];
            Assert.Equal("点评 1", second.Comment);
            Assert.Equal(2, second.DetailData.Rows.Count);
            ArrayList saved = HistoryObjective.GetHistoryObjectiveList(performer, period);
            Assert.Equal((90m * 0.8m + 80m * 0.2m) * 0.7m, ((HistoryObjective)saved[0]).Point);
            Assert.Equal((70m * 0.8m + 50m * 0.2m) * 0.3m, ((HistoryObjective)saved[1]).Point);
        }

        // As MyPlanPeriodMutiCreate.aspx lays a span out in weekly plan periods: each one runs Monday
        // to Sunday, none overlaps, and the one holding a day is found again (MyPlanView.aspx).
        [Fact]
        public void Plan_periods_are_laid_out_week_by_week()
        {
            Guid week = new Guid("BCDB85DC-B784-409B-998B-FBA8B506F9C2");
            DateTime start = new DateTime(2031, 3, 5);   // a Wednesday
            DateTime end = new DateTime(2031, 3, 20);
            int created = 0;
            while (start <= end)
            {
                string range = MyPlanPeriod.GetPeriodEndTime(week, start);
                DateTime from = DateTime.Parse(range.Split(',')[0]);
                DateTime to = DateTime.Parse(range.Split(',')[1]);
                Assert.Equal(DayOfWeek.Monday, from.DayOfWeek);
                Assert.Equal(from.AddDays(6), to);
                if (!MyPlanPeriod.IsExistDate(from, to))
                {
                    MyPlanPeriod period = new MyPlanPeriod();
                    period.FID = Guid.NewGuid();
                    period.FPlanName = "周 [" + from.ToShortDateString() + "]";
                    period.FStartTime = from;
                    period.FEndTime = to;
                    period.FWeekPlanInterval = week;
                    period.IsWritePlan = 1;
                    period.Save();
                    created++;
                }
                start = to.AddDays(1);
            }
            Assert.Equal(3, created);
            Assert.True(MyPlanPeriod.IsExistDate(new DateTime(2031, 3, 16), new DateTime(2031, 3, 30)));
            Assert.False(MyPlanPeriod.IsExistDate(new DateTime(2031, 3, 24), new DateTime(2031, 3, 30)));
            MyPlanPeriod found = MyPlanPeriod.FindPeriodRecord(week, new DateTime(2031, 3, 12));
            Assert.Equal(new DateTime(2031, 3, 10), found.FStartTime);
            Assert.Equal("2031-04-01,2031-06-30", Normalize(MyPlanPeriod.GetPeriodEndTime(new Guid("BCDB85DC-B784-409B-998B-FBA8B506F9C5"), new DateTime(2031, 5, 9))));
        }

        private static string Normalize(string range)
        {
            string[] parts = range.Split(',');
            return DateTime.Parse(parts[0]).ToString("yyyy-MM-dd") + "," + DateTime.Parse(parts[1]).ToString("yyyy-MM-dd");
        }
    }
}
