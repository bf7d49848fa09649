/*
 * Runs as a single-machine job scheduler, reached through the lazily created Instance. Init makes
 * sure the Windows service named by SERVICE_NAME is running. Job storage is handed to
 * JobEntryFactory: AddJob and UpdateJob both call Save, and the two RemoveJob overloads delete by
 * entity or by id. RecordError, Shutdown and Run do nothing.
 */
using System;
using System.Collections;
using System.ServiceProcess ;

using Kingdee.ERP.HRMS.Data ;

namespace Kingdee.ERP.HRMS.Common.Schedule
{
	/// <summary> 
	/// 单机环境下的任务管理器
	/// </summary> 
	public class SimpleSchedulerService : ScheduleService
	{
		public const string SERVICE_NAME = "HrJobProcess";

		public static string ConnectString;
		private static SimpleSchedulerService schedulerService = null;

		private SimpleSchedulerService()
		{
		}

		public static SimpleSchedulerService Instance
		{
			get
			{
				// Because the constructor is private, this property is the only way to obtain an
				// instance from outside the class.
				if(schedulerService == null)
				{
					schedulerService = new SimpleSchedulerService();
				}
				return schedulerService;
			}
			
		}

		/// <summary> 
		/// 当前环境的数据连接串
		/// </summary> 
		public string ConnectionString
		{
			get
			{
				// Reads DbUtils.ConnectionString on every access; the static ConnectString field
				// is separate and is not consulted here.
				return DbUtils.ConnectionString;			
			}
		}
		

		public virtual void Init()
		{
			//启动JobService
			ServiceController ctrl = new ServiceController(SERVICE_NAME);
			// Only a stopped or stopping service is started; one that is already running or
			// starting is left alone.
			if((ctrl.Status == ServiceControllerStatus.Stopped) || (ctrl.Status == ServiceControllerStatus.StopPending))
			{
				ctrl.Start();
			}
		}
		public virtual void RecordError(JobEntry je, string errorMessage)
		{
			//不报错
		}

		/// <summary> 
		/// 关闭。
		/// </summary> 
		/// 
		public virtual void Shutdown()
		{

		}

		/// <summary> 
		/// 根据Job的唯一标识，返回Job实体
		/// </summary> 
		/// 
		public virtual JobEntry GetJob(Guid oid)
		{
			return JobEntryFactory.GetJobEntry(oid);						
		}
		/// <summary> 
		/// 新增对象
		/// </summary> 
		/// 
		public virtual void AddJob(JobEntry je)
		{
			JobEntryFactory.Save(je);
		}

		/// <summary> 
		/// 删除对象
		/// </summary> 
		/// 
		public virtual void RemoveJob(JobEntry je)
		{
			JobEntryFactory.Delete(je);
		}
		/// <summary> 
		/// 删除对象
		/// </summary> 
		/// 
		public virtual void RemoveJob(Guid jobID)
		{
			JobEntryFactory.Delete(jobID);
		}
		/// <summary> 
		/// 修改对象
		/// </summary> 
		/// 
		public virtual void UpdateJob(JobEntry je)
		{
			JobEntryFactory.Save(je);
		}

		/// <summary> 
		/// 获取Job列表
		/// </summary> 
		/// 
		public virtual ArrayList ListJobs()
		{
			return JobEntryFactory.List();
		}

		public void Run()
		{
		}	
	}
}
