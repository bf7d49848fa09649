using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Xunit;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class OrganizationTests
    {
        public OrganizationTests()
        {
            TestDatabase.Connect();
        }

        private static readonly DateTime Today = DateTime.Today;

        private static Guid CreatePosition(string suffix, out Guid department)
        {
            Guid group = BusinessGroup.Create("集团" + suffix, Today, "G" + suffix, Guid.Empty, Guid.Empty, "", "", "", "", Guid.Empty, Today, Today);
            Guid company = Company.Create(group, "公司", Today, "C1", Guid.Empty, Guid.Empty, "", "", "", Guid.Empty, Guid.Empty,
                "", "", "", "", "", "", Guid.Empty, "", Guid.Empty, Today, Today, Guid.Empty);
            department = Department.Create(company, "人事部", Today, Guid.Empty, "招聘", "", "D1", Guid.Empty, "", "", "", "",
                Guid.Empty, Today, Today, Guid.Empty);
            return Position.CreateWithDescription("专员", department, Guid.Empty, 1, Guid.Empty);
        }

        // As the organisation and personnel pages do it: a group, a company and a department are set up, a position is
        // made in the department, an employee is hired into it with a user account, signs in, and the position is quashed.
        [Fact]
        public void An_employee_is_hired_into_a_new_department_and_signs_in()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid department;
            Guid position = CreatePosition(suffix, out department);
            Department dept = (Department)OrganizationalUnit.GetOrganizationalUnit(department);
            Assert.Equal("人事部", dept.Name);
            Assert.Equal("G" + suffix + ".0001.0001", dept.Code);
            Assert.Equal(OrganizationalUnitCategory.Company, dept.Company.Category);
            Assert.Contains(dept.Company.SubDepartments.Cast<Department>(), d => d.ID == department);

            string account = "u" + suffix;
            Guid emid = Employee.Create(account, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "张三", "Code", "E" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);

            Employee employee = new Employee(emid);
            Assert.Equal("张三", employee.Name);
            Assert.Equal(position, employee.PrimaryPosition.ID);
            Assert.Equal(1, dept.EmployeeNum);
            Assert.Equal(1, new Position(position).Holders.Count);
            Assert.Equal(account, User.GetUserbyEmpid(emid).Single().Account);

            Assert.Equal((int)LoginRightsType.HRPassWord, User.GetLoginType(account));
            Assert.Equal("", User.Login(account, "secret", "", "", "", "zh-CHS"));
            Assert.NotEqual("", User.Login(account, "wrong", "", "", "", "zh-CHS"));
            // The pages' current employee, read for the signed-in name (its tinyint columns come back as byte).
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(account), new string[0]);
            Assert.Equal(emid, WebUtils.CurrentEmployee.ID);
            HttpContext.Current = null;

            new Position(position).Quash();
            Assert.DoesNotContain(Position.List().Cast<Position>(), p => p.ID == position);
        }

        // The headcount rule a page asks before adding someone to a position: a full position refuses an employee type
        // that counts toward headcount, and lets one that does not count (type 3, temporary) in.
        [Fact]
        public void A_full_position_refuses_one_more_counted_employee()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid department;
            Guid position = CreatePosition(suffix, out department);
            Assert.Equal("", Position.IsEnableToAddEmp(position, "", "1", ""));

            Employee.Create(null, null, new object[] { "Name", "李四", "Code", "F" + suffix }, 1, 0, Today, Today, Today, position,
                Guid.Empty, Today, Today, Today, Today, Today, Today);
            Assert.NotEqual("", Position.IsEnableToAddEmp(position, "", "1", ""));
            Assert.Equal("", Position.IsEnableToAddEmp(position, "", "3", ""));
        }

        // The appraisal pages' range (WebUtils.GetPermissionCode) of two rights whose position ranges are departments
        // of two companies: each department stands for its company, and the codes are comma-joined. An account with no
        // employee (administrator) has no right by HasPermission.
        [Fact]
        public void Two_rights_over_departments_give_their_companies_codes()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 6), other = Guid.NewGuid().ToString("N").Substring(0, 6);
            Guid department, otherDepartment;
            Guid position = CreatePosition(suffix, out department);
            CreatePosition(other, out otherDepartment);
            string account = "u" + suffix;
            Guid emid = Employee.Create(account, Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue("secret"),
                new object[] { "Name", "王五", "Code", "E" + suffix }, 1, 3, Today, Today.AddMonths(3), Today, position, Guid.Empty,
                Today, Today, Today, Today, Today, Today);
            Guid right = Guid.NewGuid(), otherRight = Guid.NewGuid();
            Grant(position, right, department);
            Grant(position, otherRight, otherDepartment);

            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(account), new string[0]);
            HttpContext.Current.Session["Permissions"] = Right.GetEmpRightRange(emid);
            Assert.Equal("G" + suffix + ".0001,G" + other + ".0001", WebUtils.GetPermissionCode(new[] { right, otherRight }));

            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("administrator"), new string[0]);
            Assert.False(WebUtils.HasPermission(right));
            HttpContext.Current = null;
        }

        private static void Grant(Guid position, Guid right, Guid unit)
        {
            DbUtils.RunCommand("INSERT INTO HRMS_Permissions (ID, Name, RightType) VALUES (?, '考核', 1)",
                DbUtils.MakeGuidInParam("ID", right));
            DbUtils.RunCommand("INSERT INTO HRMS_PositionRight (PositionID, RightID, FEnableDefaultRange) VALUES (?, ?, 0)",
                DbUtils.MakeGuidInParam("PositionID", position), DbUtils.MakeGuidInParam("RightID", right));
            DbUtils.RunCommand("INSERT INTO HRMS_PositionRight_Range (PositionID, RightID, Range) VALUES (?, ?, ?)",
                DbUtils.MakeGuidInParam("PositionID", position), DbUtils.MakeGuidInParam("RightID", right),
                DbUtils.MakeGuidInParam("Range", unit));
        }
    }
}
