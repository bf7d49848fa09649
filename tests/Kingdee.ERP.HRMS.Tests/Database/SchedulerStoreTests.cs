using System;
using System.Collections;
using System.Linq;
using Kingdee.ERP.HRMS.Common.Schedule;
using Xunit;

namespace Kingdee.ERP.HRMS.Tests.Database
{
    /// <summary>The job store of the scheduler (JobEntryFactory through DbHelper and DbUtils).</summary>
    [Collection(TestDatabase.Collection)]
    public class SchedulerStoreTests
    {
        [Fact]
        public void JobsAreSavedReadUpdatedListedAndRemoved()
        {
            TestDatabase.Connect();
            SimpleSchedulerService store = SimpleSchedulerService.Instance;
            JobEntry job = new JobEntry(new DateTime(2026, 3, 4, 5, 6, 7), typeof(SimpleJob), "<args a='1'/>", 2);

            store.AddJob(job);
            JobEntry read = store.GetJob(job.JobID);
            Assert.Equal(job.JobID, read.JobID);
            Assert.Equal(job.TaskName, read.TaskName);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), read.StartAtTime);
            Assert.Equal("<args a='1'/>", read.ArgsString);
            Assert.Equal(2, read.Priority);

            // Save of a known job (count(*) read back as int) updates it instead of inserting.
            job.ArgsString = "changed";
            store.UpdateJob(job);
            Assert.Equal("changed", store.GetJob(job.JobID).ArgsString);

            JobEntry first = new JobEntry(new DateTime(2026, 3, 4), typeof(SimpleJob), "first", 1);
            store.AddJob(first);
            Guid[] mine = store.ListJobs().Cast<JobEntry>().Select(j => j.JobID).Where(id => id == job.JobID || id == first.JobID).ToArray();
            Assert.Equal(new[] { first.JobID, job.JobID }, mine);

            store.RemoveJob(job);
            store.RemoveJob(first.JobID);
            Assert.Null(store.GetJob(job.JobID));
        }
    }
}
