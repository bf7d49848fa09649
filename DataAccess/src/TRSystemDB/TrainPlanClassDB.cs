using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 计划的课程（HR_TR_TrainPlanClass：ID, TrainPlanID, ClassID, ClassName, ClassType, PlanHours, PlanStartDate, PlanEndDate,
	/// AverageCost, Remark, IsObjSaved, ExecuteTimes, ExecuteStatus, CreateDate）。ExecuteTimes 为被培训活动引用（执行）的次数，
	/// ExecuteStatus 1 为已执行。
	/// </summary>
	public class TrainPlanClassDB : BaseDB
	{
		private static TrainPlanClassDB s_instance;

		private TrainPlanClassDB() : base("HR_TR_TrainPlanClass")
		{
		}

		public static TrainPlanClassDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainPlanClassDB();
				return s_instance;
			}
		}

		private const string ListSql = @"SELECT HR_TR_TrainPlanClass.*, HR_TR_TrainClass.Name AS TrainClassName, HR_TR_TrainClass.Code AS ClassCode
				FROM HR_TR_TrainPlanClass LEFT OUTER JOIN HR_TR_TrainClass ON HR_TR_TrainClass.ID = HR_TR_TrainPlanClass.ClassID
				WHERE HR_TR_TrainPlanClass.TrainPlanID = ?";

		public static DataTable GetItemList(string planId, string conditions)
		{
			return Select(ListSql + ConditionAndSort(conditions, null, "HR_TR_TrainPlanClass.PlanStartDate"), G("TrainPlanID", planId));
		}

		public static DataTable GetItemList(Guid planId)
		{
			return Select(ListSql + " ORDER BY HR_TR_TrainPlanClass.PlanStartDate", P("TrainPlanID", planId));
		}

		/// <summary>计划的课程的 ID（ClassID）。</summary>
		public static DataTable GetClassIDs(Guid planId)
		{
			return Select("SELECT DISTINCT ClassID FROM HR_TR_TrainPlanClass WHERE TrainPlanID = ?", P("TrainPlanID", planId));
		}

		/// <summary>计划的课程行的 ID。</summary>
		public static DataTable GetPlanClassIDs(Guid planId)
		{
			return Select("SELECT ID FROM HR_TR_TrainPlanClass WHERE TrainPlanID = ? ORDER BY PlanStartDate", P("TrainPlanID", planId));
		}

		/// <summary>参训人已保存。</summary>
		public static void UpdateObjSaved(Guid id)
		{
			Run("UPDATE HR_TR_TrainPlanClass SET IsObjSaved = 1 WHERE ID = ?", P("ID", id));
		}

		/// <summary>活动发布时，所引用的计划课程（ID 以逗号分隔）执行次数加一，状态为已执行。</summary>
		public static void UpdateExecuteStatus(string ids)
		{
			ArrayList prams = new ArrayList();
			string marks = InList(ids, prams);
			if (marks.Length > 0)
				Run("UPDATE HR_TR_TrainPlanClass SET ExecuteTimes = COALESCE(ExecuteTimes, 0) + 1, ExecuteStatus = 1 WHERE ID IN (" + marks + ")",
					(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>所选计划课程（ID 以逗号分隔，可带引号）的费用预算合计：各课程 AverageCost 之和（引用为活动课程时即其 Budget）。</summary>
		public static decimal GetSelectClassesCost(string ids)
		{
			ArrayList prams = new ArrayList();
			string marks = InList(ids, prams);
			if (marks.Length == 0)
				return 0;
			DataTable table = Select("SELECT COALESCE(SUM(AverageCost), 0) AS Cost FROM HR_TR_TrainPlanClass WHERE ID IN (" + marks + ")", prams);
			return Convert.ToDecimal(table.Rows[0][0]);
		}

		/// <summary>撤销发布：执行次数减一，减到零时状态回到未执行。</summary>
		public static void UndoUpdateExecuteStatus(string ids)
		{
			ArrayList prams = new ArrayList();
			string marks = InList(ids, prams);
			if (marks.Length > 0)
				Run(@"UPDATE HR_TR_TrainPlanClass SET ExecuteTimes = CASE WHEN COALESCE(ExecuteTimes, 0) > 0 THEN ExecuteTimes - 1 ELSE 0 END,
						ExecuteStatus = CASE WHEN COALESCE(ExecuteTimes, 0) > 1 THEN 1 ELSE 0 END WHERE ID IN (" + marks + ")",
					(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}
	}
}
