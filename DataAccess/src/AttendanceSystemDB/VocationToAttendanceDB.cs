using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB
{
	/// <summary>
	/// 已确认的请假（Wf_biz_ConfirmVacationInfo：ID, EM_ID, PositionID, OrgUnitID, VocationTypeID, BeginTime, EndTime,
	/// VacationInterval, AttendanceStatus, AttendanceRemainTime）同步到考勤记录（HM_EM_Attendance_Records）。
	/// AttendanceStatus：0 未同步，1 已同步，2 部分同步（AttendanceRemainTime 为尚未计入考勤的时长）。
	/// rangeCodes 为授权组织编码，请假人所在组织编码以其中之一开头；conditionString 为页面拼好的 Wf_biz_ConfirmVacationInfo 条件。
	/// </summary>
	public class VocationToAttendanceDB
	{
		private const string LeaveColumns =
			"V.ID, V.EM_ID, E.Name AS EmplyeeName, V.PositionID, V.OrgUnitID, V.VocationTypeID, T.Name AS VocationTypeName, " +
			"V.BeginTime, V.EndTime, V.VacationInterval, V.AttendanceStatus, V.AttendanceRemainTime";

		private const string LeaveFrom =
			" FROM Wf_biz_ConfirmVacationInfo V LEFT JOIN HM_Employees E ON E.EM_ID = V.EM_ID" +
			" LEFT JOIN HRMS_VocationTypes T ON T.VocationTypeID = V.VocationTypeID" +
			" LEFT JOIN ORG_Unit U ON U.ID = V.OrgUnitID";

		/// <summary>
		/// 是否有跨考勤记录（与记录重叠但不在其内）且未完全同步的请假
		/// </summary>
		public bool HasCrossVocationInfo(string[] rangeCodes, string conditionString)
		{
			return GetCrossVocationInfo(rangeCodes, conditionString).Rows.Count > 0;
		}

		/// <summary>
		/// 跨考勤记录且未完全同步的请假，带所跨记录（RecordID, BeginDate, EndDate）
		/// </summary>
		public DataTable GetCrossVocationInfo(string[] rangeCodes, string conditionString)
		{
			ArrayList prams = new ArrayList();
			return Select("SELECT " + LeaveColumns + ", R.ID AS RecordID, R.BeginDate, R.EndDate" + LeaveFrom +
				" INNER JOIN HM_EM_Attendance_Records R ON R.EM_ID = V.EM_ID AND V.BeginTime < DATEADD(dd, 1, R.EndDate) AND V.EndTime > R.BeginDate" +
				" AND NOT (V.BeginTime >= R.BeginDate AND V.EndTime <= DATEADD(dd, 1, R.EndDate))" +
				" WHERE COALESCE(V.AttendanceStatus, 0) <> 1" + Scope(rangeCodes, conditionString, prams) + " ORDER BY V.EM_ID, V.BeginTime", prams);
		}

		/// <summary>
		/// 未同步的请假中完全落在已有考勤记录内的（带 RecordID）；attDataTable 为范围内全部未同步的请假
		/// </summary>
		public DataTable GetBetweenVocationInfo(string[] rangeCodes, string conditionString, out DataTable attDataTable)
		{
			ArrayList prams = new ArrayList();
			string scope = " WHERE COALESCE(V.AttendanceStatus, 0) = 0" + Scope(rangeCodes, conditionString, prams);
			attDataTable = Select("SELECT " + LeaveColumns + LeaveFrom + scope + " ORDER BY V.EM_ID, V.BeginTime", prams);
			return Select("SELECT " + LeaveColumns + ", R.ID AS RecordID" + LeaveFrom +
				" INNER JOIN HM_EM_Attendance_Records R ON R.EM_ID = V.EM_ID AND V.BeginTime >= R.BeginDate AND V.EndTime <= DATEADD(dd, 1, R.EndDate)" +
				scope + " ORDER BY V.EM_ID, V.BeginTime", prams);
		}

		/// <summary>
		/// 员工与考勤记录 recordID 的期间重叠的请假
		/// </summary>
		public DataTable GetVocationInfo(Guid employeeID, Guid recordID)
		{
			return Select("SELECT " + LeaveColumns + ", R.ID AS RecordID" + LeaveFrom +
				" INNER JOIN HM_EM_Attendance_Records R ON R.EM_ID = V.EM_ID AND V.BeginTime < DATEADD(dd, 1, R.EndDate) AND V.EndTime > R.BeginDate" +
				" WHERE V.EM_ID = ? AND R.ID = ? ORDER BY V.BeginTime",
				new ArrayList { DbUtils.MakeGuidInParam("EM_ID", employeeID), DbUtils.MakeGuidInParam("RecordID", recordID) });
		}

		public void SetAttendanceStatus(Guid id, int status)
		{
			DbUtils.RunCommand("UPDATE Wf_biz_ConfirmVacationInfo SET AttendanceStatus = ? WHERE ID = ?",
				DbUtils.MakeInt32InParam("AttendanceStatus", status), DbUtils.MakeGuidInParam("ID", id));
		}

		/// <summary>
		/// 尚未计入考勤的时长：部分同步时为 AttendanceRemainTime，否则为整段请假时长
		/// </summary>
		public float GetAttendanceRemainTime(Guid id)
		{
			object value = DbUtils.RunScalarCommand(
				"SELECT COALESCE(AttendanceRemainTime, VacationInterval) FROM Wf_biz_ConfirmVacationInfo WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", id));
			return value == null || value is DBNull ? 0f : Convert.ToSingle(value);
		}

		/// <summary>
		/// 记下尚未计入考勤的时长，请假转为部分同步
		/// </summary>
		public void SetAttendanceRemainTime(Guid id, float remainTime)
		{
			DbUtils.RunCommand("UPDATE Wf_biz_ConfirmVacationInfo SET AttendanceRemainTime = ?, AttendanceStatus = 2 WHERE ID = ?",
				DbUtils.MakeDecimalInParam("AttendanceRemainTime", Convert.ToDecimal(remainTime)), DbUtils.MakeGuidInParam("ID", id));
		}

		/// <summary>
		/// 为请假 row 的员工在考勤周期 periodID 新建一条考勤记录，请假时长记入考勤项目 fieldSysName
		/// </summary>
		public void InsertNewRecord(DataRow row, Guid periodID, string fieldSysName, Guid operatorID, string operatorName)
		{
			DataTable period = Select("SELECT FromDate, ToDate FROM HM_EM_Attendance_BizPeriod WHERE ID = ?",
				new ArrayList { DbUtils.MakeGuidInParam("ID", periodID) });
			DbUtils.RunCommand("INSERT INTO HM_EM_Attendance_Records (ID, EM_ID, PositionID, UnitID, BeginDate, EndDate, PeriodID, AuditStatus, IsReference, RecorderID, RecorderName, "
				+ fieldSysName + ") VALUES (?, ?, ?, ?, ?, ?, ?, 0, 0, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", Guid.NewGuid()),
				DbUtils.MakeGuidInParam("EM_ID", DbUtils.GetGuidValue(row["EM_ID"])),
				DbUtils.MakeGuidInParam("PositionID", DbUtils.GetGuidValue(row["PositionID"])),
				DbUtils.MakeGuidInParam("UnitID", DbUtils.GetGuidValue(row["OrgUnitID"])),
				DbUtils.MakeDateTimeInParam("BeginDate", DbUtils.GetDateTimeValue(period.Rows[0]["FromDate"])),
				DbUtils.MakeDateTimeInParam("EndDate", DbUtils.GetDateTimeValue(period.Rows[0]["ToDate"])),
				DbUtils.MakeGuidInParam("PeriodID", periodID),
				DbUtils.MakeGuidInParam("RecorderID", operatorID),
				DbUtils.MakeNVarCharInParam("RecorderName", operatorName, operatorName == null || operatorName.Length < 1 ? 1 : operatorName.Length),
				DbUtils.MakeDecimalInParam(fieldSysName, Convert.ToDecimal(row["VacationInterval"])));
		}

		/// <summary>
		/// 授权组织（编码前缀，作为参数）与页面条件
		/// </summary>
		private static string Scope(string[] rangeCodes, string conditionString, ArrayList prams)
		{
			string sql = "";
			if (rangeCodes == null || rangeCodes.Length == 0)
				sql = " AND 1 = 2";
			else
			{
				for (int i = 0; i < rangeCodes.Length; i++)
				{
					sql += (i == 0 ? " AND (" : " OR ") + "U.Code LIKE ?";
					string code = rangeCodes[i] == null ? "" : rangeCodes[i];
					prams.Add(DbUtils.MakeNVarCharInParam("Code" + i, code + "%", code.Length + 1));
				}
				sql += ")";
			}
			if (conditionString != null && conditionString.Trim().Length > 0)
				sql += " AND (" + conditionString.Replace("Wf_biz_ConfirmVacationInfo.", "V.") + ")";
			return sql;
		}

		private static DataTable Select(string sql, ArrayList prams)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(sql, out dataTable, (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
			return dataTable;
		}
	}
}
