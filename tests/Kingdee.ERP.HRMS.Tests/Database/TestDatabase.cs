using System;
using System.Threading;
using Xunit;

// The tests of this assembly run one at a time: Mono (6.8) crashes now and then when several test
// threads load types at once (seen here while Npgsql and the program's assemblies were loading).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kingdee.ERP.HRMS.Tests.Database
{
    /// <summary>
    /// Points DbUtils at the PostgreSQL database that scripts/test.sh starts (scripts/db.sh), through
    /// the thread's "ConnectionString" slot that WebDbSetting reads.
    /// </summary>
    internal static class TestDatabase
    {
        /// <summary>The database tests share one collection.</summary>
        public const string Collection = "Database";

        public static string Connect()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            Thread.SetData(Thread.GetNamedDataSlot("ConnectionString"), cs);
            return cs;
        }
    }
}
