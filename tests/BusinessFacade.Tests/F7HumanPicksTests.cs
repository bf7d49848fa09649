using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.F7Search;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>
    /// The F7 picks of HumanManage's pages as F7Select.aspx makes them (the type's search, its descriptor in web/XMLF7, the
    /// pick's range and parameter), handing back each row's key and name, and what the pages do with the choice.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class F7HumanPicksTests
    {
        public F7HumanPicksTests()
        {
            TestDatabase.Connect();
        }

        // The rows of a pick as "key|name": the search's primary key and the descriptor's first shown column.
        private static string[] Pick(string type, string parameter, params string[] ranges)
        {
            IF7Manager search = F7Manager.Instance.GetF7Search(type);
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "web", "XMLF7")))
                dir = dir.Parent;
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir.FullName, "web", "XMLF7", search.GetType().Name + "XML.xml"));
            XmlNode report = doc.SelectSingleNode("ReportList/Report");
            string name = ((XmlElement)report.SelectSingleNode("Project/Variable[@checked='true']")).GetAttribute("fieldName");
            return search.GetSearchResult("", "", report, ranges, parameter, "").Rows.Cast<DataRow>()
                .Select(r => r[search.PrimaryKeyField].ToString().ToUpper() + "|" + r[name]).ToArray();
        }

        // 离职, 离退休 and 辞退 (类别, 原因), 借调调出, 返聘 and 不在职转在职 (类型: base-data items of the class the page gives) and
        // 职员类型 list their rows; the transfer-in page names a transfer type chosen so by its item's name.
        [Fact]
        public void The_affairs_type_and_reason_picks_list_their_rows()
        {
            Assert.Equal(new[] { "3616D477-7B7D-44AD-BFC3-9BCAB8B388A0|退休", "E247232F-7316-49F4-B032-BE326ACF8805|离休",
                "040522F1-A6DB-488F-B2DA-28B9AA95B795|辞职", "DA79EE36-36EA-4077-AF6C-C66E266A041D|辞退" }, Pick("retiretype", ""));
            Assert.Equal(new[] { "个人原因", "家庭原因", "身体原因", "其他" }, Pick("dimissionreason", "").Select(r => r.Split('|')[1]));
            Assert.Equal(new[] { "1|正式", "2|试用", "3|临时" }, Pick("emptype", ""));
            Assert.Equal(new[] { "E3C2CC2F-B818-478B-A994-16E7EED394FA|退休返聘" }, Pick("hrbaseitem", "D534BB79-E60D-467A-A293-D5CE141A4EBD"));
            string[] transfer = Pick("hrbaseitem", "93067158-0114-4C5F-A3AF-50E86A167A08");
            Assert.Equal(new[] { "项目借调", "挂职锻炼" }, transfer.Select(r => r.Split('|')[1]));
            Assert.Equal("项目借调", Kingdee.ERP.HRMS.Base.Workflow.TransferInHandler.GetTransferTypeName(new Guid(transfer[0].Split('|')[0]), "zh-chs"));
        }

        // 新员工's 职员类型 (NewEmployee: the pick's key into hdtype, which its OK button hands to Employee.Create): the employee
        // is hired with that type.
        [Fact]
        public void A_new_employee_is_hired_with_the_type_picked()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid position = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, IsDelete) VALUES (?, '文员', 0)", DbUtils.MakeGuidInParam("ID", position));
            string temporary = Pick("emptype", "").Single(r => r.EndsWith("|临时")).Split('|')[0];

            Guid emid = Employee.Create("K" + tag, "李四", "", "", 1, "n" + tag, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("pw1234"),
                position, DateTime.Today, int.Parse(temporary), new System.Collections.ArrayList(), DateTime.Today, DateTime.Today, DateTime.Today,
                DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.Today);
            Assert.Equal(3, Convert.ToInt32(DbUtils.RunScalarCommand("SELECT Type_ FROM HM_Em_WorkInfo WHERE EM_ID = ?", DbUtils.MakeGuidInParam("EM_ID", emid))));
        }

        // 不在职转在职's 选择职员 (outofposition): the employees out of service (Status 4) whose current out-of-service unit is in the
        // page's range; one in service and one managed elsewhere are not offered.
        [Fact]
        public void The_out_of_service_pick_offers_the_employees_out_of_service_in_range()
        {
            string code = "O" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid unit = Guid.NewGuid(), other = Guid.NewGuid();
            foreach (Guid u in new[] { unit, other })
                DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, FullName, StatusID) VALUES (?, ?, '待岗部', '总部_待岗部', 1)", DbUtils.MakeGuidInParam("ID", u),
                    DbUtils.MakeNVarCharInParam("Code", u == unit ? code : "X" + code, 50));
            Guid[] employees = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            for (int i = 0; i < 3; i++)
            {
                Guid bill = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, ?)", DbUtils.MakeGuidInParam("EM_ID", employees[i]),
                    DbUtils.MakeNVarCharInParam("Code", code + i, 50), DbUtils.MakeNVarCharInParam("Name", "待岗" + i, 50), DbUtils.MakeInt32InParam("Status", i == 1 ? 1 : 4));
                DbUtils.RunCommand("INSERT INTO Wf_biz_InUnActivatedServiceInfo (ID, EM_ID, IsValidStatus) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("ID", bill),
                    DbUtils.MakeGuidInParam("EM_ID", employees[i]));
                DbUtils.RunCommand("INSERT INTO HM_EM_OutOfPositionManageUnit (ID, EM_ID, UnitID, ProcessID, IsCurStatus, EmployeeName) VALUES (?, ?, ?, ?, 1, ?)",
                    DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", employees[i]), DbUtils.MakeGuidInParam("UnitID", i == 2 ? other : unit),
                    DbUtils.MakeGuidInParam("ProcessID", bill), DbUtils.MakeNVarCharInParam("EmployeeName", "待岗" + i, 50));
            }
            Assert.Equal(new[] { employees[0].ToString().ToUpper() + "|待岗0" }, Pick("outofposition", "", code));
        }
        // 转正's 选择职员 (HumanIndue, behind its licence check: the picked employees' names, joined by commas, into hdEmployeeName,
        // which the grid filters by): of two probationers in the user's range, only the one picked is listed.
        [Fact]
        public void Indue_lists_the_probationer_picked()
        {
            string code = "Z" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid unit = Guid.NewGuid(), position = Guid.NewGuid();
            DbUtils.RunCommand(@"INSERT INTO ORG_Unit (ID, Code, Name, CategoryID, StatusID, FrameworkID) VALUES (?, ?, '转正部', 2, 1,
                'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B')", DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", code, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, UnitID, IsDelete) VALUES (?, '专员', ?, 0)", DbUtils.MakeGuidInParam("ID", position),
                DbUtils.MakeGuidInParam("UnitID", unit));
            Guid[] employees = { Guid.NewGuid(), Guid.NewGuid() };
            for (int i = 0; i < 2; i++)
            {
                DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("EM_ID", employees[i]),
                    DbUtils.MakeNVarCharInParam("Code", code + i, 50), DbUtils.MakeNVarCharInParam("Name", (i == 0 ? "甲" : "乙") + code, 50));
                DbUtils.RunCommand("INSERT INTO HM_Em_WorkInfo (EM_ID, Type_, EnterDate, ProbationTerm) VALUES (?, 2, ?, 3)", DbUtils.MakeGuidInParam("EM_ID", employees[i]),
                    DbUtils.MakeDateTimeInParam("EnterDate", DateTime.Today));
                DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
                    DbUtils.MakeGuidInParam("EmID", employees[i]), DbUtils.MakeGuidInParam("PositionID", position));
            }

            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest("HumanIndue.aspx", "http://127.0.0.1/HumanManage/HumanIndue.aspx", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            DataTable rights = new DataTable();
            rights.Columns.Add("RightID");
            rights.Columns.Add("uCode");
            rights.Rows.Add("7E29C2F0-199C-4E53-9C49-91897A784B50".ToLower(), code);
            HttpContext.Current.Session["Permissions"] = rights;
            try
            {
                object page = new HrWebUIV92.HumanManage.HumanIndue();
                foreach (string field in new[] { "hdDate", "hdDate1", "hdEmployeeName" })
                    page.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new HtmlInputHidden { Value = "" });
                ((HtmlInputHidden)page.GetType().GetField("hdEmployeeName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Value = "甲" + code;
                DataTable grid = (DataTable)page.GetType().GetMethod("GetDataSource", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
                Assert.Equal(new[] { employees[0] }, grid.Rows.Cast<DataRow>().Select(r => (Guid)r["EM_ID"]));
            }
            finally { HttpContext.Current = null; }
        }
    }
}
