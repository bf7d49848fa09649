using Kingdee.ERP.HRMS.Common.Schedule;

namespace Kingdee.ERP.HRMS.Workflow.JobScheduler.JobList
{
    /// <summary>
    /// 预警方案的调度文件
    /// </summary>
    public class PreviseSchemaJob : IScheduledJob
    {
        /// <summary>
        /// 执行调度的方法
        /// </summary>
        public void Execute(JobEntry job)
        {
        }
    }
}
