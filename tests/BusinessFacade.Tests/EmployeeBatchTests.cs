using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebControls;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>批修改 (HumanManage/EmployeeBatch*): the filter page's "条件$排序$修改字段$范围" (员工批查询 YGPCX) read by
    /// EmployeeBatchXmlDoc.GetDataSourceByFilter as the batch pages read it, and the saves and rows those pages then make.</summary>
    [Collection(TestDatabase.Collection)]
    public class EmployeeBatchTests : IDisposable
    {
        private static readonly Guid Resumes = new Guid("48B7DE06-6A19-4496-A089-94A067775B4D");

        public EmployeeBatchTests()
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

        // An employee in service, entered, with a primary post in the unit coded unitCode (made when missing).
        private static Guid Hire(string name, string code, string unitCode)
        {
            Guid emid = Guid.NewGuid(), position = Guid.NewGuid();
            Guid unit = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM ORG_Unit WHERE Code = ?", DbUtils.MakeNVarCharInParam("Code", unitCode, 50)));
            if (unit == Guid.Empty)
            {
                unit = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("ID", unit),
                    DbUtils.MakeNVarCharInParam("Code", unitCode, 50), DbUtils.MakeNVarCharInParam("Name", "部门", 50));
            }
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Code, Name, UnitID) VALUES (?, ?, '专员', ?)", DbUtils.MakeGuidInParam("ID", position),
                DbUtils.MakeNVarCharInParam("Code", position.ToString("N"), 50), DbUtils.MakeGuidInParam("UnitID", unit));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Code, Status) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", emid),
                DbUtils.MakeNVarCharInParam("Name", name, 50), DbUtils.MakeNVarCharInParam("Code", code, 80));
            DbUtils.RunCommand("INSERT INTO HM_Em_WorkInfo (EM_ID, EnterDate) VALUES (?, '2020-1-1')", DbUtils.MakeGuidInParam("EM_ID", emid));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("EmID", emid),
                DbUtils.MakeGuidInParam("PositionID", position));
            return emid;
        }

        // The filter page's 确定: its content's condition and sort as SchemaConvert writes them, then the project page's fields and
        // the advance page's range.
        private static string Filter(string name, string fields, string range)
        {
            XmlDocument content = SchemaContentParser.CreateSchema(range);
            XmlElement where = content.CreateElement("Field"), order = content.CreateElement("Order"), sort = content.CreateElement("Field");
            foreach (string[] a in new[] { new[] { "tableName", "v_EmployeeBatch" }, new[] { "sysName", "EName" }, new[] { "compare", "like" },
                new[] { "valueType", "string" }, new[] { "value", "'%" + name + "%'" } })
                where.SetAttribute(a[0], a[1]);
            content.DocumentElement.SelectSingleNode("Where").AppendChild(where);
            sort.SetAttribute("tableName", "HM_Employees");
            sort.SetAttribute("sysName", "Code");
            sort.SetAttribute("sort", "DESC");
            content.DocumentElement.AppendChild(order).AppendChild(sort);
            return SchemaConvert.GetSqlWhere(content).Trim() + "$" + SchemaConvert.GetSqlOrder(content) + "$" + fields + "$" + range;
        }

        private static string[] Listed(string filter)
        {
            new EmployeeBatchXmlDoc().GetDataSourceByFilter(filter);
            return ((DataTable)HttpContext.Current.Session["SingleModifyDT"]).Rows.Cast<DataRow>().Select(r => r["EName"] + " " + r["Mobile"]).ToArray();
        }

        // 单行信息批修改 after 过滤: the employees whose name holds the text, in the user's range codes or in the chosen unit, by
        // code descending, with the chosen fields to modify.
        [Fact]
        public void The_filter_string_lists_the_named_employees_of_the_range_with_the_chosen_fields()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6), code = "B" + tag;
            Hire("甲" + tag, tag + "1", code);
            Guid second = Hire("乙" + tag, tag + "2", code + ".0001");
            Hire("丙", tag + "3", code);
            Hire("丁" + tag, tag + "4", "X" + code);
            DbUtils.RunCommand("UPDATE HM_Employees SET Mobile = '139' WHERE EM_ID = ?", DbUtils.MakeGuidInParam("EM_ID", second));

            Assert.Equal(new[] { "乙" + tag + " 139", "甲" + tag + " " }, Listed(Filter(tag, "HM_Employees.Name,HM_Employees.Mobile", "default~" + code)));
            Assert.Equal(new[] { "Name", "Mobile" }, ((TableFieldCollection)HttpContext.Current.Session["SingleModifyFields"]).Cast<TableField>().Select(f => f.SysName));
            Guid unit = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM ORG_Unit WHERE Code = ?", DbUtils.MakeNVarCharInParam("Code", code + ".0001", 50)));
            Assert.Equal(new[] { "乙" + tag + " 139" }, Listed(Filter(tag, "HM_Employees.Name,HM_Employees.Mobile", "select~" + unit)));
        }

        // The save of 单行信息批修改 (and 批量复制): a changed field is stored; a required field emptied fails the save, and the
        // employee's row keeps its values.
        [Fact]
        public void A_batch_save_stores_a_value_and_fails_on_an_emptied_required_field()
        {
            Guid emid = Hire("戊", "E" + Guid.NewGuid().ToString("N").Substring(0, 6), "B" + Guid.NewGuid().ToString("N").Substring(0, 6));
            object page = new HrWebUIV92.HumanManage.EmployeeBatchModifySingle();
            page.GetType().GetField("errorMsg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new StringBuilder());
            Func<string, string, bool> save = (name, mobile) => new ControlUtils().IntegrationProcess(new ArrayList {
                new FieldValue(TableField.GetTableField("HM_Employees", "Name"), name), new FieldValue(TableField.GetTableField("HM_Employees", "Mobile"), mobile) },
                emid, (IControlUtils)page);
            Func<string> stored = () => DbUtils.RunScalarCommand("SELECT Name || ' ' || Mobile FROM HM_Employees WHERE EM_ID = ?", DbUtils.MakeGuidInParam("EM_ID", emid)).ToString();

            Assert.False(save("戊", "13900000000"));
            Assert.Equal("戊 13900000000", stored());
            Assert.True(save("", "13800000000"));
            Assert.Equal("戊 13900000000", stored());
        }

        // 多行信息批修改's child frame: the employee's 工作履历 rows under the filter's condition, which names v_EmployeeBatch as
        // well as the table's own fields; an employee whom the condition leaves out shows none.
        [Fact]
        public void The_multi_row_child_lists_the_rows_under_the_filters_condition()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid named = Hire("己" + tag, tag, "B" + tag), other = Hire("庚", tag + "2", "B" + tag);
            foreach (object[] row in new[] { new object[] { named, "公司" + tag }, new object[] { named, "别处" }, new object[] { other, "公司" + tag } })
                DbUtils.RunCommand("INSERT INTO HM_EM_Resumes (ID, EM_ID, UbietyCorporation) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                    DbUtils.MakeGuidInParam("EM_ID", (Guid)row[0]), DbUtils.MakeNVarCharInParam("Corp", (string)row[1], 255));
            Guid key = TableField.GetTableField("HM_EM_Resumes", "EM_ID").ID;
            string condition = "v_EmployeeBatch.EName like '%" + tag + "%' and HM_EM_Resumes.UbietyCorporation like '%" + tag + "%'";

            TableFactory factory = new TableFactory();
            Assert.Equal(new[] { "公司" + tag }, factory.GetTableDataInEmployeeBatch(Resumes, key, named, condition).Rows.Cast<DataRow>().Select(r => r["UbietyCorporation"].ToString()));
            Assert.Empty(factory.GetTableDataInEmployeeBatch(Resumes, key, other, condition).Rows);
        }

        // 批量新增: the row filled in once is added to 工作履历 for each ticked employee.
        [Fact]
        public void A_batch_insert_adds_the_row_for_each_employee()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid[] employees = { Hire("辛", tag + "1", "B" + tag), Hire("壬", tag + "2", "B" + tag) };
            FieldValueCollection values = new FieldValueCollection();
            values.Add(new FieldValue(TableField.GetTableField("HM_EM_Resumes", "UbietyCorporation"), "培训中心" + tag));
            values.Add(new FieldValue(TableField.GetTableField("HM_EM_Resumes", "StartTime"), "2020-1-1"));
            object page = new HrWebUIV92.HumanManage.EmployeeMultiBatchInsert();
            foreach (Guid emid in employees)
                page.GetType().GetMethod("SaveSingleEmp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { emid, new Table(Resumes), values, 1 });

            DataTable dt;
            DbUtils.RunSelectCommand("SELECT EM_ID, StartTime FROM HM_EM_Resumes WHERE UbietyCorporation = ?", out dt, DbUtils.MakeNVarCharInParam("Corp", "培训中心" + tag, 255));
            Assert.Equal(employees.OrderBy(g => g), dt.Rows.Cast<DataRow>().Select(r => (Guid)r["EM_ID"]).OrderBy(g => g));
            Assert.All(dt.Rows.Cast<DataRow>(), r => Assert.Equal(new DateTime(2020, 1, 1), (DateTime)r["StartTime"]));
        }
    }
}
