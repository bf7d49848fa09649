using System;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Xunit;

namespace Appraisal.Tests
{
    // 批量评分 (BatchAppraiseIFrame): an appraiser's new step shows 状态 “未提交”; only a step that the process was returned to
    // (AppraiseProcessService sets it Opened) shows “被打回未处理”.
    [Collection("Database")]
    public class BatchFrameReturnedStepTests
    {
        [Fact]
        public void A_new_step_shows_not_submitted_and_a_returned_one_returned_not_handled()
        {
            ScoringProcess scoring = ScoringProcess.Create();
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(scoring.Employee, scoring.Period.Id);
            try
            {
                string activity = scoring.Service.CreateProcessInstance(scoring.ProcessId, procInsts.Id.ToString());
                ObjectiveActivityInsts step = ObjectiveActivityInsts.CreateActivityInsts(procInsts.Id, new Guid(activity), scoring.Employee);

                var page = new HrWebUIV92.Appraisal.BatchAppraiseIFrame();
                Type type = typeof(HrWebUIV92.Appraisal.BatchAppraiseIFrame);
                type.GetField("hdActivityIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new HtmlInputHidden());
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                ProcessInstance process = new WfClientManager().Client.GetProcessInstance(ObjectiveProcInsts.GetObjectiveProcInsts(procInsts.Id).WfProcInstID.ToString());
                Func<string> status = () =>
                {
                    object[] args = { process, Guid.Empty, procInsts.Id, new Guid(activity), null };
                    bool canEdit = (bool)type.GetMethod("GetEditColumnIndex", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);
                    return type.GetMethod("CreateStatus", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(page, new object[] { new StringBuilder(), "王五", "0", canEdit, args[4] }).ToString();
                };

                Assert.Contains("value='未提交'", status());
                step.Status = ObjectiveActivityType.Opened;
                Assert.Contains("value='被打回未处理'", status());
            }
            finally { HttpContext.Current = null; }
        }
    }
}
