using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训计划（HR_TR_TrainPlan：ID, UnitID, Name, CustomSpan, StartDate, EndDate, Budget, Weight, ApproveStatus, ApproveDate, CreateDate）。
	/// ApproveStatus：0 未提交，1 审批中，2 通过，3 未通过。
	/// </summary>
	public class TrainPlanDB : BaseDB
	{
		private static TrainPlanDB s_instance;

		private TrainPlanDB() : base("HR_TR_TrainPlan")
		{
		}

		public static TrainPlanDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainPlanDB();
				return s_instance;
			}
		}

		private const string ListSql = @"SELECT HR_TR_TrainPlan.*, ORG_Unit.Name AS UnitName FROM HR_TR_TrainPlan
				LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_TrainPlan.UnitID WHERE 1 = 1";

		/// <summary>管理范围内（单位编码在范围内或其下级）的计划，再加页面的条件。</summary>
		public static DataTable GetItemList(string[] codes, string conditions)
		{
			ArrayList prams = new ArrayList();
			// 页面传来“条件|排序”
			string[] parts = (conditions ?? "").Split('|');
			return Select(ListSql + RangeCondition("ORG_Unit.Code", codes, prams)
				+ ConditionAndSort(parts[0], parts.Length > 1 ? parts[1] : null, "HR_TR_TrainPlan.StartDate DESC"), prams);
		}

		/// <summary>已提交审批的计划。</summary>
		public static DataTable GetProcessInstanceList(string serviceId, string condition)
		{
			return Select(ListSql + " AND HR_TR_TrainPlan.ApproveStatus <> 0" + ConditionAndSort(condition, null, "HR_TR_TrainPlan.CreateDate DESC"));
		}

		/// <summary>同一单位的另一计划（ID 不同）与给定期间是否有重叠。</summary>
		public static bool PlanIsCrossed(DateTime startDate, DateTime endDate, Guid id, Guid unitId)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainPlan WHERE UnitID = ? AND ID <> ? AND StartDate <= ? AND EndDate >= ?",
				P("UnitID", unitId), P("ID", id), P("EndDate", endDate), P("StartDate", startDate)) > 0;
		}

		public static void UpdateStatus(Guid planId, int status)
		{
			Run("UPDATE HR_TR_TrainPlan SET ApproveStatus = ?, ApproveDate = ? WHERE ID = ?", P("ApproveStatus", status), P("ApproveDate", DateTime.Now), P("ID", planId));
		}
	}
}
