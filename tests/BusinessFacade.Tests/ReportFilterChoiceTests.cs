using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>The report filter (Public/ReportFilter.aspx): a condition on a dialog field (假期管理's 职员, Type=JQGL) takes the key
    /// that the F7 page hands back and shows its name, a condition on a select field (职员合同's, Type=HTGL) the option's value.</summary>
    [Collection(TestDatabase.Collection)]
    public class ReportFilterChoiceTests
    {
        private readonly string token = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly HrWebUIV92.Public.ReportFilter page = new HrWebUIV92.Public.ReportFilter();

        // The rows of the markup's repeaters.
        internal class Row : ITemplate
        {
            private readonly Control[] controls;
            public Row(params Control[] controls) { this.controls = controls; }
            public void InstantiateIn(Control container)
            {
                foreach (Control c in controls)
                {
                    Control copy = (Control)Activator.CreateInstance(c.GetType());
                    copy.ID = c.ID;
                    container.Controls.Add(copy);
                }
            }
        }

        public ReportFilterChoiceTests()
        {
            TestDatabase.Connect();
        }

        // The page of the report opened as the administrator, its controls as the markup declares them, and the definition's rows shown.
        private void Open(string type)
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("ReportFilter.aspx", "http://127.0.0.1/Public/ReportFilter.aspx", "Type=" + type), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("administrator"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
            foreach (object[] f in new[] { new object[] { "lblReport", new Label() }, new object[] { "ddlSchema", new DropDownList() },
                new object[] { "txtSchemaName", new TextBox() }, new object[] { "cblProject", new CheckBoxList() }, new object[] { "ltScript", new Literal() },
                new object[] { "hdHighLevels", new HtmlInputHidden() }, new object[] { "hdProject", new HtmlInputHidden() }, new object[] { "hdStatMode", new HtmlInputHidden() },
                new object[] { "rptCondition", new Repeater { ItemTemplate = new Row(new DropDownList { ID = "ddlField" }, new DropDownList { ID = "ddlCompare" },
                    new TextBox { ID = "txtValue" }, new HtmlInputHidden { ID = "hdValue" }, new DropDownList { ID = "ddlLink" }) } },
                new object[] { "rptSort", new Repeater { ItemTemplate = new Row(new DropDownList { ID = "ddlSortField" }, new DropDownList { ID = "ddlSort" }) } } })
                page.GetType().GetField((string)f[0], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, f[1]);
            Call("ShowSchema", Guid.Empty);
        }

        private object Get(string field)
        {
            return page.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        private object Call(string method, params object[] args)
        {
            return page.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);
        }

        private static Guid Insert(string sql, params object[] values)
        {
            Guid id = Guid.NewGuid();
            IDbDataParameter[] parameters = new IDbDataParameter[values.Length + 1];
            parameters[0] = DbUtils.MakeGuidInParam("ID", id);
            for (int i = 0; i < values.Length; i++)
                parameters[i + 1] = values[i] is Guid ? DbUtils.MakeGuidInParam("P" + i, (Guid)values[i]) : DbUtils.MakeNVarCharInParam("P" + i, values[i].ToString(), 100);
            DbUtils.RunCommand(sql, parameters);
            return id;
        }

        // The first condition row of the report's page on the definition's field, chosen as the row's script leaves it: the key in
        // hdValue, the name in the box.
        private RepeaterItem Choose(string type, string table, string field, string key, string name)
        {
            Open(type);
            RepeaterItem row = ((Repeater)Get("rptCondition")).Items[0];
            XmlNodeList variables = ((XmlDocument)page.Session["ReportFilterDocument"]).SelectNodes("/ReportList/Report/Condition/Variable");
            for (int i = 0; i < variables.Count; i++)
                if (((XmlElement)variables[i]).GetAttribute("table") == table && ((XmlElement)variables[i]).GetAttribute("field") == field)
                    ((DropDownList)row.FindControl("ddlField")).SelectedValue = i.ToString();
            ((DropDownList)row.FindControl("ddlCompare")).SelectedValue = "=";
            ((HtmlInputHidden)row.FindControl("hdValue")).Value = key;
            ((TextBox)row.FindControl("txtValue")).Text = name;
            ((HtmlInputHidden)Get("hdHighLevels")).Value = "~~~false";
            return row;
        }

        // 职员 (an EmployeeTree dialog) = the seeded 张三 chosen in the picker: the condition compares his key in the view the
        // list reads, and the saved scheme, shown again, keeps the key and shows his name.
        [Fact]
        public void A_dialog_condition_compares_the_chosen_key_and_the_scheme_shows_its_name()
        {
            const string employee = "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301";
            try
            {
                RepeaterItem row = Choose("JQGL", "v_Report_WorkInfo", "EM_ID", employee, "张三");
                ((TextBox)Get("txtSchemaName")).Text = "按职员" + token;
                Call("btnSave_Click", null, EventArgs.Empty);
                Assert.Contains("保存方案成功", ((Literal)Get("ltScript")).Text);

                FilterSchema schema = new FilterSchema(new Guid(((DropDownList)Get("ddlSchema")).SelectedValue));
                DataTable employees;
                DbUtils.RunSelectCommand("SELECT EmployeeName FROM v_Report_WorkInfo WHERE " + SchemaConvert.GetSqlWhere(schema.Content), out employees);
                Assert.Equal("张三", employees.Rows[0][0]);
                Assert.Equal(1, employees.Rows.Count);

                row = ((Repeater)Get("rptCondition")).Items[0];
                Assert.Equal("张三", ((TextBox)row.FindControl("txtValue")).Text);
                Assert.Equal(employee, ((HtmlInputHidden)row.FindControl("hdValue")).Value);
                FilterSchema.Drop(schema.Id);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // 职称类别 (a dialog of valueType string, over the category's name) = 工程类 picked: the condition compares the name, not the
        // key the picker handed back, and the scheme keeps the name as value and name; of two who left, the 工程师 is listed.
        [Fact]
        public void A_string_typed_dialog_condition_compares_the_picked_name()
        {
            Guid engineering = Insert("INSERT INTO HM_EM_Speciality_Category (ID, Name) VALUES (?, ?)", "工程类" + token);
            Guid finance = Insert("INSERT INTO HM_EM_Speciality_Category (ID, Name) VALUES (?, ?)", "财务类" + token);
            foreach (Guid category in new[] { engineering, finance })
            {
                Guid employee = Insert("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 2)", (category == engineering ? "甲" : "乙") + token);
                Guid speciality = Insert("INSERT INTO HM_EM_Speciality (ID, Name, CategoryID) VALUES (?, ?, ?)", token, category);
                DbUtils.RunCommand("INSERT INTO HM_EM_Speciality_Employee (EM_ID, SpecialityID) VALUES (?, ?)",
                    DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeGuidInParam("SpecialityID", speciality));
            }
            try
            {
                Choose("DimissionEmployeeReport", "v_Report_StatInfo", "SpecialityCatergory", engineering.ToString(), "工程类" + token);
                object[] args = { null, null, null };
                XmlDocument content = (XmlDocument)Call("BuildContent", args);
                Assert.Contains(",=,等于,工程类" + token + ",工程类" + token + ",dialog,SpecialityCategoryTree,", (string)args[0]);

                DataTable employees;
                DbUtils.RunSelectCommand("SELECT EmployeeName FROM v_Report_StatInfo WHERE " + SchemaConvert.GetSqlWhere(content) + " AND EmployeeName LIKE ?",
                    out employees, DbUtils.MakeNVarCharInParam("N", "%" + token, 100));
                Assert.Equal("甲" + token, employees.Rows[0][0]);
                Assert.Equal(1, employees.Rows.Count);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        // FIsHasTrain (a bit field of the contract, select_yesno) = 是: the condition compares the option's value 1, and lists the contracts that have it.
        [Fact]
        public void A_select_condition_compares_the_options_value()
        {
            foreach (string flag in new[] { "true", "false" })
                Insert("INSERT INTO HM_EM_Contracts (ID, SerialNo, FIsHasTrain) VALUES (?, ?, " + flag + ")", token + flag);
            try
            {
                Choose("HTGL", "s__HM_EM_Contracts", "fishastrain", "1", "是");
                object[] args = { null, null, null };
                XmlDocument content = (XmlDocument)Call("BuildContent", args);
                Assert.Contains(",=,等于,1,是,select,select_yesno,", (string)args[0]);

                DataTable contracts;
                DbUtils.RunSelectCommand("SELECT SerialNo FROM HM_EM_Contracts s__HM_EM_Contracts WHERE " + SchemaConvert.GetSqlWhere(content)
                    + " AND SerialNo LIKE ?", out contracts, DbUtils.MakeNVarCharInParam("S", token + "%", 100));
                Assert.Equal(token + "true", contracts.Rows[0][0]);
                Assert.Equal(1, contracts.Rows.Count);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
