using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_TrainingRequirementActivity, TR_RequirementFeedback：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class TrainingRequirementActivityDBInfo : ItemDB
	{
		public string GetContactMode(Guid id)
		{
			return GetString("TR_TrainingRequirementActivity", id, "ContactMode");
		}

		public Guid GetForDept(Guid id)
		{
			return GetGuid("TR_TrainingRequirementActivity", id, "ForDept");
		}

		public DateTime GetStartTime(Guid id)
		{
			return GetDateTime("TR_TrainingRequirementActivity", id, "StartTime");
		}

		public short GetRequirementType(Guid id)
		{
			return GetShort("TR_TrainingRequirementActivity", id, "RequirementType");
		}

		public DateTime GetApplyTime(Guid id)
		{
			return GetDateTime("TR_TrainingRequirementActivity", id, "ApplyTime");
		}

		public string GetMemo(Guid id)
		{
			return GetString("TR_TrainingRequirementActivity", id, "Memo");
		}

		public short GetStatus(Guid id)
		{
			return GetShort("TR_TrainingRequirementActivity", id, "Status");
		}

		public Guid GetInformID(Guid id)
		{
			return GetGuid("TR_TrainingRequirementActivity", id, "InformID");
		}

		public string GetSuggestLecturer(Guid id)
		{
			return GetString("TR_TrainingRequirementActivity", id, "SuggestLecturer");
		}

		public string GetSuggestOrgan(Guid id)
		{
			return GetString("TR_TrainingRequirementActivity", id, "SuggestOrgan");
		}

		public DateTime GetSubmitTime(Guid id)
		{
			return GetDateTime("TR_RequirementFeedback", id, "SubmitTime");
		}

		public short GetFeedbackStatus(Guid id)
		{
			return GetShort("TR_RequirementFeedback", id, "FeedbackStatus");
		}

		public Guid GetDeptInformID(Guid id)
		{
			return GetGuid("TR_RequirementFeedback", id, "InformID");
		}

		public bool HasProject(Guid projectid)
		{
			return Exists("SELECT COUNT(*) FROM TR_TrainingRequirementActivity WHERE ActivityBaseID = ?", projectid);
		}

		public DataTable GetRequirementActivityList(Guid informid)
		{
			return Select("SELECT ID FROM TR_TrainingRequirementActivity WHERE InformID = ? AND COALESCE(IsCopy, 0) = 0 ORDER BY ApplyTime", informid);
		}

		public DataTable GetRequirementActivityList(Guid informid, Guid deptid)
		{
			return Select("SELECT ID FROM TR_TrainingRequirementActivity WHERE InformID = ? AND ForDept = ? AND COALESCE(IsCopy, 0) = 0 ORDER BY ApplyTime", informid, deptid);
		}

		/// <summary>部门尚未归入需求通知的需求。</summary>
		public DataTable GetRequirementActivityTempList(Guid deptid)
		{
			return Select("SELECT ID FROM TR_TrainingRequirementActivity WHERE ForDept = ? AND InformID IS NULL AND COALESCE(IsCopy, 0) = 0 ORDER BY ApplyTime", deptid);
		}

		public Guid GetProject(Guid id)
		{
			return GetGuid("TR_TrainingRequirementActivity", id, "ActivityBaseID");
		}

		/// <summary>部门对需求通知的反馈；没有时为 Guid.Empty。</summary>
		public Guid GetFeedback(Guid informid, Guid deptid)
		{
			return FirstID("SELECT ID FROM TR_RequirementFeedback WHERE InformID = ? AND DeptID = ?", informid, deptid);
		}

		public DataTable GetRequirementFeedbackList(Guid informid)
		{
			return Select("SELECT ID FROM TR_RequirementFeedback WHERE InformID = ?", informid);
		}

		public Guid GetDeptID(Guid id)
		{
			return GetGuid("TR_RequirementFeedback", id, "DeptID");
		}
	}

	/// <summary>
	/// 更新 TR_TrainingRequirementActivity, TR_RequirementFeedback：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class TrainingRequirementActivityDBUpdate : ItemDB
	{
		public void SetContactMode(Guid id, string value)
		{
			SetValue("TR_TrainingRequirementActivity", id, "ContactMode", value);
		}

		public void SetForDept(Guid id, Guid value)
		{
			SetValue("TR_TrainingRequirementActivity", id, "ForDept", value);
		}

		public void SetStartTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingRequirementActivity", id, "StartTime", value);
		}

		public void SetRequirementType(Guid id, short value)
		{
			SetValue("TR_TrainingRequirementActivity", id, "RequirementType", value);
		}

		public void SetApplyTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingRequirementActivity", id, "ApplyTime", value);
		}

		public void SetMemo(Guid id, string value)
		{
			SetValue("TR_TrainingRequirementActivity", id, "Memo", value);
		}

		public void SetStatus(Guid id, short value)
		{
			SetValue("TR_TrainingRequirementActivity", id, "Status", value);
		}

		public void SetInformID(Guid id, Guid value)
		{
			SetValue("TR_TrainingRequirementActivity", id, "InformID", value);
		}

		public void SetSuggestLecturer(Guid id, string value)
		{
			SetValue("TR_TrainingRequirementActivity", id, "SuggestLecturer", value);
		}

		public void SetSuggestOrgan(Guid id, string value)
		{
			SetValue("TR_TrainingRequirementActivity", id, "SuggestOrgan", value);
		}

		public void SetSubmitTime(Guid id, DateTime value)
		{
			SetValue("TR_RequirementFeedback", id, "SubmitTime", value);
		}

		public void SetFeedbackStatus(Guid id, short value)
		{
			SetValue("TR_RequirementFeedback", id, "FeedbackStatus", value);
		}

		public Guid AddRequirement(string subject, Guid categoryid)
		{
			return AddRequirement(subject, categoryid, (short)0);
		}

		/// <summary>新建需求（num 为需求类型）。</summary>
		public Guid AddRequirement(string subject, Guid categoryid, short num)
		{
			Guid projectid = ActivityBaseDBUpdate.AddProject(subject, categoryid, null);
			return Insert("TR_TrainingRequirementActivity", "ActivityBaseID", projectid, "RequirementType", num, "ApplyTime", DateTime.Now,
				"Status", (short)0, "UpdateLog", 0, "IsCopy", 0);
		}

		public void DeleteRequirement(Guid id)
		{
			Delete("TR_TrainingRequirementActivity", id);
		}

		public void DeleteRequirement(Guid id, Guid projectid)
		{
			Delete("TR_TrainingRequirementActivity", id);
			ActivityBaseDBUpdate.DeleteProject(projectid);
		}
	}
}
