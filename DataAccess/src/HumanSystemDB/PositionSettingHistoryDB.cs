using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 职位编制历史（ORG_PositionSettingHistory：ID、PositionID、Year 与 Jan…Dec 各月编制），每个职位每年一行。
	/// </summary>
	public class PositionSettingHistoryDB : EntityDB
	{
		private static PositionSettingHistoryDB s_instance;

		private const string Columns = "ID, PositionID, Year, Jan, Feb, Mar, Apr, May, Jun, Jul, Aug, Sep, Oct, Nov, Dec";

		private PositionSettingHistoryDB() : base("ORG_PositionSettingHistory", "ID")
		{
		}

		public static PositionSettingHistoryDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PositionSettingHistoryDB();
				return s_instance;
			}
		}

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		/// <summary>
		/// 职位各年的编制，按年份先后。
		/// </summary>
		public static DataTable GetPosSetttingListByPosId(Guid positionId)
		{
			return Select("SELECT " + Columns + " FROM ORG_PositionSettingHistory WHERE PositionID = ? ORDER BY Year",
				DbUtils.MakeGuidInParam("PositionID", positionId));
		}

		public static DataTable GetPosSetttingListByRowId(Guid rowId)
		{
			return Select("SELECT " + Columns + " FROM ORG_PositionSettingHistory WHERE ID = ?", DbUtils.MakeGuidInParam("ID", rowId));
		}

		/// <summary>
		/// 职位各年的编制，最近的年份在前（ID、PositionID、Year 之后依次为 Jan…Dec）。
		/// </summary>
		public static DataTable GetPosSetttingByPosId(Guid positionId)
		{
			return Select("SELECT " + Columns + " FROM ORG_PositionSettingHistory WHERE PositionID = ? ORDER BY Year DESC",
				DbUtils.MakeGuidInParam("PositionID", positionId));
		}

		public static void DeletePositionSettingByPosId(Guid positionId)
		{
			DbUtils.RunCommand("DELETE FROM ORG_PositionSettingHistory WHERE PositionID = ?", DbUtils.MakeGuidInParam("PositionID", positionId));
		}

		/// <summary>
		/// 执行门面拼出的插入或更新语句。
		/// </summary>
		public static void ExecuteSql(string sql)
		{
			DbUtils.RunCommand(sql);
		}
	}
}
