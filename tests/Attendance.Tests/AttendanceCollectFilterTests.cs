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
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Attendance.Tests
{
    /// <summary>我的考勤汇总记录 (ATSManage/AttendanceCollectRecord) filtered on its query page (Public/ReportFilter.aspx?Type=ATSCollectQuery,
    /// opened by the list's 查询 without a path): the filter page's 确定 hands the list "columns$condition$sort$advance", which the
    /// list keeps from its hdFilter and lists the employee's days of the advanced page's date range by.</summary>
    [Collection(TestDatabase.Collection)]
    public class AttendanceCollectFilterTests
    {
        public AttendanceCollectFilterTests()
        {
            TestDatabase.Connect();
        }

        private static void Set(object page, string field, object value)
        {
            page.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, value);
        }

        private static object Call(object page, string method, params object[] args)
        {
            return page.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);
        }

        // A request of the page, as the host's ProcessRequest gives it (Mono's Page.SetContext), with the session of the user.
        private static void Open(object page, string path, string query, SessionStateItemCollection session)
        {
            HttpContext.Current = new HttpContext(new HttpRequest(path, "http://127.0.0.1/" + path, query), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                session, new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
        }

        [Fact]
        public void The_date_range_chosen_on_the_query_page_narrows_the_collect_list()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            Guid emp = Guid.NewGuid();
            foreach (DateTime day in new[] { new DateTime(2026, 1, 31), new DateTime(2026, 2, 5), new DateTime(2026, 2, 20) })
                DbUtils.RunCommand("INSERT INTO HR_ATS_EmpAttendTotal (FEmpID, FAttendDay, FWorkHours) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("FEmpID", emp),
                    DbUtils.MakeDateTimeInParam("FAttendDay", day), DbUtils.MakeDecimalInParam("FWorkHours", day.Day));
            SessionStateItemCollection session = new SessionStateItemCollection();
            try
            {
                // The filter page with the definition it shows, the columns 日汇总日期 and 工作小时 ticked and the advanced page's dates.
                HrWebUIV92.Public.ReportFilter filter = new HrWebUIV92.Public.ReportFilter();
                Open(filter, "Public/ReportFilter.aspx", "Type=ATSCollectQuery", session);
                session["ReportFilterDocument"] = new FilterXmlDoc().GetXmlDoc("ATSCollectQuery", "employee");
                CheckBoxList projects = new CheckBoxList();
                Literal script = new Literal();
                foreach (object[] f in new[] { new object[] { "ddlSchema", new DropDownList() }, new object[] { "rptCondition", new Repeater() },
                    new object[] { "rptSort", new Repeater() }, new object[] { "cblProject", projects }, new object[] { "ltScript", script },
                    new object[] { "hdHighLevels", new HtmlInputHidden { Value = "2026-02-01,2026-02-28" } }, new object[] { "hdProject", new HtmlInputHidden() },
                    new object[] { "hdStatMode", new HtmlInputHidden() } })
                    Set(filter, (string)f[0], f[1]);
                Call(filter, "BindVariables", projects, "Project");
                foreach (ListItem item in projects.Items)
                    item.Selected = item.Text == "日汇总日期" || item.Text == "工作小时";
                Call(filter, "btnOK_Click", null, EventArgs.Empty);

                const string start = "opener.f_filter('", end = "'); window.close();";
                Assert.StartsWith(start, script.Text);
                Assert.EndsWith(end, script.Text);
                string handed = script.Text.Substring(start.Length, script.Text.Length - start.Length - end.Length).Replace("\\'", "'").Replace("\\\\", "\\");

                // The list posted back with it in hdFilter, which its Page_Load keeps in the session it reads.
                HSWebUI.ATSManage.AttendanceCollectRecord list = new HSWebUI.ATSManage.AttendanceCollectRecord();
                Open(list, "ATSManage/AttendanceCollectRecord.aspx", "EM_ID=" + emp, session);
                session["ATSCollectQuery"] = handed;
                Set(list, "EM_ID", emp.ToString());
                Set(list, "ltscript", new Literal());
                DataTable rows = (DataTable)Call(list, "GetDataSource");

                Assert.Equal(new[] { 5m, 20m }, rows.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["工作小时"])).OrderBy(d => d).ToArray());
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
