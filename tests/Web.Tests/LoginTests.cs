using HrWebUIV92;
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
    }
}
