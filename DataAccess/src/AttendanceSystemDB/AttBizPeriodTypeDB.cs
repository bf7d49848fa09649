using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB
{
	/// <summary>
	/// 考勤业务周期类型（HM_EM_Attendance_BizPeriodType：ID, Number, Name, PeriodType, Step, StartDate, EndDate, Comment）。
	/// </summary>
	public class AttBizPeriodTypeDB
	{
		private const string SelectSql = "SELECT ID, Number, Name, PeriodType, Step, StartDate, EndDate, Comment FROM HM_EM_Attendance_BizPeriodType";

		public static void Create(Guid id, string number, string name, int periodType, int step, DateTime startDate, DateTime endDate, string comment)
		{
			DbUtils.RunCommand(
				"INSERT INTO HM_EM_Attendance_BizPeriodType (ID, Number, Name, PeriodType, Step, StartDate, EndDate, Comment) VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", id),
				Text("Number", number),
				Text("Name", name),
				DbUtils.MakeInt32InParam("PeriodType", periodType),
				DbUtils.MakeInt32InParam("Step", step),
				DbUtils.MakeDateTimeInParam("StartDate", startDate),
				DbUtils.MakeDateTimeInParam("EndDate", endDate),
				Text("Comment", comment));
		}

		public static void Update(Guid id, string number, string name, int periodType, int step, DateTime startDate, DateTime endDate, string comment)
		{
			DbUtils.RunCommand(
				"UPDATE HM_EM_Attendance_BizPeriodType SET Number = ?, Name = ?, PeriodType = ?, Step = ?, StartDate = ?, EndDate = ?, Comment = ? WHERE ID = ?",
				Text("Number", number),
				Text("Name", name),
				DbUtils.MakeInt32InParam("PeriodType", periodType),
				DbUtils.MakeInt32InParam("Step", step),
				DbUtils.MakeDateTimeInParam("StartDate", startDate),
				DbUtils.MakeDateTimeInParam("EndDate", endDate),
				Text("Comment", comment),
				DbUtils.MakeGuidInParam("ID", id));
		}

		/// <summary>
		/// 删除周期类型及其下的业务周期。
		/// </summary>
		public static void Delete(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM HM_EM_Attendance_BizPeriod WHERE BizPeriodTypeID = ?", DbUtils.MakeGuidInParam("BizPeriodTypeID", id));
			DbUtils.RunCommand("DELETE FROM HM_EM_Attendance_BizPeriodType WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
		}

		public static DataTable GetListByID(Guid id)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " WHERE ID = ?", out dataTable, DbUtils.MakeGuidInParam("ID", id));
			return dataTable;
		}

		public static DataTable GetList()
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(SelectSql + " ORDER BY Number", out dataTable);
			return dataTable;
		}

		public static bool IsNumberDup(string number)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_Attendance_BizPeriodType WHERE Number = ?", Text("Number", number)) > 0;
		}

		/// <summary>
		/// 除 id 本身外是否已有同编码的记录。
		/// </summary>
		public static bool IsNumberDup(Guid id, string number)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_Attendance_BizPeriodType WHERE Number = ? AND ID <> ?",
				Text("Number", number), DbUtils.MakeGuidInParam("ID", id)) > 0;
		}

		public static bool IsNameDup(string name)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_Attendance_BizPeriodType WHERE Name = ?", Text("Name", name)) > 0;
		}

		public static bool IsNameDup(Guid id, string name)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_Attendance_BizPeriodType WHERE Name = ? AND ID <> ?",
				Text("Name", name), DbUtils.MakeGuidInParam("ID", id)) > 0;
		}

		internal static int Count(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, prams), 0);
		}

		internal static IDbDataParameter Text(string name, string value)
		{
			return DbUtils.MakeNVarCharInParam(name, value, value == null || value.Length < 1 ? 1 : value.Length);
		}
	}
}
