/*
 * A handle for one training program that holds only its Guid. Each property getter and setter
 * calls TrainingProgramDBInfo or TrainingProgramDBUpdate directly, so nothing is cached and every
 * read queries the data layer. Static methods create handles, list programs by company and status,
 * create and drop programs, and fetch last training times. The import methods pull activities from
 * another project through the activity data-access classes.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 培训项目
	/// </summary>
	public class TrainingProgram
	{
		#region 私有变量
		
		/// <summary>
		/// 标示
		/// </summary>
		private Guid m_id;

		#endregion
		
		#region 构造函数

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id">标示</param>
		private TrainingProgram(Guid id)
		{
			// The id is the only state, and it is not checked against stored programs.
			m_id = id;
		}

		#endregion

		#region 公有属性
		
		/// <summary>
		/// 标示
		/// </summary>
		public Guid ID
		{
			get 
			{ 
				return m_id;
			}
		}
		
        /// <summary>
        /// 培训项目活动
        /// </summary>
		public TrainingProgramActivityCollection TrainingProgramActivitys
		{
			get 
			{ 
				throw new Exception("To be supplied");
			}
		}
        
		/// <summary>
		/// 公司代码
		/// </summary>
		public string CompanyCode
		{
			get 
			{
				TrainingProgramDBInfo dbInfo = new TrainingProgramDBInfo();
				// Each read creates a new data-access object and queries by m_id.
				return dbInfo.GetCompanyCode(m_id);
			}
		}
        
		/// <summary>
		/// 预算
		/// </summary>
		public float Budget 
		{
			get 
			{ 
				throw new Exception("To be supplied");
			}
		}
        
		/// <summary>
		/// 总课时
		/// </summary>
		public int TotalHours 
		{
			get 
			{ 
				throw new Exception("To be supplied");
			}
		}

		/// <summary>
		/// 培训项目开始时间
		/// </summary>
		public DateTime StartTime
		{
			get
			{
				TrainingProgramDBInfo dbInfo = new TrainingProgramDBInfo();
				return dbInfo.GetStartTime(m_id);
			}
			set 
			{
				TrainingProgramDBUpdate dbUpdate = new TrainingProgramDBUpdate();
				dbUpdate.SetStartTime(m_id,value);
			}
		}


		/// <summary>
		/// 结束日期
		/// </summary>
		public DateTime EndTime
		{
			get
			{
				TrainingProgramDBInfo dbInfo = new TrainingProgramDBInfo();
				return dbInfo.GetEndTime(m_id);
			}
			set 
			{
				TrainingProgramDBUpdate dbUpdate = new TrainingProgramDBUpdate();
				dbUpdate.SetEndTime(m_id,value);
			}
		}
		
		/// <summary>
		/// 项目计划起止时间 
		/// </summary>
		public string Period
		{
			get
			{
                string strPeriod;
				// StartTime and EndTime each perform their own lookup.
				DateTime dtstart=StartTime;
				DateTime dtend=EndTime;
				// Month and day are not zero-padded, giving the form "[Y.M.D--Y.M.D]"; a day of 5
				// prints as "5", not "05".
				strPeriod = "[" + dtstart.Year.ToString() + "." + dtstart.Month.ToString() + "." + 
					dtstart.Day.ToString() + "--" + dtend.Year.ToString() + "." + 
					dtend.Month.ToString() + "." + dtend.Day.ToString() + "]";
				return strPeriod;
			}
		}
        
		/// <summary>
		/// 课程消息确认截止日期
		/// </summary>
		public DateTime AcceptTime
		{
			get 
			{
				TrainingProgramDBInfo dbInfo = new TrainingProgramDBInfo();
				return dbInfo.GetAcceptTime(m_id);
			}
			set 
			{
				TrainingProgramDBUpdate dbUpdate = new TrainingProgramDBUpdate();
				dbUpdate.SetAcceptTime(m_id,value);
			}
		}
        
		/// <summary>
		/// 培训项目状态
		/// </summary>
		public AuditStatus Status
		{
			get 
			{
				TrainingProgramDBInfo dbInfo = new TrainingProgramDBInfo();
				// Enum.ToObject maps the stored number onto AuditStatus without checking that the
				// value is defined in the enum.
				return (AuditStatus)Enum.ToObject(typeof(AuditStatus), dbInfo.GetStatus(m_id));
			}
			set 
			{
				TrainingProgramDBUpdate dbUpdate = new TrainingProgramDBUpdate();
				// The status is stored as a short, matching how the getter reads it back.
				dbUpdate.SetStatus(m_id,(short)value);
			}
		}
		#endregion

        #region 公有方法
        #region 导入

        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="projectid">项目对象标识</param>
        /// <param name="type">导入类型</param>
        public bool HasNoImport(Guid projectid, Type type)
		{
			TrainingProgramActivityDBInfo dbInfo = new TrainingProgramActivityDBInfo();
			// Passes this program's id, the source project and the numeric import type; the data
			// layer decides the result.
			return dbInfo.HasNoImport(m_id,projectid,(short)type);
		}

		/// <summary>
		/// 导入
		/// </summary>
		/// <param name="projectid">项目对象标识</param>
		/// <param name="type">导入类型</param>
		public void ImportData(Guid projectid, Type type)
		{
			TrainingProgramActivityDBUpdate dbUpdate = new TrainingProgramActivityDBUpdate();
			// In this overload the data layer supplies the activity times; the overload below
			// passes the caller's start and alert times instead.
			dbUpdate.AddProgramActivity(m_id,projectid,(short)type);
		}
		/// <summary>
		/// 导入(用户输入活动时间)
		/// </summary>
		/// <param name="projectid">项目对象标识</param>
		/// <param name="type">导入类型</param>
		/// <param name="startTime">活动开始时间</param>
		/// <param name="alertTime">活动提示时间</param>
		public void ImportData(
			Guid projectid, 
			Type type,
			DateTime startTime,
			DateTime alertTime
			)
		{
			TrainingProgramActivityDBUpdate dbUpdate = new TrainingProgramActivityDBUpdate();
			dbUpdate.AddProgramActivity(
				m_id,
				projectid,
				(short)type,
				startTime,
				alertTime
				);
		}
		#endregion

		#region 静态工厂方法
		
		/// <summary>
		/// 根据标示，获取培训项目
		/// </summary>
		/// <param name="id">标示</param>
		/// <returns>培训项目</returns>
		public static TrainingProgram GetTrainingProgram(Guid id)
		{
			// Guid.Empty gives null; any other id gets a handle without checking that the program
			// exists.
			if (id == Guid.Empty)
			{
				return null;
			}
			
			return new TrainingProgram(id);
		}
        
		/// <summary>
		/// 获取培训项目，按公司分组
		/// </summary>
		/// <param name="code">公司代码</param>
		/// <returns>培训项目集合</returns>
		public static TrainingProgramCollection GetTrainingPrograms(string code)
		{
			TrainingProgramDBInfo dbInfo = new TrainingProgramDBInfo();
			return new TrainingProgramCollection(dbInfo.GetTrainingPrograms(code));
		}

		/// <summary>
		/// 根据公司代码、状态获取培训项目集合
		/// </summary>
		/// <param name="code">公司代码</param>
		/// <param name="status">审批状态</param>
		/// <returns>培训项目集合</returns>
		public static TrainingProgramCollection GetTrainingPrograms(string code, AuditStatus status) 
		{
			TrainingProgramDBInfo dbInfo = new TrainingProgramDBInfo();
			return new TrainingProgramCollection(dbInfo.GetTrainingPrograms(code, (short)status));
		}

		/// <summary>
		/// 创建培训项目
		/// </summary>
		/// <param name="code">公司代码</param>
        /// <param name="StartTime">培训开始时间</param>
        /// <param name="EndTime">培训结束时间</param>
		/// <returns>标示</returns>
		public static Guid CreateTrainingProgram(string code, DateTime StartTime, DateTime EndTime)
		{
			TrainingProgramDBUpdate dbUpdate = new TrainingProgramDBUpdate();
			// Returns the new program's id from the data layer; pass it to GetTrainingProgram to
			// get a handle.
			return dbUpdate.CreateTrainingProgram(code, StartTime, EndTime);
		}

		/// <summary>
		/// 删除该培训项目
		/// </summary>
		/// <param name="id"></param>
		public static void DropTrainingProgram(Guid id)
		{
			// Activities are deleted one at a time before the program row. If one deletion throws,
			// the program row and the remaining activities stay.
			TrainingProgramActivityCollection acs = TrainingProgramActivity.GetTrainingProgramActivityList(id);
			foreach(TrainingProgramActivity ac in acs)
			{
				ac.DeleteProgramActivity();
			}
				TrainingProgramDBUpdate dbUpdate = new TrainingProgramDBUpdate();
				dbUpdate.DropTrainingProgram(id);
		}

		/// <summary>
		/// 获取最后一次培训的时间
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static DateTime GetLastTime(string code)
		{
			TrainingProgramDBInfo dbInfo = new TrainingProgramDBInfo();

			return dbInfo.GetLastTime(code);
		}

		/// <summary>
		/// Forwards code, id, dt and type unchanged to the data layer's overload.
		/// </summary>
		public static DateTime GetLastTime(string code, Guid id, DateTime dt, int type)
		{
			TrainingProgramDBInfo dbInfo = new TrainingProgramDBInfo();

			return dbInfo.GetLastTime(code, id, dt, type);
		}

		#endregion

		#endregion
	}
}
