using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Text.RegularExpressions;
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
    /// <summary>The report filter's dialog field whose address is a Trees/ page (离职人员's 最高学历, Trees/DiplomaDegreeTree.aspx): the
    /// filter page offers it, the page hands over to the F7 page, whose list holds the diploma codes, and the condition compares the
    /// code chosen there with the employees' main diplomas.</summary>
    [Collection(TestDatabase.Collection)]
    public class ReportFilterTreeChoiceTests
    {
        private readonly string token = Guid.NewGuid().ToString("N").Substring(0, 8);

        public ReportFilterTreeChoiceTests()
        {
            TestDatabase.Connect();
        }

        // A page of the web root opened as the administrator at the address and query given, with its controls.
        private static T Open<T>(T page, string address, string query, params object[] fields) where T : Page
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest(Path.GetFileName(address), "http://127.0.0.1/" + address, query), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("administrator"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });
            for (int i = 0; i < fields.Length; i += 2)
                Field(page, (string)fields[i]).SetValue(page, fields[i + 1]);
            return page;
        }

        private static FieldInfo Field(object page, string name)
        {
            return page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        private static object Call(object page, string method, params object[] args)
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

        // Two employees who have left, one with 本科 and one with 硕士 as main diploma (the other's 本科 not the main one): the
        // Trees page's F7 list holds both codes, and 最高学历 = the 本科 picked there lists only the first.
        [Fact]
        public void A_trees_page_lists_its_codes_and_the_condition_compares_the_picked_key()
        {
            Guid bachelor = Insert("INSERT INTO HM_EM_Diploma_Code (ID, DiplomaType) VALUES (?, ?)", "本科" + token);
            Guid master = Insert("INSERT INTO HM_EM_Diploma_Code (ID, DiplomaType) VALUES (?, ?)", "硕士" + token);
            Guid first = Insert("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 2)", "甲" + token);
            Guid second = Insert("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, ?, 2)", "乙" + token);
            Insert("INSERT INTO HM_EM_Diploma_Degree (ID, EM_ID, Diploma, IsDefaultSingletonValue) VALUES (?, ?, ?, true)", first, bachelor);
            Insert("INSERT INTO HM_EM_Diploma_Degree (ID, EM_ID, Diploma, IsDefaultSingletonValue) VALUES (?, ?, ?, true)", second, master);
            Insert("INSERT INTO HM_EM_Diploma_Degree (ID, EM_ID, Diploma, IsDefaultSingletonValue) VALUES (?, ?, ?, false)", second, bachelor);
            try
            {
                // The filter page offers the dialog of 最高学历 at its Trees/ address.
                HrWebUIV92.Public.ReportFilter filter = Open(new HrWebUIV92.Public.ReportFilter(), "Public/ReportFilter.aspx", "Type=DimissionEmployeeReport",
                    "lblReport", new Label(), "ddlSchema", new DropDownList(), "txtSchemaName", new TextBox(), "cblProject", new CheckBoxList(),
                    "ltScript", new Literal(), "hdHighLevels", new HtmlInputHidden(), "hdProject", new HtmlInputHidden(), "hdStatMode", new HtmlInputHidden(),
                    "rptCondition", new Repeater { ItemTemplate = new ReportFilterChoiceTests.Row(new DropDownList { ID = "ddlField" }, new DropDownList { ID = "ddlCompare" },
                        new TextBox { ID = "txtValue" }, new HtmlInputHidden { ID = "hdValue" }, new DropDownList { ID = "ddlLink" }) },
                    "rptSort", new Repeater { ItemTemplate = new ReportFilterChoiceTests.Row(new DropDownList { ID = "ddlSortField" }, new DropDownList { ID = "ddlSort" }) });
                Call(filter, "ShowSchema", Guid.Empty);
                XmlNodeList variables = ((XmlDocument)filter.Session["ReportFilterDocument"]).SelectNodes("/ReportList/Report/Condition/Variable");
                int index = 0;
                while (((XmlElement)variables[index]).GetAttribute("field") != "TopDiploma")
                    index++;
                string url = Regex.Match((string)filter.GetType().GetProperty("ValueRefs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(filter),
                    "'" + index + "':\\{url:'([^']*)'").Groups[1].Value;
                Assert.Equal("../Trees/DiplomaDegreeTree.aspx", url);

                // The Trees page hands its query with the Callback over to the F7 page, which lists the codes.
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "web", "Trees")))
                    dir = dir.Parent;
                string query = Regex.Match(File.ReadAllText(Path.Combine(dir.FullName, "web", "Trees", "DiplomaDegreeTree.aspx")),
                    "F7Select\\.aspx\\?([^\"]*)\"").Groups[1].Value + "Callback=f_picked";
                HttpContext context = HttpContext.Current;
                Literal list = new Literal();
                Call(Open(new HrWebUIV92.Public.F7Select(), "Public/F7Select.aspx", query, "ddlField", new DropDownList(), "txtValue", new TextBox(),
                    "ltResult", list), "Page_Load", null, EventArgs.Empty);
                Assert.Contains("value=\"" + bachelor + "\" data-name=\"本科" + token + "\"", list.Text);
                Assert.Contains("value=\"" + master + "\" data-name=\"硕士" + token + "\"", list.Text);

                // 最高学历 等于 the 本科 picked: its key in hdValue, its name in the box.
                HttpContext.Current = context;
                RepeaterItem row = ((Repeater)Field(filter, "rptCondition").GetValue(filter)).Items[0];
                ((DropDownList)row.FindControl("ddlField")).SelectedValue = index.ToString();
                ((DropDownList)row.FindControl("ddlCompare")).SelectedValue = "=";
                ((HtmlInputHidden)row.FindControl("hdValue")).Value = bachelor.ToString();
                ((TextBox)row.FindControl("txtValue")).Text = "本科" + token;
                ((HtmlInputHidden)Field(filter, "hdHighLevels").GetValue(filter)).Value = "~~~false";
                object[] args = { null, null, null };
                XmlDocument content = (XmlDocument)Call(filter, "BuildContent", args);
                Assert.Contains("," + bachelor + ",本科" + token + ",dialog,DiplomaDegreeTree,", (string)args[0]);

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
    }
}
