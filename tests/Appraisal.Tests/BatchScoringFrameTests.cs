using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Appraisal.Tests
{
    // 批量评分 (BatchAppraiseIFrame): an appraiser's open step is a column he can score, shown 未提交; its cells find their scores by the
    // step's workflow activity (FActivityInstID); once the step is submitted the column is read-only and shown as submitted; only a step
    // that the process was returned to (AppraiseProcessService sets it Opened) shows 被打回未处理; a level saved by the process service
    // is found again with its name.
    [Collection("Database")]
    public class BatchScoringFrameTests
    {
        private static readonly Type Frame = typeof(HrWebUIV92.Appraisal.BatchAppraiseIFrame);

        // The frame as its host gives it, for the process of the step.
        private static HrWebUIV92.Appraisal.BatchAppraiseIFrame Open(ObjectiveProcInsts procInsts, out ProcessInstance process)
        {
            var page = new HrWebUIV92.Appraisal.BatchAppraiseIFrame();
            Frame.GetField("hdActivityIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new HtmlInputHidden());
            typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
            process = new WfClientManager().Client.GetProcessInstance(ObjectiveProcInsts.GetObjectiveProcInsts(procInsts.Id).WfProcInstID.ToString());
            return page;
        }

        // Whether the step's column can be scored, and the step's status as the frame reads it.
        private static bool Editable(object page, ProcessInstance process, ObjectiveProcInsts procInsts, string activity, out object status)
        {
            object[] args = { process, Guid.Empty, procInsts.Id, new Guid(activity), null };
            bool canEdit = (bool)Frame.GetMethod("GetEditColumnIndex", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);
            status = args[4];
            return canEdit;
        }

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

                ProcessInstance process;
                var page = Open(procInsts, out process);
                object status;
                Assert.True(Editable(page, process, procInsts, activity, out status));

                ObjectiveActivityInsts.UpdateActivityInsts(procInsts.Id, new Guid(activity), 86m, "", "", (int)ObjectiveProcInstsType.OK, true);
                Assert.False(Editable(page, process, procInsts, activity, out status));
                Assert.Equal(ObjectiveActivityType.Submitted, (ObjectiveActivityType)status);
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void A_new_step_shows_not_submitted_and_a_returned_one_returned_not_handled()
        {
            ScoringProcess scoring = ScoringProcess.Create();
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(scoring.Employee, scoring.Period.Id);
            try
            {
                string activity = scoring.Service.CreateProcessInstance(scoring.ProcessId, procInsts.Id.ToString());
                ObjectiveActivityInsts step = ObjectiveActivityInsts.CreateActivityInsts(procInsts.Id, new Guid(activity), scoring.Employee);
                ProcessInstance process;
                var page = Open(procInsts, out process);
                Func<string> shown = () =>
                {
                    object status;
                    bool canEdit = Editable(page, process, procInsts, activity, out status);
                    return Frame.GetMethod("CreateStatus", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(page, new object[] { new StringBuilder(), "王五", "0", canEdit, status }).ToString();
                };

                Assert.Contains("value='未提交'", shown());
                step.Status = ObjectiveActivityType.Opened;
                Assert.Contains("value='被打回未处理'", shown());
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void A_saved_level_is_shown_by_name_in_the_batch_frame()
        {
            ScoringProcess scoring = ScoringProcess.Create();
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(scoring.Employee, scoring.Period.Id);
            Guid group = Guid.NewGuid(), good = Guid.NewGuid();
            DbUtils.RunCommand("insert into AP_LevelScoreGroup (ID, Name) values (?, ?)", DbUtils.MakeGuidInParam("ID", group), DbUtils.MakeNVarCharInParam("Name", "等级 " + group.ToString("N").Substring(0, 6), 100));
            DbUtils.RunCommand("insert into AP_LevelScore (ID, GroupId, Name, FValue) values (?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", good),
                DbUtils.MakeGuidInParam("GroupId", group), DbUtils.MakeNVarCharInParam("Name", "良", 100), DbUtils.MakeDecimalInParam("FValue", 80m));
            Guid wfActivity = Guid.NewGuid();
            ObjectiveActivityInsts step = ObjectiveActivityInsts.CreateActivityInsts(procInsts.Id, wfActivity, scoring.Employee);
            Objective objective = (Objective)procInsts.ObjectiveCollection[0];
            ObjectiveDetailData.UpdateObjectiveDetailData(step.Id, objective.Id, "", 80m, good, Guid.Empty);

            DataTable listed = new DataTable();
            listed.Columns.Add("Procinstid", typeof(Guid));
            listed.Rows.Add(procInsts.Id);
            DataRow detail = ObjectiveDetailData.GetDetailDataByEmps(listed).Select("ObjectiveID='" + objective.Id + "'")[0];
            Assert.Equal(good, DbUtils.GetGuidValue(detail["LevelScoreID"]));
            Assert.Equal("良", detail["LevelScoreName"]);
        }

        // In department-head confirmation the level cell is read-only; a hide-level rule for the appraisee still blanks his stored level.
        [Fact]
        public void A_hidden_level_stays_blank_when_department_heads_confirm_it()
        {
            var page = F7GatherPeriodTests.Page<HrWebUIV92.Appraisal.BatchAppraiseIFrame>("Issetlevelman=false");
            try
            {
                Frame.GetField("AppraiseLevelConfirmMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, AppraiseLevelConfirmModeEnum.Departmentheads);
                DataTable appraisees = new DataTable();
                appraisees.Columns.Add("AppraiseLevel");
                appraisees.Columns.Add("AppraiseLevelID");
                appraisees.Columns.Add("IsNotCanViewLevel");
                appraisees.Rows.Add("优秀", Guid.NewGuid().ToString(), "1");
                Func<string> cell = () => Frame.GetMethod("CreateAppraiseLevel", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(page, new object[] { new StringBuilder(), "0", true, "2", appraisees.Rows[0] }).ToString();

                Assert.DoesNotContain("优秀", cell());
                appraisees.Rows[0]["IsNotCanViewLevel"] = "0";
                Assert.Contains("value='优秀'", cell());
            }
            finally { HttpContext.Current = null; }
        }
    }
}
