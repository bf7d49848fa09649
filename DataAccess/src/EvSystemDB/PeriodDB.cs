using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.EvSystemDB
{
	/// <summary>
	/// 班组的考核周期（BM_Period：TeamID、序号 Index_、起止日期、目标填报方式 TargetType、状态 Status）。
	/// </summary>
	public class PeriodDB
	{
		private static object Value(Guid id, string column)
		{
			object value = DbUtils.RunScalarCommand("SELECT " + column + " FROM BM_Period WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
			return value == null ? DBNull.Value : value;
		}

		public static int GetIndex(Guid id)
		{
			return DbUtils.GetInt32Value(Value(id, "Index_"), 0);
		}

		public static DateTime GetBeginTime(Guid id)
		{
			return DbUtils.GetDateTimeValue(Value(id, "BeginTime"));
		}

		public static DateTime GetEndTime(Guid id)
		{
			return DbUtils.GetDateTimeValue(Value(id, "EndTime"));
		}

		/// <summary>
		/// 周期长度：结束日期减开始日期。
		/// </summary>
		public static TimeSpan GetTimeSpan(Guid id)
		{
			return GetEndTime(id) - GetBeginTime(id);
		}

		public static short GetTargetType(Guid id)
		{
			return DbUtils.GetInt16Value(Value(id, "TargetType"), 0);
		}

		public static short GetStatus(Guid id)
		{
			return DbUtils.GetInt16Value(Value(id, "Status"), 0);
		}

		/// <summary>
		/// 班组在某日所处的周期；没有时为 Guid.Empty。
		/// </summary>
		public static Guid GetPeriod(Guid teamId, DateTime date)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM BM_Period WHERE TeamID = ? AND BeginTime <= ? AND EndTime >= ? ORDER BY Index_",
				DbUtils.MakeGuidInParam("TeamID", teamId), DbUtils.MakeDateTimeInParam("BeginTime", date), DbUtils.MakeDateTimeInParam("EndTime", date)));
		}

		public static DataTable GetPeriodList(Guid teamId)
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT ID FROM BM_Period WHERE TeamID = ? ORDER BY Index_", out table, DbUtils.MakeGuidInParam("TeamID", teamId));
			return table;
		}
	}
}
