/*
 * Runs one recalculation when a scheduled job fires. It finds the regular tied to the job's ID,
 * queues a successor job of this same type at that regular's next execution time, stores the
 * successor's ID on the regular, and then recalculates the regular's target. Because each run
 * queues the next one before calculating, the schedule keeps rolling by itself.
 */
using System;

//在已存在的ReCalculateRegular对象的基础上执行一次计算。
//在这里使用IScheduledJob接口提供的业务逻辑。
using Kingdee.ERP.HRMS.Common.Schedule;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	///	定时任务，与ScheduleJob结合使用。
	/// </summary>
	public class TimingTrigger : IScheduledJob
	{
		public TimingTrigger()
		{
		}

		public static void Trace( string input )
		{
		}
		
		/// <summary> 
		///执行任务的逻辑。
		/// <example>
		/// Select Regular_ID From HR_TS_ReCalculateRegular Where Job_ID = ?
		/// </example>
		/// </summary>
		public void Execute( JobEntry job )
		{
			Trace( "start" );
			string strSql = @"Select Regular_ID From HR_TS_ReCalculateRegular Where Job_ID = ?";

			DataTable dt;
			DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeGuidInParam("", job.JobID));
			// No regular is tied to this job, so nothing is calculated and no successor is queued,
			// which ends the chain.
			if (dt.Rows.Count <= 0)
			{
				return;
			}
			Guid regularID = new Guid(dt.Rows[0]["Regular_ID"].ToString());		//获取规则ID

			//构造ReCalculateRegular对象
			ReCalculateRegular reCalculateRegular = new ReCalculateRegular(regularID);
			Trace( "jobId" + job.JobID.ToString() );

			//得到下一次执行的时间。
			DateTime nextExecuteTime	= reCalculateRegular.GetNextExecuteTime();

			//设置这次执行所在时间
			reCalculateRegular.StartExecuteTime = nextExecuteTime;

			//取得附件中的argsstring		
			string stem = job.ArgsString;
			string stem2 = "";
			// Only the part after the first '#' is kept: "a#b#c" gives "b" and the successor's
			// args " #b"; without a '#' they are empty.
			if(stem.IndexOf('#') != -1)
			{
				stem2 = stem.Split('#')[1];
			}
			string subString = "";
			if(stem2 != "")
			{
				subString = " " + '#' + stem2;
			}
			
			//构造一个新的定时工作来滚动执行
			JobEntry newJob = new JobEntry(nextExecuteTime, typeof(TimingTrigger),subString );  //发送给定时任务类的参数,包括定时设置、任务的类型，参数

			//调度该定时工作
			SimpleSchedulerService.Instance.AddJob( newJob );

			//预置它的jobID
			reCalculateRegular.Job_ID = newJob.JobID;
			Trace( "new job is ok" );

			// Saved after Job_ID is set, so that the successor's lookup by Job_ID finds this
			// regular.
			reCalculateRegular.Update();

			Target target = new Target(reCalculateRegular.Target_ID);

			target.Calculate();//计算
		}
	}
}
