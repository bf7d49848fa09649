using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_Attendee：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class AttendeeDBInfo : ItemDB
	{
		public bool GetHasLeave(Guid id)
		{
			return GetBool("TR_Attendee", id, "HasLeave");
		}

		public string GetAttendRecord(Guid id)
		{
			return GetString("TR_Attendee", id, "AttendRecord");
		}

		public string GetAttendMemo(Guid id)
		{
			return GetString("TR_Attendee", id, "AttendMemo");
		}

		public string GetMemo(Guid id)
		{
			return GetString("TR_Attendee", id, "Memo");
		}

		public string GetNote(Guid id)
		{
			return GetString("TR_Attendee", id, "Note");
		}

		public DateTime GetNoteLogTime(Guid id)
		{
			return GetDateTime("TR_Attendee", id, "NoteLogTime");
		}

		/// <summary>活动的与会人数。</summary>
		public int GetNumber(Guid planid)
		{
			return DbUtils.GetInt32Value(Scalar("SELECT COUNT(*) FROM TR_Attendee WHERE TrainingPlanActivityID = ?", planid), 0);
		}

		public Guid GetID(Guid planid, Guid empid)
		{
			return FirstID("SELECT ID FROM TR_Attendee WHERE TrainingPlanActivityID = ? AND EmpID = ?", planid, empid);
		}

		public bool HasEmpID(Guid planid, Guid empid)
		{
			return GetID(planid, empid) != Guid.Empty;
		}

		/// <summary>活动的与会人员（首列 EmpID）。</summary>
		public DataTable GetAttendees(Guid id)
		{
			return Select("SELECT EmpID FROM TR_Attendee WHERE TrainingPlanActivityID = ?", id);
		}

		/// <summary>onlyAttending 为真时只取未请假的与会人员。</summary>
		public DataTable GetAttendees(Guid id, bool onlyAttending)
		{
			return Select("SELECT EmpID FROM TR_Attendee WHERE TrainingPlanActivityID = ?" + (onlyAttending ? " AND COALESCE(HasLeave, 0) = 0" : ""), id);
		}

		public DataTable GetAttendeeList(Guid id)
		{
			return Select("SELECT ID FROM TR_Attendee WHERE TrainingPlanActivityID = ?", id);
		}

		/// <summary>公司（编码）的各培训计划活动的与会记录。</summary>
		public DataTable GetAttendeeList(string code)
		{
			return Select("SELECT TR_Attendee.ID FROM TR_Attendee INNER JOIN TR_TrainingPlanActivity ON TR_TrainingPlanActivity.ID = TR_Attendee.TrainingPlanActivityID WHERE TR_TrainingPlanActivity.CompanyCode = ?", code);
		}

		/// <summary>员工的培训记录。</summary>
		public DataTable GetEmpLogList(Guid empid)
		{
			return Select("SELECT ID FROM TR_Attendee WHERE EmpID = ?", empid);
		}

		public Guid GetEmpID(Guid id)
		{
			return GetGuid("TR_Attendee", id, "EmpID");
		}

		public Guid GetProject(Guid id)
		{
			return GetGuid("TR_Attendee", id, "TrainingPlanActivityID");
		}
	}

	/// <summary>
	/// 更新 TR_Attendee：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class AttendeeDBUpdate : ItemDB
	{
		public void SetHasLeave(Guid id, short value)
		{
			SetValue("TR_Attendee", id, "HasLeave", value);
		}

		public void SetAttendRecord(Guid id, string value)
		{
			SetValue("TR_Attendee", id, "AttendRecord", value);
		}

		public void SetAttendMemo(Guid id, string value)
		{
			SetValue("TR_Attendee", id, "AttendMemo", value);
		}

		public void SetMemo(Guid id, string value)
		{
			SetValue("TR_Attendee", id, "Memo", value);
		}

		public void SetNote(Guid id, string value)
		{
			SetValue("TR_Attendee", id, "Note", value);
		}

		public void SetNoteLogTime(Guid id, DateTime value)
		{
			SetValue("TR_Attendee", id, "NoteLogTime", value);
		}

		public void AddAttendee(Guid planid, Guid empid)
		{
			Insert("TR_Attendee", "TrainingPlanActivityID", planid, "EmpID", empid, "HasLeave", (short)0);
		}

		public void DeleteAttendee(Guid planid, Guid empid)
		{
			Run("DELETE FROM TR_Attendee WHERE TrainingPlanActivityID = ? AND EmpID = ?", planid, empid);
		}

		public void DeleteAttendee(Guid id)
		{
			Delete("TR_Attendee", id);
		}
	}
}
