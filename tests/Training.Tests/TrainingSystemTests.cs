using System;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Xunit;

namespace Training.Tests
{
    /// <summary>
    /// The TrainingSystem facade (training projects, plan activities, papers), over
    /// DataAccess/src/TrainingSystemDB.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class TrainingSystemTests
    {
        public TrainingSystemTests()
        {
            TestDatabase.Connect();
        }

        // A plan activity is created with its project, read back, changed, listed for its company,
        // given an attendee and deleted together with its project.
        [Fact]
        public void A_plan_activity_is_created_read_changed_and_deleted()
        {
            string code = TestDatabase.Unique("C");
            Guid category = Guid.NewGuid();
            TrainingPlanActivity plan = TrainingPlanActivity.AddPlanActivity(code, "Safety", category);

            Assert.Equal("Safety", plan.Project.Subject);
            Assert.Equal(category, plan.Project.Category);
            Assert.Equal(code, plan.CompanyCode);
            plan.StartTime = new DateTime(2026, 3, 2);
            plan.Duration = 16;
            plan.Budget = 1200.5m;
            plan.Project.Content = "Fire drill";
            TrainingPlanActivity read = TrainingPlanActivity.GetTrainingPlanActivity(plan.ID);
            Assert.Equal(new DateTime(2026, 3, 2), read.StartTime);
            Assert.Equal(16, read.Duration);
            Assert.Equal(1200.5m, read.Budget);
            Assert.Equal("Fire drill", read.Project.Content);
            Assert.Equal(plan.ID, TrainingPlanActivity.GetTrainingPlanActivityList(code)[0].ID);

            Guid emp = Guid.NewGuid();
            Attendee.AddAttendee(plan.ID, emp);
            Attendee.AddAttendee(plan.ID, emp);
            Assert.NotNull(Attendee.GetAttendee(plan.ID, emp));
            Assert.Equal(1, Attendee.GetAttendeeList(plan.ID).Count);

            Guid project = plan.Project.ID;
            TrainingPlanActivity.DeletePlanActivity(plan.ID);
            Assert.Equal(0, TrainingPlanActivity.GetTrainingPlanActivityList(code).Count);
            Assert.Equal(0, Attendee.GetAttendeeList(plan.ID).Count);
            Assert.Equal("", ActivityBase.GetActivityBase(project).Subject);
        }

        // A project still used by a training system stays when a plan activity on it is deleted.
        [Fact]
        public void Deleting_a_plan_keeps_a_project_that_a_training_system_uses()
        {
            string code = TestDatabase.Unique("C");
            Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem.TrainingSystem system =
                Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem.TrainingSystem.AddSystem("Leadership", Guid.NewGuid(), code);
            Guid project = system.Project.ID;
            TrainingPlanActivity plan = TrainingPlanActivity.ImportPlan(code, project, FromBillType.Custom, 0);

            TrainingPlanActivity.DeletePlanActivity(plan.ID);

            Assert.Null(TrainingPlanActivity.GetTrainingPlanActivity(plan.ID).Project);
            Assert.Equal("Leadership", ActivityBase.GetActivityBase(project).Subject);
        }

        // An attendee marked present (LeaveStatus 1) is not on leave and reads back 1; one marked
        // absent (0) is on leave.
        [Fact]
        public void An_attendee_leave_status_reads_back_as_set()
        {
            TrainingPlanActivity plan = TrainingPlanActivity.AddPlanActivity(TestDatabase.Unique("C"), "Safety", Guid.NewGuid());
            Guid emp = Guid.NewGuid();
            Attendee.AddAttendee(plan.ID, emp);
            Attendee attendee = Attendee.GetAttendee(plan.ID, emp);

            attendee.LeaveStatus = 0;
            Assert.True(attendee.HasLeave);
            attendee.LeaveStatus = 1;
            Assert.False(attendee.HasLeave);
            Assert.Equal(1, attendee.LeaveStatus);
        }

        // Reading the stop time of an exam past its stop date expires an exam still being answered
        // (status -1) but leaves a finished one (status 2) as it is.
        [Fact]
        public void Reading_a_past_stop_time_expires_only_an_exam_being_answered()
        {
            OnlineExam open = OnlineExam.GetOnlineExam(OnlineExam.AddOnlineExam(Guid.NewGuid(), Guid.NewGuid(), 0));
            OnlineExam finished = OnlineExam.GetOnlineExam(OnlineExam.AddOnlineExam(Guid.NewGuid(), Guid.NewGuid(), 0));
            open.StopTime = DateTime.Today.AddDays(-1);
            finished.StopTime = DateTime.Today.AddDays(-1);
            finished.Status = 2;

            Assert.Equal(DateTime.Today.AddDays(-1), open.StopTime);
            Assert.Equal(DateTime.Today.AddDays(-1), finished.StopTime);
            Assert.Equal(-1, open.Status);
            Assert.Equal(2, finished.Status);
        }

        // The business copy of a plan (workflow edit) is written back to the plan, which then counts
        // as approved (status 2).
        [Fact]
        public void A_plan_copy_is_written_back_on_completion()
        {
            string code = TestDatabase.Unique("C");
            TrainingPlanActivity plan = TrainingPlanActivity.AddPlanActivity(code, "Quality", Guid.NewGuid());
            plan.Address = "Hall A";

            Guid copy = ActivityBase.TR_PlanCopy(Guid.Empty, plan.ID);
            Assert.Equal("Hall A", TrainingPlanActivity.GetTrainingPlanActivity(copy).Address);
            Assert.Equal(0, TrainingPlanActivity.GetTrainingPlanActivityList(code).Cast<TrainingPlanActivity>().Count(p => p.ID == copy));
            TrainingPlanActivity.GetTrainingPlanActivity(copy).Address = "Hall B";

            ActivityBase.TR_PlanEnd(copy, plan.ID);

            Assert.Equal("Hall B", plan.Address);
            Assert.Equal(2, (int)plan.Status);
            Assert.Throws<Exception>(() => ActivityBase.TR_PlanEnd(Guid.Empty, plan.ID));
        }

        // A paper is created and found by name; a question put at a taken number moves the later
        // ones down; the total is the sum of the points; the paper is deleted with its questions.
        [Fact]
        public void A_paper_gets_numbered_questions_and_a_total()
        {
            string code = TestDatabase.Unique("C");
            Guid id = Paper.AddPaper("Safety test", code);
            Paper paper = Paper.GetPaper(id);
            Assert.Equal("Safety test", paper.Name);
            Assert.Equal(id, Paper.HasName("Safety test", code));
            Assert.Equal(Guid.Empty, Paper.HasName("Safety test", code + "X"));

            Question first = Question.GetQuestion(Question.AddQuestion(id, 1));
            Question second = Question.GetQuestion(Question.AddQuestion(id, 2));
            Question inserted = Question.GetQuestion(Question.AddQuestion(id, 1));
            first.Point = 10;
            second.Point = 20;
            inserted.Point = 5;

            Assert.Equal(new[] { inserted.ID, first.ID, second.ID }, paper.Questions.Cast<Question>().Select(q => q.ID).ToArray());
            Assert.Equal(new short[] { 1, 2, 3 }, paper.Questions.Cast<Question>().Select(q => q.Number).ToArray());
            Assert.Equal(35, paper.TotalPoint);

            paper.DeletePaper();
            Assert.Equal(Guid.Empty, Paper.HasName("Safety test", code));
            Assert.Equal(0, Question.GetQuestionList(id).Count);
        }
    }
}
