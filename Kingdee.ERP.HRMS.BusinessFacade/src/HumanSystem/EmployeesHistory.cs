/*
 * Scheduled job that processes employee history data for the lower-cased system language, then
 * re-queues itself with the shared scheduler.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Common.Schedule;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.Common;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	public class EmployeesHistory:IScheduledJob
	{
		public void Execute(JobEntry job)
		{

			string Lcid= SystemVersion.GetLanguage().ToLower();
            EmployeesHistoryDB.DealEmployeeHistoryData(Lcid);



			DateTime _time = DateTime.Now;
			// Midnight on the first of next month: a run on 15 March yields 1 April.
			DateTime tCur = new DateTime(_time.Year,DateTime.Now.Month,1).AddMonths(1);
			JobEntry jobAcc = new JobEntry(tCur, this.GetType(), string.Empty, 1);
			SimpleSchedulerService.Instance.AddJob(jobAcc);
		}
	}

}
