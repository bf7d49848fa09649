using System;
using System.Threading;

namespace Message.Tests
{
    /// <summary>
    /// Points DbUtils at the PostgreSQL database that scripts/test.sh starts (scripts/db.sh), through
    /// the thread's "ConnectionString" slot that WebDbSetting reads.
    /// </summary>
    internal static class TestDatabase
    {
        /// <summary>The database tests run one after the other.</summary>
        public const string Collection = "Database";

        public static void Connect()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
            // As the web program hands it in at start: the log settings of the web root.
            Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp.LogSetting = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogSettingFile(
                System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogSetting.xml"));
        }
    }
}
