using System;
using System.Data;
using System.Reflection;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// A new employee's password mail (EmployeeProvider.CreateEmployee, behind the licence check as EmployeeProviderTests runs
    /// it), switched on by the system setting MailPWD: it is sent from the admin mail of the mail settings page's row
    /// (RC_MailSetting, which the server reads as RC_SmtpAddress).
    /// </summary>
    public class PasswordMailTests
    {
        [Fact]
        public void PasswordMailNeedsTheAdminMailOfTheMailSettingsAndTheEmployeesMail()
        {
            DbUtils.ExecuteNonQuery("delete from HM_Employees where Name like '测K3丁%'");
            System.Environment.SetEnvironmentVariable("kingdeeVersion", "false");
            Client client = new Client();
            client.Session = new LoginSession { UserName = "k3test", Language = "CHS" };
            client.User = new User { UserName = "k3test" };
            client.HRUser = new Employee { HRUserID = Guid.NewGuid() };
            new BaseSetting().RegisterClient(client);
            string adminMail = Convert.ToString(DbUtils.ExecuteScalar("select AdminEmail from RC_MailSetting"));
            DbUtils.ExecuteNonQuery("update t_SystemProfile set FValue = '1' where FCategory = 'HRMS' and FKey = 'MailPWD'");
            try
            {
                DbUtils.ExecuteNonQuery("update RC_MailSetting set AdminEmail = ''");
                Assert.Equal("1", Create("测K3丁一"));
                DbUtils.ExecuteNonQuery("update RC_MailSetting set AdminEmail = 'hr@example.org'");
                Assert.Equal("2", Create("测K3丁二"));
            }
            finally
            {
                DbUtils.ExecuteNonQuery("update t_SystemProfile set FValue = '0' where FCategory = 'HRMS' and FKey = 'MailPWD'");
                DbUtils.ExecuteNonQuery("update RC_MailSetting set AdminEmail = '" + adminMail.Replace("'", "''") + "'");
            }
        }

        // The employee form's new row without a mail address, created as Insert does after its checks.
        private static string Create(string name)
        {
            DataTable dt = new DataTable();
            foreach (string column in new[] { "EM_ID", "Name", "IDCardID", "UniqueCertificateClass", "Account", "EnterDate" })
                dt.Columns.Add(column);
            dt.Rows.Add(Guid.NewGuid().ToString(), name, "", "1", "", "2024-03-01");
            EmployeeProvider provider = new EmployeeProvider();
            Employee emp = (Employee)Invoke(provider, "GetEmployee", dt.Rows[0]);
            emp.EmpWorkInfo = new EmployeeWorkInfoMaintain().GetEmployeeWorkInfo(dt.Rows[0]);
            return (string)Invoke(provider, "CreateEmployee", emp);
        }

        private static object Invoke(EmployeeProvider provider, string method, object arg)
        {
            return typeof(EmployeeProvider).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { arg.GetType() }, null).Invoke(provider, new[] { arg });
        }
    }
}
