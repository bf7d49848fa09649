using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>员工管理's list of found or new employees (EmployeeList: hdMultiSearchResults, complexSearchResult), and the
    /// two fields that 单行信息批修改 and 批量复制 give a lookup (职称 C3DBC58C…, 任职单位 1CC9063C…).</summary>
    [Collection(TestDatabase.Collection)]
    public class EmployeeLookupFieldsTests : IDisposable
    {
        public EmployeeLookupFieldsTests()
        {
            TestDatabase.Connect();
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/HumanManage/EmployeeBatchModifySingle.aspx", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        }

        public void Dispose()
        {
            HttpContext.Current = null;
        }

        // EmployeeList lists the employees whose IDs its search (or NewEmployee) hands it, "|" between them.
        [Fact]
        public void The_employee_list_shows_the_employees_of_the_given_IDs()
        {
            DataTable dt = Employee.GetEmployeeListByEmpIDs("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301|");
            Assert.Equal(new[] { "张三" }, dt.Rows.Cast<DataRow>().Select(r => r["EmployeeName"].ToString()));
        }

        // 过滤 with 任职单位 and 职称 among the fields: the batch page gets both fields, the unit's ID beside its name and the
        // title's name, as its lookups and its save read them.
        [Fact]
        public void The_batch_query_gives_the_employment_unit_and_the_title()
        {
            DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET EmploymentUnitID = '6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0102', EmploymentUnitName = '人事部' WHERE EM_ID = '6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301'");
            new EmployeeBatchXmlDoc().GetDataSourceByFilter("v_EmployeeBatch.EM_ID = '6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301'$$HM_Em_WorkInfo.EmploymentUnitName,HM_EM_Speciality_Employee.Name$default~");

            Assert.Equal(new[] { "1cc9063c-52d1-416d-ab69-f25a5f9f7e37", "c3dbc58c-2556-44b8-95f1-df73e96981e1" },
                ((TableFieldCollection)HttpContext.Current.Session["SingleModifyFields"]).Cast<TableField>().Select(f => f.ID.ToString()));
            DataRow row = ((DataTable)HttpContext.Current.Session["SingleModifyDT"]).Rows.Cast<DataRow>().Single();
            Assert.Equal("人事部", row["EmploymentUnitName"].ToString());
            Assert.Equal("6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0102", row["HireUnitID"].ToString());
            Assert.True(row.Table.Columns.Contains("SpecialityName"));
        }
    }
}
