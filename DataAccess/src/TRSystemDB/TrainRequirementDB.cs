using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训需求（HR_TR_TrainRequirement）：应培训通知（NoticeID）由单位（ApplyOrgUnit）提出；Status 0 未提交，1 已提交；
	/// IsClassBuilded 与 FTrainClassID 为据此建立的课程。
	/// </summary>
	public class TrainRequirementDB : BaseDB
	{
		private static TrainRequirementDB s_instance;

		private TrainRequirementDB() : base("HR_TR_TrainRequirement")
		{
		}

		public static TrainRequirementDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainRequirementDB();
				return s_instance;
			}
		}

		private const string ListSql = @"SELECT HR_TR_TrainRequirement.*, ORG_Unit.Name AS ApplyOrgUnitName FROM HR_TR_TrainRequirement
				LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_TrainRequirement.ApplyOrgUnit WHERE 1 = 1";

		/// <summary>管理范围内（提出单位编码在范围内或其下级）的需求。</summary>
		public static DataTable GetList(string[] codes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			return Select(ListSql + RangeCondition("ORG_Unit.Code", codes, prams) + ConditionAndSort(condition, sort, "HR_TR_TrainRequirement.ApplyDate DESC"), prams);
		}

		/// <summary>某通知下某人填报的需求。</summary>
		public static DataTable GetList(string noticeId, string operatorId)
		{
			return Select(ListSql + " AND HR_TR_TrainRequirement.NoticeID = ? AND HR_TR_TrainRequirement.OperaterID = ? ORDER BY HR_TR_TrainRequirement.ApplyDate",
				G("NoticeID", noticeId), G("OperaterID", operatorId));
		}

		public static DataTable GetListByNotice(string condition, string sort, string noticeId)
		{
			return Select(ListSql + " AND HR_TR_TrainRequirement.NoticeID = ?" + ConditionAndSort(condition, sort, "HR_TR_TrainRequirement.ApplyDate"), G("NoticeID", noticeId));
		}

		public static void UpdateStatus(string id, int status)
		{
			Run("UPDATE HR_TR_TrainRequirement SET Status = ? WHERE ID = ?", P("Status", status), G("ID", id));
		}

		public static void UpdateIsClassBuilded(string id, int status)
		{
			Run("UPDATE HR_TR_TrainRequirement SET IsClassBuilded = ? WHERE ID = ?", P("IsClassBuilded", status), G("ID", id));
		}

		public static void UpdateIsClassBuilded(string id, int status, Guid advicedClassID)
		{
			Run("UPDATE HR_TR_TrainRequirement SET IsClassBuilded = ?, FTrainClassID = ? WHERE ID = ?", P("IsClassBuilded", status), P("FTrainClassID", advicedClassID), G("ID", id));
		}

		/// <summary>通知下尚未提交的需求全部提交。</summary>
		public static void SubmitAll(string msgId, string noticeId)
		{
			Run("UPDATE HR_TR_TrainRequirement SET Status = 1 WHERE NoticeID = ? AND Status = 0", G("NoticeID", noticeId));
		}
	}
}
