using System;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI.HtmlControls;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Xunit;

namespace Appraisal.Tests
{
    // 批量评分 (BatchAppraiseIFrame): an appraiser's open step is a column he can score, its cells find their scores by the step's
    // workflow activity (FActivityInstID), and once the step is submitted the column is read-only and shown as submitted.
    [Collection("Database")]
    public class BatchScoringFrameTests
    {
        [Fact]
        public void An_open_step_can_be_scored_in_the_batch_frame_until_it_is_submitted()
        {
            ScoringProcess scoring = ScoringProcess.Create();
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(scoring.Employee, scoring.Period.Id);
            try
            {
                string activity = scoring.Service.CreateProcessInstance(scoring.ProcessId, procInsts.Id.ToString());
                ObjectiveActivityInsts step = ObjectiveActivityInsts.CreateActivityInsts(procInsts.Id, new Guid(activity), scoring.Employee);
                foreach (Objective objective in procInsts.ObjectiveCollection)
                {
                    ObjectiveDetailData.CreateObjectiveDetailData(step.Id, objective.Id);
                }

                // The frame's cells: the details of the listed processes, picked by process, step and objective.
                DataTable listed = new DataTable();
                listed.Columns.Add("Procinstid", typeof(Guid));
                listed.Rows.Add(procInsts.Id);
                DataTable details = ObjectiveDetailData.GetDetailDataByEmps(listed);
                Assert.Equal(2, details.Select("ProcInstID='" + procInsts.Id + "' and ActivityInstId='" + activity + "'").Length);

                var page = new HrWebUIV92.Appraisal.BatchAppraiseIFrame();
                typeof(HrWebUIV92.Appraisal.BatchAppraiseIFrame).GetField("hdActivityIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new HtmlInputHidden());
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                MethodInfo editable = typeof(HrWebUIV92.Appraisal.BatchAppraiseIFrame).GetMethod("GetEditColumnIndex", BindingFlags.NonPublic | BindingFlags.Instance);
                ProcessInstance process = new WfClientManager().Client.GetProcessInstance(ObjectiveProcInsts.GetObjectiveProcInsts(procInsts.Id).WfProcInstID.ToString());
                object[] args = { process, Guid.Empty, procInsts.Id, new Guid(activity), null };
                Assert.True((bool)editable.Invoke(page, args));

                ObjectiveActivityInsts.UpdateActivityInsts(procInsts.Id, new Guid(activity), 86m, "", "", (int)ObjectiveProcInstsType.OK, true);
                Assert.False((bool)editable.Invoke(page, args));
                Assert.Equal(ObjectiveActivityType.Submitted, (ObjectiveActivityType)args[4]);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
