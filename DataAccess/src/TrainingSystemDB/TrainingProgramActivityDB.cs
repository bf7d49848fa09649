using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_TrainingProgramActivity：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class TrainingProgramActivityDBInfo : ItemDB
	{

		public bool HasProject(Guid projectid)
		{
			return Exists("SELECT COUNT(*) FROM TR_TrainingProgramActivity WHERE ActivityBaseID = ?", projectid);
		}

		/// <summary>项目尚未按此来源导入该实施计划时为真。</summary>
		public bool HasNoImport(Guid programid, Guid projectid, short type)
		{
			return !Exists("SELECT COUNT(*) FROM TR_TrainingProgramActivity WHERE TrainingProgramID = ? AND ActivityBaseID = ? AND FromSource = ?", programid, projectid, type);
		}

		public DataTable GetProgramActivityList(Guid programid)
		{
			return Select("SELECT ID FROM TR_TrainingProgramActivity WHERE TrainingProgramID = ? ORDER BY StartTime", programid);
		}

		public Guid GetProject(Guid id)
		{
			return GetGuid("TR_TrainingProgramActivity", id, "ActivityBaseID");
		}

		public Guid GetTrainingProgramID(Guid id)
		{
			return GetGuid("TR_TrainingProgramActivity", id, "TrainingProgramID");
		}

		public DateTime GetStartTime(Guid id)
		{
			return GetDateTime("TR_TrainingProgramActivity", id, "StartTime");
		}

		public DateTime GetAlertTime(Guid id)
		{
			return GetDateTime("TR_TrainingProgramActivity", id, "AlertTime");
		}

		public int GetPlanHours(Guid id)
		{
			return GetInt("TR_TrainingProgramActivity", id, "PlanHours");
		}

		public short GetStatus(Guid id)
		{
			return GetShort("TR_TrainingProgramActivity", id, "Status");
		}

		public short GetFromSource(Guid id)
		{
			return GetShort("TR_TrainingProgramActivity", id, "FromSource");
		}

		public string GetMemo(Guid id)
		{
			return GetString("TR_TrainingProgramActivity", id, "Memo");
		}
	}

	/// <summary>
	/// 更新 TR_TrainingProgramActivity：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class TrainingProgramActivityDBUpdate : ItemDB
	{

		public void AddProgramActivity(Guid programid, Guid projectid, short type)
		{
			AddProgramActivity(programid, projectid, type, DateTime.MinValue, DateTime.MinValue);
		}

		public void AddProgramActivity(Guid programid, Guid projectid, short type, DateTime startTime, DateTime alertTime)
		{
			Insert("TR_TrainingProgramActivity", "TrainingProgramID", programid, "ActivityBaseID", projectid, "FromSource", type,
				"StartTime", startTime, "AlertTime", alertTime, "PlanHours", 0, "Status", (short)0, "UpdateLog", 0, "IsCopy", 0);
		}

		public void DeleteProgramActivity(Guid id)
		{
			Delete("TR_TrainingProgramActivity", id);
		}

		public void SetStartTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingProgramActivity", id, "StartTime", value);
		}

		public void SetAlertTime(Guid id, DateTime value)
		{
			SetValue("TR_TrainingProgramActivity", id, "AlertTime", value);
		}

		public void SetPlanHours(Guid id, int value)
		{
			SetValue("TR_TrainingProgramActivity", id, "PlanHours", value);
		}

		public void SetStatus(Guid id, short value)
		{
			SetValue("TR_TrainingProgramActivity", id, "Status", value);
		}

		public void SetMemo(Guid id, string value)
		{
			SetValue("TR_TrainingProgramActivity", id, "Memo", value);
		}
	}
}
