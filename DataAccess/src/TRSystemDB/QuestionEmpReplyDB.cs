using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 员工对问卷各题的回答（HR_TR_QuestionEmpReply：ID, QnLogID, QnItemID, Evalute, Score）；QnLogID 为答卷记录（HR_TR_QuestionnaireLog）。
	/// </summary>
	public class QuestionEmpReplyDB : BaseDB
	{
		private static QuestionEmpReplyDB s_instance;

		private QuestionEmpReplyDB() : base("HR_TR_QuestionEmpReply")
		{
		}

		public static QuestionEmpReplyDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new QuestionEmpReplyDB();
				return s_instance;
			}
		}

		/// <summary>回答带回答人及其主岗位的单位 UnitName（调查评价列表的所属组织单元）。</summary>
		private const string ReplySql = @"SELECT R.*, L.EmpID, L.QInstanceID, E.Code AS EmployeeCode, E.Name AS EmployeeName, EU.Name AS UnitName FROM HR_TR_QuestionEmpReply R
				INNER JOIN HR_TR_QuestionnaireLog L ON L.ID = R.QnLogID LEFT OUTER JOIN HM_Employees E ON E.EM_ID = L.EmpID
				LEFT OUTER JOIN ORG_Position_Employee EPE ON EPE.EmID = L.EmpID AND EPE.IsPrimary = 1 LEFT OUTER JOIN ORG_Position EPOS ON EPOS.ID = EPE.PositionID
				LEFT OUTER JOIN ORG_Unit EU ON EU.ID = EPOS.UnitID WHERE L.QInstanceID = ?";

		public static DataTable GetEmpReplyRecord(Guid emid, Guid qnItemID, Guid qInstanceID)
		{
			return Select(ReplySql + " AND L.EmpID = ? AND R.QnItemID = ?", P("QInstanceID", qInstanceID), P("EmpID", emid), P("QnItemID", qnItemID));
		}

		public static DataTable GetEmpReplyRecord(Guid emid, Guid qInstanceID)
		{
			return Select(ReplySql + " AND L.EmpID = ?", P("QInstanceID", qInstanceID), P("EmpID", emid));
		}

		public static void DeleteEmpReplyByLogID(Guid qnLogID, Guid qnItemID)
		{
			Run("DELETE FROM HR_TR_QuestionEmpReply WHERE QnLogID = ? AND QnItemID = ?", P("QnLogID", qnLogID), P("QnItemID", qnItemID));
		}

		/// <summary>问卷实例某题的全部回答。</summary>
		public static DataTable GetEvaluteList(string qnItemID, string qInstanceID)
		{
			return Select(ReplySql + " AND R.QnItemID = ? ORDER BY E.Code", G("QInstanceID", qInstanceID), G("QnItemID", qnItemID));
		}

		/// <summary>问卷实例的全部回答。</summary>
		public static DataTable GetEvaluteList(string qInstanceID)
		{
			return Select(ReplySql + " ORDER BY R.QnItemID, E.Code", G("QInstanceID", qInstanceID));
		}

		/// <summary>问卷实例各题各回答的员工人数：QnItemID, Evalute, EmpCount。</summary>
		public static DataTable GetEvaluteListSumByEmp(string qInstanceID)
		{
			return Select(@"SELECT R.QnItemID, R.Evalute, COUNT(DISTINCT L.EmpID) AS EmpCount FROM HR_TR_QuestionEmpReply R
					INNER JOIN HR_TR_QuestionnaireLog L ON L.ID = R.QnLogID WHERE L.QInstanceID = ? GROUP BY R.QnItemID, R.Evalute ORDER BY R.QnItemID, R.Evalute",
				G("QInstanceID", qInstanceID));
		}
	}
}
