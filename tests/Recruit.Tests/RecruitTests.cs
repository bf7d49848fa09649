using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;
using RecruitInstrument = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitInstrument;

namespace Recruit.Tests
{
    [Collection(TestDatabase.Collection)]
    public class RecruitTests
    {
        public RecruitTests()
        {
            TestDatabase.Connect();
        }

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void A_channel_is_created_read_back_renamed_and_deleted()
        {
            RecruitChannel channel = new RecruitChannel();
            channel.ID = Guid.NewGuid();
            channel.Name = Unique("Channel");
            channel.City = "Shenzhen";
            channel.CreateDate = DateTime.Today;
            channel.Save();

            RecruitChannel read = new RecruitChannel(channel.ID);
            Assert.Equal(channel.Name, read.Name);
            Assert.Equal("Shenzhen", read.City);
            Assert.True(RecruitChannel.IsNameExist(Guid.NewGuid().ToString(), channel.Name));
            Assert.False(RecruitChannel.IsNameExist(channel.ID.ToString(), channel.Name));

            read.Name = Unique("Renamed");
            read.Save();
            Assert.Equal(read.Name, new RecruitChannel(channel.ID).Name);

            Assert.True(RecruitChannel.Deletes(channel.ID.ToString()));
            Assert.Throws<ArgumentNullException>(() => new RecruitChannel(channel.ID));
        }

        [Fact]
        public void A_channel_that_applicants_came_from_is_not_deleted()
        {
            RecruitChannel channel = new RecruitChannel();
            channel.ID = Guid.NewGuid();
            channel.Name = Unique("Used");
            channel.Save();
            TestDatabase.Run("INSERT INTO REC_BaseInfo (ApplicantID, ApplicantName, ChannelID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ApplicantID", Guid.NewGuid()), DbUtils.MakeNVarCharInParam("ApplicantName", "Applicant", 50),
                DbUtils.MakeNVarCharInParam("ChannelID", channel.ID.ToString(), 50));

            Assert.False(RecruitChannel.Deletes(channel.ID.ToString()));
            Assert.Equal(channel.Name, new RecruitChannel(channel.ID).Name);
        }

        [Fact]
        public void A_requisition_task_is_valid_only_between_its_start_and_end()
        {
            ReqRecruit task = new ReqRecruit();
            task.ID = Guid.NewGuid();
            task.UnitID = Guid.NewGuid();
            task.Name = Unique("Task");
            task.StartDate = new DateTime(2024, 3, 1);
            task.EndDate = new DateTime(2024, 3, 31);
            task.CreateDate = DateTime.Now;
            task.Save();

            Assert.Equal(task.Name, new ReqRecruit(task.ID).Name);
            Assert.True(ReqRecruit.IsValidTask(task.ID, new DateTime(2024, 3, 31, 18, 0, 0)));
            Assert.False(ReqRecruit.IsValidTask(task.ID, new DateTime(2024, 4, 1)));
            Assert.False(ReqRecruit.IsValidTask(task.ID, new DateTime(2024, 2, 29)));

            task.Delete();
            Assert.Throws<ArgumentNullException>(() => new ReqRecruit(task.ID));
        }

        [Fact]
        public void A_notice_keeps_each_units_reply_status()
        {
            Guid notice = Guid.NewGuid(), unit = Guid.NewGuid();
            ReqRecruitNotice.AddUnit(notice, unit);
            ReqRecruitNotice.AddUnit(notice, unit);
            Assert.True(ReqRecruitNotice.IsSend(notice, unit));
            Assert.Equal(1, ReqRecruitNotice.GetUnitList(notice).Rows.Count);
            Assert.Equal(0, ReqRecruitNotice.GetReplyStatus(notice, unit));

            ReqRecruitNotice.SetReplyStatus(notice, unit, 2);
            Assert.Equal(2, ReqRecruitNotice.GetReplyStatus(notice, unit));

            ReqRecruitNotice.DeleteUnit(notice, unit);
            Assert.False(ReqRecruitNotice.IsSend(notice, unit));
        }

        [Fact]
        public void Certificates_saved_with_the_HR_opinion_are_read_by_HRCertificate()
        {
            Guid opinion = Guid.NewGuid(), certificate = Guid.NewGuid();
            IOHRDept.SaveHRCertificateList(new ArrayList { certificate }, opinion);

            Assert.Equal(1, IOHRDept.GetHRCertificateList(opinion).Rows.Count);
            Assert.Equal(certificate, new HRCertificate(opinion).FCerrificateID);
        }

        [Fact]
        public void A_chief_executive_approval_is_saved_found_by_applicant_and_deleted()
        {
            Guid applicant = Guid.NewGuid();
            IOCEOApprove approval = new IOCEOApprove();
            approval.FID = Guid.NewGuid();
            approval.FApplicantID = applicant;
            approval.FInterviewID = Guid.NewGuid();
            approval.FOpinionReason = "agreed";
            approval.FAppraiseDate = new DateTime(2024, 5, 6);
            approval.Save();

            IOCEOApprove found = IOCEOApprove.GetObjectByApplicantID(applicant);
            Assert.Equal(approval.FID, found.FID);
            Assert.Equal("agreed", found.FOpinionReason);
            Assert.True(IOCEOApprove.Exist("FInterviewID", approval.FInterviewID.ToString()));

            found.FOpinionReason = "agreed again";
            found.Save();
            Assert.Equal("agreed again", new IOCEOApprove(approval.FID).FOpinionReason);

            found.Delete();
            Assert.Null(IOCEOApprove.GetObjectByApplicantID(applicant));
        }

