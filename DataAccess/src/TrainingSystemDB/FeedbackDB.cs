using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_Feedback：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class FeedbackDBInfo : ItemDB
	{
		public short GetInstructorResultOpinion(Guid id)
		{
			return GetShort("TR_Feedback", id, "InstructorResultOpinion");
		}

		public short GetContentForMe(Guid id)
		{
			return GetShort("TR_Feedback", id, "ContentForMe");
		}

		public short GetOrganizedLevel(Guid id)
		{
			return GetShort("TR_Feedback", id, "OrganizedLevel");
		}

		public short GetResultOpinion(Guid id)
		{
			return GetShort("TR_Feedback", id, "ResultOpinion");
		}

		public string GetSuggestion(Guid id)
		{
			return GetString("TR_Feedback", id, "Suggestion");
		}

		public short GetRationalityOpinion(Guid id)
		{
			return GetShort("TR_Feedback", id, "RationalityOpinion");
		}

		public short GetTechingModeOpinion(Guid id)
		{
			return GetShort("TR_Feedback", id, "TechingModeOpinion");
		}

		public short GetTrainingTimeOpinion(Guid id)
		{
			return GetShort("TR_Feedback", id, "TrainingTimeOpinion");
		}

		public short GetInstructorUnderstandLevel(Guid id)
		{
			return GetShort("TR_Feedback", id, "InstructorUnderstandLevel");
		}

		public short GetInstructorExpressLevel(Guid id)
		{
			return GetShort("TR_Feedback", id, "InstructorExpressLevel");
		}

		public short GetInstructorControlLevel(Guid id)
		{
			return GetShort("TR_Feedback", id, "InstructorControlLevel");
		}

		public DataTable GetFeedbackList(Guid planid)
		{
			return Select("SELECT ID FROM TR_Feedback WHERE TrainingPlanActivityID = ?", planid);
		}
	}

	/// <summary>
	/// 更新 TR_Feedback：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class FeedbackDBUpdate : ItemDB
	{
		public void SetInstructorResultOpinion(Guid id, short value)
		{
			SetValue("TR_Feedback", id, "InstructorResultOpinion", value);
		}

		public void SetContentForMe(Guid id, short value)
		{
			SetValue("TR_Feedback", id, "ContentForMe", value);
		}

		public void SetOrganizedLevel(Guid id, short value)
		{
			SetValue("TR_Feedback", id, "OrganizedLevel", value);
		}

		public void SetResultOpinion(Guid id, short value)
		{
			SetValue("TR_Feedback", id, "ResultOpinion", value);
		}

		public void SetSuggestion(Guid id, string value)
		{
			SetValue("TR_Feedback", id, "Suggestion", value);
		}

		public void SetRationalityOpinion(Guid id, short value)
		{
			SetValue("TR_Feedback", id, "RationalityOpinion", value);
		}

		public void SetTechingModeOpinion(Guid id, short value)
		{
			SetValue("TR_Feedback", id, "TechingModeOpinion", value);
		}

		public void SetTrainingTimeOpinion(Guid id, short value)
		{
			SetValue("TR_Feedback", id, "TrainingTimeOpinion", value);
		}

		public void SetInstructorUnderstandLevel(Guid id, short value)
		{
			SetValue("TR_Feedback", id, "InstructorUnderstandLevel", value);
		}

		public void SetInstructorExpressLevel(Guid id, short value)
		{
			SetValue("TR_Feedback", id, "InstructorExpressLevel", value);
		}

		public void SetInstructorControlLevel(Guid id, short value)
		{
			SetValue("TR_Feedback", id, "InstructorControlLevel", value);
		}

		public Guid AddFeedback(Guid itemid)
		{
			return Insert("TR_Feedback", "TrainingPlanActivityID", itemid);
		}

		public void DeleteFeedback(Guid id)
		{
			Delete("TR_Feedback", id);
		}
	}
}
