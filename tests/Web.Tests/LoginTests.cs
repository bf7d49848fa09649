using System;
using System.Data;
using System.Web;
using HrWebUIV92;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// Sign-in through the login page's path: Login.SignIn → LoginInfo (account set, user, password)
    /// → LoginLib → the sign-in middleware's licence check.
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public void SignInRefusesAWrongPasswordAndStopsARightOneAtTheLicence()
        {
            string message;

            WebRequest.New();
            Assert.False(Login.SignIn("administrator", "wrong", 1, "zh-chs", "127.0.0.1_test", null, out message));
            Assert.Equal("登录密码错误。", message);

            // The right password passes the program's password check and reaches the middleware's
            // licence check, which finds no licence.
            WebRequest.New();
            Assert.False(Login.SignIn("administrator", "admin123", 1, "zh-chs", "127.0.0.1_test", null, out message));
            Assert.Equal("无法检测到K/3许可文件或加载错误", message);
        }

        /// <summary>
        /// Behind the licence check, which stays in force: LoginInfo.Login stops there, then what Login
        /// does after it runs (the workflow connection info, the permissions), for the administrator and
        /// for a common user tied to an employee who holds a position.
        /// </summary>
        [Theory]
        [InlineData("administrator", "admin123", "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0001", "00000000-0000-0000-0000-000000000000")]
        [InlineData("employee", "employee123", "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0002", "6c1e4a53-0b7e-4c2b-9d37-2b1f8e0a0301")]
        public void BehindTheLicenceTheSessionHoldsTheConnectionInfoAndPermissions(string account, string password, string userID, string employeeID)
        {
            HttpContext context = WebRequest.New();
            context.Session["CurrentLanguage"] = "zh-chs";
            LoginInfo login = new LoginInfo(account, password);
            login.AccountSetID = 1;
            login.LoginMode = LoginModeEnum.LoginDirect;
            login.LoginSystem = LoginSystemEnum.HRMS;
            login.Language = LoginInfo.ConvertStringToHrLanguageEnum("zh-chs");
            login.WorkStation = "127.0.0.1_test";
            Assert.False(login.Login());
            Assert.Contains("VerifyLoginCode", login.LoginException.StackTrace);

            context.Session["ConnectionString"] = login.ConnectionSql;
            login.SetWorkflowConnectInfo();
            login.SetPermissionSession();

            KDConnectionInfo info = (KDConnectionInfo)context.Session["ConnectionInfo"];
            Assert.Equal(userID, info.UserID);
            Assert.Equal(employeeID, info.EmployeeOrgInfo.EmployeeID);
            Assert.Equal(login.ConnectionSql, info.RepositoryConnInfo.ConnectionString);
            Assert.Equal(new Guid(userID), context.Session["UserID"]);
            DataTable permissions = (DataTable)context.Session["Permissions"];
            Assert.Single(permissions.Select("RightID = '9550955c-6e7d-47b7-8fbf-ea62570d5a3e'"));

            // The login log, as Login writes it next.
            LogApp app = new LogApp(LogType.System);
            app.UserAccount = login.UserAccount;
            app.Source = "登录";
            app.Message = "登录成功:" + login.ClientInfo;
            app.MessageType = EventLogEntryType.Information;
            app.WriteEventLog();

        }
}
}
