using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 活动（及其课程 SourceID）的调查问卷（HR_TR_ActivityQuestionnaire：ID, ActivityID, SourceID, QuestionnaireID, QnInstanceID,
	/// SurveyType, SurveyResult, CreateDate, EndDate）。
	/// </summary>
	public class ActivityQuestionnaireDB : BaseDB
	{
		private static ActivityQuestionnaireDB s_instance;

		private ActivityQuestionnaireDB() : base("HR_TR_ActivityQuestionnaire")
		{
		}

		public static ActivityQuestionnaireDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ActivityQuestionnaireDB();
				return s_instance;
			}
		}

		/// <summary>管理范围内（活动单位编码在范围内或其下级）的活动问卷，带活动与问卷的名称。</summary>
		public static DataTable GetActivityQuestionnaireList(string[] codes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return Select(@"SELECT AQ.*, A.Code AS ActivityCode, A.Name AS ActivityName, Q.Name AS QuestionnaireName FROM HR_TR_ActivityQuestionnaire AQ
					LEFT OUTER JOIN HR_TR_TrainActivity A ON A.ID = AQ.ActivityID LEFT OUTER JOIN HR_TR_Questionnaire Q ON Q.ID = AQ.QuestionnaireID
					LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = A.UnitID WHERE 1 = 1"
				+ RangeCondition("ORG_Unit.Code", codes, prams) + ConditionAndSort(condition, sort, "AQ.CreateDate DESC"), prams);
		}

		/// <summary>活动某课程的问卷 ID；没有时为空 Guid。</summary>
		public static Guid GetActivityQuestionnaireID(Guid activityid, Guid classid)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT QuestionnaireID FROM HR_TR_ActivityQuestionnaire WHERE ActivityID = ? AND SourceID = ?",
				P("ActivityID", activityid), P("SourceID", classid)));
		}

		public static bool IsHasQuestionnaire(Guid activityid, Guid classid)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_ActivityQuestionnaire WHERE ActivityID = ? AND SourceID = ?", P("ActivityID", activityid), P("SourceID", classid)) > 0;
		}

		public static bool IsHasQuestionnaire(Guid activityid)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_ActivityQuestionnaire WHERE ActivityID = ?", P("ActivityID", activityid)) > 0;
		}
	}
}