        // HireOpinionEdit opens a saved approval with its date and time in the hidden date field (the hour and minute lists
        // show the time); saving it again with the hour changed keeps the date and takes the time from the lists.
        [Fact]
        public void A_chief_executive_approval_opened_in_HireOpinionEdit_is_saved_again_with_its_date()
        {
            Guid applicant = Guid.NewGuid();
            IOCEOApprove approval = new IOCEOApprove();
            approval.FID = Guid.NewGuid();
            approval.FApplicantID = applicant;
            approval.FInterviewID = Guid.NewGuid();
            approval.FAppraiseDate = new DateTime(2024, 5, 6, 10, 30, 0);
            approval.Save();

            HrWebUIV92.RCManage.HireOpinionEdit page = new HrWebUIV92.RCManage.HireOpinionEdit();
            Action<string, object> set = (name, control) => typeof(HrWebUIV92.RCManage.HireOpinionEdit)
                .GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(page, control);
            set("hdapplicantid", new System.Web.UI.HtmlControls.HtmlInputHidden { Value = applicant.ToString() });
            set("hdinterviewid", new System.Web.UI.HtmlControls.HtmlInputHidden { Value = approval.FInterviewID.ToString() });
            set("hdceoappraiserid", new System.Web.UI.HtmlControls.HtmlInputHidden { Value = "" });
            set("hdceoappraisedate", new System.Web.UI.HtmlControls.HtmlInputHidden { Value = approval.FAppraiseDate.ToString("yyyy-MM-dd HH:mm:ss") });
            set("dllceoopinion", new System.Web.UI.WebControls.DropDownList());
            set("ddlceofen", new System.Web.UI.WebControls.DropDownList { Items = { "10", "14" }, SelectedValue = "14" });
            set("ddlceomiao", new System.Web.UI.WebControls.DropDownList { Items = { "30" }, SelectedValue = "30" });
            foreach (string text in new[] { "txtceoreason", "txtceoappraiser", "txtceopos", "txtceodept" })
                set(text, new System.Web.UI.WebControls.TextBox { Text = "" });
            typeof(HrWebUIV92.RCManage.HireOpinionEdit).GetMethod("SaveCEOApprove", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(page, null);

            Assert.Equal(new DateTime(2024, 5, 6, 14, 30, 0), IOCEOApprove.GetObjectByApplicantID(applicant).FAppraiseDate);
        }

        [Fact]
        public void An_instrument_is_created_listed_changed_and_dropped()
        {
            Guid id = RecruitInstrument.Create(Unique("Fair"), "campus", "Guangdong", "Shenzhen", "phone", "base", "remark", "01");
            RecruitInstrument instrument = new RecruitInstrument(id);
            Assert.Equal("Shenzhen", instrument.City);
            Assert.Equal("01", instrument.CompanyCode);

            instrument.City = "Guangzhou";
            Assert.Equal("Guangzhou", new RecruitInstrument(id).City);
            Assert.Contains(id, Ids(RecruitInstrument.GetInstruments()));

            instrument.Drop();
            Assert.DoesNotContain(id, Ids(RecruitInstrument.GetInstruments()));
        }

        private static System.Collections.Generic.List<Guid> Ids(Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitInstrumentCollection instruments)
        {
            System.Collections.Generic.List<Guid> ids = new System.Collections.Generic.List<Guid>();
            for (int i = 0; i < instruments.Count; i++)
                ids.Add(instruments[i].ID);
            return ids;
        }

        [Fact]
        public void The_mail_server_settings_are_one_shared_row()
        {
            NoticeSettings.SMTPADDRESS = "127.0.0.1";
            NoticeSettings.SMTP_AuthenType = true;
            NoticeSettings.SMTP_Account = "mailer";

            Assert.Equal("127.0.0.1", NoticeSettings.SMTPADDRESS);
            Assert.True(NoticeSettings.SMTP_AuthenType);
            Assert.Equal("mailer", NoticeSettings.SMTP_Account);
            Assert.Equal(1, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM RC_MailSetting")));
        }

        [Fact]
        public void A_notice_setting_keeps_its_sender_and_its_footer_apart()
        {
            Guid id = Guid.NewGuid();
            TestDatabase.Run("INSERT INTO RC_NoticeSettings (ID, CompanyCode) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("CompanyCode", Unique("C"), 255));
            NoticeSettings settings = new NoticeSettings(id);
            settings.NoticeSender = "hr@example.com";
            settings.NoticeFooter = "HR";

            Assert.Equal("hr@example.com", settings.NoticeSender);
            Assert.Equal("HR", settings.NoticeFooter);
        }
    }
}
