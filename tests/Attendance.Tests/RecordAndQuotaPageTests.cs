using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    /// <summary>
    /// 考勤记录 and 假期管理 as their pages join the facade: one record added and edited as Modify_26 saves it, and the
    /// leave report's columns for the limited leave types whose quotas VocationSet sets.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class RecordAndQuotaPageTests
    {
        public RecordAndQuotaPageTests()
        {
            TestDatabase.Connect();
        }

        // Modify_26 adds a record with the items it reads from its inputs (fields and quoted values); its date check
        // then finds the record's days taken (but not by the record itself, when editing); its edit saves the
        // recorder, the dates and the items, which read back.
        [Fact]
        public void Record_is_added_found_on_its_days_and_edited_as_the_record_page_saves_it()
        {
            Employee emp = new Employee(new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301"));
            User user = User.GetUser("employee");
            string y = new Random().Next(2200, 2900).ToString();
            AttendanceRecord records = new AttendanceRecord();
            Guid id = records.CreateRecord(emp, user, "AttendDays,LateTimes", "'18','3'", Guid.NewGuid().ToString(), y + "-03-01", y + "-03-31");

            Assert.NotEqual("", AttendanceRecord.DateInOtherAttendanceRecord(y + "-03-15", emp.ID.ToString()));
            Assert.Equal("", AttendanceRecord.DateInOtherAttendanceRecord(y + "-03-15", emp.ID.ToString(), id.ToString()));

            records.UpdateAttendanceRecord("RecorderID ='" + user.Owner.ID + "', RecorderName='" + user.Owner.Name
                + "', BeginDate='" + y + "-03-01', EndDate='" + y + "-03-30',AttendDays='16.5',LateTimes='0'", id);
            DataRow read = records.GetAttendanceRecord(id).Rows[0];
            Assert.Equal(16.5m, Convert.ToDecimal(read["AttendDays"]));
            Assert.Equal(0, Convert.ToInt32(read["LateTimes"]));
            Assert.Equal(new DateTime(int.Parse(y), 3, 30), Convert.ToDateTime(DbUtils.RunScalarCommand("SELECT EndDate FROM HM_EM_Attendance_Records WHERE ID = ?",
                DbUtils.MakeGuidInParam("ID", id))));
        }

        // 假期管理's filter page takes the leave report's definition (JQGL): a limited leave type, whose display order
        // (Index_) is not set, gives its quota and remaining-leave columns.
        [Fact]
        public void Leave_report_offers_the_quota_columns_of_a_limited_leave_type()
        {
            string name = TestDatabase.Unique("年假");
            Guid type = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HRMS_VocationTypes (ID, VocationTypeID, Name, IsLimited) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("ID", type), DbUtils.MakeGuidInParam("VocationTypeID", type), DbUtils.MakeNVarCharInParam("Name", name, 255));

            XmlNode report = new VocationControlReport().GetVocationTypeQuotaReport().SelectSingleNode("/ReportList/Report");
            Assert.Equal("../Attendance/VocationManagement_Advance.aspx", report.SelectSingleNode("HighLevel").InnerText);
            Assert.Equal(2, report.SelectNodes("Project/Variable[starts-with(@fieldName, '" + name + "')]").Count);
        }
    }
}
