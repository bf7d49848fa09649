using System;
using System.Linq;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Xunit;

namespace Appraisal.Tests
{
    // The scoring form's script (ObjectiveAppraisalForm.aspx, 保存) as it calls the process service: the step's scores, its total and
    // the remark, which the script encodes once more, saved by AppraiseProcessService.SaveInputInfo on the step of a started process.
    [Collection("Database")]
    public class ScoringFormScriptTests
    {
        [Fact]
        public void The_forms_save_keeps_the_scores_in_objective_order_and_the_step_open()
        {
            ScoringProcess scoring = ScoringProcess.Create();
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(scoring.Employee, scoring.Period.Id);
            try
            {
                HrWebUIV92.Appraisal.AppraiseProcessService service = scoring.Service;
                // The process started and its first step written, as CreateProcessInstance and the restart do.
                string activityInstId = service.CreateProcessInstance(scoring.ProcessId, procInsts.Id.ToString());
                ObjectiveActivityInsts self = ObjectiveActivityInsts.CreateActivityInsts(procInsts.Id, new Guid(activityInstId), scoring.Employee);
                foreach (Objective objective in procInsts.ObjectiveCollection)
                {
                    ObjectiveDetailData.CreateObjectiveDetailData(self.Id, objective.Id);
                }

                Assert.Equal("true", service.SaveInputInfo(procInsts.Id.ToString(), activityInstId, "86.00", 0, "90,80",
                    Uri.EscapeDataString("到岗率 92%"), 2, "", "", false, "", "", "", ""));

                ObjectiveActivityInsts saved = (ObjectiveActivityInsts)procInsts.ObjectiveActivityInstsCollection[0];
                Assert.Equal(ObjectiveActivityType.Running, saved.Status);
                Assert.Equal("到岗率 92%", saved.Comment);
                Assert.Equal(new[] { 90m, 80m }, procInsts.ObjectiveCollection.Cast<Objective>()
                    .Select(o => Convert.ToDecimal(saved.DetailData.Select("ObjectiveID='" + o.Id + "'")[0]["Point"])).ToArray());
                Assert.Equal(86m, ObjectiveProcInsts.CalculateTotalScore(procInsts));
            }
            finally { HttpContext.Current = null; }
        }
    }
}
