using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Xunit;

namespace Evaluation.Tests
{
    /// <summary>
    /// The units whose employees ClassCompetencySearch.aspx compares with their position's competency: the ranges
    /// (WebUtils.GetUserPermissionRanges) that the position of the signed-in employee is granted for the page's function,
    /// from the permissions the sign-in keeps in the session (Right.GetEmpRightRange).
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class ClassCompetencyRangeTests
    {
        private static readonly Guid Position = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201");
        private static readonly Guid Employee = new Guid("6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0301");

        [Fact]
        public void A_granted_range_gives_its_unit_code_and_no_grant_gives_none()
        {
            TestDatabase.Connect();
            Guid right = Guid.NewGuid(), unit = Guid.NewGuid();
            string code = "KC" + Guid.NewGuid().ToString("N").Substring(0, 6);
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID, FrameworkID) VALUES (?, ?, '课程部门', 1, 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B')",
                DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", code, 80));
            DbUtils.RunCommand("INSERT INTO HRMS_Permissions (ID, Name, RightType) VALUES (?, '培训课程', 1)", DbUtils.MakeGuidInParam("ID", right));
            DbUtils.RunCommand("INSERT INTO HRMS_PositionRight (PositionID, RightID, FEnableDefaultRange) VALUES (?, ?, 0)",
                DbUtils.MakeGuidInParam("PositionID", Position), DbUtils.MakeGuidInParam("RightID", right));
            DbUtils.RunCommand("INSERT INTO HRMS_PositionRight_Range (PositionID, RightID, Range) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("PositionID", Position), DbUtils.MakeGuidInParam("RightID", right), DbUtils.MakeGuidInParam("Range", unit));

            HttpContext context = new HttpContext(new HttpRequest("ClassCompetencySearch.aspx", "http://127.0.0.1/CMPManage/ClassCompetencySearch.aspx", ""),
                new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            context.Session["User"] = User.GetUser("employee");
            context.Session["Permissions"] = Right.GetEmpRightRange(Employee);

            Assert.Equal(new[] { code }, WebUtils.GetUserPermissionRanges(right));
            Assert.Empty(WebUtils.GetUserPermissionRanges(Guid.NewGuid()));
        }

        // The page's employee list (menuType=class) for a competency that a position in a granted unit requires: the
        // position's employee, assessed only in another competency, is listed with no actual level.
        [Fact]
        public void An_employee_assessed_only_in_other_competencies_is_listed_without_a_level()
        {
            TestDatabase.Connect();
            Guid right = new Guid("3ae8a387-bf49-42b4-a6f2-70951cfb54ba"), unit = Guid.NewGuid(), post = Guid.NewGuid(), employee = Guid.NewGuid();
            Guid competency = Guid.NewGuid(), other = Guid.NewGuid();
            string code = "KC" + Guid.NewGuid().ToString("N").Substring(0, 6);
            DbUtils.RunCommand("INSERT INTO ORG_Unit (ID, Code, Name, StatusID, FrameworkID) VALUES (?, ?, '课程部门', 1, 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B')",
                DbUtils.MakeGuidInParam("ID", unit), DbUtils.MakeNVarCharInParam("Code", code, 80));
            DbUtils.RunCommand("INSERT INTO ORG_Position (ID, Name, UnitID, IsDelete) VALUES (?, '课程专员', ?, 0)",
                DbUtils.MakeGuidInParam("ID", post), DbUtils.MakeGuidInParam("UnitID", unit));
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Status) VALUES (?, '素质甲', 1)", DbUtils.MakeGuidInParam("EM_ID", employee));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("EmID", employee), DbUtils.MakeGuidInParam("PositionID", post));
            DbUtils.RunCommand("INSERT INTO HR_CMP_PositionCompetency (ID, PositionID, CompetencyID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("PositionID", post), DbUtils.MakeGuidInParam("CompetencyID", competency));
            DbUtils.RunCommand("INSERT INTO HR_CMP_EmployeeCompetency (ID, EM_ID, CompetencyID) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", employee), DbUtils.MakeGuidInParam("CompetencyID", other));
            DbUtils.RunCommand("INSERT INTO HRMS_Permissions (ID, Name, RightType) SELECT ?, '班级素质', 1 WHERE NOT EXISTS (SELECT 1 FROM HRMS_Permissions WHERE ID = ?)",
                DbUtils.MakeGuidInParam("ID", right), DbUtils.MakeGuidInParam("ID2", right));
            DbUtils.RunCommand("INSERT INTO HRMS_PositionRight (PositionID, RightID, FEnableDefaultRange) SELECT ?, ?, 0 WHERE NOT EXISTS "
                + "(SELECT 1 FROM HRMS_PositionRight WHERE PositionID = ? AND RightID = ?)",
                DbUtils.MakeGuidInParam("PositionID", Position), DbUtils.MakeGuidInParam("RightID", right),
                DbUtils.MakeGuidInParam("PositionID2", Position), DbUtils.MakeGuidInParam("RightID2", right));
            DbUtils.RunCommand("INSERT INTO HRMS_PositionRight_Range (PositionID, RightID, Range) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("PositionID", Position), DbUtils.MakeGuidInParam("RightID", right), DbUtils.MakeGuidInParam("Range", unit));

            HrWebUIV92.CMPManage.ClassCompetencySearch page = new HrWebUIV92.CMPManage.ClassCompetencySearch();
            HttpContext context = new HttpContext(new HttpRequest("ClassCompetencySearch.aspx", "http://127.0.0.1/CMPManage/ClassCompetencySearch.aspx",
                "menuType=class&competencyId=" + competency), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            context.Session["User"] = User.GetUser("employee");
            context.Session["Permissions"] = Right.GetEmpRightRange(Employee);
            typeof(System.Web.UI.Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { context });
            DataTable list = (DataTable)typeof(HrWebUIV92.CMPManage.ClassCompetencySearch)
                .GetMethod("GetEmployeeDatasource", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);

            DataRow[] rows = list.Rows.Cast<DataRow>().Where(row => row["EM_ID"].ToString() == employee.ToString()).ToArray();
            Assert.Single(rows);
            Assert.Equal("素质甲", rows[0]["EName"]);
            Assert.Equal(DBNull.Value, rows[0]["RealLevelName"]);
        }
    }
}
