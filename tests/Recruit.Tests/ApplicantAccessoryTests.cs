using System;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Recruit.Tests
{
    /// <summary>
    /// The resume attachments ApplicantInfo.aspx and TRMPhaseFeedback.aspx show (Applicant.LoadResumeAccessory
    /// over the registered attachment info set).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ApplicantAccessoryTests
    {
        public ApplicantAccessoryTests()
        {
            TestDatabase.Connect();
        }

        private static void Attach(Guid applicant, Guid id, string name)
        {
            TestDatabase.Run("INSERT INTO RC_AppAccessory (ID, ApplicantID, Name) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", id),
                DbUtils.MakeGuidInParam("ApplicantID", applicant), DbUtils.MakeNVarCharInParam("Name", name, 255));
        }

        [Fact]
        public void The_applicants_attachments_are_linked_and_long_names_cut_in_the_row_layout()
        {
            Guid applicant = Guid.NewGuid(), cv = Guid.NewGuid(), other = Guid.NewGuid();
            Attach(applicant, cv, "CV <2026>.doc");
            Attach(applicant, Guid.NewGuid(), "A certificate with a very long file name.pdf");
            Attach(Guid.NewGuid(), other, "Someone else.doc");

            string html = Applicant.LoadResumeAccessory(applicant, "h", 5);
            Assert.Contains("id=\"" + cv + "\"", html);
            Assert.Contains("CV &lt;2026&gt;.doc", html);
            Assert.Contains("A certificate with...", html);
            Assert.DoesNotContain(other.ToString(), html);
        }
    }
}
