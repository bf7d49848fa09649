using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class VocationPeriodTests
    {
        public VocationPeriodTests()
        {
            TestDatabase.Connect();
        }

        private static VocationPeriod Find(string name)
        {
            DataRow row = VocationPeriod.VocationPeriodList().Rows.Cast<DataRow>().Single(r => (string)r["PeriodName"] == name);
            return VocationPeriod.GetVocationPeriod((Guid)row["ID"]);
        }

        // A leave period is created (VocationPeriodSet), listed and read back, found by a date in
        // it, reported when it holds quota data, and deleted (DeleteVocationPeriod).
        [Fact]
        public void Leave_period_is_created_listed_found_by_date_and_deleted()
        {
            string name = TestDatabase.Unique("Y");
            int y = new Random().Next(2200, 2900);
            VocationPeriod.CreateVocationPeriod(name, y + "-01-01", y + "-12-31", "year");
            VocationPeriod period = Find(name);
            Assert.Equal(new DateTime(y, 12, 31).ToShortDateString(), period.EndDate);
            Assert.Equal("year", period.Content);
            Assert.Equal(name, VocationPeriod.VocationPeriodListByIds("'" + period.ID + "'").Rows[0]["PeriodName"]);

            Assert.Equal(period.ID, VocationPeriod.DateInVocationPeriod(y + "-06-15").ID);
            Assert.Null(VocationPeriod.DateInVocationPeriod((y + 1) + "-01-01"));

            string ids = "'" + period.ID + "'";
            Assert.Equal(0, VocationPeriod.HasDataVocationPeriods(ids).Rows.Count);
            VocationManagement.CreateVocationManagement(Guid.NewGuid(), Guid.NewGuid(), "5", "5", y + "-01-01", y + "-12-31");
            Assert.Equal(name, VocationPeriod.HasDataVocationPeriods(ids).Rows[0]["PeriodName"]);

            VocationPeriod.DeleteVocationPeriod(ids);
            Assert.Null(VocationPeriod.GetVocationPeriod(period.ID));
        }

        // Names are unique (an edited period may keep its own); periods that contain one another
        // are reported; a leave that starts and ends in different periods is told apart.
        [Fact]
        public void Leave_period_rules_names_containment_and_spanning()
        {
            string first = TestDatabase.Unique("H1"), second = TestDatabase.Unique("H2");
            VocationPeriod.CreateVocationPeriod(first, "2033-01-01", "2033-06-30", "");
            VocationPeriod.CreateVocationPeriod(second, "2033-07-01", "2033-12-31", "");
            VocationPeriod a = Find(first), b = Find(second);
            try
            {
                Assert.True(VocationPeriod.IsVocationPeriodNameExist(first));
                Assert.False(VocationPeriod.IsVocationPeriodNameExist(first, a.ID));
                Assert.True(VocationPeriod.IsVocationPeriodNameExist(second, a.ID));

                string contained = VocationPeriod.PeriodInVocationPeriod("2032-12-01", "2033-07-31");
                Assert.Contains(first + "[", contained);
                Assert.DoesNotContain(second, contained);
                Assert.Equal("", VocationPeriod.PeriodInVocationPeriod("2033-01-01", "2033-06-30", a.ID));

                Assert.False(VocationPeriod.DateInDiffVocationPeriod("2033-02-01", "2033-02-03", "Annual"));
                Assert.True(VocationPeriod.DateInDiffVocationPeriod("2033-06-29", "2033-07-02", "Annual"));
            }
            finally
            {
                VocationPeriod.DeleteVocationPeriod(a.ID + "," + b.ID);
            }
        }

        // VocationPeriodSet.aspx's save of an edited period (lbRefresh_Click) with a new name and an end inside its own span:
        // the new name, end and description are stored.
        [Fact]
        public void An_edited_leave_period_is_saved()
        {
            string name = TestDatabase.Unique("E");
            int y = new Random().Next(2200, 2900);
            VocationPeriod.CreateVocationPeriod(name, y + "-01-01", y + "-03-31", "");
            VocationPeriod period = Find(name);
            var page = new HrWebUIV92.Attendance.VocationPeriodSet();
            const System.Reflection.BindingFlags Own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            typeof(System.Web.UI.Page).GetMethod("SetContext", Own).Invoke(page, new object[] { new System.Web.HttpContext(new System.Web.HttpRequest("VocationPeriodSet.aspx",
                "http://127.0.0.1/Attendance/VocationPeriodSet.aspx", "recordID=" + period.ID), new System.Web.HttpResponse(System.IO.TextWriter.Null)) });
            foreach (System.Reflection.FieldInfo field in page.GetType().GetFields(Own))
                if (typeof(System.Web.UI.Control).IsAssignableFrom(field.FieldType))
                    field.SetValue(page, Activator.CreateInstance(field.FieldType));
            ((System.Web.UI.WebControls.TextBox)page.GetType().GetField("txtPeriodName", Own).GetValue(page)).Text = name + "x";
            ((System.Web.UI.WebControls.TextBox)page.GetType().GetField("txtContent", Own).GetValue(page)).Text = "edited";
            ((System.Web.UI.HtmlControls.HtmlInputHidden)page.GetType().GetField("hdDate", Own).GetValue(page)).Value = y + "-01-01";
            ((System.Web.UI.HtmlControls.HtmlInputHidden)page.GetType().GetField("hdDate1", Own).GetValue(page)).Value = y + "-02-28";
            try
            {
                page.GetType().GetMethod("lbRefresh_Click", Own).Invoke(page, new object[] { null, EventArgs.Empty });
                VocationPeriod saved = VocationPeriod.GetVocationPeriod(period.ID);
                Assert.Equal(new[] { name + "x", new DateTime(y, 2, 28).ToShortDateString(), "edited" }, new[] { saved.Name, saved.EndDate, saved.Content });
            }
            finally
            {
                VocationPeriod.DeleteVocationPeriod(period.ID.ToString());
            }
        }
    }
}
