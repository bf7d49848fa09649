using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RCSystemDB
{
	/// <summary>
	/// 面试流程的各轮（REC_InterViewProcess）。
	/// </summary>
	public class InterViewProcessDB : EntityDB
	{
		private static InterViewProcessDB s_instance;

		private InterViewProcessDB() : base("REC_InterViewProcess", "ID")
		{
		}

		public static InterViewProcessDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new InterViewProcessDB();
				return s_instance;
			}
		}

		public static DataTable GetProcess(string viewID, int sequence)
		{
			return RCSql.Select("SELECT * FROM REC_InterViewProcess WHERE InterviewID = ? AND Sequence = ?",
				RCSql.G("InterviewID", viewID), RCSql.I("Sequence", sequence));
		}

		public static DataTable GetTableList(string viewID)
		{
			return RCSql.Select("SELECT * FROM REC_InterViewProcess WHERE InterviewID = ? ORDER BY Sequence", RCSql.G("InterviewID", viewID));
		}

		public static int GetMaxSequence(string viewID)
		{
			return RCSql.Count("SELECT COALESCE(MAX(Sequence), 0) FROM REC_InterViewProcess WHERE InterviewID = ?", RCSql.G("InterviewID", viewID));
		}

		public static void SetStatusAfter(string viewID, int sequence, int status)
		{
			RCSql.Run("UPDATE REC_InterViewProcess SET Status = ? WHERE InterviewID = ? AND Sequence > ?",
				RCSql.I("Status", status), RCSql.G("InterviewID", viewID), RCSql.I("Sequence", sequence));
		}

		/// <summary>轮次大于（after 为 false 时大于等于）sequence 的各轮加上 delta。</summary>
		public static void ShiftSequence(string viewID, int sequence, bool after, int delta)
		{
			RCSql.Run("UPDATE REC_InterViewProcess SET Sequence = Sequence + ? WHERE InterviewID = ? AND Sequence " + (after ? ">" : ">=") + " ?",
				RCSql.I("Delta", delta), RCSql.G("InterviewID", viewID), RCSql.I("Sequence", sequence));
		}

		public static void DeleteAll(Guid viewID)
		{
			RCSql.Run("DELETE FROM REC_InterViewProcess WHERE InterviewID = ?", RCSql.G("InterviewID", viewID));
		}

		/// <summary>各轮面试官的姓名（Name 列），按轮次排序。</summary>
		public static DataTable GetInterviewerNames(string viewID)
		{
			return RCSql.Select(@"SELECT E.Name FROM REC_InterViewProcess P INNER JOIN HM_Employees E ON E.EM_ID = P.Interviewer
				WHERE P.InterviewID = ? ORDER BY P.Sequence", RCSql.G("InterviewID", viewID));
		}

		public static Guid GetUserIdByEmID(Guid emID)
		{
			return DbUtils.GetGuidValue(RCSql.Scalar("SELECT ID FROM HRMS_Users WHERE FEmpID = ?", RCSql.G("FEmpID", emID)));
		}

		public static Guid GetGradeID(string gradeName)
		{
			return DbUtils.GetGuidValue(RCSql.Scalar("SELECT ID FROM rec_code_appraisegrade WHERE Name = ?", RCSql.S("Name", gradeName)));
		}

		/// <summary>这一轮及其面试记录的应聘者与职位（ApplicantName, PositionName, InterviewDate, Sequence）。</summary>
		public static DataTable GetProcessInfor(Guid processID)
		{
			return RCSql.Select(@"SELECT I.ApplicantName, I.PositionName, P.InterviewDate, P.Sequence FROM REC_InterViewProcess P
				INNER JOIN REC_InterView I ON I.ID = P.InterviewID WHERE P.ID = ?", RCSql.G("ID", processID));
		}
	}
}
