using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 员工对问卷实例的答卷记录（HR_TR_QuestionnaireLog：ID, QInstanceID, EmpID, Status）；Status 0 未完成。
	/// </summary>
	public class QuestionnaireLogDB : BaseDB
	{
		private static QuestionnaireLogDB s_instance;

		private QuestionnaireLogDB() : base("HR_TR_QuestionnaireLog")
		{
		}

		public static QuestionnaireLogDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new QuestionnaireLogDB();
				return s_instance;
			}
		}

		/// <summary>员工在问卷实例下的记录（ID 在第一列）。</summary>
		public static DataTable GetQuestionnaireLog(Guid qiid, Guid empid)
		{
			return Select("SELECT ID, QInstanceID, EmpID, Status FROM HR_TR_QuestionnaireLog WHERE QInstanceID = ? AND EmpID = ?", P("QInstanceID", qiid), P("EmpID", empid));
		}

		/// <summary>问卷实例的答卷员工：ID, EmpID, EmployeeCode, EmployeeName, Status。</summary>
		public static DataTable GetEmplistByInstanceID(Guid qnInstanceId)
		{
			return Select(@"SELECT L.ID, L.EmpID, E.Code AS EmployeeCode, E.Name AS EmployeeName, L.Status FROM HR_TR_QuestionnaireLog L
					LEFT OUTER JOIN HM_Employees E ON E.EM_ID = L.EmpID WHERE L.QInstanceID = ? ORDER BY E.Code", P("QInstanceID", qnInstanceId));
		}

		/// <summary>给定员工（ID 以逗号分隔，可带引号）中是否有人在该活动该课程的问卷上尚未完成。</summary>
		public static bool IsEmployeeExistQuestionnaire(Guid activityId, Guid classId, string empids)
		{
			ArrayList prams = new ArrayList();
			prams.Add(P("ActivityID", activityId));
			prams.Add(P("SourceID", classId));
			string marks = InList(empids, prams);
			if (marks.Length == 0)
				return false;
			return Count(@"SELECT COUNT(*) FROM HR_TR_QuestionnaireLog L INNER JOIN HR_TR_ActivityQuestionnaire AQ ON AQ.QnInstanceID = L.QInstanceID
					WHERE AQ.ActivityID = ? AND AQ.SourceID = ? AND L.Status = 0 AND L.EmpID IN (" + marks + ")",
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter))) > 0;
		}
	}
}
