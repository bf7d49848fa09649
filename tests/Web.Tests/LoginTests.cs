using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using HrWebUIV92;
using Xunit;

// One test at a time: Mono (6.8) crashes now and then when several test threads load types at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Web.Tests
{
    /// <summary>
    /// Sign-in through the login page's path (Login.SignIn → LoginInfo → LoginLib → the sign-in
    /// middleware), against the database that scripts/test.sh starts (HR_DB_CONNECTION) with the rows
    /// of db/schema/zz-login-data.sql.
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public void SignInRefusesAWrongPasswordAndStopsARightOneAtTheLicence()
        {
            string message;

            NewRequest();
            Assert.False(Login.SignIn("administrator", "wrong", 1, "zh-chs", "127.0.0.1_test", null, out message));
            Assert.Equal("登录密码错误。", message);

            // The right password passes the program's password check and reaches the middleware's
            // licence check, which finds no licence.
            NewRequest();
            Assert.False(Login.SignIn("administrator", "admin123", 1, "zh-chs", "127.0.0.1_test", null, out message));
            Assert.Equal("无法检测到K/3许可文件或加载错误", message);
        }

        /// <summary>A request of its own, with an empty session, as the web host gives the page.</summary>
        private static void NewRequest()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HR_DB_CONNECTION")))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            // The application's paths, which the web host sets and Mono's web settings (the cache
            // that LoginLib uses) read.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            HttpContext context = new HttpContext(
                new HttpRequest("login.aspx", "http://127.0.0.1/login.aspx", ""),
                new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(
                Guid.NewGuid().ToString("N"), new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
                20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
        }
    }
}
