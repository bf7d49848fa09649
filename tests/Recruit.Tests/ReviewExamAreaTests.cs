using System;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Xunit;

namespace Recruit.Tests
{
    /// <summary>
    /// The hire opinion page (HireOpinionEdit) shows the stages the employ setting page (EmploySetting) leaves on.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ReviewExamAreaTests
    {
        private static readonly Guid President = new Guid("6E99C96B-93FB-4531-A5EE-01AB335FB43D");

        public ReviewExamAreaTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void A_stage_turned_off_in_the_employ_setting_is_off_in_the_hire_opinion()
        {
            try
            {
                EmploySetting.UpdateEmploySetting(0, President);
                var area = ReviewExamArea.GetAreaSetting();
                Assert.Equal("0", area["ceoapprove"].ToString());
                Assert.Equal("1", area["userdept"].ToString());
                Assert.Equal("1", area["register"].ToString());
            }
            finally
            {
                EmploySetting.UpdateEmploySetting(1, President);
            }
        }
    }
}
