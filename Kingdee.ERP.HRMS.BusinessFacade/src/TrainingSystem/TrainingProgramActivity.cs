using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 培训实施计划中的一项活动（TR_TrainingProgramActivity），只持有主键，属性每次读写数据库。
	/// </summary>
	public class TrainingProgramActivity
	{
		private Guid m_id;

		private TrainingProgramActivity(Guid id)
		{
			m_id = id;
		}

		/// <summary>
		/// 主键
		/// </summary>
		public Guid ID
		{
			get { return m_id; }
		}

		/// <summary>
		/// 培训项目
		/// </summary>
		public ActivityBase Project
		{
			get
			{
				TrainingProgramActivityDBInfo db = new TrainingProgramActivityDBInfo();
				return ActivityBase.GetActivityBase(db.GetProject(m_id));
			}
		}

		/// <summary>
		/// 活动开始时间
		/// </summary>
		public DateTime StartTime
		{
			get
			{
				TrainingProgramActivityDBInfo db = new TrainingProgramActivityDBInfo();
				return db.GetStartTime(m_id);
			}
			set
			{
				TrainingProgramActivityDBUpdate db = new TrainingProgramActivityDBUpdate();
				db.SetStartTime(m_id, value);
			}
		}

		/// <summary>
		/// 计划学时
		/// </summary>
		public int PlanHours
		{
			get
			{
				TrainingProgramActivityDBInfo db = new TrainingProgramActivityDBInfo();
				return db.GetPlanHours(m_id);
			}
			set
			{
				TrainingProgramActivityDBUpdate db = new TrainingProgramActivityDBUpdate();
				db.SetPlanHours(m_id, value);
			}
		}

		/// <summary>
		/// 活动状态
		/// </summary>
		public TrainingProgramActivityState Status
		{
			get
			{
				TrainingProgramActivityDBInfo db = new TrainingProgramActivityDBInfo();
				return (TrainingProgramActivityState)db.GetStatus(m_id);
			}
			set
			{
				TrainingProgramActivityDBUpdate db = new TrainingProgramActivityDBUpdate();
				db.SetStatus(m_id, (short)value);
			}
		}

		/// <summary>
		/// 从实施计划中删除本活动
		/// </summary>
		public void DeleteProgramActivity()
		{
			TrainingProgramActivityDBUpdate db = new TrainingProgramActivityDBUpdate();
			db.DeleteProgramActivity(m_id);
		}

		/// <summary>
		/// 按主键取活动；主键为空时返回 null。
		/// </summary>
		public static TrainingProgramActivity GetTrainingProgramActivity(Guid id)
		{
			if (id == Guid.Empty)
			{
				return null;
			}
			return new TrainingProgramActivity(id);
		}

		/// <summary>
		/// 实施计划的全部活动
		/// </summary>
		public static TrainingProgramActivityCollection GetTrainingProgramActivityList(Guid programid)
		{
			TrainingProgramActivityDBInfo db = new TrainingProgramActivityDBInfo();
			return new TrainingProgramActivityCollection(db.GetProgramActivityList(programid));
		}
	}

	/// <summary>
	/// 实施计划活动的状态
	/// </summary>
	public enum TrainingProgramActivityState
	{
		/// <summary>
		/// 编辑中（尚未转入培训计划）
		/// </summary>
		Editing = 0
	}
}
