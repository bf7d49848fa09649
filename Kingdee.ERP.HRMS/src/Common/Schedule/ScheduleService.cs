/*
 * Declares a job store: fetch a job by its Guid, add, update and remove jobs, record an error
 * message against a job, and list jobs.
 */
using System;
using System.Collections;

namespace Kingdee.ERP.HRMS.Common.Schedule
{
    /// <summary>
    /// Summary description for ScheduleService.
    /// </summary>
    public interface ScheduleService
    {
        JobEntry GetJob(Guid oid);

        void AddJob(JobEntry je);

        void RecordError(JobEntry je, string errorMessage);

        void UpdateJob(JobEntry je);

        void RemoveJob(JobEntry je);

        ArrayList ListJobs();
    }
}
