using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 问卷实例（一次问卷调查，HR_TR_QuestionnaireInstance：ID, Name, QnID, StartDate, EndDate, IsActivity，
	/// QnName 与 QnTotalScore 随 QnID 取自问卷）；答卷人记录在 HR_TR_QuestionnaireLog（Status 0 未提交、1 已提交、2 放弃），
	/// 每题得分在 HR_TR_QuestionEmpReply，等级设置在 HR_TR_QuestionnaireGradeSet。
	/// </summary>
	public class QuestionnaireInstanceDB : BaseDB
	{
		private static QuestionnaireInstanceDB s_instance;

		private QuestionnaireInstanceDB() : base("HR_TR_QuestionnaireInstance")
		{
		}

		public static QuestionnaireInstanceDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new QuestionnaireInstanceDB();
				return s_instance;
			}
		}

		/// <summary>管理范围内（问卷所属单位编码在范围内或其下级）的问卷实例（首列 ID）。</summary>
		public static DataTable GetQuestionnaireInstanceList(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return Select(@"SELECT HR_TR_QuestionnaireInstance.ID FROM HR_TR_QuestionnaireInstance
					LEFT OUTER JOIN HR_TR_Questionnaire ON HR_TR_Questionnaire.ID = HR_TR_QuestionnaireInstance.QnID
					LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_Questionnaire.UnitID WHERE 1 = 1"
				+ RangeCondition("ORG_Unit.Code", unitCodes, prams) + ConditionAndSort(condition, sort, "HR_TR_QuestionnaireInstance.StartDate DESC"), prams);
		}

		/// <summary>问卷实例的答卷人（LogID, EmpID, Name, Status）。</summary>
		public static DataTable GetObject(Guid qiid)
		{
			return Select(@"SELECT L.ID AS LogID, L.EmpID, E.Name, L.Status FROM HR_TR_QuestionnaireLog L
					LEFT OUTER JOIN HM_Employees E ON E.EM_ID = L.EmpID WHERE L.QInstanceID = ? ORDER BY E.Code", P("QInstanceID", qiid));
		}

		/// <summary>某状态的答卷人数。</summary>
		public static int GetStatusAmount(Guid qiid, int status)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_QuestionnaireLog WHERE QInstanceID = ? AND Status = ?", P("QInstanceID", qiid), P("Status", status));
		}

		/// <summary>问卷实例的等级设置（Name, UpScore, DownScore），分数从高到低。</summary>
		public static DataTable GetGradeList(string qinstanceid)
		{
			return Select("SELECT Name, UpScore, DownScore FROM HR_TR_QuestionnaireGradeSet WHERE QnInstanceID = ? ORDER BY UpScore DESC", G("QnInstanceID", qinstanceid));
		}

		/// <summary>运行业务层拼好的语句（等级设置的删除与插入）。</summary>
		public static void ExecuteSQL(string sql)
		{
			DbUtils.RunCommand(sql);
		}

		/// <summary>已提交答卷的平均总分（两位小数）。</summary>
		public static string GetAvgScore(string qinstanceid)
		{
			object avg = DbUtils.RunScalarCommand(@"SELECT AVG(T.Total) FROM (SELECT L.ID, COALESCE(SUM(R.Score), 0) AS Total FROM HR_TR_QuestionnaireLog L
					LEFT OUTER JOIN HR_TR_QuestionEmpReply R ON R.QnLogID = L.ID WHERE L.QInstanceID = ? AND L.Status = 1 GROUP BY L.ID) T", G("QInstanceID", qinstanceid));
			return DbUtils.GetDecimalValue(avg, 0).ToString("0.00");
		}

		/// <summary>每一大题（QuestionPoint）在已提交答卷中的平均得分（QuestionPoint 及 QuestionPointID——问卷项目统计以它为键, CodeName, AvgScore）。</summary>
		public static DataTable GetQuestPointAvgScore(string qinstanceid)
		{
			return Select(@"SELECT T.QuestionPoint, T.QuestionPoint AS QuestionPointID, MAX(T.CodeName) AS CodeName, AVG(T.Score) AS AvgScore FROM (
					SELECT I.QuestionPoint, I.CodeName, L.ID AS LogID, SUM(R.Score) AS Score FROM HR_TR_QuestionnaireLog L
					INNER JOIN HR_TR_QuestionEmpReply R ON R.QnLogID = L.ID INNER JOIN HR_TR_QuestionnaireItem I ON I.ID = R.QnItemID
					WHERE L.QInstanceID = ? AND L.Status = 1 GROUP BY I.QuestionPoint, I.CodeName, L.ID) T GROUP BY T.QuestionPoint", G("QInstanceID", qinstanceid));
		}

		/// <summary>问卷实例的所有题目（ID, Number, Name, Content, Score）。</summary>
		public static DataTable GetQuestionItemList(string qinstanceid)
		{
			return Select(@"SELECT I.ID, I.Number, I.Name, I.Content, I.Score FROM HR_TR_QuestionnaireItem I
					INNER JOIN HR_TR_QuestionnaireInstance Q ON Q.QnID = I.QnID WHERE Q.ID = ? ORDER BY I.Number", G("ID", qinstanceid));
		}

		/// <summary>每道题在已提交答卷中的得分统计（ID, Number, Name, ReplyCount, AvgScore, MaxScore, MinScore）。</summary>
		public static DataTable GetQuestionItemStatList(string qinstanceid)
		{
			return Select(@"SELECT I.ID, I.Number, I.Name, COUNT(R.ID) AS ReplyCount, AVG(R.Score) AS AvgScore, MAX(R.Score) AS MaxScore, MIN(R.Score) AS MinScore
					FROM HR_TR_QuestionnaireItem I INNER JOIN HR_TR_QuestionnaireInstance Q ON Q.QnID = I.QnID
					LEFT OUTER JOIN HR_TR_QuestionnaireLog L ON L.QInstanceID = Q.ID AND L.Status = 1
					LEFT OUTER JOIN HR_TR_QuestionEmpReply R ON R.QnLogID = L.ID AND R.QnItemID = I.ID
					WHERE Q.ID = ? GROUP BY I.ID, I.Number, I.Name ORDER BY I.Number", G("ID", qinstanceid));
		}
	}
}
