/*
 * Declares the work a scheduled job runs, given its JobEntry.
 */
namespace Kingdee.ERP.HRMS.Common.Schedule
{
    public interface IScheduledJob
    {
        void Execute(JobEntry job);
    }
}
