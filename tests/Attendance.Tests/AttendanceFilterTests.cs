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
    /// <summary>我的考勤汇总记录 and 我的考勤明细记录 (ATSManage/AttendanceCollectRecord, AttendanceDetailRecord) filtered on their query
    /// pages (Public/ReportFilter.aspx, opened by the lists' 查询 without a path): the filter page's 确定 hands the list
    /// "columns$condition$sort$advance" and keeps it in the session, which the list reads when f_filter posts its hdFilter, and lists the employee's days of the advanced page's date
    /// range by (the detail list's definition is PersonalCalcAttendFilterXmlDoc's T-SQL batch).</summary>
    [Collection(TestDatabase.Collection)]
    public class AttendanceFilterTests
    {
        public AttendanceFilterTests()
        {
            TestDatabase.Connect();
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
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

        // A request of the page, as the host's ProcessRequest gives it (Mono's Page.SetContext), with the session of the user.
        private static void Open(object page, string path, string query, SessionStateItemCollection session)
        {
            HttpContext.Current = new HttpContext(new HttpRequest(path, "http://127.0.0.1/" + path, query), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                session, new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
        }

        // The filter page of the definition, the given columns ticked and the advanced page's value: what its 确定 hands the opener.
        private static string Filter(string type, string highLevels, string[] columns, SessionStateItemCollection session)
        {
            HrWebUIV92.Public.ReportFilter filter = new HrWebUIV92.Public.ReportFilter();
            Open(filter, "Public/ReportFilter.aspx", "Type=" + type, session);
            session["ReportFilterDocument"] = new FilterXmlDoc().GetXmlDoc(type, "employee");
            CheckBoxList projects = new CheckBoxList();
            Literal script = new Literal();
            foreach (object[] f in new[] { new object[] { "ddlSchema", new DropDownList() }, new object[] { "rptCondition", new Repeater() },
                new object[] { "rptSort", new Repeater() }, new object[] { "cblProject", projects }, new object[] { "ltScript", script },
                new object[] { "hdHighLevels", new HtmlInputHidden { Value = highLevels } }, new object[] { "hdProject", new HtmlInputHidden() },
                new object[] { "hdStatMode", new HtmlInputHidden() } })
                Set(filter, (string)f[0], f[1]);
            Call(filter, "BindVariables", projects, "Project");
            foreach (ListItem item in projects.Items)
                item.Selected = columns.Contains(item.Text);
            Call(filter, "btnOK_Click", null, EventArgs.Empty);

            const string start = "opener.f_filter('", end = "'); window.close();";
            Assert.StartsWith(start, script.Text);
            Assert.EndsWith(end, script.Text);
            return script.Text.Substring(start.Length, script.Text.Length - start.Length - end.Length).Replace("\\'", "'").Replace("\\\\", "\\");
        }

        [Fact]
        public void The_date_range_chosen_on_the_query_page_narrows_the_collect_list()
        {
            Guid emp = Guid.NewGuid();
            foreach (DateTime day in new[] { new DateTime(2026, 1, 31), new DateTime(2026, 2, 5), new DateTime(2026, 2, 20) })
                DbUtils.RunCommand("INSERT INTO HR_ATS_EmpAttendTotal (FEmpID, FAttendDay, FWorkHours) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("FEmpID", emp),
                    DbUtils.MakeDateTimeInParam("FAttendDay", day), DbUtils.MakeDecimalInParam("FWorkHours", day.Day));
            SessionStateItemCollection session = new SessionStateItemCollection();
            try
            {
                string handed = Filter("ATSCollectQuery", "2026-02-01,2026-02-28", new[] { "日汇总日期", "工作小时" }, session);

                // The list posted back by f_filter: its Page_Load keeps the filter page's server copy of it in the session it reads.
                HSWebUI.ATSManage.AttendanceCollectRecord list = new HSWebUI.ATSManage.AttendanceCollectRecord();
                Open(list, "ATSManage/AttendanceCollectRecord.aspx", "EM_ID=" + emp, session);
                Assert.Equal(handed, session["ReportFilter:ATSCollectQuery"]);
                session["ATSCollectQuery"] = session["ReportFilter:ATSCollectQuery"];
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

        // The collect list without a query of the session takes the user's default scheme of ATSCollectQuery, here sorted by two
        // fields, the day descending first.
        [Fact]
        public void The_default_scheme_sorted_by_two_fields_orders_the_collect_list()
        {
            User user = User.GetUser("employee");
            int y = new Random().Next(2200, 2900);
            Guid schema = Guid.NewGuid();
            foreach (DateTime day in new[] { new DateTime(y, 2, 5), new DateTime(y, 2, 20) })
                DbUtils.RunCommand("INSERT INTO HR_ATS_EmpAttendTotal (FEmpID, FAttendDay, FWorkHours) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("FEmpID", user.Owner.ID),
                    DbUtils.MakeDateTimeInParam("FAttendDay", day), DbUtils.MakeDecimalInParam("FWorkHours", day.Day));
            FilterSchema.CreateSchema(schema, user.ID, TestDatabase.Unique("排序"), "ATSCollectQuery", false, false, false,
                "<Schema><Advance>" + y + "-02-01," + y + "-02-28</Advance></Schema>", "", "1,HR_ATS_EmpAttendTotal,FAttendDay,日汇总日期,DESC~"
                + "2,HR_ATS_EmpAttendTotal,FWorkHours,工作小时,ASC", "HR_ATS_EmpAttendTotal,FWorkHours,工作小时,1");
            FilterSchema.SetAsPersonalDefault(schema.ToString(), user.ID.ToString(), "ATSCollectQuery");
            try
            {
                HSWebUI.ATSManage.AttendanceCollectRecord list = new HSWebUI.ATSManage.AttendanceCollectRecord();
                Open(list, "ATSManage/AttendanceCollectRecord.aspx", "EM_ID=" + user.Owner.ID, new SessionStateItemCollection());
                Set(list, "EM_ID", user.Owner.ID.ToString());
                Set(list, "ltscript", new Literal());
                DataTable rows = (DataTable)Call(list, "GetDataSource");

                Assert.Equal(new[] { 20m, 5m }, rows.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["工作小时"])).ToArray());
            }
            finally
            {
                HttpContext.Current = null;
                FilterSchema.Drop(schema);
            }
        }

        // 我的排班明细记录 filtered with a start date and no end date lists the employee's days from that date on.
        [Fact]
        public void The_roster_list_filtered_from_a_start_date_alone_lists_the_days_from_it()
        {
            Guid emp = Guid.NewGuid();
            int y = new Random().Next(2200, 2900);
            foreach (DateTime day in new[] { new DateTime(y, 1, 31), new DateTime(y, 2, 5) })
                DbUtils.RunCommand("INSERT INTO HR_ATS_EmpRoster (FEmpID, FDate, FShiftID) VALUES (?, ?, '1000')", DbUtils.MakeGuidInParam("FEmpID", emp),
                    DbUtils.MakeDateTimeInParam("FDate", day));
            try
            {
                HSWebUI.ATSManage.RosterDetailRecord list = new HSWebUI.ATSManage.RosterDetailRecord();
                Open(list, "ATSManage/RosterDetailRecord.aspx", "EM_ID=" + emp, new SessionStateItemCollection());
                Set(list, "condition", new HtmlInputHidden { Value = y + "-02-01," });
                DataTable rows = (DataTable)Call(list, "dgItemList_DataSource");

                Assert.Equal(new[] { y + "-02-05" }, rows.Rows.Cast<DataRow>().Select(r => r["FDate"].ToString()).ToArray());
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // The detail list without a query of the session takes the user's default scheme of PersinalCalcAttendQuery, here with a
        // typed value holding an apostrophe: 考勤卡号 不等于 O'Neil.
        [Fact]
        public void The_default_scheme_with_an_apostrophe_in_its_value_lists_the_detail_days()
        {
            User user = User.GetUser("employee");
            Guid emp = user.Owner.ID, schema = Guid.NewGuid();
            int y = new Random().Next(2200, 2900);
            DbUtils.RunCommand("INSERT INTO HR_ATS_BaseInfo (FEmpID, FCardID) SELECT ?, '0301' WHERE NOT EXISTS (SELECT 1 FROM HR_ATS_BaseInfo WHERE FEmpID = ?)",
                DbUtils.MakeGuidInParam("FEmpID", emp), DbUtils.MakeGuidInParam("FEmpID2", emp));
            DbUtils.RunCommand("INSERT INTO HR_ATS_EmpRoster (FEmpID, FDate, FShiftID) VALUES (?, ?, '1000')", DbUtils.MakeGuidInParam("FEmpID", emp),
                DbUtils.MakeDateTimeInParam("FDate", new DateTime(y, 2, 5)));
            DbUtils.RunCommand("INSERT INTO HR_ATS_EmpCalcAttend (FEmpID, FAttendDay, FFactLabor) VALUES (?, ?, 5)", DbUtils.MakeGuidInParam("FEmpID", emp),
                DbUtils.MakeDateTimeInParam("FAttendDay", new DateTime(y, 2, 5)));
            FilterSchema.CreateSchema(schema, user.ID, TestDatabase.Unique("撇号"), "PersinalCalcAttendQuery", false, false, false,
                "<Schema><Advance>" + y + ",02,01," + y + ",02,28,false,false,false,false,false,false</Advance></Schema>",
                ",HR_ATS_BaseInfo,FCardID,考勤卡号,string,<>,不等于,O'Neil,O'Neil,,,,,", "", "HR_ATS_EmpCalcAttend,FFactLabor,实际工时,1");
            FilterSchema.SetAsPersonalDefault(schema.ToString(), user.ID.ToString(), "PersinalCalcAttendQuery");
            try
            {
                HSWebUI.ATSManage.AttendanceDetailRecord list = new HSWebUI.ATSManage.AttendanceDetailRecord();
                Open(list, "ATSManage/AttendanceDetailRecord.aspx", "", new SessionStateItemCollection());
                Set(list, "_currentUser", user);
                Set(list, "myLedger", new Kingdee.ERP.HRMS.KDHRWebControls.HRPrint());
                Call(list, "GetEmpCalcAttend");

                Assert.Equal(1, ((DataTable)Get(list, "_queryResult")).Rows.Count);
            }
            finally
            {
                HttpContext.Current = null;
                FilterSchema.Drop(schema);
            }
        }

        [Fact]
        public void The_date_range_chosen_on_the_query_page_narrows_the_detail_list()
        {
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
                string handed = Filter("PersinalCalcAttendQuery", "2025,02,01,2025,02,28,false,false,false,false,false,false",
                    new[] { "考勤日期", "实际工时" }, session);

                // The list posted back by f_filter: its Page_Load keeps the filter page's server copy of it in the session it reads.
                HSWebUI.ATSManage.AttendanceDetailRecord list = new HSWebUI.ATSManage.AttendanceDetailRecord();
                Open(list, "ATSManage/AttendanceDetailRecord.aspx", "", session);
                Assert.Equal(handed, session["ReportFilter:PersinalCalcAttendQuery"]);
                session["PersinalCalcAttendQuery"] = session["ReportFilter:PersinalCalcAttendQuery"];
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
