using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Recruit.Tests
{
    [Collection(TestDatabase.Collection)]
    public class InterViewProcessTests
    {
        public InterViewProcessTests()
        {
            TestDatabase.Connect();
        }

        private static InterViewProcess Round(Guid interview, int sequence, Guid interviewer)
        {
            InterViewProcess round = InterViewProcess.GetInterViewProcess(interview.ToString(), sequence);
            round.Interviewer = interviewer;
            round.InterviewDate = new DateTime(2024, 6, sequence, 9, 0, 0);
            round.Save();
            return round;
        }

        [Fact]
        public void Rounds_are_saved_listed_in_order_and_renumbered_after_a_delete()
        {
            Guid interview = Guid.NewGuid();
            Assert.Equal(0, InterViewProcess.GetMaxSequence(interview.ToString()));
            InterViewProcess first = Round(interview, 1, Guid.NewGuid());
            InterViewProcess second = Round(interview, 2, Guid.NewGuid());
            InterViewProcess third = Round(interview, 3, Guid.NewGuid());

            second.Remark = "good";
            second.Score = 88.5m;
            second.Save();
            InterViewProcess read = InterViewProcess.GetInterViewProcess(interview.ToString(), 2);
            Assert.Equal(second.ID, read.ID);
            Assert.Equal("good", read.Remark);
            Assert.Equal(88.5m, read.Score);

            InterViewProcess.setNextProcessStatus(interview.ToString(), 1, 7);
            Assert.Equal(0, InterViewProcess.GetInterViewProcess(interview.ToString(), 1).Status);
            Assert.Equal(7, InterViewProcess.GetInterViewProcess(interview.ToString(), 3).Status);

            second.Delete();
            InterViewProcess.UpdateSequenceForAddOrDeleteAction("Delete", "2", interview.ToString());
            DataTable rounds = InterViewProcess.GetTableList(interview.ToString());
            Assert.Equal(2, rounds.Rows.Count);
            Assert.Equal(first.ID, (Guid)rounds.Rows[0]["ID"]);
            Assert.Equal(third.ID, (Guid)rounds.Rows[1]["ID"]);
            Assert.Equal(2, InterViewProcess.GetMaxSequence(interview.ToString()));

            InterViewProcess.DeleteAllInterViewProcess(interview);
            Assert.Equal(0, InterViewProcess.GetTableList(interview.ToString()).Rows.Count);
        }

        [Fact]
        public void A_rounds_notice_goes_to_the_interviewers_login()
        {
            Guid interview = Guid.NewGuid(), employee = Guid.NewGuid(), user = Guid.NewGuid();
            TestDatabase.Run("INSERT INTO REC_InterView (ID, ApplicantName, PositionName) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", interview), DbUtils.MakeNVarCharInParam("ApplicantName", "Li Lei", 50),
                DbUtils.MakeNVarCharInParam("PositionName", "Tester", 50));
            TestDatabase.Run("INSERT INTO HRMS_Users (ID, Account, FEmpID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", user), DbUtils.MakeNVarCharInParam("Account", "u" + user.ToString("N").Substring(0, 8), 50),
                DbUtils.MakeGuidInParam("FEmpID", employee));
            InterViewProcess round = Round(interview, 1, employee);

            Assert.Equal(user, InterViewProcess.GetUserIdByEmID(employee));
            Assert.Equal(new object[] { user }, InterViewProcess.GetReceiverListByProcessID(round.ID).ToArray());
            Assert.Equal("Li Lei", InterViewProcess.GetInterViewInforByProcessID(round.ID)["ApplicantName"]);
            Assert.Contains("Tester", InterViewProcess.GetProcessInforForSendNotice(round.ID));
        }

        private static Guid Interview(string applicant)
        {
            InterView view = new InterView();
            view.ID = Guid.NewGuid();
            view.ApplicantID = Guid.NewGuid();
            view.ApplicantDate = new DateTime(2024, 3, 1);
            view.Status = (int)Kingdee.ERP.HRMS.SystemFrameworks.InterviewStatus.Arranging;
            view.Save();
            TestDatabase.Run("UPDATE REC_InterView SET ApplicantName = ? WHERE ID = ?", DbUtils.MakeVarCharInParam("", applicant, 50),
                DbUtils.MakeGuidInParam("", view.ID));
            return view.ID;
        }

        // InterViewStep2, InterViewShowOrEdit and InterViewConfirm: two applicants get the same two rounds, the first one waiting
        // for its interviewer; the HR confirmation saves the first round as scheduled; the confirmed interview is arranged (6)
        // with its period, and an applicant who won't be interviewed is refused (4).
        [Fact]
        public void Interviews_arranged_for_two_applicants_are_confirmed_or_refused()
        {
            Guid li = Interview("李四"), wang = Interview("王五"), interviewer = Guid.NewGuid();
            foreach (Guid id in new[] { li, wang })
            {
                for (int sequence = 1; sequence <= 2; sequence++)
                {
                    InterViewProcess round = new InterViewProcess();
                    round.ID = Guid.NewGuid();
                    round.InterviewID = id;
                    round.Sequence = sequence;
                    round.Interviewer = interviewer;
                    round.ViewTime = new DateTime(2024, 3, 11 + sequence, 9, 30, 0);
                    round.ViewPlace = "会议室" + sequence;
                    round.Status = (int)Kingdee.ERP.HRMS.Enumerations.InterViewProcessStatus.NewBuilded;
                    round.Save();
                }
            }
            InterViewProcess first = InterViewProcess.GetInterViewProcess(li.ToString(), 1);
            first.Status = (int)Kingdee.ERP.HRMS.Enumerations.InterViewProcessStatus.ScheduledInterview;
            first.Save();
            InterView.UpdateStatus(li.ToString(), (int)Kingdee.ERP.HRMS.Enumerations.InterViewStatus.Arranged);

            InterView view = new InterView(li);
            view.Status = Kingdee.ERP.HRMS.SystemFrameworks.ApplyStatus.ArrangementInterview;
            view.StartDate = new DateTime(2024, 3, 10);
            view.CloseDate = new DateTime(2024, 3, 20);
            view.Save();
            InterView.UpdateStatus(wang.ToString(), Kingdee.ERP.HRMS.SystemFrameworks.ApplyStatus.Refused);

            Assert.Equal(6, new InterView(li).Status);
            Assert.Equal(new DateTime(2024, 3, 20), new InterView(li).CloseDate);
            Assert.Equal(4, new InterView(wang).Status);
            Assert.Equal("不参加面试", CodeConvert.GetApplicantStatus(new InterView(wang).Status));
            DataTable rounds = InterViewProcess.GetTableList(li.ToString());
            Assert.Equal(new[] { 2, 0 }, new[] { (int)rounds.Rows[0]["Status"], (int)rounds.Rows[1]["Status"] });
            Assert.Equal("会议室2", rounds.Rows[1]["ViewPlace"]);
        }

        // ApplicantResultImport: a round's pass text sets its status as the interview record page does (continue 3, notify 4,
        // tentative 6).
        [Fact]
        public void An_imported_rounds_pass_text_sets_its_status()
        {
            InterViewProcess round = new InterViewProcess();
            round.StatusString = "未通过";
            Assert.Equal(4, round.Status);
            round.StatusString = "通过";
            Assert.Equal(3, round.Status);
            round.StatusString = "暂定";
            Assert.Equal(6, round.Status);
            round.StatusString = "";
            Assert.Equal(0, round.Status);
        }

        // ReqImport2Plan: a requisition imported into a plan becomes a plan position from a department's application, the
        // requisition is marked submitted, a second import finds it there, and dropping the plan position frees it again.
        [Fact]
        public void A_requisition_imported_into_a_plan_is_marked_and_found_there()
        {
            Guid plan = Guid.NewGuid();
            ReqPosition req = new ReqPosition();
            req.ID = Guid.NewGuid();
            req.PositionName = "招聘专员" + plan.ToString("N").Substring(0, 6);
            req.ReqType = ReqPosType.NewPosition;
            req.ReqNumber = 2;
            req.Save();
            Assert.False(HRPlanPosition.IsExistPosName(req.PositionName, plan, req.ID));

            HRPlanPosition hp = new HRPlanPosition();
            hp.ID = Guid.NewGuid();
            hp.PositionName = req.PositionName;
            hp.PlanNumber = req.ReqNumber;
            hp.PlanType = req.ReqType;
            hp.PlanOrigin = PlanOrigin.Traditional;
            hp.HRPlanID = plan;
            hp.UpdateStatus = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.UpdateStatus.Draft;
            hp.ApproveStatus = ApproveStatus.Draft;
            hp.ReqID = req.ID;
            hp.Save();
            req = new ReqPosition(req.ID);
            req.UpdateStatus = (int)PositionUpdateStatus.Submit;
            req.Save();

            Assert.True(HRPlanPosition.IsExistPosName(req.PositionName, plan, req.ID));
            Assert.Equal(1, new ReqPosition(req.ID).UpdateStatus);
            Assert.Equal(1, new HRPlanPosition(hp.ID).PlanOrigin);
            new HRPlanPosition(hp.ID).Delete();
            Assert.Equal(0, new ReqPosition(req.ID).UpdateStatus);
        }

        // ApplicantResultImport and ApplicantImport find the applied post by its name and unit's full name: the post's ID in
        // the second column, the recruitment activity that publishes it in the first and the activity's start in the third.
        [Fact]
        public void An_imported_rows_post_is_found_with_the_activity_that_publishes_it()
        {
            Guid unit = Guid.NewGuid(), post = Guid.NewGuid(), activity = Guid.NewGuid();
            string fullName = "集团_" + unit.ToString("N");
            TestDatabase.Run("INSERT INTO ORG_Unit (ID, Code, Name, FullName) VALUES (?, ?, '部门', ?)", DbUtils.MakeGuidInParam("ID", unit),
                DbUtils.MakeVarCharInParam("C", unit.ToString("N"), 80), DbUtils.MakeVarCharInParam("F", fullName, 200));
            TestDatabase.Run("INSERT INTO ORG_Position (ID, UnitID, Name) VALUES (?, ?, '出纳')", DbUtils.MakeGuidInParam("ID", post), DbUtils.MakeGuidInParam("U", unit));
            DataRow found = Applicant.GetPosId("出纳", fullName).Rows[0];
            Assert.Equal(new object[] { DBNull.Value, post }, new[] { found[0], found[1] });
            Assert.Empty(Applicant.GetPosId("出纳", "集团").Rows);

            TestDatabase.Run("INSERT INTO REC_RecruitActivity (ID, Name, StartDate) VALUES (?, '校园招聘', ?)", DbUtils.MakeGuidInParam("ID", activity),
                DbUtils.MakeDateTimeInParam("S", new DateTime(2027, 3, 1)));
            TestDatabase.Run("INSERT INTO REC_RecruitPosition (ID, PositionID, ActivityID, UnitID) VALUES (?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("P", post), DbUtils.MakeGuidInParam("A", activity), DbUtils.MakeGuidInParam("U", unit));
            found = Applicant.GetPosId("出纳", fullName).Rows[0];
            Assert.Equal(new object[] { activity, post, new DateTime(2027, 3, 1) }, found.ItemArray);
        }
    }
}
