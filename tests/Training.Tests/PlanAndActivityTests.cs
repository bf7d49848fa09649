using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Training.Tests
{
    [Collection(TestDatabase.Collection)]
    public class PlanAndActivityTests
    {
        public PlanAndActivityTests()
        {
            TestDatabase.Connect();
        }

        private static Guid NewUnit(string code)
        {
            Guid unit = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", code, 40), DbUtils.MakeNVarCharInParam("Name", code, 40));
            return unit;
        }

        private static TrainPlan NewPlan(Guid unit, DateTime start, DateTime end)
        {
            TrainPlan plan = new TrainPlan();
            plan.ID = Guid.NewGuid();
            plan.UnitID = unit;
            plan.Name = "Plan " + start.Year;
            plan.StartDate = start;
            plan.EndDate = end;
            plan.Budget = 1000;
            plan.CreateDate = DateTime.Now;
            plan.Save();
            return plan;
        }

        // A plan is saved and listed within its unit's range; another plan of the same unit may not
        // overlap its period; an approval result sets status 2 (passed) or 3 (not passed).
        [Fact]
        public void Plans_of_a_unit_do_not_overlap_and_approval_sets_the_status()
        {
            string code = TestDatabase.Unique("P");
            Guid unit = NewUnit(code);
            TrainPlan plan = NewPlan(unit, new DateTime(2026, 1, 1), new DateTime(2026, 6, 30));

            Assert.Contains(TrainPlan.GetItemList(new[] { code }, "").Rows.Cast<DataRow>(), r => (Guid)r["ID"] == plan.ID);
            Assert.Empty(TrainPlan.GetItemList(new[] { code + "X" }, "").Rows.Cast<DataRow>().Where(r => (Guid)r["ID"] == plan.ID));

            Exception crossed = Assert.ThrowsAny<Exception>(() => NewPlan(unit, new DateTime(2026, 6, 1), new DateTime(2026, 12, 31)));
            Assert.Equal("datetimeerror", crossed.Message);
            TrainPlan second = NewPlan(unit, new DateTime(2026, 7, 1), new DateTime(2026, 12, 31));
            NewPlan(NewUnit(TestDatabase.Unique("Q")), new DateTime(2026, 1, 1), new DateTime(2026, 12, 31));

            // The plan itself is not counted when it is saved again.
            TrainPlan read = new TrainPlan(plan.ID);
            read.Name = "Renamed";
            read.Save();
            Assert.Equal("Renamed", new TrainPlan(plan.ID).Name);

            TrainPlan.UpdateStatus(plan.ID, true);
            Assert.Equal(2, new TrainPlan(plan.ID).ApproveStatus);
            // The activity's plan picker (TrainActivityClassSelectPlan) asks for approved plans as "condition|sort".
            Assert.Equal(new[] { plan.ID }, TrainPlan.GetItemList(new[] { code }, " hr_tr_trainplan.ApproveStatus = 2 |").Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]));
            TrainPlan.UpdateStatus(plan.ID, false);
            Assert.Equal(3, new TrainPlan(plan.ID).ApproveStatus);

            second.Delete();
            Assert.ThrowsAny<Exception>(() => new TrainPlan(second.ID));
        }

        // An activity carries out plan courses: starting it counts the execution on each plan course
        // and marks the activity's records; undoing takes the count back; deleting the activity
        // removes what hangs on it.
        [Fact]
        public void An_activity_runs_plan_courses_and_is_deleted_with_its_classes()
        {
            string code = TestDatabase.Unique("A");
            Guid unit = NewUnit(code);
            TrainPlan plan = NewPlan(unit, new DateTime(2027, 1, 1), new DateTime(2027, 12, 31));
            TrainPlanClass planClass = new TrainPlanClass();
            planClass.ID = Guid.NewGuid();
            planClass.TrainPlanID = plan.ID;
            planClass.ClassID = Guid.NewGuid();
            planClass.PlanHours = 4;
            planClass.Save();
            Assert.Equal(planClass.ID, (Guid)TrainPlanClass.GetItemList(plan.ID).Rows.Cast<DataRow>().Single()["ID"]);

            TrainActivity activity = new TrainActivity();
            activity.ID = Guid.NewGuid();
            activity.UnitID = unit;
            activity.Code = code;
            activity.Name = "Activity " + code;
            activity.Budget = 500;
            activity.CreateDate = DateTime.Now;
            activity.Save();
            Assert.True(TrainActivity.IsExistTrainActivity(Guid.NewGuid().ToString(), "other", code));
            Assert.False(TrainActivity.IsExistTrainActivity(activity.ID.ToString(), activity.Name, code));

            Guid activityClass = Guid.NewGuid(), note = Guid.NewGuid(), actor = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HR_TR_TrainActivityClass (ID, ActivityID, PlanID, ClassID) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", activityClass), DbUtils.MakeGuidInParam("ActivityID", activity.ID), DbUtils.MakeGuidInParam("PlanID", planClass.ID),
                DbUtils.MakeGuidInParam("ClassID", planClass.ClassID));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, 'Actor', 1)",
                DbUtils.MakeGuidInParam("EM_ID", actor), DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("E"), 20));
            ClassParticipator part = new ClassParticipator();
            part.ID = Guid.NewGuid();
            part.SourceID = activityClass;
            part.SourceType = 3;
            part.Participator = actor;
            part.Save();
            // The exam and questionnaire senders pick a course of the activity by its course ID and list its actors.
            Assert.Equal(planClass.ClassID, (Guid)TrainActivity.GetActivityClassList(activity.ID).Rows[0]["ID"]);
            Assert.Equal(actor, (Guid)TrainActivity.GetActivityEmpList(activity.ID, planClass.ClassID).Rows.Cast<DataRow>().Single()["ID"]);
            DbUtils.RunCommand("INSERT INTO HR_TR_EmpTrainNote (ID, ActivityID, NoteStatus) VALUES (?, ?, 0)",
                DbUtils.MakeGuidInParam("ID", note), DbUtils.MakeGuidInParam("ActivityID", activity.ID));

            string ids = TrainActivity.GetRefPlanClassIds(activity.ID.ToString());
            Assert.Equal(planClass.ID.ToString(), ids);
            TrainPlanClass.UpdateExecuteStatus(ids);
            TrainPlanClass.UpdateExecuteStatus(ids);
            Assert.Equal(2, new TrainPlanClass(planClass.ID).ExecuteTimes);
            TrainPlanClass.UndoUpdateExecuteStatus(ids);
            Assert.Equal(1, new TrainPlanClass(planClass.ID).ExecuteStatus);
            TrainPlanClass.UndoUpdateExecuteStatus(ids);
            Assert.Equal(0, new TrainPlanClass(planClass.ID).ExecuteStatus);

            TrainActivity started = new TrainActivity(activity.ID);
            started.ActivityStartUpdateNote();
            Assert.Equal(4, new TrainActivity(activity.ID).RunStatus);
            Assert.Equal(1, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT NoteStatus FROM HR_TR_EmpTrainNote WHERE ID = ?", DbUtils.MakeGuidInParam("ID", note))));
            Assert.Contains(TrainActivity.GetActivityListByStatus(new[] { code }, 4).Rows.Cast<DataRow>(), r => (Guid)r["ID"] == activity.ID);

            // A class without a class summary keeps the activity from being fully summarized; the
            // activity's real cost may not be below the sum of its classes' real costs.
            Assert.False(ActivitySummary.IsAllSummaried(activity.ID.ToString()));
            DbUtils.RunCommand("INSERT INTO HR_TR_ClassSummary (ID, ActivityClassID, RealCost) VALUES (?, ?, 300)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("ActivityClassID", activityClass));
            Assert.True(ActivitySummary.IsAllSummaried(activity.ID.ToString()));
            Assert.True(ActivitySummary.IsCostReasonable(activity.ID.ToString(), 300));
            Assert.False(ActivitySummary.IsCostReasonable(activity.ID.ToString(), 299));

            TrainActivity.DeleteAllAboutActivity(activity.ID);
            Assert.ThrowsAny<Exception>(() => new TrainActivity(activity.ID));
            Assert.Equal(0, TrainActivity.GetActivityClassList(activity.ID).Rows.Count);
        }

        // The summary list (ActivitySummary.GetList) shows the summaries of the activities in the user's unit range, with the
        // activity's code, name and budget, its unit and the summary's ID that the list's rows carry (ActivitySummaryId).
        [Fact]
        public void Activity_summaries_are_listed_in_the_unit_range()
        {
            string code = TestDatabase.Unique("S");
            TrainActivity activity = new TrainActivity();
            activity.ID = Guid.NewGuid();
            activity.UnitID = NewUnit(code);
            activity.Code = code;
            activity.Name = "Activity " + code;
            activity.Budget = 800;
            activity.CreateDate = DateTime.Now;
            activity.Save();
            ActivitySummary summary = new ActivitySummary();
            summary.ID = Guid.NewGuid();
            summary.ActivityID = activity.ID;
            summary.RealCost = 650;
            summary.RealStartDate = new DateTime(2026, 5, 4);
            summary.RealEndDate = new DateTime(2026, 5, 6);
            summary.CreateDate = DateTime.Now;
            summary.Save();

            DataRow row = ActivitySummary.GetList(new[] { code }, "", "").Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { summary.ID, code, "Activity " + code, 800m, code, 650m },
                new[] { row["ActivitySummaryId"], row["ActivityCode"], row["ActivityName"], row["Budget"], row["UnitName"], row["RealCost"] });
            Assert.Empty(ActivitySummary.GetList(new[] { code + "X" }, "", "").Rows);
        }
    }
}
