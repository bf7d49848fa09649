using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB
{
	/// <summary>
	/// 考勤业务周期（HM_EM_Attendance_BizPeriod：ID, BizPeriodTypeID, PeriodNo, FromDate, ToDate, Status）。
	/// </summary>
	public class AttBizPeriodDB : EntityDB
	{
		private static AttBizPeriodDB s_instance;

		private AttBizPeriodDB() : base("HM_EM_Attendance_BizPeriod", "ID")
		{
		}

		public static AttBizPeriodDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new AttBizPeriodDB();
				return s_instance;
			}
		}

		/// <summary>
		/// 周期类型下已有周期的最大结束日期（MAXDATE）、最小开始日期（MINDATE）和最大期号（PERIODNO）；无周期时为空值。
		/// </summary>
		public static DataTable GetBorderdDate(Guid bizPeriodTypeID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(
				"SELECT MAX(ToDate) AS MAXDATE, MIN(FromDate) AS MINDATE, MAX(PeriodNo) AS PERIODNO FROM HM_EM_Attendance_BizPeriod WHERE BizPeriodTypeID = ?",
				out dataTable, DbUtils.MakeGuidInParam("BizPeriodTypeID", bizPeriodTypeID));
			return dataTable;
		}

		/// <summary>
		/// 同一周期类型下与 [fromDate, toDate] 重叠的周期数（不计 exceptID）。
		/// </summary>
		public static int GetOverlapCount(DateTime fromDate, DateTime toDate, Guid bizPeriodTypeID, Guid exceptID)
		{
			// Guid.Empty 作为参数时以 NULL 传入，故无 exceptID 时不加该条件。
			if (exceptID == Guid.Empty)
				return AttBizPeriodTypeDB.Count(
					"SELECT COUNT(*) FROM HM_EM_Attendance_BizPeriod WHERE BizPeriodTypeID = ? AND FromDate <= ? AND ToDate >= ?",
					DbUtils.MakeGuidInParam("BizPeriodTypeID", bizPeriodTypeID),
					DbUtils.MakeDateTimeInParam("ToDate", toDate),
					DbUtils.MakeDateTimeInParam("FromDate", fromDate));
			return AttBizPeriodTypeDB.Count(
				"SELECT COUNT(*) FROM HM_EM_Attendance_BizPeriod WHERE BizPeriodTypeID = ? AND ID <> ? AND FromDate <= ? AND ToDate >= ?",
				DbUtils.MakeGuidInParam("BizPeriodTypeID", bizPeriodTypeID),
				DbUtils.MakeGuidInParam("ID", exceptID),
				DbUtils.MakeDateTimeInParam("ToDate", toDate),
				DbUtils.MakeDateTimeInParam("FromDate", fromDate));
		}

		/// <summary>
		/// 周期类型下的周期，按期号排列。
		/// </summary>
		public static DataTable GetListByType(Guid bizPeriodTypeID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT * FROM HM_EM_Attendance_BizPeriod WHERE BizPeriodTypeID = ? ORDER BY PeriodNo, FromDate",
				out dataTable, DbUtils.MakeGuidInParam("BizPeriodTypeID", bizPeriodTypeID));
			return dataTable;
		}

		/// <summary>
		/// 开始日期不晚于 date 的周期，按开始日期排列。
		/// </summary>
		public static DataTable GetPeriodsFromBefore(DateTime date)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT * FROM HM_EM_Attendance_BizPeriod WHERE FromDate <= ? ORDER BY FromDate, PeriodNo",
				out dataTable, DbUtils.MakeDateTimeInParam("FromDate", date));
			return dataTable;
		}

		/// <summary>
		/// 已选周期（ids 为空时取全部）及其类型名称（TypeName）。
		/// </summary>
		public static DataTable GetPeriodList(string[] ids)
		{
			string sql = "SELECT p.ID, p.BizPeriodTypeID, p.PeriodNo, p.FromDate, p.ToDate, p.Status, t.Name AS TypeName " +
				"FROM HM_EM_Attendance_BizPeriod p INNER JOIN HM_EM_Attendance_BizPeriodType t ON t.ID = p.BizPeriodTypeID";
			IDbDataParameter[] prams = new IDbDataParameter[ids.Length];
			for (int i = 0; i < ids.Length; i++)
			{
				sql += (i == 0 ? " WHERE p.ID IN (?" : ", ?") + (i == ids.Length - 1 ? ")" : "");
				prams[i] = DbUtils.MakeGuidInParam("ID" + i, new Guid(ids[i]));
			}
			DataTable dataTable;
			DbUtils.RunSelectCommand(sql + " ORDER BY t.Name, p.FromDate", out dataTable, prams);
			return dataTable;
		}
	}
}
