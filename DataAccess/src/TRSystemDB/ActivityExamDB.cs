using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训活动考试（HR_TR_ActivityExam：ID, ActivityID, ClassID, ExamPaperID, CreateDate, EndDate）；
	/// 其考生成绩在 HR_TR_ExamClass（ActivityExamID）。
	/// </summary>
	public class ActivityExamDB : BaseDB
	{
		private static ActivityExamDB s_instance;

		private ActivityExamDB() : base("HR_TR_ActivityExam")
		{
		}

		public static ActivityExamDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ActivityExamDB();
				return s_instance;
			}
		}

		/// <summary>管理范围内（活动所属单位编码在范围内或其下级）的考试：ID, ActivityID, ClassID, PaperID, ActivityName, ClassName, PaperName, EndDate, CreateDate。</summary>
		public static DataTable GetActivityExamList(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			string sql = @"SELECT HR_TR_ActivityExam.ID, HR_TR_ActivityExam.ActivityID, HR_TR_ActivityExam.ClassID, HR_TR_ActivityExam.ExamPaperID AS PaperID,
					HR_TR_TrainActivity.Name AS ActivityName, HR_TR_TrainClass.Name AS ClassName, HR_TR_Paper.Name AS PaperName,
					HR_TR_ActivityExam.EndDate, HR_TR_ActivityExam.CreateDate
					FROM HR_TR_ActivityExam INNER JOIN HR_TR_TrainActivity ON HR_TR_TrainActivity.ID = HR_TR_ActivityExam.ActivityID
					LEFT OUTER JOIN HR_TR_TrainClass ON HR_TR_TrainClass.ID = HR_TR_ActivityExam.ClassID
					LEFT OUTER JOIN HR_TR_Paper ON HR_TR_Paper.ID = HR_TR_ActivityExam.ExamPaperID
					LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_TrainActivity.UnitID WHERE 1 = 1"
				+ RangeCondition("ORG_Unit.Code", unitCodes, prams) + ConditionAndSort(condition, sort, "HR_TR_ActivityExam.CreateDate DESC");
			return Select(sql, prams);
		}

		/// <summary>活动的该课程是否已发过考试。</summary>
		public static bool IsHasExam(Guid activityId, Guid classId)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_ActivityExam WHERE ActivityID = ? AND ClassID = ?", P("ActivityID", activityId), P("ClassID", classId)) > 0;
		}
	}
}
