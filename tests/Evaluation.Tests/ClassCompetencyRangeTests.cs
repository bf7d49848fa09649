using System;
using System.IO;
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
    }
}
