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

		/// <summary>问卷实例的答卷员工：ID（及 qnLogID，反馈统计以它为键）, EmpID, EmployeeCode, EmployeeName（及 EmpName）, 主职位 PositionName, Status（及 IntStatus）。</summary>
		public static DataTable GetEmplistByInstanceID(Guid qnInstanceId)
		{
			return Select(@"SELECT L.ID, L.ID AS qnLogID, L.EmpID, E.Code AS EmployeeCode, E.Name AS EmployeeName, E.Name AS EmpName, POS.Name AS PositionName,
					L.Status, L.Status AS IntStatus FROM HR_TR_QuestionnaireLog L LEFT OUTER JOIN HM_Employees E ON E.EM_ID = L.EmpID
					LEFT OUTER JOIN ORG_Position_Employee PE ON PE.EmID = L.EmpID AND PE.IsPrimary = 1 LEFT OUTER JOIN ORG_Position POS ON POS.ID = PE.PositionID
					WHERE L.QInstanceID = ? ORDER BY E.Code", P("QInstanceID", qnInstanceId));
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
