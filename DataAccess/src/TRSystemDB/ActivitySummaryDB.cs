using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训活动的小结（HR_TR_ActivitySummary：ID, ActivityID, RealStartDate, RealEndDate, RealCost, Remark, Status, CreateDate）。
	/// </summary>
	public class ActivitySummaryDB : BaseDB
	{
		private static ActivitySummaryDB s_instance;

		private ActivitySummaryDB() : base("HR_TR_ActivitySummary")
		{
		}

		public static ActivitySummaryDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new ActivitySummaryDB();
				return s_instance;
			}
		}

		/// <summary>活动的小结行；没有时为 null。</summary>
		public static DataRow GetRow(string activityId)
		{
			DataTable table = Select("SELECT * FROM HR_TR_ActivitySummary WHERE ActivityID = ?", G("ActivityID", activityId));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		/// <summary>管理范围内（活动单位编码在范围内或其下级）的小结，带活动的编码、名称、预算、单位名称及小结ID（列表的行属性 ActivitySummaryId）。</summary>
		public static DataTable GetList(string[] codes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return Select(@"SELECT HR_TR_ActivitySummary.*, HR_TR_TrainActivity.Code AS ActivityCode, HR_TR_TrainActivity.Name AS ActivityName,
					HR_TR_TrainActivity.Budget, ORG_Unit.Name AS UnitName, HR_TR_ActivitySummary.ID AS ActivitySummaryId FROM HR_TR_ActivitySummary INNER JOIN HR_TR_TrainActivity ON HR_TR_TrainActivity.ID = HR_TR_ActivitySummary.ActivityID
					LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_TrainActivity.UnitID WHERE 1 = 1"
				+ RangeCondition("ORG_Unit.Code", codes, prams) + ConditionAndSort(condition, sort, "HR_TR_ActivitySummary.CreateDate DESC"), prams);
		}

		/// <summary>活动的实际费用不低于其各班级总结的实际费用之和。</summary>
		public static bool IsCostReasonable(string activityId, decimal cost)
		{
			object sum = DbUtils.RunScalarCommand(@"SELECT COALESCE(SUM(S.RealCost), 0) FROM HR_TR_ClassSummary S
					INNER JOIN HR_TR_TrainActivityClass AC ON AC.ID = S.ActivityClassID WHERE AC.ActivityID = ?", G("ActivityID", activityId));
			return cost >= DbUtils.GetDecimalValue(sum);
		}

		/// <summary>活动的每个班级都已有班级总结。</summary>
		public static bool IsAllSummaried(string activityId)
		{
			return Count(@"SELECT COUNT(*) FROM HR_TR_TrainActivityClass AC WHERE AC.ActivityID = ?
					AND NOT EXISTS (SELECT 1 FROM HR_TR_ClassSummary S WHERE S.ActivityClassID = AC.ID)", G("ActivityID", activityId)) == 0;
		}

		public static bool IsExistSummary(Guid activityId)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_ActivitySummary WHERE ActivityID = ?", P("ActivityID", activityId)) > 0;
		}

		public static void UpdateStatus(string activitySummaryId, int status)
		{
			Run("UPDATE HR_TR_ActivitySummary SET Status = ? WHERE ID = ?", P("Status", status), G("ID", activitySummaryId));
		}
	}
}
