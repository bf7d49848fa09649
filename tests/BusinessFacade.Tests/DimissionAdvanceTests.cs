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
    /// <summary>离职人员 (OutOfPositionManage/DimissionEmployeeManagement) narrowed by what its advanced page
    /// (DimissionEmployeeManagement_Advance) hands back: "按挂靠部门~组织单元代码~挂靠部门名~按部门名~部门名~开始日期~结束日期".</summary>
    [Collection(TestDatabase.Collection)]
    public class DimissionAdvanceTests
    {
        private readonly string code = "U" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public DimissionAdvanceTests()
        {
            TestDatabase.Connect();
        }

        // An employee who left (status 2) on that date from that department, whose managing unit row in the unit points at his bill.
        private Guid Left(string unitCode, string unitName, string date)
        {
            Guid employee = Guid.NewGuid(), bill = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 2)", DbUtils.MakeGuidInParam("EM_ID", employee),
                DbUtils.MakeNVarCharInParam("Name", "离职", 50));
            DbUtils.RunCommand("INSERT INTO HM_EM_OutOfPositionManageUnit (ID, EM_ID, IsCurStatus, ProcessID, UnitCode) VALUES (?, ?, 1, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeGuidInParam("ProcessID", bill),
                DbUtils.MakeNVarCharInParam("UnitCode", unitCode, 400));
            DbUtils.RunCommand("INSERT INTO Wf_biz_DimissionInfo (ID, EM_ID, IsValidStatus, UnitName, DimissionDate) VALUES (?, ?, 1, ?, ?)",
                DbUtils.MakeGuidInParam("ID", bill), DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeNVarCharInParam("UnitName", unitName, 200),
                DbUtils.MakeDateTimeInParam("DimissionDate", DateTime.Parse(date)));
            return employee;
        }

        // The filter page puts the advanced page's GetHighLevels() into the scheme's Advance (SchemaContentParser.CreateSchema), here
        // the report's system default scheme, and the list reads it from the session for the user's range (the unit); its employees.
        private Guid[] List(string highLevels)
        {
            var page = new HrWebUIV92.OutOfPositionManage.DimissionEmployeeManagement();
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("DimissionEmployeeManagement.aspx",
                "http://127.0.0.1/OutOfPositionManage/DimissionEmployeeManagement.aspx", "Type=DimissionEmployeeReport"), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                XmlDocument content = FilterSchema.GetDefaultSchema("DimissionEmployeeReport").Content;
                content.SelectSingleNode("/Schema/Advance").InnerText = highLevels;
                SchemaSessionFactory.Instance.SaveSchemaSession("DimissionEmployeeReport", new SchemaSession { SchemaContent = content });

                typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
                page.GetType().GetProperty("RangesCode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, code);
                DataTable rows = (DataTable)page.GetType().GetMethod("GetDataSource", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
                return rows == null ? new Guid[0] : rows.Rows.Cast<DataRow>().Select(r => (Guid)r["EM_ID"]).ToArray();
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // By 挂靠部门 (the unit's code and those under it) with a 离职日期 range: of two who left the unit on different dates the one in
        // the range, and not the one who left another unit of the range in it.
        [Fact]
        public void A_unit_and_a_date_range_narrow_the_dimission_list()
        {
            Guid march = Left(code + "01", "销售部", "2024-03-01");
            Left(code + "01", "销售部", "2024-09-01");
            Left(code + "02", "财务部", "2024-03-15");
            Assert.Equal(new[] { march }, List("true~" + code + "01~销售部~false~~2024-01-01~2024-06-30"));
        }

        // By 部门名 with a start date only: those who left a department of that name on or after it.
        [Fact]
        public void A_department_name_and_a_start_date_narrow_the_dimission_list()
        {
            Left(code + "01", "销售部", "2024-03-01");
            Guid september = Left(code + "01", "销售部", "2024-09-01");
            Left(code + "02", "财务部", "2024-10-15");
            Assert.Equal(new[] { september }, List("false~" + code + "~集团~true~销售~2024-06-01~"));
        }
    }
}
