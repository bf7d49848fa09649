using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// What the F7 page hands to the organisation and reserve pages, in the form their handlers read: PositionDescAccreditEdit's
    /// employees to grant (hdEditorId, "," between EM_IDs) and ReserveManage/EmployeeList's reserve types (hdReservedType).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class F7ChoiceTests
    {
        private static readonly DateTime Today = DateTime.Today;

        public F7ChoiceTests()
        {
            TestDatabase.Connect();
        }

        private static Guid NewEmployee(Guid post, string name)
        {
            string account = "f7" + Guid.NewGuid().ToString("N").Substring(0, 8);
            return Employee.Create(account, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"), new object[] { "Name", name, "Code", account },
                1, 3, Today, Today.AddMonths(3), Today, post, Guid.Empty, Today, Today, Today, Today, Today, Today);
        }

        private static Guid NewCompany(out string code)
        {
            string s = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid company = Company.Create(Guid.Empty, "公司" + s, Today, "C" + s, Guid.Empty, Guid.Empty, "", "", "", Guid.Empty,
                Guid.Empty, "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            code = DbUtils.RunScalarCommand("SELECT Code FROM ORG_Unit WHERE ID = ?", DbUtils.MakeGuidInParam("ID", company)).ToString();
            return company;
        }

        // 授权 with two employees chosen: lbCreate makes both writers of position descriptions (a second grant adds none), and the
        // page's list of writers within its range shows them.
        [Fact]
        public void Both_chosen_employees_are_granted_the_writing_of_position_descriptions()
        {
            string code;
            Guid post = PrincipalPosition.Create("专员", NewCompany(out code), Guid.Empty, 1, Guid.Empty);
            Guid a = NewEmployee(post, "周一"), b = NewEmployee(post, "吴二");
            HrWebUIV92.OrganizationalManage.PositionDescAccreditEdit page = new HrWebUIV92.OrganizationalManage.PositionDescAccreditEdit();
            Type type = page.GetType();
            type.GetField("hdEditorId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new HtmlInputHidden { Value = a + "," + b });
            Kingdee.Web.UI.WebControls.KDGrid grid = new Kingdee.Web.UI.WebControls.KDGrid { Page = page };
            grid.GetDataSource += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), page, "GetDataSource");
            type.GetField("dgItemList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, grid);
            type.GetProperty("RangesCode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, code);
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/OrganizationalManage/PositionDescAccreditEdit.aspx", ""),
                new HttpResponse(TextWriter.Null));
            typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { HttpContext.Current });

            try
            {
                for (int i = 0; i < 2; i++)
                    type.GetMethod("lbCreate_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { page, EventArgs.Empty });
            }
            finally
            {
                HttpContext.Current = null;
            }

            Assert.Equal(new[] { a, b }.OrderBy(g => g), ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Select(r => (Guid)r["EditorID"]).OrderBy(g => g));
            Assert.Equal(2, DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM ORG_PositionDescEditor WHERE EditorID IN (?, ?)",
                DbUtils.MakeGuidInParam("A", a), DbUtils.MakeGuidInParam("B", b))));
        }

        // 后备类别: the public-code search with the reserve types' category (the page's F7 parameter) and its descriptor lists the two
        // seeded types by name; the type chosen there lists its talents within the ranges, not those of the other type.
        [Fact]
        public void The_reserve_type_chosen_in_the_F7_page_lists_its_talents()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "web", "XMLF7", "F7PublicCodeXML.xml")))
                dir = dir.Parent;
            XmlDocument descriptor = new XmlDocument();
            descriptor.Load(Path.Combine(dir.FullName, "web", "XMLF7", "F7PublicCodeXML.xml"));
            DataTable types = F7Manager.Instance.GetF7Search("pubcode").GetSearchResult("", "", descriptor.SelectSingleNode("ReportList/Report"),
                new string[0], "F7A1B2C3-0081-4E00-8000-000000000100", "");
            Assert.Equal(new[] { "后备干部", "后备专业人才" }, types.Rows.Cast<DataRow>().Select(r => r["FName"].ToString()).OrderBy(n => n.Length));

            string code;
            Guid post = PrincipalPosition.Create("储备岗", NewCompany(out code), Guid.Empty, 1, Guid.Empty);
            Guid cadre = new Guid("F7A1B2C3-0081-4E00-8000-000000000101"), expert = new Guid("F7A1B2C3-0081-4E00-8000-000000000102");
            foreach (var talent in new[] { Tuple.Create(NewEmployee(post, "郑三"), cadre), Tuple.Create(NewEmployee(post, "王四"), expert) })
                DbUtils.RunCommand("INSERT INTO HR_MothballManpower (ID, EM_ID, FTypeID, FRelayPositionID, FPositionOrder) VALUES (?, ?, ?, ?, 1)",
                    DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", talent.Item1), DbUtils.MakeGuidInParam("FTypeID", talent.Item2),
                    DbUtils.MakeGuidInParam("Post", post));

            DataRow row = Kingdee.ERP.HRMS.BusinessFacade.ReserveSystem.MothballManpower.GetReservedListByReservedTypes(cadre.ToString(), new[] { code })
                .Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { "郑三", "后备干部", "储备岗" }, new[] { row["EmployeeName"], row["TypeName"], row["RelayPositionName"] }.Select(v => v.ToString()));
        }
    }
}
