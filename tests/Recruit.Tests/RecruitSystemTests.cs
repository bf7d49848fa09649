using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Xunit;

namespace Recruit.Tests
{
    [Collection(TestDatabase.Collection)]
    public class RecruitSystemTests
    {
        public RecruitSystemTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void A_plan_sums_the_needs_of_its_activities_units_and_drops_them_with_it()
        {
            Guid planID = RecruitPlan.Create("Spring", 1000f, "South", Guid.NewGuid(), Guid.NewGuid(),
                new DateTime(2024, 3, 1), new DateTime(2024, 6, 30), "plan", "01");
            RecruitPlan plan = new RecruitPlan(planID);
            Assert.Equal("Spring", plan.Name);
            Assert.Equal(1000m, plan.Budget);
            plan.Name = "Spring 2024";
            Assert.Equal("Spring 2024", new RecruitPlan(planID).Name);

            Guid activityID = RecruitActivity.Create(planID, "Campus fair", "Hall", new DateTime(2024, 3, 5), new DateTime(2024, 3, 6), Guid.Empty, "");
            Assert.True(RecruitActivity.HasAct(planID, "Campus fair"));
            Assert.False(RecruitActivity.HasAct(planID, "Job fair"));
            RecruitUnit.Create(activityID, Guid.NewGuid(), Guid.NewGuid(), "Shenzhen", new DateTime(2024, 4, 1), "", "", 0, 3, "01");
            RecruitUnit.Create(activityID, Guid.NewGuid(), Guid.NewGuid(), "Shenzhen", new DateTime(2024, 4, 1), "", "", 1, 2, "01");

            Assert.Equal(1, plan.RecruitActivities.Count);
            Assert.Equal(5, plan.PlanNum);

            RecruitPlan.Drop(planID);
            Assert.Equal(0, RecruitUnit.GetRecruitUnit(activityID).Rows.Count);
            Assert.Equal(0, RecruitActivity.GetRecruitActivity(planID).Rows.Count);
        }

        [Fact]
        public void An_application_refuses_a_second_unit_for_the_same_position_name()
        {
            Guid notice = Guid.NewGuid(), dept = Guid.NewGuid();
            Guid appID = RequirementApplication.Create(notice, "01", "Q2 staff", dept, "", 1, new DateTime(2024, 4, 1));
            Assert.Equal(appID, RequirementApplication.HasApplication(notice, dept));
            Assert.Equal(Guid.Empty, RequirementApplication.HasApplication(notice, Guid.NewGuid()));

            Guid unitID = PositionRequirementUnit.Create(appID, dept, Guid.NewGuid(), "Tester", "growth", "", 2, 0, new DateTime(2024, 5, 1));
            Assert.True(PositionRequirementUnit.HasPositionName(appID, dept, "Tester"));
            Assert.False(PositionRequirementUnit.HasPositionName(appID, dept, "Developer"));
            Assert.Equal(1, new RequirementApplication(appID).PositionRequirmentUnits.Count);

            RequirementApplication.Drop(appID);
            Assert.False(PositionRequirementUnit.HasPositionName(appID, dept, "Tester"));
        }

        [Fact]
        public void An_interview_keeps_its_result_grade_and_scores_in_flow_order()
        {
            Guid applicant = Guid.NewGuid(), procInst = Guid.NewGuid();
            Guid interviewID = InterView.Create(applicant);
            Assert.Equal(interviewID, InterView.GetInterView(applicant));
            InterView interview = new InterView(interviewID);
            interview.InterViewPlace = "Room 3";
            Assert.Equal("Room 3", new InterView(interviewID).InterViewPlace);

            Assert.Equal(0, InterView.GetInterviewResult(applicant));
            InterView.CreateInterviewInitData(applicant, Guid.NewGuid(), procInst);
            InterView.UpdateInterviewResult(applicant, 1);
            Assert.Equal(1, InterView.GetInterviewResult(applicant));
            InterView.UpdateInterviewGrade("A", procInst);
            Assert.Equal("A", InterView.GetExamGrade(procInst));

            Guid dataID = InterView.GetInterViewDataID(procInst);
            Guid second = Guid.NewGuid();
            InterView.CreateInterviewScore(dataID, second, Guid.NewGuid(), "second", 70, 2);
            InterView.CreateInterviewScore(dataID, Guid.NewGuid(), Guid.NewGuid(), "first", 80, 1);
            InterView.UpdateInterviewScore(75, dataID, second);
            DataTable flow = InterView.GetInterviewFlowDetail(applicant);
            Assert.Equal(2, flow.Rows.Count);
            Assert.Equal("first", flow.Rows[0]["Comment"]);
            Assert.Equal(75, Convert.ToInt32(flow.Rows[1]["Score"]));

            interview.Drop();
            Assert.Equal(Guid.Empty, InterView.GetInterView(applicant));
        }
    }
}
