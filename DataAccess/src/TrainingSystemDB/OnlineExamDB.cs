using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_OnlineExam：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class OnlineExamDBInfo : ItemDB
	{
		public short GetReadMode(Guid id)
		{
			return GetShort("TR_OnlineExam", id, "ReadMode");
		}

		public Guid GetReadEmpID(Guid id)
		{
			return GetGuid("TR_OnlineExam", id, "ReadEmpID");
		}

		public DateTime GetIssueTime(Guid id)
		{
			return GetDateTime("TR_OnlineExam", id, "IssueTime");
		}

		public DateTime GetStopTime(Guid id)
		{
			return GetDateTime("TR_OnlineExam", id, "StopTime");
		}

		public short GetTotalScore(Guid id)
		{
			return GetShort("TR_OnlineExam", id, "TotalScore");
		}

		public Guid GetAttendeeID(Guid id)
		{
			return GetGuid("TR_OnlineExam", id, "AttendeeID");
		}

		public short GetStatus(Guid id)
		{
			return GetShort("TR_OnlineExam", id, "Status");
		}

		public Guid GetEmployeeID(Guid id)
		{
			return GetGuid("TR_OnlineExam", id, "EmployeeID");
		}

		public Guid GetOnlineExamID(Guid paperid, Guid empid)
		{
			return FirstID("SELECT ID FROM TR_OnlineExam WHERE PaperID = ? AND EmployeeID = ?", paperid, empid);
		}

		/// <summary>公司（编码）试卷的考试。</summary>
		public DataTable GetOnlineExamList(string code)
		{
			return Select("SELECT TR_OnlineExam.ID FROM TR_OnlineExam INNER JOIN TR_Paper ON TR_Paper.ID = TR_OnlineExam.PaperID WHERE TR_Paper.CompanyCode = ? ORDER BY TR_OnlineExam.IssueTime DESC", code);
		}

		public DataTable GetOnlineExamList(Guid empid)
		{
			return Select("SELECT ID FROM TR_OnlineExam WHERE EmployeeID = ? ORDER BY IssueTime DESC", empid);
		}

		public DataTable GetOnlineExam_PaperList(Guid paperid)
		{
			return Select("SELECT ID FROM TR_OnlineExam WHERE PaperID = ? ORDER BY IssueTime DESC", paperid);
		}

		public Guid GetPaperID(Guid id)
		{
			return GetGuid("TR_OnlineExam", id, "PaperID");
		}
	}

	/// <summary>
	/// 更新 TR_OnlineExam：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class OnlineExamDBUpdate : ItemDB
	{
		public void SetReadMode(Guid id, short value)
		{
			SetValue("TR_OnlineExam", id, "ReadMode", value);
		}

		public void SetReadEmpID(Guid id, Guid value)
		{
			SetValue("TR_OnlineExam", id, "ReadEmpID", value);
		}

		public void SetIssueTime(Guid id, DateTime value)
		{
			SetValue("TR_OnlineExam", id, "IssueTime", value);
		}

		public void SetStopTime(Guid id, DateTime value)
		{
			SetValue("TR_OnlineExam", id, "StopTime", value);
		}

		public void SetTotalScore(Guid id, short value)
		{
			SetValue("TR_OnlineExam", id, "TotalScore", value);
		}

		public void SetAttendeeID(Guid id, Guid value)
		{
			SetValue("TR_OnlineExam", id, "AttendeeID", value);
		}

		public void SetStatus(Guid id, short value)
		{
			SetValue("TR_OnlineExam", id, "Status", value);
		}

		public Guid AddOnlineExam(Guid empid, Guid paperid, short readmode)
		{
			return Insert("TR_OnlineExam", "EmployeeID", empid, "PaperID", paperid, "ReadMode", readmode, "IssueTime", DateTime.Now, "Status", (short)0, "TotalScore", (short)0);
		}

		public void DeleteOnlineExam(Guid id)
		{
			Delete("TR_OnlineExam", id);
		}
	}
}
