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
    }
}
