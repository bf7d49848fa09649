using System;
using System.Data;
using System.Reflection;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.ServerCommon.Data;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// An employee added through EmployeeProvider.SaveEmployeeInfo, as DataTableSqlAccess hands it the employee form's row. The
    /// licence check (the granted employee count, asked of the account web service) stays in force: behind it, the steps that
    /// Insert takes after the check are run the same way.
    /// </summary>
    public class EmployeeProviderTests
    {
        private const string UnitID = "6c0b6d3e-0d4c-4f43-9a5e-0000000000c1";
        private const string PositionID = "8e2d8f50-2f6e-4165-9c70-0000000000c1";

        public EmployeeProviderTests()
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("HR_DB_CONNECTION")))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
        }

        private static DataTable NewEmployeeRow(Guid id, string name, string idCard)
        {
            DataTable dt = new DataTable();
            foreach (string column in new[] { "EM_ID", "Name", "IDCardID", "UniqueCertificateClass", "PositionID", "Account", "EnterDate" })
                dt.Columns.Add(column);
            dt.Rows.Add(id.ToString(), name, idCard, "1", PositionID, "", "2024-03-01");
            return dt;
        }

        private static object Call(EmployeeProvider provider, string method, params object[] args)
        {
            return typeof(EmployeeProvider).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
                Array.ConvertAll(args, a => a.GetType()), null).Invoke(provider, args);
        }

        // The deployment's setting (not linked with K/3 ERP users) and the signed-in client.
        private static void RegisterClient()
        {
            System.Environment.SetEnvironmentVariable("kingdeeVersion", "false");
            Client client = new Client();
            client.Session = new LoginSession { UserName = "k3test", Language = "CHS" };
            client.User = new User { UserName = "k3test" };
            client.HRUser = new Employee { HRUserID = Guid.NewGuid() };
            new BaseSetting().RegisterClient(client);
        }

        [Fact]
        public void EmployeeIsValidatedAndAddedBehindTheLicenceCheck()
        {
            DbUtils.ExecuteNonQuery("delete from HRMS_Users where FEmpID in (select EM_ID from HM_Employees where Name like '测K3丙%')");
            DbUtils.ExecuteNonQuery("delete from HM_Employees where Name like '测K3丙%'");
            DbUtils.ExecuteNonQuery("delete from ORG_Position_Employee where PositionID = '" + PositionID + "'");
            DbUtils.ExecuteNonQuery("delete from ORG_Position where ID = '" + PositionID + "'");
            DbUtils.ExecuteNonQuery("delete from ORG_Unit where ID = '" + UnitID + "'");
            DbUtils.ExecuteNonQuery("insert into ORG_Unit (ID, Code, Name, FullName, StatusID) values ('" + UnitID + "', 'KD01.K3TC', '测试丙部', '总公司_测试丙部', 1)");
            DbUtils.ExecuteNonQuery("insert into ORG_Position (ID, Name, UnitID, IsDelete, Number_, IsAllowExceed) values ('" + PositionID + "', '测试岗丙', '" + UnitID + "', 0, 1, 0)");
            RegisterClient();
            EmployeeProvider provider = new EmployeeProvider();

            // Through the save, a nameless row is refused and a named one stops at the licence check.
            DataTable rows = NewEmployeeRow(Guid.NewGuid(), "", "");
            provider.SaveEmployeeInfo(ref rows);
            Assert.Equal("职员姓名不能为空！", rows.Rows[0].RowError);
            Guid id = Guid.NewGuid();
            rows = NewEmployeeRow(id, "测K3丙一", "110105199003071234");
            provider.SaveEmployeeInfo(ref rows);
            Assert.NotEqual("", rows.Rows[0].RowError);
            Assert.Null(provider.GetEmployee(id));

            // Behind the check: the ID card is validated (number, area, birthday, check digit), the employee and the work info
            // at the position are created, and the full position refuses the next one.
            Employee emp = (Employee)Call(provider, "GetEmployee", rows.Rows[0]);
            emp.EmpWorkInfo = new EmployeeWorkInfoMaintain().GetEmployeeWorkInfo(rows.Rows[0]);
            Assert.Equal("职员的身份证号为非法证号", Call(provider, "ValidateEmployeeIDCardAndPassport", emp));
            emp.IDCardID = "110105199003071239";
            Assert.Equal("", Call(provider, "ValidateEmployeeIDCardAndPassport", emp));
            Assert.Equal(new DateTime(1990, 3, 7), emp.Birthday);
            Assert.Equal(SexCode.Male, emp.Gender);
            Assert.Equal("", new EmployeeWorkInfoMaintain().ValidateInsert(emp.EmpWorkInfo, emp.PositionID, emp.Birthday));
            Call(provider, "CreateEmployee", emp);
            new EmployeeWorkInfoMaintain().Create(emp, emp.PositionID);
            Assert.Equal("测K3丙一", provider.GetEmployee(id).Name);
            Assert.Equal(new DateTime(2024, 3, 1), new EmployeeWorkInfoMaintain().GetEmployeeWorkInfo(id).EnterDate);
            Assert.StartsWith("职位的编制", new EmployeeWorkInfoMaintain().ValidateInsert(emp.EmpWorkInfo, emp.PositionID, emp.Birthday));
            emp.EM_ID = Guid.NewGuid();
            Assert.Equal("填写的身份证号码是唯一标识且已经在系统中存在,不允许重复！", Call(provider, "ValidateEmployeeIDCardAndPassport", emp));
        }

        /// <summary>
        /// A new employee's password mail (CreateEmployee behind the licence check, as above), switched on by the system setting
        /// MailPWD: it is sent from the admin mail of the mail settings page's row (RC_MailSetting, which the server reads as
        /// RC_SmtpAddress); 1 without that mail, 2 without the employee's.
        /// </summary>
        [Fact]
        public void PasswordMailNeedsTheAdminMailOfTheMailSettingsAndTheEmployeesMail()
        {
            DbUtils.ExecuteNonQuery("delete from HM_Employees where Name like '测K3丁%'");
            RegisterClient();
            string adminMail = Convert.ToString(DbUtils.ExecuteScalar("select AdminEmail from RC_MailSetting"));
            DbUtils.ExecuteNonQuery("update t_SystemProfile set FValue = '1' where FCategory = 'HRMS' and FKey = 'MailPWD'");
            try
            {
                DbUtils.ExecuteNonQuery("update RC_MailSetting set AdminEmail = ''");
                Assert.Equal("1", CreateWithoutMail("测K3丁一"));
                DbUtils.ExecuteNonQuery("update RC_MailSetting set AdminEmail = 'hr@example.org'");
                Assert.Equal("2", CreateWithoutMail("测K3丁二"));
            }
            finally
            {
                DbUtils.ExecuteNonQuery("update t_SystemProfile set FValue = '0' where FCategory = 'HRMS' and FKey = 'MailPWD'");
                DbUtils.ExecuteNonQuery("update RC_MailSetting set AdminEmail = '" + adminMail.Replace("'", "''") + "'");
            }
        }

        /// <summary>
        /// A user without any data range for a menu: its unit filter finds no unit, and the employee list shows him only
        /// himself; a user linked to no employee, none.
        /// </summary>
        [Fact]
        public void UserWithoutDataRangeSeesNoUnitAndOnlyHimselfAmongEmployees()
        {
            Guid menuID = new Guid("5e8d1f1a-7b0c-4d52-a0f3-0000000000e1");
            Client client = new Client();
            client.Session = new LoginSession { UserName = "k3norange", Language = "CHS" };
            client.User = new User { UserName = "k3norange" };
            client.HRUser = new Employee { HRUserID = Guid.NewGuid(), EM_ID = Guid.NewGuid() };
            new BaseSetting().RegisterClient(client);

            string filter = HrmsPermissionDB.GetUserPermissionRangesAsSubSql(menuID);
            Assert.Equal(0, Convert.ToInt32(DbUtils.ExecuteScalar("select count(*) from Org_Unit where 1 = 1 " + filter)));
            Assert.Equal(" AND HM_Employees.EM_ID = '" + client.HRUser.EM_ID + "' ", new EmployeeProvider().GetUnitCodeSQL(new object[] { menuID }));

            client.HRUser = null;
            Assert.Equal(" AND HM_Employees.EM_ID = '" + Guid.Empty + "' ", new EmployeeProvider().GetUnitCodeSQL(new object[] { menuID }));
        }

        // The employee form's new row without a mail address, created as Insert does after its checks.
        private static string CreateWithoutMail(string name)
        {
            DataRow row = NewEmployeeRow(Guid.NewGuid(), name, "").Rows[0];
            EmployeeProvider provider = new EmployeeProvider();
            Employee emp = (Employee)Call(provider, "GetEmployee", row);
            emp.EmpWorkInfo = new EmployeeWorkInfoMaintain().GetEmployeeWorkInfo(row);
            return (string)Call(provider, "CreateEmployee", emp);
        }
    }
}
