using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 试卷实例（一场考试，HR_TR_ExamPaperInstance：ID, Name, PaperID, EndDate, CreateDate, IsActivity），
	/// 考生的在线考试在 HR_TR_OnLineExam（PaperInstanceID），成绩等级段在 HR_TR_PaperExamGrade（ID 为试卷实例）。
	/// 状态 2 为评阅完成；等级 000 优秀、001 良好、002 合格、003 不合格。
	/// </summary>
	public class ExamPaperInstanceDB : BaseDB
	{
		private static ExamPaperInstanceDB s_instance;

		private ExamPaperInstanceDB() : base("HR_TR_ExamPaperInstance")
		{
		}

		public static ExamPaperInstanceDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ExamPaperInstanceDB();
				return s_instance;
			}
		}

		/// <summary>管理范围内（试卷所属单位编码在范围内或其下级）的试卷实例，带试卷名称。</summary>
		public static DataTable GetPaperInstanceList(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return Select(@"SELECT HR_TR_ExamPaperInstance.*, HR_TR_Paper.Name AS PaperName FROM HR_TR_ExamPaperInstance
					LEFT OUTER JOIN HR_TR_Paper ON HR_TR_Paper.ID = HR_TR_ExamPaperInstance.PaperID
					LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_Paper.UnitID WHERE 1 = 1"
				+ RangeCondition("ORG_Unit.Code", unitCodes, prams) + ConditionAndSort(condition, sort, "HR_TR_ExamPaperInstance.CreateDate DESC"), prams);
		}

		/// <summary>试卷实例的在线考试，带考生编码、姓名（EmpName 及考试汇总列表所绑定的 EmployeeName）、主职位的组织单元 UnitName、试卷名称 PaperName 与总分 TotalScore。</summary>
		public static DataTable GetOnlineExamList(Guid paperinstanceid, string condition, string sort)
		{
			return Select(@"SELECT HR_TR_OnLineExam.*, HM_Employees.Code AS EmpCode, HM_Employees.Name AS EmpName, HM_Employees.Name AS EmployeeName,
					ORG_Unit.Name AS UnitName, HR_TR_Paper.Name AS PaperName, HR_TR_Paper.TotalScore FROM HR_TR_OnLineExam
					LEFT OUTER JOIN HM_Employees ON HM_Employees.EM_ID = HR_TR_OnLineExam.EmpID
					LEFT OUTER JOIN ORG_Position_Employee ON ORG_Position_Employee.EmID = HR_TR_OnLineExam.EmpID AND ORG_Position_Employee.IsPrimary = 1
					LEFT OUTER JOIN ORG_Position ON ORG_Position.ID = ORG_Position_Employee.PositionID LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = ORG_Position.UnitID
					LEFT OUTER JOIN HR_TR_Paper ON HR_TR_Paper.ID = HR_TR_OnLineExam.PaperID WHERE HR_TR_OnLineExam.PaperInstanceID = ?"
				+ ConditionAndSort(condition, sort, "HR_TR_OnLineExam.ScoreSort, HR_TR_OnLineExam.CreateDate"), P("PaperInstanceID", paperinstanceid));
		}

		/// <summary>试卷实例中评阅完成的考试（ID, EmpID, Mark, ScoreSort），分数从高到低。</summary>
		public static DataTable GetExamListSorted(Guid paperinstanceid)
		{
			return Select("SELECT ID, EmpID, Mark, ScoreSort FROM HR_TR_OnLineExam WHERE PaperInstanceID = ? AND Status = 2 ORDER BY Mark DESC",
				P("PaperInstanceID", paperinstanceid));
		}

		/// <summary>按 GetExamListSorted 的顺序写名次：同分同名次，下一个分数的名次为其前面的人数加一。</summary>
		public static void UpdateScoreSortField(DataTable dt)
		{
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				int sort = i + 1;
				if (i > 0 && DbUtils.GetDecimalValue(dt.Rows[i]["Mark"]) == DbUtils.GetDecimalValue(dt.Rows[i - 1]["Mark"]))
					sort = DbUtils.GetInt32Value(dt.Rows[i - 1]["ScoreSort"]);
				dt.Rows[i]["ScoreSort"] = sort;
				Run("UPDATE HR_TR_OnLineExam SET ScoreSort = ? WHERE ID = ?", P("ScoreSort", sort), P("ID", DbUtils.GetGuidValue(dt.Rows[i]["ID"])));
			}
		}

		/// <summary>各成绩等级（GradeCode）的分数段（DownUpScore，如 "80-90"）与评阅完成的人数（GradeCount）。</summary>
		public static DataTable GetGradeList(Guid paperinstanceid)
		{
			DataTable table = Select(@"SELECT G.GradeCode, G.DownScore, G.UpScore, (SELECT COUNT(*) FROM HR_TR_OnLineExam E
					WHERE E.PaperInstanceID = G.ID AND E.Status = 2 AND E.GradeCode = G.GradeCode) AS GradeCount
					FROM HR_TR_PaperExamGrade G WHERE G.ID = ? ORDER BY G.GradeCode", P("ID", paperinstanceid));
			table.Columns.Add("DownUpScore", typeof(string));
			foreach (DataRow row in table.Rows)
				row["DownUpScore"] = DbUtils.GetDecimalValue(row["DownScore"]).ToString("0.##") + "-" + DbUtils.GetDecimalValue(row["UpScore"]).ToString("0.##");
			return table;
		}

		/// <summary>评阅完成的考试中达到合格（等级 000、001、002）的人数（PassCount）与百分比（PassRate）。</summary>
		public static DataTable GetPassNumAndPassRate(string paperinstanceid)
		{
			return Select(@"SELECT COUNT(CASE WHEN GradeCode IN ('000', '001', '002') THEN 1 END) AS PassCount,
					CASE WHEN COUNT(*) = 0 THEN 0 ELSE COUNT(CASE WHEN GradeCode IN ('000', '001', '002') THEN 1 END) * 100.0 / COUNT(*) END AS PassRate
					FROM HR_TR_OnLineExam WHERE PaperInstanceID = ? AND Status = 2", G("PaperInstanceID", paperinstanceid));
		}
	}
}
