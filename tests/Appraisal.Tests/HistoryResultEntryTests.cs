using System;
using System.Collections;
using System.Data;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Appraisal.Tests
{
    // 考核结果修订 (ObjectiveAppraisalHistoryModify): a level chosen for an appraiser's objective, saved as the page's f_save
    // hands it to ClientGetData (the level's ID), is read back as the page reads its rows: the objective's ObjectiveWeight,
    // the detail's LevelScoreName and LevelScoreFValue, and the level list's option value "ID|score".
    [Collection("Database")]
    public class HistoryResultEntryTests
    {
        public HistoryResultEntryTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        [Fact]
        public void A_saved_level_is_read_back_with_its_name_score_and_the_objectives_weight()
        {
            Guid performer = Guid.NewGuid(), period = Guid.NewGuid(), group = Guid.NewGuid(), level = Guid.NewGuid();
            Guid objective = Guid.NewGuid(), activity = Guid.NewGuid();
            Seed(performer, period, group, level, objective, activity);

            // The page's level list: the option's value is "ID|score"; f_save sends the ID before the "|".
            DataRow option = LevelScore.GetLevelScoreByGroupId(group).Rows[0];
            string[] value = option["dataValue"].ToString().Split('|');
            Assert.Equal(90m, decimal.Parse(value[1]));
            HistoryObjectiveActivity.UpdateObjectiveActivityLevelScore(activity, objective, new Guid(value[0]));

            Assert.Equal(0.6m, Convert.ToDecimal(HistoryObjective.GetHistoryObjectiveListAndIsHaveFormula(performer, period).Rows[0]["ObjectiveWeight"]));
            ArrayList activities = HistoryObjectiveActivity.GetHistoryObjectiveActivityList(performer, period);
            DataRow detail = ((HistoryObjectiveActivity)activities[0]).DetailData.Select("ObjectiveID='" + objective + "'")[0];
            Assert.Equal("优", detail["LevelScoreName"]);
            Assert.Equal(90m, Convert.ToDecimal(detail["LevelScoreFValue"]));
            Assert.True(detail.Table.Columns.Contains("Score"));
        }

        // The page's footer total (ComputeSum) over an appraiser's levels: an objective with no weight counts as weight 0.
        [Fact]
        public void The_total_counts_an_objective_without_weight_as_weight_zero()
        {
            Guid performer = Guid.NewGuid(), period = Guid.NewGuid(), group = Guid.NewGuid(), level = Guid.NewGuid();
            Guid weighted = Guid.NewGuid(), unweighted = Guid.NewGuid(), activity = Guid.NewGuid();
            Seed(performer, period, group, level, weighted, activity);
            DbUtils.RunCommand("insert into APD_Objective (ID, EM_ID, PeriodID, Code, Content, Weight) values (?, ?, ?, ?, ?, null)",
                DbUtils.MakeGuidInParam("", unweighted), DbUtils.MakeGuidInParam("", performer), DbUtils.MakeGuidInParam("", period),
                DbUtils.MakeNVarCharInParam("", "02", 50), DbUtils.MakeNVarCharInParam("", "回款", 500));
            HistoryObjectiveActivity.UpdateObjectiveActivityLevelScore(activity, weighted, level);
            HistoryObjectiveActivity.UpdateObjectiveActivityLevelScore(activity, unweighted, level);

            var page = new HR_APPWeb.Appraisal.ObjectiveAppraisalHistoryModify();
            typeof(HR_APPWeb.Appraisal.ObjectiveAppraisalHistoryModify).GetField("dtHistoryObjective", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(page, HistoryObjective.GetHistoryObjectiveListAndIsHaveFormula(performer, period));
            ArrayList activities = HistoryObjectiveActivity.GetHistoryObjectiveActivityList(performer, period);

            Assert.Equal(54m, page.ComputeSum((HistoryObjectiveActivity)activities[0]));
        }

        // A level group with its level 优 (90), the performer's objective 销售额 of weight 0.6 and the appraiser's activity 上级.
        private static void Seed(Guid performer, Guid period, Guid group, Guid level, Guid objective, Guid activity)
        {
            DbUtils.RunCommand("insert into AP_LevelScoreGroup (ID, Name) values (?, ?)",
                DbUtils.MakeGuidInParam("", group), DbUtils.MakeNVarCharInParam("", "等级" + group.ToString("N"), 100));
            DbUtils.RunCommand("insert into AP_LevelScore (ID, GroupId, Name, Code, FValue) values (?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("", level), DbUtils.MakeGuidInParam("", group), DbUtils.MakeNVarCharInParam("", "优", 100),
                DbUtils.MakeNVarCharInParam("", "01", 50), DbUtils.MakeDecimalInParam("", 90m));
            DbUtils.RunCommand("insert into APD_Objective (ID, EM_ID, PeriodID, Code, Content, Weight) values (?, ?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("", objective), DbUtils.MakeGuidInParam("", performer), DbUtils.MakeGuidInParam("", period),
                DbUtils.MakeNVarCharInParam("", "01", 50), DbUtils.MakeNVarCharInParam("", "销售额", 500), DbUtils.MakeDecimalInParam("", 0.6m));
            DbUtils.RunCommand("insert into APD_ObjectiveActivities (ID, EM_ID, PeriodId, Sequence, ActivityName, AppraiserWeight) values (?, ?, ?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("", activity), DbUtils.MakeGuidInParam("", performer), DbUtils.MakeGuidInParam("", period),
                DbUtils.MakeInt32InParam("", 1), DbUtils.MakeNVarCharInParam("", "上级", 100), DbUtils.MakeDecimalInParam("", 1m));
        }
    }
}
