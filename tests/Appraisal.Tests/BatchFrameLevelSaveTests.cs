using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Appraisal.Tests
{
    // 批量评分 by level: the level that the process service saves for an objective ("levelId|score", its nodeConfigID) is found
    // again by the batch frame's details (GetDetailDataByEmps) with its name, so the frame shows it after a reload.
    [Collection("Database")]
    public class BatchFrameLevelSaveTests
    {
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
    }
}
