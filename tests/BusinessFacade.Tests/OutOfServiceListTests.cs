using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>不在职人员, 离职人员 and 退休人员 (OutOfPositionManage/InUnactivatedServiceEmployeeManagement, DimissionEmployeeManagement,
    /// RetireEmployeeManagement) narrowed by the statistics of their scheme.</summary>
    [Collection(TestDatabase.Collection)]
    public class OutOfServiceListTests
    {
        public OutOfServiceListTests()
        {
            TestDatabase.Connect();
        }

        private static Guid Row(string table, string name)
        {
            Guid id = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO " + table + " (ID, Name) VALUES (?, ?)", DbUtils.MakeGuidInParam("ID", id), DbUtils.MakeNVarCharInParam("Name", name, 100));
            return id;
        }

        // An employee out of post (status) whose managing unit row in the unit points at his bill.
        private static Guid OutOfPost(string name, int status, Guid bill, string code)
        {
            Guid employee = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("EM_ID", employee),
                DbUtils.MakeNVarCharInParam("Name", name, 50), DbUtils.MakeInt32InParam("Status", status));
            DbUtils.RunCommand("INSERT INTO HM_EM_OutOfPositionManageUnit (ID, EM_ID, IsCurStatus, ProcessID, UnitCode) VALUES (?, ?, 1, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeGuidInParam("ProcessID", bill),
                DbUtils.MakeNVarCharInParam("UnitCode", code, 400));
            return employee;
        }

        // The filter page hands the list (page) the report's system default scheme with the statistics page's GetStatMode();
        // the employees of the rows the list then reads for the unit's range.
        private static Guid[] List(object page, string type, string statMode, string code)
        {
            string name = page.GetType().Name + ".aspx";
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest(name, "http://127.0.0.1/OutOfPositionManage/" + name, "Type=" + type), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                XmlDocument content = FilterSchema.GetDefaultSchema(type).Content;
                content.SelectSingleNode("/Schema/StatMode").InnerText = statMode;
                SchemaSessionFactory.Instance.SaveSchemaSession(type, new SchemaSession { SchemaContent = content });

                // The request, as the host's ProcessRequest gives it to the page (Mono's Page.SetContext).
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                page.GetType().GetProperty("RangesCode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, code);
                DataTable rows = (DataTable)page.GetType().GetMethod("GetDataSource", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
                return rows == null ? new Guid[0] : rows.Rows.Cast<DataRow>().Select(r => (Guid)r["EM_ID"]).OrderBy(g => g).ToArray();
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // The list keeps the employees out of service in the unit whose bill has the statistics' type and one of its reasons.
        [Fact]
        public void A_type_and_reasons_of_the_statistics_narrow_the_out_of_service_list()
        {
            string code = "U" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid leave = Row("Wf_biz_InUnActivatedServiceType", "停薪留职"), standBy = Row("Wf_biz_InUnActivatedServiceType", "待岗");
            Guid study = Row("HM_EM_Code_InUnActServReason", "进修"), ill = Row("HM_EM_Code_InUnActServReason", "长期病假"), other = Row("HM_EM_Code_InUnActServReason", "其他");
            Guid[] employees = new Guid[4];
            Guid[][] bills = { new[] { leave, study }, new[] { leave, ill }, new[] { standBy, study }, new[] { leave, other } };
            for (int i = 0; i < 4; i++)
            {
                Guid bill = Guid.NewGuid();
                employees[i] = OutOfPost("职员", 4, bill, code);
                DbUtils.RunCommand("INSERT INTO Wf_biz_InUnActivatedServiceInfo (ID, EM_ID, IsValidStatus, InUnActivatedServiceType, InUnActivatedServiceReason) VALUES (?, ?, 1, ?, ?)",
                    DbUtils.MakeGuidInParam("ID", bill), DbUtils.MakeGuidInParam("EM_ID", employees[i]), DbUtils.MakeGuidInParam("Type", bills[i][0]),
                    DbUtils.MakeGuidInParam("Reason", bills[i][1]));
            }
            Assert.Equal(new[] { employees[0], employees[1] }.OrderBy(g => g), List(new HrWebUIV92.OutOfPositionManage.InUnactivatedServiceEmployeeManagement(),
                "InUnactivatedServiceEmployeeReport", "~~" + leave + "~停薪留职~" + study + "," + ill + "~进修,长期病假", code));
        }

        // 不在职人员's ledger: a stored name with an apostrophe stays inside the row's script string.
        [Fact]
        public void A_name_with_an_apostrophe_stays_inside_the_ledger_row_string()
        {
            var page = new HrWebUIV92.OutOfPositionManage.InUnactivatedServiceEmployeeManagement();
            DataTable dt = new DataTable();
            dt.Columns.Add("姓名", typeof(string));
            dt.Rows.Add("O'Neil");
            page.GetType().GetField("m_dtSource", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, dt);
            string js = (string)page.GetType().GetMethod("GetJavascriptStringData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { dt });
            Assert.Equal("document.dict.rowdata[0] = '1|O\\u0027Neil|';\ndocument.dict.rowid[0] = 0;\n", js);
        }

        // 离职人员: the dimission type typed in the statistics page ("多行表~姓名~类别ID~类别~原因ID~原因") keeps the dimissions of that type.
        [Fact]
        public void A_type_typed_in_the_statistics_narrows_the_dimission_list()
        {
            string code = "U" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string[] types = { "辞职", "辞职", "辞退" };
            Guid[] employees = new Guid[3];
            for (int i = 0; i < 3; i++)
            {
                Guid bill = Guid.NewGuid();
                employees[i] = OutOfPost("离职" + i, 2, bill, code);
                DbUtils.RunCommand("INSERT INTO Wf_biz_DimissionInfo (ID, EM_ID, IsValidStatus, DimissionType) VALUES (?, ?, 1, ?)", DbUtils.MakeGuidInParam("ID", bill),
                    DbUtils.MakeGuidInParam("EM_ID", employees[i]), DbUtils.MakeNVarCharInParam("DimissionType", types[i], 100));
            }
            Assert.Equal(new[] { employees[0], employees[1] }.OrderBy(g => g), List(new HrWebUIV92.OutOfPositionManage.DimissionEmployeeManagement(),
                "DimissionEmployeeReport", "~~~辞职~~", code));
        }

        // 退休人员: the name typed in the statistics page keeps that retired employee.
        [Fact]
        public void A_name_typed_in_the_statistics_narrows_the_retire_list()
        {
            string code = "U" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid[] employees = new Guid[2];
            for (int i = 0; i < 2; i++)
            {
                Guid bill = Guid.NewGuid();
                employees[i] = OutOfPost("退休" + i, 3, bill, code);
                DbUtils.RunCommand("INSERT INTO Wf_biz_RetireInfo (ID, EM_ID, IsValidStatus) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("ID", bill),
                    DbUtils.MakeGuidInParam("EM_ID", employees[i]));
            }
            Assert.Equal(new[] { employees[1] }, List(new HrWebUIV92.OutOfPositionManage.RetireEmployeeManagement(), "RetireEmployeeReport", "~退休1~~~~", code));
        }
    }
}
