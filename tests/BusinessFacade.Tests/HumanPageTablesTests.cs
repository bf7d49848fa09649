using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace BusinessFacade.Tests
{
    /// <summary>The tables and views that HumanManage's pages read: the employee list's 打印 (EmployeeListPrintSelectUnit) and
    /// the title list of 返聘 (HumanReEngage), the level-change types of 转正 (HumanIndue).</summary>
    [Collection(TestDatabase.Collection)]
    public class HumanPageTablesTests
    {
        public HumanPageTablesTests()
        {
            TestDatabase.Connect();
        }

        // An employee with a primary post in the unit coded code, entered on entered; left on left (Status 2) when given.
        private static Guid Hire(string code, DateTime entered, DateTime? left = null)
        {
            Guid emid = Guid.NewGuid(), position = Guid.NewGuid();
            Guid unit = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM ORG_Unit WHERE Code = ?", DbUtils.MakeNVarCharInParam("Code", code, 50)));
            if (unit == Guid.Empty)
            {
                unit = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID) VALUES (?, ?, ?, 1)", DbUtils.MakeGuidInParam("ID", unit),
                    DbUtils.MakeNVarCharInParam("Code", code, 50), DbUtils.MakeNVarCharInParam("Name", "部门" + code, 50));
            }
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Code, Name, UnitID) VALUES (?, ?, '专员', ?)", DbUtils.MakeGuidInParam("ID", position),
                DbUtils.MakeNVarCharInParam("Code", position.ToString("N"), 50), DbUtils.MakeGuidInParam("UnitID", unit));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '职员', ?)", DbUtils.MakeGuidInParam("EM_ID", emid),
                DbUtils.MakeInt32InParam("Status", left.HasValue ? 2 : 1));
            DbUtils.RunCommand("INSERT INTO HM_Em_WorkInfo (EM_ID, EnterDate, DimissionDate) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("EM_ID", emid),
                DbUtils.MakeDateTimeInParam("EnterDate", entered), DbUtils.MakeDateTimeInParam("DimissionDate", left ?? DateTime.MinValue));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)", DbUtils.MakeGuidInParam("EmID", emid),
                DbUtils.MakeGuidInParam("PositionID", position));
            return emid;
        }

        private static void SetUpPage(string page, string query)
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext.Current = new HttpContext(new HttpRequest(page, "http://127.0.0.1/HumanManage/" + page, query), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("employee"), new string[0]);
        }

        private static object Call(object page, string method, params object[] args)
        {
            return page.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);
        }

        // 打印 counts the unit's employees (with its sub-units) at the end of this and of last month, the rate and the increase
        // (GetRefreshUnitData over HR_P_HM_CountEmployeeOfMonth); 确定 keeps the employee's unit and the unit's figures, and a
        // second 确定 replaces them (SaveEditRusultToDB, read back as the page reads them when it opens again).
        [Fact]
        public void The_print_counts_this_and_last_months_headcount_and_keeps_the_saved_figures()
        {
            string code = "P" + Guid.NewGuid().ToString("N").Substring(0, 6);
            DateTime firstOfMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Guid emid = Hire(code, firstOfMonth.AddYears(-1));
            Hire(code + ".0001", firstOfMonth);
            Hire(code + ".0001", firstOfMonth.AddDays(1));
            Hire(code, firstOfMonth.AddYears(-1), firstOfMonth.AddDays(2));
            Hire("X" + code, firstOfMonth.AddYears(-1));

            SetUpPage("EmployeeListPrintSelectUnit.aspx", "ActionFrom=employeeprint&emid=" + emid);
            try
            {
                object page = new HrWebUIV92.HumanManage.EmployeeListPrintSelectUnit();
                object[] args = { code, null, null, null, null };
                Call(page, "GetRefreshUnitData", args);
                Assert.Equal(new object[] { "50", "3", "2", "1" }, new[] { args[1], args[2], args[3], args[4] });

                string unitid = DbUtils.RunScalarCommand("SELECT ID FROM ORG_Unit WHERE Code = ?", DbUtils.MakeNVarCharInParam("Code", code, 50)).ToString();
                Assert.False((bool)Call(page, "IsExitsEmIDRecord", emid.ToString()));
                Call(page, "SaveEditRusultToDB", emid.ToString(), unitid, "50", "3", "2", "1");
                Call(page, "SaveEditRusultToDB", emid.ToString(), unitid, "100", "4", "2", "2");
                Assert.True((bool)Call(page, "IsExitsEmIDRecord", emid.ToString()));
                Assert.True((bool)Call(page, "IsExitsUnitIDRecord", unitid));
                object[] saved = { unitid, "UnitIndex", null, null, null, null };
                Call(page, "GetUnitRecordValue", saved);
                Assert.Equal(new object[] { "100", "4", "2", "2" }, new[] { saved[2], saved[3], saved[4], saved[5] });
            }
            finally { HttpContext.Current = null; }
        }
    
        // 返聘's grid (HumanReEngage, behind its licence check) lists the chosen retired employees with the title of the
        // speciality each holds (v_HM_EM_TitleCode); an employee in service and not re-engaged is left out.
        [Fact]
        public void Re_engage_lists_the_retired_employees_with_their_title()
        {
            string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid retired = Hire(code, DateTime.Today.AddYears(-30)), working = Hire(code, DateTime.Today.AddYears(-1));
            DbUtils.RunCommand("UPDATE HM_Employees SET Status = 3 WHERE EM_ID = ?", DbUtils.MakeGuidInParam("EM_ID", retired));
            Guid speciality = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_EM_Speciality (ID, Name) VALUES (?, '高级工程师')", DbUtils.MakeGuidInParam("ID", speciality));
            foreach (Guid emid in new[] { retired, working })
                DbUtils.RunCommand("INSERT INTO HM_EM_Speciality_Employee (EM_ID, SpecialityID) VALUES (?, ?)", DbUtils.MakeGuidInParam("EM_ID", emid),
                    DbUtils.MakeGuidInParam("SpecialityID", speciality));

            SetUpPage("HumanReEngage.aspx", "");
            try
            {
                object page = new HrWebUIV92.HumanManage.HumanReEngage();
                page.GetType().GetField("hdEmpId", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(page, new System.Web.UI.HtmlControls.HtmlInputHidden { Value = "'" + retired + "','" + working + "'" });
                DataTable grid = (DataTable)Call(page, "GetDataSource");
                Assert.Equal(retired, (Guid)grid.Rows[0]["EM_ID"]);
                Assert.Equal(new object[] { 1, "高级工程师", speciality }, new[] { grid.Rows.Count, grid.Rows[0]["SpecialityName"], grid.Rows[0]["SpecialityID"] });
            }
            finally { HttpContext.Current = null; }
        }
    
        // 转正's 职级变动类型 (HumanIndue.GetChageType, the combo of its grid and the name PutData hands on) offers the change
        // types but 在职转岗 and 离职返聘.
        [Fact]
        public void Indue_offers_the_level_change_types_but_the_two_it_hides()
        {
            SetUpPage("HumanIndue.aspx", "");
            try
            {
                DataTable types = (DataTable)Call(new HrWebUIV92.HumanManage.HumanIndue(), "GetChageType");
                Assert.Equal(new[] { "晋升", "降级" }, types.Rows.Cast<DataRow>().Select(r => r["Name"].ToString()).OrderBy(n => n, StringComparer.Ordinal));
            }
            finally { HttpContext.Current = null; }
        }

        // 异动 (HumanRedeploy): choosing an employee who has no 进入集团日期 fills the spread with him, the date left empty.
        [Fact]
        public void Redeploy_lists_an_employee_without_a_group_entry_date()
        {
            Guid emid = Hire("G" + Guid.NewGuid().ToString("N").Substring(0, 6), DateTime.Today.AddYears(-1));
            SetUpPage("HumanRedeploy.aspx", "");
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                object page = new HrWebUIV92.HumanManage.HumanRedeploy();
                page.GetType().GetField("hdAdvancedEmpId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new HtmlInputHidden { Value = emid.ToString() });
                page.GetType().GetField("hdIsSalaryDate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, new HtmlInputHidden { Value = "" });
                DataTable spread = (DataTable)Call(page, "GetSpreadList", false);
                Assert.Equal(DBNull.Value, spread.Rows.Cast<DataRow>().Single()["EnterGroupDate"]);
            }
            finally { HttpContext.Current = null; }
        }

        // 合同类别's 确定 (ContractCategoryForm, Add): a code the facade refuses (CreateFolder returns its message, not the new
        // type's ID) is reported and the window stays open; a good code is saved and closes it.
        [Fact]
        public void A_contract_type_the_facade_refuses_is_reported_not_shown_as_saved()
        {
            string number = "C" + Guid.NewGuid().ToString("N").Substring(0, 6);
            SetUpPage("ContractCategoryForm.aspx", "");
            try
            {
                HrWebUIV92.HumanManage.ContractCategoryForm page = new HrWebUIV92.HumanManage.ContractCategoryForm();
                StateBag state = (StateBag)typeof(Control).GetProperty("ViewState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                state["Mode"] = "Add";
                state["EM_ID"] = Guid.NewGuid().ToString();
                foreach (FieldInfo field in typeof(HrWebUIV92.HumanManage.ContractCategoryForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    if (new[] { typeof(TextBox), typeof(Literal), typeof(HtmlInputText), typeof(CheckBox) }.Contains(field.FieldType))
                        field.SetValue(page, Activator.CreateInstance(field.FieldType));
                Func<string, Control> control = name => (Control)typeof(HrWebUIV92.HumanManage.ContractCategoryForm)
                    .GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                ((TextBox)control("categoryName")).Text = "劳动合同";

                ((TextBox)control("txtCategoryNumber")).Text = number + ".";
                Call(page, "imgBtnSure_Click", null, EventArgs.Empty);
                Assert.Equal("pageReturnValue=false", ((Literal)control("lbscript")).Text);

                ((TextBox)control("txtCategoryNumber")).Text = number;
                Call(page, "imgBtnSure_Click", null, EventArgs.Empty);
                Assert.Equal("pageReturnValue=true;window.close()", ((Literal)control("lbscript")).Text);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
