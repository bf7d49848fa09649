using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_PersonalApply：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class PersonalApplyDBInfo : ItemDB
	{
		public string GetContactMode(Guid id)
		{
			return GetString("TR_PersonalApply", id, "ContactMode");
		}

		public Guid GetApplicantID(Guid id)
		{
			return GetGuid("TR_PersonalApply", id, "Applicant");
		}

		public DateTime GetApplyTime(Guid id)
		{
			return GetDateTime("TR_PersonalApply", id, "ApplyTime");
		}

		public string GetMemo(Guid id)
		{
			return GetString("TR_PersonalApply", id, "Memo");
		}

		public short GetStatus(Guid id)
		{
			return GetShort("TR_PersonalApply", id, "Status");
		}

		public DateTime GetStartTime(Guid id)
		{
			return GetDateTime("TR_PersonalApply", id, "StartTime");
		}

		public DateTime GetEndTime(Guid id)
		{
			return GetDateTime("TR_PersonalApply", id, "EndTime");
		}

		public int GetPlanHours(Guid id)
		{
			return GetInt("TR_PersonalApply", id, "PlanHours");
		}

		public decimal GetCost(Guid id)
		{
			return GetDecimal("TR_PersonalApply", id, "Cost");
		}

		public string GetAddress(Guid id)
		{
			return GetString("TR_PersonalApply", id, "Address");
		}

		public string GetOrgan(Guid id)
		{
			return GetString("TR_PersonalApply", id, "Organ");
		}

		public bool HasProject(Guid projectid)
		{
			return Exists("SELECT COUNT(*) FROM TR_PersonalApply WHERE ActivityBaseID = ?", projectid);
		}

		public DataTable GetPersonalActivityList(Guid empid)
		{
			return Select("SELECT ID FROM TR_PersonalApply WHERE Applicant = ? AND COALESCE(IsCopy, 0) = 0 ORDER BY ApplyTime DESC", empid);
		}

		public Guid GetProject(Guid id)
		{
			return GetGuid("TR_PersonalApply", id, "ActivityBaseID");
		}
	}

	/// <summary>
	/// 更新 TR_PersonalApply：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class PersonalApplyDBUpdate : ItemDB
	{
		public void SetContactMode(Guid id, string value)
		{
			SetValue("TR_PersonalApply", id, "ContactMode", value);
		}

		public void SetApplicant(Guid id, Guid value)
		{
			SetValue("TR_PersonalApply", id, "Applicant", value);
		}

		public void SetApplyTime(Guid id, DateTime value)
		{
			SetValue("TR_PersonalApply", id, "ApplyTime", value);
		}

		public void SetMemo(Guid id, string value)
		{
			SetValue("TR_PersonalApply", id, "Memo", value);
		}

		public void SetStatus(Guid id, short value)
		{
			SetValue("TR_PersonalApply", id, "Status", value);
		}

		public void SetStartTime(Guid id, DateTime value)
		{
			SetValue("TR_PersonalApply", id, "StartTime", value);
		}

		public void SetEndTime(Guid id, DateTime value)
		{
			SetValue("TR_PersonalApply", id, "EndTime", value);
		}

		public void SetPlanHours(Guid id, int value)
		{
			SetValue("TR_PersonalApply", id, "PlanHours", value);
		}

		public void SetCost(Guid id, decimal value)
		{
			SetValue("TR_PersonalApply", id, "Cost", value);
		}

		public void SetAddress(Guid id, string value)
		{
			SetValue("TR_PersonalApply", id, "Address", value);
		}

		public void SetOrgan(Guid id, string value)
		{
			SetValue("TR_PersonalApply", id, "Organ", value);
		}

		public Guid AddPersonalApply(string subject, Guid categoryid)
		{
			Guid projectid = ActivityBaseDBUpdate.AddProject(subject, categoryid, null);
			return Insert("TR_PersonalApply", "ActivityBaseID", projectid, "ApplyTime", DateTime.Now, "Status", (short)0, "UpdateLog", 0, "IsCopy", 0);
		}

		public void DeletePersonalApply(Guid id)
		{
			Delete("TR_PersonalApply", id);
		}

		public void DeletePersonalApply(Guid id, Guid projectid)
		{
			Delete("TR_PersonalApply", id);
			ActivityBaseDBUpdate.DeleteProject(projectid);
		}
	}
}
