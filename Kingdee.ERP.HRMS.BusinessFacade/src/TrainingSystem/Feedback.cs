/*
 * Wraps one feedback record by its Guid and reads or writes each rating and the suggestion
 * straight through the data-access layer, with no values kept in memory. Every getter builds a new
 * FeedbackDBInfo and every setter a new FeedbackDBUpdate, each keyed by m_id, so each property
 * access is a separate database call. Outside this class, instances come from the static
 * GetFeedback or from AddFeedback, which inserts a record and wraps the Guid that the data layer
 * returns. Listing by plan and deleting by ID are also static and go straight to the data layer.
 */
using System;
using HRMSDbData = Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class Feedback
	{
		/// <summary>
		/// The only state is the record key that every property passes to the data layer. It is set
		/// once in the constructor and has no setter.
		/// </summary>
		private Guid m_id;
		/// <summary>
		/// The constructor is private, so callers get instances through GetFeedback, which is where
		/// the empty-Guid check lives.
		/// </summary>
		private Feedback (Guid id)
		{
			m_id = id;
		}
		/// <summary>
		/// ID
		/// </summary>
		public Guid ID
		{
			get { return m_id;}
		}
		public TrainingPlanActivity TrainingPlanActivity
		{
			get 
			{ 
				throw(new Exception("To be supplied"));
			}
		}
        /// <summary>
        /// 计划合理性
        /// </summary>
		public short RationalityOpinion
		{
			// Each read creates a fresh FeedbackDBInfo and fetches the value for m_id, so the
			// property always reflects what the data layer returns at that moment.
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetRationalityOpinion(m_id);}
			// Each write calls FeedbackDBUpdate for m_id immediately, with no save step, so
			// setting several ratings means several separate updates.
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetRationalityOpinion(m_id,value);}
		}
        /// <summary>
        /// 培训方法满意度
        /// </summary>
		public short TechingModeOpinion
		{
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetTechingModeOpinion(m_id);}
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetTechingModeOpinion(m_id,value);}
		}
        /// <summary>
        /// 时间设置满意度
        /// </summary>
		public short TrainingTimeOpinion
		{
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetTrainingTimeOpinion(m_id);}
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetTrainingTimeOpinion(m_id,value);}
		}
        /// <summary>
        /// 讲师理解度
        /// </summary>
		public short InstructorUnderstandLevel
		{
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetInstructorUnderstandLevel(m_id);}
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetInstructorUnderstandLevel(m_id,value);}
		}
        /// <summary>
        /// 语言表达清晰度
        /// </summary>
		public short InstructorExpressLevel
		{
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetInstructorExpressLevel(m_id);}
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetInstructorExpressLevel(m_id,value);}
		}
        /// <summary>
        /// 课堂控制力
        /// </summary>
		public short InstructorControlLevel
		{
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetInstructorControlLevel(m_id);}
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetInstructorControlLevel(m_id,value);}
		}
        /// <summary>
        /// 讲师对培训结果的评价
        /// </summary>
		public short InstructorResultOpinion
		{
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetInstructorResultOpinion(m_id);}
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetInstructorResultOpinion(m_id,value);}
		}
        /// <summary>
        /// 培训内容是否对自己有帮助
        /// </summary>
		public short ContentForMe
		{
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetContentForMe(m_id);}
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetContentForMe(m_id,value);}
		}
        /// <summary>
        /// 培训组织水平满意度
        /// </summary>
		public short OrganizedLevel
		{
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetOrganizedLevel(m_id);}
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetOrganizedLevel(m_id,value);}
		}
        /// <summary>
        /// 总体结果评价
        /// </summary>
		public short ResultOpinion
		{
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetResultOpinion(m_id);}
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetResultOpinion(m_id,value);}
		}
        /// <summary>
        /// 建议
        /// </summary>
		public string Suggestion
		{
			get { HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
				return db.GetSuggestion(m_id);}
			set { HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
				db.SetSuggestion(m_id,value);}
		}
		/// <summary>
		/// 获取Feedback
		/// </summary>
		/// <returns>Feedback</returns>
		public static Feedback GetFeedback(Guid id)
		{
			// An empty Guid yields null rather than a Feedback, so callers must check for null.
			// Any other Guid is wrapped here without a database lookup to confirm that the record
			// exists.
			if(id == Guid.Empty)
			{
				return null;
			}
			return new Feedback(id);
		}
		/// <summary>
		/// 获取Feedback列表
		/// </summary>
		public static FeedbackCollection GetFeedbackList(Guid planid)
		{
			// Reads the feedback rows for the given plan and hands the result to
			// FeedbackCollection, which builds the list.
			HRMSDbData.FeedbackDBInfo db = new HRMSDbData.FeedbackDBInfo();
			return new FeedbackCollection(db.GetFeedbackList(planid));
		}
		/// <summary>
        /// 添加Feedback
		/// </summary>
		/// <returns>Feedback</returns>
		public static Feedback AddFeedback(Guid itemid)
		{
			HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
			// The Guid returned by the insert goes through GetFeedback, so if AddFeedback returns
			// Guid.Empty the caller receives null instead of a Feedback.
			return GetFeedback(db.AddFeedback(itemid));
		}
		/// <summary>
		/// 删除Feedback
		/// </summary>
		public static void DeleteFeedback(Guid id)
		{
			HRMSDbData.FeedbackDBUpdate db = new HRMSDbData.FeedbackDBUpdate();
			// Deletes by ID only, and Feedback objects already holding that ID are not changed by
			// this call.
			db.DeleteFeedback(id);
		}
	}
}
