using System;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.SessionState;

namespace Report.Tests
{
    /// <summary>
    /// Points DbUtils at the PostgreSQL database that scripts/test.sh starts (scripts/db.sh), through
    /// the thread's "ConnectionString" slot that WebDbSetting reads.
    /// </summary>
    internal static class TestDatabase
    {
        /// <summary>The database tests run one after the other.</summary>
        public const string Collection = "ReportDatabase";

        public static void Connect()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
        }

        /// <summary>A request of the signed-in account with its session, as the report pages run (WebUtils.CurrentUser, Session).</summary>
        public static void SignIn(string account)
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(account), new string[0]);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        }
    }
}
