using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    [Collection(TestDatabase.Collection)]
    public class AttendanceImportAuditTests
    {
        public AttendanceImportAuditTests()
        {
            TestDatabase.Connect();
        }

        // The record import (AttendanceInfoLoadStep3) maps the workbook's columns to the fields of the record table
        // in the catalogue that bear the same names, the record page (Modify_26) reads the imported items back,
        // and 全部审核 (AuditingAllRecords) audits the records that its list query selects.
        [Fact]
        public void Imported_records_are_read_back_and_audited_by_the_list_query()
        {
            AttBizPeriod period = AttendancePeriodTests.NewPeriod(AttendancePeriodTests.NewType(new DateTime(2027, 1, 1), new DateTime(2027, 1, 31)).ID, 1,
                new DateTime(2027, 1, 1), new DateTime(2027, 1, 31));

            // The import writes every field of the catalogue: items that other tests describe without a column go.
            DbUtils.RunCommand("DELETE FROM hrms_fields WHERE TableID = '60213196-D56F-45D6-AA1D-74BDD595977F' AND lower(sys_field_name_) NOT IN "
                + "(SELECT column_name FROM information_schema.columns WHERE table_name = 'hm_em_attendance_records')");
            DataTable sheet = new DataTable();
            foreach (string column in new[] { "职员代码", "开始日期", "结束日期", "出勤天数", "迟到次数" })
                sheet.Columns.Add(column);
            sheet.Rows.Add("E0001", "2027-01-01", "2027-01-31", "21", "2");
            XmlDocument mapping = new XmlDocument();
            mapping.LoadXml("<root/>");
            foreach (TableField field in new Table(new Guid("60213196-D56F-45D6-AA1D-74BDD595977F")).Fields)
            {
                if (sheet.Columns.Contains(field.Name))
                {
                    XmlElement map = mapping.CreateElement("mapping");
                    map.SetAttribute("sourceid", field.Name);
                    map.SetAttribute("destid", field.ID.ToString());
                    mapping.DocumentElement.AppendChild(map);
                }
            }
            DataLoader loader = new DataLoader(sheet, mapping.DocumentElement, "职员代码", period.ID.ToString());
            loader.LoadFromSource(new[] { "KD01" }, sheet, period.ID, new Employee(new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301")), "overcome");
            loader.SaveToDB();

            string query = "SELECT ID FROM HM_EM_Attendance_Records WHERE PeriodID = '" + period.ID + "'";
            Guid record = (Guid)DbUtils.RunScalarCommand(query);
            AttendanceRecord records = new AttendanceRecord();
            DataTable read = records.GetAttendanceRecord(record);
            Assert.Equal(21m, Convert.ToDecimal(read.Rows[0]["AttendDays"]));
            Assert.Equal(2, Convert.ToInt32(read.Rows[0]["LateTimes"]));

            records.AuditingRecords(query, User.GetUser("employee"));
            Assert.Equal(1, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT AuditStatus FROM HM_EM_Attendance_Records WHERE ID = ?",
                DbUtils.MakeGuidInParam("ID", record))));
        }

        // 考勤导入以覆盖方式再导入同一员工同一日期的一行，其出勤天数格式有误：该行被拒绝，原记录仍在。
        [Fact]
        public void A_rejected_row_in_overwrite_mode_keeps_the_stored_record()
        {
            AttBizPeriod period = AttendancePeriodTests.NewPeriod(AttendancePeriodTests.NewType(new DateTime(2028, 3, 1), new DateTime(2028, 3, 31)).ID, 1,
                new DateTime(2028, 3, 1), new DateTime(2028, 3, 31));
            DbUtils.RunCommand("DELETE FROM hrms_fields WHERE TableID = '60213196-D56F-45D6-AA1D-74BDD595977F' AND lower(sys_field_name_) NOT IN "
                + "(SELECT column_name FROM information_schema.columns WHERE table_name = 'hm_em_attendance_records')");
            DataTable sheet = new DataTable();
            foreach (string column in new[] { "职员代码", "开始日期", "结束日期", "出勤天数" })
                sheet.Columns.Add(column);
            sheet.Rows.Add("E0001", "2028-03-01", "2028-03-31", "21");
            XmlDocument mapping = new XmlDocument();
            mapping.LoadXml("<root/>");
            foreach (TableField field in new Table(new Guid("60213196-D56F-45D6-AA1D-74BDD595977F")).Fields)
            {
                if (sheet.Columns.Contains(field.Name))
                {
                    XmlElement map = mapping.CreateElement("mapping");
                    map.SetAttribute("sourceid", field.Name);
                    map.SetAttribute("destid", field.ID.ToString());
                    mapping.DocumentElement.AppendChild(map);
                }
            }
            foreach (string days in new[] { "21", "二十" })
            {
                sheet.Rows[0]["出勤天数"] = days;
                DataLoader loader = new DataLoader(sheet, mapping.DocumentElement, "职员代码", period.ID.ToString());
                loader.LoadFromSource(new[] { "KD01" }, sheet, period.ID, new Employee(new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301")), "overcome");
                loader.SaveToDB();
            }

            Assert.Equal(21m, Convert.ToDecimal(DbUtils.RunScalarCommand("SELECT AttendDays FROM HM_EM_Attendance_Records WHERE PeriodID = ?",
                DbUtils.MakeGuidInParam("PeriodID", period.ID))));
        }

        // 全部审核 on a list whose filter names no period: nothing is audited and the page says that the period is needed.
        [Fact]
        public void Auditing_all_without_a_period_audits_nothing()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("AuditingAllRecords.aspx", "http://127.0.0.1/Attendance/AuditingAllRecords.aspx", "Type=YGKQ"),
                new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                HttpContext.Current.Session["Permissions"] = Right.GetEmpRightRange(User.GetUser("employee").Owner.ID);
                // The list's filter as the filter page keeps it: the advanced page's "audit status~dates~~period~unit", no period chosen.
                SchemaSessionFactory.Instance.SaveSchemaSession("YGKQ", new SchemaSession { SqlSelect = "", SqlWhere = "", SqlOrder = "", SqlWhereAdvance = "-1~~~~" });
                HrWebUIV92.Attendance.AuditingAllRecords page = new HrWebUIV92.Attendance.AuditingAllRecords();
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                page.PrepareResources(page.GetType(), "zh-chs");
                System.Web.UI.WebControls.Literal script = new System.Web.UI.WebControls.Literal();
                page.GetType().GetField("ltscript", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, script);
                page.GetType().GetField("CurrentUser", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, User.GetUser("employee"));
                page.GetType().GetMethod("lbSure_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
                Assert.Contains("考勤周期不能为空", script.Text);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
