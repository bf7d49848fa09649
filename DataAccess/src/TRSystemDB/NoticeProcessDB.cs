using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训通知在各单位的处理（HR_TR_NoticeProcess：ID, NoticeID, OrgUnitID, DutyEmployee, Status, Num, SubmitDate）。
	/// </summary>
	public class NoticeProcessDB : BaseDB
	{
		private static NoticeProcessDB s_instance;

		private NoticeProcessDB() : base("HR_TR_NoticeProcess")
		{
		}

		public static NoticeProcessDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new NoticeProcessDB();
				return s_instance;
			}
		}

		/// <summary>处理行改为给定状态与人数，记下提交时间。</summary>
		public static void UpdateStatus(string noticeId, string id, int status, int num)
		{
			Run("UPDATE HR_TR_NoticeProcess SET Status = ?, Num = ?, SubmitDate = ? WHERE NoticeID = ? AND ID = ?",
				P("Status", status), P("Num", num), P("SubmitDate", DateTime.Now), G("NoticeID", noticeId), G("ID", id));
		}

		/// <summary>通知的处理行，带单位与负责人的名称。</summary>
		public static DataTable GetList(string condition, string sort, string noticeId)
		{
			return Select(@"SELECT NP.*, U.Name AS OrgUnitName, E.Name AS DutyEmployeeName FROM HR_TR_NoticeProcess NP
					LEFT OUTER JOIN ORG_Unit U ON U.ID = NP.OrgUnitID LEFT OUTER JOIN HM_Employees E ON E.EM_ID = NP.DutyEmployee
					WHERE NP.NoticeID = ?" + ConditionAndSort(condition, sort, "U.Code"), G("NoticeID", noticeId));
		}
	}
}
