using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB
{
	/// <summary>
	/// 不允许显示的考勤指标（HM_EM_Attendance_ItemNotDisplay：FieldID，HRMS_Fields 的 ID）。
	/// </summary>
	public class AttendanceItemDisplayRecordDB
	{
		public bool IsAllowedDisplay(Guid fieldID)
		{
			return AttBizPeriodTypeDB.Count("SELECT COUNT(*) FROM HM_EM_Attendance_ItemNotDisplay WHERE FieldID = ?",
				DbUtils.MakeGuidInParam("FieldID", fieldID)) == 0;
		}

		public Guid[] GetItemNotToDisplay()
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FieldID FROM HM_EM_Attendance_ItemNotDisplay", out dataTable);
			Guid[] guids = new Guid[dataTable.Rows.Count];
			for (int i = 0; i < guids.Length; i++)
				guids[i] = DbUtils.GetGuidValue(dataTable.Rows[i]["FieldID"]);
			return guids;
		}

		/// <summary>
		/// guids 中的指标（Guid 或其字符串）恢复显示。
		/// </summary>
		public void SetItemToDisplay(ArrayList guids)
		{
			foreach (object id in guids)
				DbUtils.RunCommand("DELETE FROM HM_EM_Attendance_ItemNotDisplay WHERE FieldID = ?", DbUtils.MakeGuidInParam("FieldID", ToGuid(id)));
		}

		/// <summary>
		/// guids 中的指标设为不显示（已设的不重复记录）。
		/// </summary>
		public void SetItemNotToDisplay(ArrayList guids)
		{
			foreach (object id in guids)
			{
				Guid fieldID = ToGuid(id);
				if (IsAllowedDisplay(fieldID))
					DbUtils.RunCommand("INSERT INTO HM_EM_Attendance_ItemNotDisplay (FieldID) VALUES (?)", DbUtils.MakeGuidInParam("FieldID", fieldID));
			}
		}

		private static Guid ToGuid(object id)
		{
			return id is Guid ? (Guid)id : new Guid(Convert.ToString(id));
		}
	}
}
