using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_EmpQuestionnaire, TR_EmpMember：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class EmpQuestionnaireDBInfo : ItemDB
	{
		public string GetQName(Guid id)
		{
			return GetString("TR_EmpQuestionnaire", id, "QName");
		}

		public DateTime GetStartTime(Guid id)
		{
			return GetDateTime("TR_EmpQuestionnaire", id, "StartTime");
		}

		public DateTime GetEndTime(Guid id)
		{
			return GetDateTime("TR_EmpQuestionnaire", id, "EndTime");
		}

		public short GetSubmitStatus(Guid id)
		{
			return GetShort("TR_EmpMember", id, "SubmitStatus");
		}

		/// <summary>问卷中该员工的答卷人记录；没有时为 Guid.Empty。</summary>
		public Guid GetExistEmp(Guid id, Guid empid)
		{
			return FirstID("SELECT ID FROM TR_EmpMember WHERE EmpQuestionnaireID = ? AND EmpID = ?", id, empid);
		}

		public bool HasUsed_Paper(Guid paperid)
		{
			return Exists("SELECT COUNT(*) FROM TR_EmpQuestionnaire WHERE PaperID = ?", paperid);
		}

		public Guid GetPaperID(Guid id)
		{
			return GetGuid("TR_EmpQuestionnaire", id, "PaperID");
		}

		/// <summary>问卷的答卷人（ID、EmpID、Type、SubmitStatus）。</summary>
		public DataTable GetEmpList(Guid id)
		{
			return Select("SELECT ID, EmpID, Type, SubmitStatus FROM TR_EmpMember WHERE EmpQuestionnaireID = ?", id);
		}

		public int GetMembers(Guid empqid)
		{
			return DbUtils.GetInt32Value(Scalar("SELECT COUNT(*) FROM TR_EmpMember WHERE EmpQuestionnaireID = ?", empqid), 0);
		}

		public int GetMembers(Guid empqid, int type)
		{
			return DbUtils.GetInt32Value(Scalar("SELECT COUNT(*) FROM TR_EmpMember WHERE EmpQuestionnaireID = ? AND Type = ?", empqid, type), 0);
		}
	}

	/// <summary>
	/// 更新 TR_EmpQuestionnaire, TR_EmpMember：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class EmpQuestionnaireDBUpdate : ItemDB
	{
		public void SetStartTime(Guid id, DateTime value)
		{
			SetValue("TR_EmpQuestionnaire", id, "StartTime", value);
		}

		public void SetEndTime(Guid id, DateTime value)
		{
			SetValue("TR_EmpQuestionnaire", id, "EndTime", value);
		}

		public void SetSubmitStatus(Guid id, int value)
		{
			SetValue("TR_EmpMember", id, "SubmitStatus", value);
		}

		public Guid AddEmpQuestionnaire(Guid paperid, string qname, DateTime starttime)
		{
			return Insert("TR_EmpQuestionnaire", "PaperID", paperid, "QName", qname, "StartTime", starttime);
		}

		public Guid AddEmpMember(Guid empqid, Guid empid, int type)
		{
			return Insert("TR_EmpMember", "EmpQuestionnaireID", empqid, "EmpID", empid, "Type", type, "SubmitStatus", 0);
		}
	}
}
