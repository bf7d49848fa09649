using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 活动班级的总结（HR_TR_ClassSummary：ID, ActivityClassID, RealHours, RealCost, RealBeginDate, RealEndDate）；
	/// 班级为 HR_TR_TrainActivityClass，参训人的培训记录为 HR_TR_EmpTrainNote，班级与讲师的调查结果在
	/// HR_TR_ActivityQuestionnaire（SourceID 为课程，SurveyType 1 讲师、2 班级）。
	/// </summary>
	public class ClassSummaryDB : BaseDB
	{
		private static ClassSummaryDB s_instance;

		private ClassSummaryDB() : base("HR_TR_ClassSummary")
		{
		}

		public static ClassSummaryDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ClassSummaryDB();
				return s_instance;
			}
		}

		/// <summary>活动班级的总结行；没有时为 null。</summary>
		public static DataRow GetRow(string activityClassId)
		{
			DataTable table = Select("SELECT * FROM HR_TR_ClassSummary WHERE ActivityClassID = ?", G("ActivityClassID", activityClassId));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		/// <summary>
		/// 班级与活动、课程的信息及参训统计：应到（TotalNum）、实到（DutyNum）、参考（TotalExam）、通过（TotalPass）人数，
		/// 平均成绩（AvgMark）与班级评价（ClassMark）；没有该班级时为 null。
		/// </summary>
		public static DataRow GetClassInfo(string activityClassId)
		{
			DataTable table = Select(@"SELECT AC.ID, AC.ActivityID, AC.ClassID, C.Code AS ClassCode, C.Name AS ClassName, A.Name AS ActivityName,
					AC.PlanStartDate, AC.PlanEndDate, AC.Budget, AC.PlanHours,
					(SELECT COUNT(*) FROM HR_TR_EmpTrainNote N WHERE N.ActivityID = AC.ActivityID AND N.ClassID = AC.ClassID) AS TotalNum,
					(SELECT COUNT(*) FROM HR_TR_EmpTrainNote N WHERE N.ActivityID = AC.ActivityID AND N.ClassID = AC.ClassID AND N.HasAttended = 1) AS DutyNum,
					(SELECT COUNT(*) FROM HR_TR_EmpTrainNote N WHERE N.ActivityID = AC.ActivityID AND N.ClassID = AC.ClassID AND N.ExamPoint IS NOT NULL) AS TotalExam,
					(SELECT COUNT(*) FROM HR_TR_EmpTrainNote N WHERE N.ActivityID = AC.ActivityID AND N.ClassID = AC.ClassID AND N.FIsPass = 1) AS TotalPass,
					(SELECT AVG(N.ExamPoint) FROM HR_TR_EmpTrainNote N WHERE N.ActivityID = AC.ActivityID AND N.ClassID = AC.ClassID) AS AvgMark,
					(SELECT MAX(Q.SurveyResult) FROM HR_TR_ActivityQuestionnaire Q WHERE Q.ActivityID = AC.ActivityID AND Q.SourceID = AC.ClassID AND Q.SurveyType = 2) AS ClassMark
					FROM HR_TR_TrainActivityClass AC LEFT OUTER JOIN HR_TR_TrainClass C ON C.ID = AC.ClassID
					LEFT OUTER JOIN HR_TR_TrainActivity A ON A.ID = AC.ActivityID WHERE AC.ID = ?", G("ID", activityClassId));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		/// <summary>班级讲师调查的结果；没有调查时为空串。</summary>
		public static string GetTeacherSurvey(string activityClassId)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand(@"SELECT MAX(Q.SurveyResult) FROM HR_TR_ActivityQuestionnaire Q
					INNER JOIN HR_TR_TrainActivityClass AC ON AC.ActivityID = Q.ActivityID AND AC.ClassID = Q.SourceID
					WHERE AC.ID = ? AND Q.SurveyType = 1", G("ID", activityClassId)));
		}

		/// <summary>活动的其他班级总结的实际费用加上 cost 不超过活动的实际费用（活动尚无小结时不限制）。</summary>
		public static bool IsCostReasonable(string activityId, string activityClassId, decimal cost)
		{
			object real = DbUtils.RunScalarCommand("SELECT RealCost FROM HR_TR_ActivitySummary WHERE ActivityID = ?", G("ActivityID", activityId));
			if (real == null || real is DBNull)
				return true;
			object others = DbUtils.RunScalarCommand(@"SELECT COALESCE(SUM(S.RealCost), 0) FROM HR_TR_ClassSummary S
					INNER JOIN HR_TR_TrainActivityClass AC ON AC.ID = S.ActivityClassID WHERE AC.ActivityID = ? AND AC.ID <> ?",
				G("ActivityID", activityId), G("ID", activityClassId));
			return DbUtils.GetDecimalValue(others) + cost <= DbUtils.GetDecimalValue(real);
		}

		/// <summary>活动的各班级（ID 为班级 ID，课程总结列表以它打开 TrainClassSumarryEdit?acid=）及其总结（没有总结时总结列为空）；实际人数为该班级已出勤的培训记录数（推断）。</summary>
		public static DataTable GetList(string activityId)
		{
			return Select(@"SELECT AC.ID, AC.ID AS ActivityClassID, AC.ClassID, A.Name AS ActivityName, C.Code AS ClassCode, C.Name AS ClassName,
					CT.Description AS ClassTypeName, AC.PlanStartDate, AC.PlanEndDate, S.ID AS SummaryID, S.RealHours, S.RealCost, S.RealBeginDate, S.RealEndDate,
					(SELECT COUNT(*) FROM HR_TR_EmpTrainNote N WHERE N.ActivityID = AC.ActivityID AND N.ClassID = AC.ClassID AND N.HasAttended = 1) AS RealNum
					FROM HR_TR_TrainActivityClass AC INNER JOIN HR_TR_TrainActivity A ON A.ID = AC.ActivityID
					LEFT OUTER JOIN HR_TR_TrainClass C ON C.ID = AC.ClassID LEFT OUTER JOIN HR_TR_Code_ClassType CT ON CT.ID = AC.BaseTypeID
					LEFT OUTER JOIN HR_TR_ClassSummary S ON S.ActivityClassID = AC.ID
					WHERE AC.ActivityID = ? ORDER BY C.Code", G("ActivityID", activityId));
		}
	}
}
