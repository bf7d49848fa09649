using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Xunit;

// One test at a time: Mono (6.8) crashes now and then when several test threads load types at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Web.Tests
{
    /// <summary>
    /// A request of its own with an empty session, as the web host gives a page, against the database
    /// that scripts/test.sh starts (HR_DB_CONNECTION, which the sign-in middleware lists as account
    /// set 1) with the rows of db/schema/zz-login-data.sql.
    /// </summary>
    internal static class WebRequest
    {
        public static HttpContext New()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HR_DB_CONNECTION")))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            // The application's paths, which the web host sets and Mono's web settings (the cache
            // that LoginLib uses) read.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            // As the web program hands it in at start (Global.Application_Start): the log settings.
            LogApp.LogSetting = new LogSettingFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogSetting.xml"));
            HttpContext context = new HttpContext(
                new HttpRequest("login.aspx", "http://127.0.0.1/login.aspx", ""),
                new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(
                Guid.NewGuid().ToString("N"), new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
                20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            return context;
        }
    }
}
