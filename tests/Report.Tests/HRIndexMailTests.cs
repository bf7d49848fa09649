using System;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// Recipients and send dates of an HR index mail scheme (HRIndexRecipient, HRIndexSendDate).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class HRIndexMailTests
    {
        public HRIndexMailTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void A_recipient_is_added_read_back_changed_and_removed()
        {
            Guid scheme = Guid.NewGuid(), employee = Guid.NewGuid();
            HRIndexRecipient recipient = new HRIndexRecipient();
            recipient.ID = Guid.NewGuid();
            recipient.MailSettingID = scheme;
            recipient.RecipientID = employee;
            recipient.Title = "Manager";
            recipient.Save();

            HRIndexRecipient read = new HRIndexRecipient(recipient.ID);
            Assert.Equal(scheme, read.MailSettingID);
            Assert.Equal(employee, read.RecipientID);
            Assert.Equal("Manager", read.Title);
            Assert.True(HRIndexRecipient.Exist("RecipientID", employee.ToString()));

            read.Title = "Director";
            read.Save();
            Assert.Equal("Director", new HRIndexRecipient(recipient.ID).Title);

            read.Delete();
            Assert.False(HRIndexRecipient.Exist("ID", recipient.ID.ToString()));
        }

        [Fact]
        public void The_send_dates_of_a_scheme_are_kept_and_dropped_together()
        {
            Guid scheme = Guid.NewGuid();
            foreach (int day in new[] { 1, 15 })
            {
                HRIndexSendDate date = new HRIndexSendDate();
                date.ID = Guid.NewGuid();
                date.MailSettingID = scheme;
                date.SendDate = new DateTime(2026, 1, day);
                date.Save();
            }
            Assert.True(HRIndexSendDate.Exist(new[] { "MailSettingID", "SendDate" }, new[] { scheme.ToString(), "2026-01-15" }));

            HRIndexSendDate.DeleteDateList(scheme);
            Assert.False(HRIndexSendDate.Exist("MailSettingID", scheme.ToString()));
        }
    }
}
