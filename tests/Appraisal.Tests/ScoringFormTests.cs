using System;
using System.Data;
using System.Linq;
using System.Threading;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Xunit;

namespace Appraisal.Tests
{
    // The scoring form that an appraiser's message opens (ObjectiveAppraisalForm with its AppraiseProcessFormControl).
    [Collection("Database")]
    public class ScoringFormTests
    {
        public ScoringFormTests()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        // The form control adds each step's column from the step's detail rows and weighs each score by the
        // objective's weight (drs[0]["Weight"]): the rows carry the weights of the objectives they score.
        [Fact]
        public void A_steps_detail_rows_carry_the_weights_of_the_objectives_they_score()
        {
            DataTable table = SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            Guid solutionId = Guid.NewGuid();
            row["ID"] = solutionId;
            row["Name"] = "评分表 " + solutionId.ToString("N").Substring(0, 6);
            row["ObjectiveWeightType"] = (int)ObjectiveWeightEnum.Weight;
            row["MaxScore"] = 100m;
            table.Rows.Add(row);
            SolutionDB.Instance.Save(table);
            Period period = Solution.GetSolution(solutionId).CreatePeriod("2026 四季度", Guid.NewGuid(), "", new DateTime(2026, 10, 1),
                new DateTime(2026, 12, 31), new DateTime(2026, 12, 1), new DateTime(2027, 1, 15), "绩效目标评估表", "绩效目标考核", 0, 1,
                Guid.Empty, PeriodStartMode.ahead, DateTime.MinValue);
            PeriodKPICategoryGroup group = new PeriodKPICategoryGroup();
            group.PeriodId = period.Id;
            group.Name = "默认评价分组";
            group.DefaultFlag = 1;
            group.Insert();
            Guid performer = Guid.NewGuid();
            foreach (var item in new[] { Tuple.Create("S01", 60m), Tuple.Create("S02", 40m) })
            {
                Objective.CreateObjective(item.Item1, period.ValidFrom, period.ValidTo, Guid.Empty, item.Item2, "目标 " + item.Item1, "",
                    Guid.NewGuid(), performer, true, period.Id, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, false,
                    (int)ExamTypeEnum.PersonExam, Guid.Empty, Guid.Empty, 1, "", "");
            }
            Period.StartPeriod(period.Id);
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(performer, period.Id);

            // As AppraiseProcessService.SaveInputInfo records the self-appraisal step.
            Guid wfActivity = Guid.NewGuid();
            ObjectiveActivityInsts step = ObjectiveActivityInsts.CreateActivityInsts(procInsts.Id, wfActivity, Guid.NewGuid());
            decimal score = 90;
            foreach (Objective objective in procInsts.ObjectiveCollection)
            {
                ObjectiveDetailData.CreateObjectiveDetailData(step.Id, objective.Id);
                ObjectiveDetailData.UpdateObjectiveDetailData(step.Id, objective.Id, "", score);
                score -= 5;
            }

            DataTable details = step.DetailData;
            Assert.Equal(new[] { 40m, 60m }, details.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["Weight"])).OrderBy(w => w).ToArray());
            Assert.Equal(60m, Convert.ToDecimal(details.Select("Point = 90")[0]["Weight"]));
        }
    }
}
