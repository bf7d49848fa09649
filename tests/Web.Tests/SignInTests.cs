using System;
using System.Web;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The sign-in to the middleware as LoginLib does it for the login (account set from GetAccts,
    /// the session's connection and language): the account's password is checked, then the licence.
    /// </summary>
    public class SignInTests
    {
        [Fact]
        public void MiddlewareSignInRefusesAWrongPasswordAndFindsNoLicenceForARightOne()
        {
            HttpContext context = WebRequest.New();
            AccountCollection accounts = new LoginLib().GetAccts("", "");
            context.Session["ConnectionString"] = accounts[0].ConnectString;
            context.Session["CurrentLanguage"] = "en";

            Exception wrong = Assert.Throws<Exception>(() => new LoginLib().Login("1", "127.0.0.1_test", "administrator", "wrong", "gr"));
            Assert.Equal("Logon record does not exist", wrong.Message);

            Exception right = Assert.Throws<Exception>(() => new LoginLib().Login("1", "127.0.0.1_test", "administrator", "admin123", "gr"));
            Assert.Equal("Cannot find encryption card or mistake in loading", right.Message);
        }
    }
}
