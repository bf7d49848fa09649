using System;
using Kingdee.ERP.HRMS.BusinessFacade.EvateSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Evaluation.Tests
{
    using Evaluation = Kingdee.ERP.HRMS.BusinessFacade.EvateSystem.Evaluation;

    /// <summary>
    /// The appraisal (EvateSystem) jobs through the facade, against PostgreSQL: a check unit with its
    /// target and evaluation periods, an employee's evaluation score, and the democracy appraisal
    /// that combines that score with the raters' feedback.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class EvateTests
    {
        public EvateTests()
        {
            TestDatabase.Connect();
        }

        private static string NewCode()
        {
            return "E" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void A_check_unit_gets_chained_periods_that_move_when_one_changes_or_goes()
        {
            string code = NewCode();
            Guid unitId = CheckUnit.CreateCheckUnit("Unit " + code, "Sales", Guid.Empty, code);
            CheckUnit unit = CheckUnit.GetCheckUnit(unitId);
            Assert.Equal("Unit " + code, unit.Name);
            Assert.Equal(unitId, CheckUnit.HasName("Unit " + code, code));
            unit.Name = "Renamed " + code;
            Assert.Equal("Renamed " + code, new CheckUnit(unitId).Name);

            // The second period starts the day after the first ends, whatever start it is given.
            Guid firstId = TargetPeriod.AddTargetPeriod(unitId, 1, "month", "Top", new DateTime(2020, 1, 1));
            Guid secondId = TargetPeriod.AddTargetPeriod(unitId, 3, "month", "Self", new DateTime(2021, 6, 1));
            TargetPeriod first = TargetPeriod.GetTargetPeriod(firstId);
            TargetPeriod second = TargetPeriod.GetTargetPeriod(secondId);
            Assert.Equal(new DateTime(2020, 1, 31), first.EndTime);
            Assert.Equal(new DateTime(2020, 2, 1), second.StartTime);
            Assert.Equal(new DateTime(2020, 4, 30), second.EndTime);
            Assert.Equal(FillMode.Self, second.Mode);
            Assert.Equal(Status.Completed, second.Status);
            Assert.Equal(2, unit.TargetPeriods.Count);
            Assert.Equal(2, unit.EvaluationPeriods.Count);
            // The evaluation of a period opens the day after it ends.
            Assert.Equal(new DateTime(2020, 2, 1), first.EvaluationPeriod.StartTime);
            Assert.Equal(firstId, first.EvaluationPeriod.TargetPeriod.ID);

            // Lengthening the first period moves its evaluation and the next period.
            first.Period = 2;
            Assert.Equal(new DateTime(2020, 3, 1), first.EvaluationPeriod.StartTime);
            Assert.Equal(new DateTime(2020, 3, 1), second.StartTime);
            Assert.Equal(new DateTime(2020, 5, 31), second.EndTime);
            Assert.Equal(secondId, first.NextPeriod.ID);

            // Removing it pulls the next period back to the removed one's start.
            TargetPeriod.DeleteTargetPeriod(firstId);
            Assert.Equal(new DateTime(2020, 1, 1), second.StartTime);
            Assert.Single(unit.TargetPeriods);
            Assert.Null(second.PrePeriod);

            TargetPeriod.DeleteTargetPeriod(secondId);
            CheckUnit.DropCheckUnit(unitId);
            Assert.Equal(Guid.Empty, CheckUnit.HasName("Renamed " + code, code));
        }

        [Fact]
        public void An_evaluation_score_is_recorded_and_the_democracy_appraisal_combines_it_with_the_feedback()
        {
            string code = NewCode();
            Guid unitId = CheckUnit.CreateCheckUnit("Unit " + code, "Sales", Guid.Empty, code);
            TargetPeriod period = TargetPeriod.GetTargetPeriod(TargetPeriod.AddTargetPeriod(unitId, 1, "month", "Top", new DateTime(2020, 1, 1)));
            Guid evatePeriodId = period.EvaluationPeriod.ID;
            Guid employee = Guid.NewGuid(), rater1 = Guid.NewGuid(), rater2 = Guid.NewGuid();

            // One evaluation per employee and period; the score reads back to one decimal.
            Evaluation.AddEvaluation(employee, evatePeriodId);
            Evaluation.AddEvaluation(employee, evatePeriodId);
            Assert.Single(Evaluation.GetEvaluationList(employee));
            Evaluation evaluation = Evaluation.GetEvaluation(employee, evatePeriodId);
            evaluation.Score = 69.96m;
            evaluation.Status = EvateStatus.Completed;
            Assert.Equal(70.0m, Evaluation.GetEvaluation(evaluation.ID).Score);
            Assert.Equal(EvateStatus.Completed, evaluation.Status);

            // The appraisal weighs the raters' feedback 4 and the evaluation scores 6 (of 10).
            DemocracyAppraised appraisal = DemocracyAppraised.AddDemocracyAppraised(Guid.NewGuid(), "Appraisal " + code, unitId);
            appraisal.WeightPrecent = 4;
            Assert.Equal("4：6", appraisal.strWeight);
            D_CheckPeriod.AddD_CheckPeriod(appraisal.ID, period.ID);
            D_CheckObject checkObject = D_CheckObject.AddD_CheckObject(appraisal.ID, employee);
            Assert.Equal(checkObject.ID, D_CheckObject.AddD_CheckObject(appraisal.ID, employee).ID);
            Assert.Equal(70.0m, checkObject.TargetScore);

            // The paper the raters answer for this appraisee, at full weight.
            Guid paperId = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO BM_D_ObjectPaper (ID, D_CheckObjectID, PaperID, Weight) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", paperId), DbUtils.MakeGuidInParam("D_CheckObjectID", checkObject.ID),
                DbUtils.MakeGuidInParam("PaperID", Guid.NewGuid()), DbUtils.MakeDecimalInParam("Weight", 10m));
            D_FeedbackStatus.AddD_FeedbackStatus(checkObject.ID, rater1, paperId);
            D_FeedbackStatus.AddD_FeedbackStatus(checkObject.ID, rater2, paperId);
            Assert.True(checkObject.IsExist(rater1));

            D_FeedbackLog.AddD_FeedbackLog(checkObject.ID, paperId).Score = 90m;
            checkObject.UpdateFeedback();
            Assert.Equal(1, checkObject.FeedbackStatus);
            Assert.Equal(0m, checkObject.TotalScore);

            D_FeedbackLog.AddD_FeedbackLog(checkObject.ID, paperId).Score = 100m;
            checkObject.UpdateFeedback();
            Assert.Equal(2, checkObject.FeedbackStatus);
            Assert.Equal(95.0m, checkObject.AppraisedScore);
            Assert.Equal(80.0m, checkObject.TotalScore);   // 70 * 0.6 + 95 * 0.4

            Evaluation.DelEvaluation(employee, evatePeriodId);
            Assert.Null(Evaluation.GetEvaluation(employee, evatePeriodId));
            TargetPeriod.DeleteTargetPeriod(period.ID);
            CheckUnit.DropCheckUnit(unitId);
        }
    }
}
