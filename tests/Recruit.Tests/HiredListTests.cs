using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Xunit;

namespace Recruit.Tests
{
    /// <summary>The hire confirmation (HireNotice) and the list of those to join (HiredList), on the seed's post 人事专员.</summary>
    [Collection(TestDatabase.Collection)]
    public class HiredListTests
    {
        public HiredListTests()
        {
            TestDatabase.Connect();
        }

        // HireNotice's 录用确定 sets a passed applicant (9) to hired (10) with the start date; HiredList
        // (待入职人员列表) lists him in the whole group's range, and no longer once he joined (11).
        [Fact]
        public void A_hired_applicant_waits_in_the_list_of_those_to_join()
        {
            Guid applicantID = Applicant.AddApplicant(new object[] { "Zhou Li", "", "13900000000", "Shenzhen", "zhou@example.com", "2" }, 0);
            InterView view = new InterView();
            view.ID = Guid.NewGuid();
            view.ApplicantID = applicantID;
            view.PositionID = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201");
            view.ApplicantDate = new DateTime(2027, 3, 6);
            view.Status = 9;
            view.Save();
            Func<bool> listed = () => InterView.GetToBeHireApplicant("", "", "KD01").Rows.Cast<DataRow>()
                .Any(r => r["ID"].ToString().Equals(view.ID.ToString(), StringComparison.OrdinalIgnoreCase));
            Assert.False(listed());

            view = new InterView(view.ID);
            view.Status = 10;
            view.ToPositionDate = new DateTime(2027, 4, 1);
            view.Save();
            Assert.True(listed());

            InterView.UpdateStatus(view.ID.ToString(), 11);
            Assert.False(listed());
        }
    }
}
