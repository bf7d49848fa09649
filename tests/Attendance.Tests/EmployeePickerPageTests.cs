using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    /// <summary>
    /// The attendance pages whose employee comes from the employee picker (Public/F7Select, SelectType=employee), signed in as
    /// employee: 新增考勤记录 (Modify_26, hdEmpID) and 同步假期's 姓名 (SynchronizeConfirm, name_value).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class EmployeePickerPageTests
    {
        public EmployeePickerPageTests()
        {
            TestDatabase.Connect();
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
        }

        // The page banner (UserControls/framebase.ascx).
        private class Banner : HRMSUIV92.UserControls.framebase { }

        // A request of the page, as the host's ProcessRequest gives it (Mono's Page.SetContext); the given controls are the
        // page's fields and in its control tree.
        private static void Open(System.Web.UI.Page page, string path, string query, params object[] controls)
        {
            HttpContext.Current = new HttpContext(new HttpRequest(path, "http://127.0.0.1/" + path, query), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
            for (int i = 0; i < controls.Length; i += 2)
            {
                page.GetType().GetField((string)controls[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, controls[i + 1]);
                page.Controls.Add((System.Web.UI.Control)controls[i + 1]);
            }
        }

        private static void Call(object page, string method, params object[] args)
        {
            page.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, Array.ConvertAll(args, a => a.GetType()), null)
                .Invoke(page, args);
        }

        // An employee in service holding the post 人事专员 of 总公司's 人事部 (zz-login-data.sql).
        private static Guid NewEmployee(string name)
        {
            Guid emp = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", emp),
                DbUtils.MakeNVarCharInParam("Code", TestDatabase.Unique("E"), 50), DbUtils.MakeNVarCharInParam("Name", name, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) VALUES (?, ?, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', 1)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EmID", emp));
            return emp;
        }

        // 新增考勤记录: the employee picked posts the page back with hdEmpID, which shows his company, unit, post and the items of
        // the period; 保存 stores the record for him with the items typed.
        [Fact]
        public void A_new_attendance_record_is_stored_for_the_picked_employee()
        {
            Guid emp = NewEmployee("考勤" + Guid.NewGuid().ToString("N").Substring(0, 4)), type = Guid.NewGuid(), period = Guid.NewGuid();
            int year = new Random().Next(3000, 3900);
            DbUtils.RunCommand("INSERT INTO HM_EM_Attendance_BizPeriodType (ID, Number, Name) VALUES (?, 'M', '月度')", DbUtils.MakeGuidInParam("ID", type));
            DbUtils.RunCommand("INSERT INTO HM_EM_Attendance_BizPeriod (ID, BizPeriodTypeID, PeriodNo, FromDate, ToDate, Status) VALUES (?, ?, 1, ?, ?, 1)",
                DbUtils.MakeGuidInParam("ID", period), DbUtils.MakeGuidInParam("BizPeriodTypeID", type),
                DbUtils.MakeDateTimeInParam("FromDate", new DateTime(year, 1, 1)), DbUtils.MakeDateTimeInParam("ToDate", new DateTime(year, 1, 31)));
            HrWebUIV92.ModifyAttendanceRecord page = new HrWebUIV92.ModifyAttendanceRecord();
            Table items = new Table();
            TextBox name = new TextBox(), company = new TextBox();
            Literal script = new Literal();
            try
            {
                Open(page, "Modify_26.aspx", "Mode=add&PeriodID=" + period, "MyBanner1", new Banner(), "myTable", items, "txtEmpName", name,
                    "txtCompany", company, "txtUnit", new TextBox(), "txtpostion", new TextBox(), "hdStartDate", new HtmlInputHidden(),
                    "hdStopDate", new HtmlInputHidden(), "hdEmpID", new HtmlInputHidden { Value = emp.ToString() }, "ltscript", script);
                Call(page, "Page_Load", page, EventArgs.Empty);
                Assert.Equal("总公司", company.Text);
                ((TextBox)items.FindControl("txt_AttendDays")).Text = "20";
                ((TextBox)items.FindControl("txt_LateTimes")).Text = "2";
                Call(page, "lbSave_Click", page, EventArgs.Empty);
                Assert.Equal("pageReturnValue=true;window.close();", script.Text);
            }
            finally { HttpContext.Current = null; }

            System.Data.DataTable records;
            DbUtils.RunSelectCommand("SELECT AttendDays, LateTimes, BeginDate, PeriodID FROM HM_EM_Attendance_Records WHERE EM_ID = ?", out records,
                DbUtils.MakeGuidInParam("EM_ID", emp));
            System.Data.DataRow record = Assert.Single(records.Select());
            Assert.Equal(20m, Convert.ToDecimal(record["AttendDays"]));
            Assert.Equal(2, Convert.ToInt32(record["LateTimes"]));
            Assert.Equal(new DateTime(year, 1, 1), Convert.ToDateTime(record["BeginDate"]));
            Assert.Equal(period, DbUtils.GetGuidValue(record["PeriodID"]));
        }

        // 同步假期 with the employee picked for 姓名 (name_value): 确定 (lbSure) looks for the leaves crossing an attendance record
        // of that employee only, so it reports a crossing leave of his, and none for another employee.
        [Fact]
        public void Synchronising_the_leaves_of_the_picked_employee_reports_only_his_crossing_leave()
        {
            Guid crossing = NewEmployee("请假"), other = NewEmployee("在岗");
            int year = new Random().Next(3000, 3900);
            DbUtils.RunCommand("INSERT INTO HM_EM_Attendance_Records (ID, EM_ID, BeginDate, EndDate, AuditStatus) VALUES (?, ?, ?, ?, 0)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", crossing),
                DbUtils.MakeDateTimeInParam("BeginDate", new DateTime(year, 5, 1)), DbUtils.MakeDateTimeInParam("EndDate", new DateTime(year, 5, 31)));
            DbUtils.RunCommand("INSERT INTO Wf_biz_ConfirmVacationInfo (ID, EM_ID, OrgUnitID, VocationTypeID, BeginTime, EndTime, VacationInterval, AttendanceStatus) VALUES (?, ?, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0102', ?, ?, ?, 32, 0)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", crossing), DbUtils.MakeGuidInParam("VocationTypeID", Guid.NewGuid()),
                DbUtils.MakeDateTimeInParam("BeginTime", new DateTime(year, 5, 30)), DbUtils.MakeDateTimeInParam("EndTime", new DateTime(year, 6, 2)));

            Assert.Equal("pageReturnValue='HasCrossVocationInfo';window.close();", Synchronise(crossing));
            Assert.Equal("pageReturnValue='HasNoCrossVocationInfo';window.close();", Synchronise(other));
        }

        // SynchronizeConfirm's 确定 with the employee's ID in name_value, as the picker's hand-back leaves it: the script it hands back.
        private static string Synchronise(Guid employee)
        {
            HrWebUIV92.Attendance.SynchronizeConfirm page = new HrWebUIV92.Attendance.SynchronizeConfirm();
            Literal script = new Literal();
            try
            {
                Open(page, "Attendance/SynchronizeConfirm.aspx", "periodID=", "MainTable", new Table(), "SqlCondition", new Table(), "list", new DropDownList(),
                    "solutionName", new TextBox(), "returnMessage", new Literal(), "ltscript", script, "ltscript1", new Literal(),
                    "ltscript2", new Literal(), "ltscript3", new Literal());
                // The signed-in employee's rights, as the sign-in keeps them in the session.
                HttpContext.Current.Session["Permissions"] = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.Right.GetEmpRightRange(
                    Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser("employee").Owner.ID);
                page.PrepareResources(page.GetType(), "zh-chs");
                Call(page, "GenerateTableRow");
                Call(page, "GenerateSqlCondition");
                ((HtmlInputHidden)page.FindControl("name_value")).Value = employee.ToString();
                Call(page, "lbSure_Click", page, EventArgs.Empty);
                return script.Text;
            }
            finally { HttpContext.Current = null; }
        }
    }
}
