using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Xunit;

namespace Recruit.Tests
{
    /// <summary>The applicant's photo as AddPhoto.aspx stores it, ApplicantPhoto.aspx shows it and ClientGetData.aspx deletes it (RCSystem.Photo).</summary>
    [Collection(TestDatabase.Collection)]
    public class PhotoTests
    {
        public PhotoTests()
        {
            TestDatabase.Connect();
        }

        // AddPhoto: no photo yet gives a new record; a second upload reuses the first row, so the
        // applicant keeps one photo with the new content.
        private static void Upload(Guid applicant, byte[] data, string type)
        {
            DataTable dt = Photo.GetInfoByApplicantID(applicant);
            Photo photo;
            if (dt.Rows.Count == 0)
            {
                photo = new Photo();
                photo.ID = Guid.NewGuid();
            }
            else
            {
                photo = new Photo(new Guid(dt.Rows[0]["FID"].ToString()));
            }
            photo.EntryID = applicant;
            photo.Type = 1;
            photo.Data = data;
            photo.FileName = "me.jpg";
            photo.CreateDate = DateTime.Now.Date;
            photo.PhotoType = type;
            photo.Save();
        }

        [Fact]
        public void An_uploaded_photo_is_replaced_read_back_and_deleted()
        {
            Guid applicant = Guid.NewGuid();
            Upload(applicant, new byte[] { 1, 2, 3 }, "image/gif");
            Upload(applicant, new byte[] { 9, 8 }, "image/jpeg");

            DataTable dt = Photo.GetInfoByApplicantID(applicant);
            Assert.Equal(1, dt.Rows.Count);
            Photo read = new Photo(new Guid(dt.Rows[0]["FID"].ToString()));
            Assert.Equal(new byte[] { 9, 8 }, read.Data);
            Assert.Equal("image/jpeg", read.PhotoType);
            Assert.Empty(Photo.GetInfoByApplicantID(Guid.NewGuid()).Rows);

            read.Delete();
            Assert.Empty(Photo.GetInfoByApplicantID(applicant).Rows);
        }
    }
}
