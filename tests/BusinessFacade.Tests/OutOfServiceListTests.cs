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
    /// <summary>不在职人员 (OutOfPositionManage/InUnactivatedServiceEmployeeManagement) narrowed by the statistics of its scheme.</summary>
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

        // The filter page hands the list the system default scheme with the statistics page's type and reasons (GetStatMode());
        // the list keeps the employees out of service in the unit whose bill has that type and one of those reasons.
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
                employees[i] = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '职员', 4)", DbUtils.MakeGuidInParam("EM_ID", employees[i]));
                DbUtils.RunCommand("INSERT INTO Wf_biz_InUnActivatedServiceInfo (ID, EM_ID, IsValidStatus, InUnActivatedServiceType, InUnActivatedServiceReason) VALUES (?, ?, 1, ?, ?)",
                    DbUtils.MakeGuidInParam("ID", bill), DbUtils.MakeGuidInParam("EM_ID", employees[i]), DbUtils.MakeGuidInParam("Type", bills[i][0]),
                    DbUtils.MakeGuidInParam("Reason", bills[i][1]));
                DbUtils.RunCommand("INSERT INTO HM_EM_OutOfPositionManageUnit (ID, EM_ID, IsCurStatus, ProcessID, UnitCode) VALUES (?, ?, 1, ?, ?)",
                    DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", employees[i]), DbUtils.MakeGuidInParam("ProcessID", bill),
                    DbUtils.MakeNVarCharInParam("UnitCode", code, 400));
            }

            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("InUnactivatedServiceEmployeeManagement.aspx",
                "http://127.0.0.1/OutOfPositionManage/InUnactivatedServiceEmployeeManagement.aspx", "Type=InUnactivatedServiceEmployeeReport"), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                XmlDocument content = FilterSchema.GetDefaultSchema("InUnactivatedServiceEmployeeReport").Content;
                content.SelectSingleNode("/Schema/StatMode").InnerText = "~~" + leave + "~停薪留职~" + study + "," + ill + "~进修,长期病假";
                SchemaSessionFactory.Instance.SaveSchemaSession("InUnactivatedServiceEmployeeReport", new SchemaSession { SchemaContent = content });

                object page = new HrWebUIV92.OutOfPositionManage.InUnactivatedServiceEmployeeManagement();
                // The request, as the host's ProcessRequest gives it to the page (Mono's Page.SetContext).
                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                page.GetType().GetProperty("RangesCode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, code);
                DataTable rows = (DataTable)page.GetType().GetMethod("GetDataSource", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
                Assert.Equal(new[] { employees[0], employees[1] }.OrderBy(g => g), rows.Rows.Cast<DataRow>().Select(r => (Guid)r["EM_ID"]).OrderBy(g => g));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
