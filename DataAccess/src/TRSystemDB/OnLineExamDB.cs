using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 在线考试（HR_TR_OnLineExam：ID, PaperInstanceID, PaperID, ExamClassID, EmpID, AppriaserID, AppriaserType, Mark,
	/// GradeCode, ScoreSort, Status, EndDate, CreateDate；状态 0 未提交、1 已提交、2 评阅完成），
	/// 试卷实例的成绩等级段在 HR_TR_PaperExamGrade（ID 为试卷实例，UpScore, DownScore, GradeCode）。
	/// </summary>
	public class OnLineExamDB : BaseDB
	{
		private static OnLineExamDB s_instance;

		private OnLineExamDB() : base("HR_TR_OnLineExam")
		{
		}

		public static OnLineExamDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new OnLineExamDB();
				return s_instance;
			}
		}

		/// <summary>管理范围内（试卷所属单位编码在范围内或其下级）的考试结果，带试卷实例、试卷与考生。</summary>
		public static DataTable GetPaperExamList(string[] codes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return Select(@"SELECT HR_TR_OnLineExam.*, HR_TR_ExamPaperInstance.Name AS PaperInstanceName, HR_TR_Paper.Name AS PaperName,
					HM_Employees.Code AS EmpCode, HM_Employees.Name AS EmpName FROM HR_TR_OnLineExam
					LEFT OUTER JOIN HR_TR_ExamPaperInstance ON HR_TR_ExamPaperInstance.ID = HR_TR_OnLineExam.PaperInstanceID
					LEFT OUTER JOIN HR_TR_Paper ON HR_TR_Paper.ID = HR_TR_OnLineExam.PaperID
					LEFT OUTER JOIN HM_Employees ON HM_Employees.EM_ID = HR_TR_OnLineExam.EmpID
					LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_Paper.UnitID WHERE 1 = 1"
				+ RangeCondition("ORG_Unit.Code", codes, prams) + ConditionAndSort(condition, sort, "HR_TR_OnLineExam.CreateDate DESC"), prams);
		}

		/// <summary>换掉试卷实例的成绩等级段：第 i 段为 [downscore[i], upscore[i]]，等级 gradecode[i]。</summary>
		public static void SetPaperScoreGrade(Guid pid, ArrayList upscore, ArrayList downscore, ArrayList gradecode)
		{
			Run("DELETE FROM HR_TR_PaperExamGrade WHERE ID = ?", P("ID", pid));
			for (int i = 0; i < gradecode.Count; i++)
			{
				Run("INSERT INTO HR_TR_PaperExamGrade (ID, UpScore, DownScore, GradeCode) VALUES (?, ?, ?, ?)", P("ID", pid),
					P("UpScore", Convert.ToDecimal(upscore[i])), P("DownScore", Convert.ToDecimal(downscore[i])), P("GradeCode", gradecode[i].ToString()));
			}
		}

		/// <summary>试卷实例中评阅完成、分数高于 mark 的人数。</summary>
		public static int GetBeforeSortNum(Guid paperInstanceID, decimal mark)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_OnLineExam WHERE PaperInstanceID = ? AND Status = 2 AND Mark > ?",
				P("PaperInstanceID", paperInstanceID), P("Mark", mark));
		}

		/// <summary>
		/// 员工的名次为其前面的人数加一；分数低于他的评阅完成的考试，名次重新按前面的人数加一计。
		/// </summary>
		public static void SetScoresort(Guid paperInstanceID, Guid empID, decimal mark, int nSortNum)
		{
			Run("UPDATE HR_TR_OnLineExam SET ScoreSort = ? WHERE PaperInstanceID = ? AND EmpID = ?",
				P("ScoreSort", nSortNum + 1), P("PaperInstanceID", paperInstanceID), P("EmpID", empID));
			Run(@"UPDATE HR_TR_OnLineExam SET ScoreSort = (SELECT COUNT(*) FROM HR_TR_OnLineExam B WHERE B.PaperInstanceID = HR_TR_OnLineExam.PaperInstanceID
					AND B.Status = 2 AND B.Mark > HR_TR_OnLineExam.Mark) + 1 WHERE PaperInstanceID = ? AND Status = 2 AND Mark < ?",
				P("PaperInstanceID", paperInstanceID), P("Mark", mark));
		}

		/// <summary>所列员工（以逗号分隔、可带引号的 ID）中是否已有人在该活动该课程的培训记录上有在线考试。</summary>
		public static bool IsEmployeeExistExam(Guid activityId, Guid classId, string empids)
		{
			ArrayList prams = new ArrayList();
			prams.Add(P("ActivityID", activityId));
			prams.Add(P("ClassID", classId));
			string list = InList(empids, prams);
			if (list.Length == 0)
				return false;
			return Count(@"SELECT COUNT(*) FROM HR_TR_OnLineExam INNER JOIN HR_TR_EmpTrainNote ON HR_TR_EmpTrainNote.ExamClassID = HR_TR_OnLineExam.ExamClassID
					AND HR_TR_EmpTrainNote.EmployeeID = HR_TR_OnLineExam.EmpID
					WHERE HR_TR_EmpTrainNote.ActivityID = ? AND HR_TR_EmpTrainNote.ClassID = ? AND HR_TR_OnLineExam.EmpID IN (" + list + ")",
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter))) > 0;
		}
	}
}
