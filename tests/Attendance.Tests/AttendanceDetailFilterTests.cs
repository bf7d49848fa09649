using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    /// <summary>我的考勤明细记录 (ATSManage/AttendanceDetailRecord) filtered on its query page (Public/ReportFilter.aspx?Type=PersinalCalcAttendQuery):
    /// the page builds the definition (PersonalCalcAttendFilterXmlDoc's T-SQL batch), its 确定 hands the list the chosen columns with the
    /// advanced page's dates, and the list shows the employee's calculated days of that range with their roster's shift.</summary>
    [Collection(TestDatabase.Collection)]
    public class AttendanceDetailFilterTests
    {
        public AttendanceDetailFilterTests()
        {
            TestDatabase.Connect();
        }

        private static void Set(object page, string field, object value)
        {
            page.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, value);
        }

        private static object Get(object page, string field)
        {
            return page.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        private static object Call(object page, string method, params object[] args)
        {
            return page.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);
        }

        private static void Open(object page, string path, string query, SessionStateItemCollection session)
        {
            HttpContext.Current = new HttpContext(new HttpRequest(path, "http://127.0.0.1/" + path, query), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                session, new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
        }

        [Fact]
        public void The_date_range_chosen_on_the_query_page_narrows_the_detail_list()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            User user = User.GetUser("employee");
            Guid emp = user.Owner.ID;
            DateTime[] days = { new DateTime(2025, 1, 31), new DateTime(2025, 2, 5), new DateTime(2025, 2, 20) };
            DbUtils.RunCommand("INSERT INTO HR_ATS_BaseInfo (FEmpID, FCardID) SELECT ?, '0301' WHERE NOT EXISTS (SELECT 1 FROM HR_ATS_BaseInfo WHERE FEmpID = ?)",
                DbUtils.MakeGuidInParam("FEmpID", emp), DbUtils.MakeGuidInParam("FEmpID2", emp));
            foreach (DateTime day in days)
            {
                DbUtils.RunCommand("INSERT INTO HR_ATS_EmpRoster (FEmpID, FDate, FShiftID) VALUES (?, ?, '1000')", DbUtils.MakeGuidInParam("FEmpID", emp),
                    DbUtils.MakeDateTimeInParam("FDate", day));
                DbUtils.RunCommand("INSERT INTO HR_ATS_EmpCalcAttend (FEmpID, FAttendDay, FFactLabor) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("FEmpID", emp),
                    DbUtils.MakeDateTimeInParam("FAttendDay", day), DbUtils.MakeDecimalInParam("FFactLabor", day.Day));
            }
            SessionStateItemCollection session = new SessionStateItemCollection();
            try
            {
                // The query page with the definition it shows, 考勤日期 and 实际工时 ticked and the advanced page's dates and flags.
                HrWebUIV92.Public.ReportFilter filter = new HrWebUIV92.Public.ReportFilter();
                Open(filter, "Public/ReportFilter.aspx", "Type=PersinalCalcAttendQuery", session);
                session["ReportFilterDocument"] = new FilterXmlDoc().GetXmlDoc("PersinalCalcAttendQuery", "employee");
                CheckBoxList projects = new CheckBoxList();
                Literal script = new Literal();
                foreach (object[] f in new[] { new object[] { "ddlSchema", new DropDownList() }, new object[] { "rptCondition", new Repeater() },
                    new object[] { "rptSort", new Repeater() }, new object[] { "cblProject", projects }, new object[] { "ltScript", script },
                    new object[] { "hdHighLevels", new HtmlInputHidden { Value = "2025,02,01,2025,02,28,false,false,false,false,false,false" } },
                    new object[] { "hdProject", new HtmlInputHidden() }, new object[] { "hdStatMode", new HtmlInputHidden() } })
                    Set(filter, (string)f[0], f[1]);
                Call(filter, "BindVariables", projects, "Project");
                foreach (ListItem item in projects.Items)
                    item.Selected = item.Text == "考勤日期" || item.Text == "实际工时";
                Call(filter, "btnOK_Click", null, EventArgs.Empty);

                const string start = "opener.f_filter('", end = "'); window.close();";
                Assert.StartsWith(start, script.Text);
                string handed = script.Text.Substring(start.Length, script.Text.Length - start.Length - end.Length).Replace("\\'", "'").Replace("\\\\", "\\");

                // The list posted back with it in hdFilter, which its Page_Load keeps in the session it reads.
                HSWebUI.ATSManage.AttendanceDetailRecord list = new HSWebUI.ATSManage.AttendanceDetailRecord();
                Open(list, "ATSManage/AttendanceDetailRecord.aspx", "", session);
                session["PersinalCalcAttendQuery"] = handed;
                Set(list, "_currentUser", user);
                Set(list, "myLedger", new Kingdee.ERP.HRMS.KDHRWebControls.HRPrint());
                Call(list, "GetEmpCalcAttend");
                DataTable rows = (DataTable)Get(list, "_queryResult");

                Assert.Equal(new[] { 5m, 20m }, rows.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["实际工时"])).ToArray());
            }
            finally
            {
                HttpContext.Current = null;
                foreach (DateTime day in days)
                {
                    DbUtils.RunCommand("DELETE FROM HR_ATS_EmpCalcAttend WHERE FEmpID = ? AND FAttendDay = ?", DbUtils.MakeGuidInParam("FEmpID", emp),
                        DbUtils.MakeDateTimeInParam("FAttendDay", day));
                    DbUtils.RunCommand("DELETE FROM HR_ATS_EmpRoster WHERE FEmpID = ? AND FDate = ?", DbUtils.MakeGuidInParam("FEmpID", emp),
                        DbUtils.MakeDateTimeInParam("FDate", day));
                }
            }
        }
    }
}
