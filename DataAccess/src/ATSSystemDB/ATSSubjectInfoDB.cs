using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 考勤工作流的单据主题（HR_ATS_BillSubject，每张单据一行）、班次（HR_ATS_ShiftInfo、HR_ATS_EmpRoster）
	/// 与请假/出差明细的拆分。
	/// </summary>
	public class ATSSubjectInfoDB
	{
		/// <summary>节假日班次类型。</summary>
		internal const string HolidayShiftType = "3419050E-ED5C-4F7E-B3B4-3E4E7E296914";
		/// <summary>公休日班次类型。</summary>
		internal const string RestShiftType = "964F5BF5-C791-4773-BF2F-7174CA618932";
		/// <summary>默认班次。</summary>
		internal const string DefaultShiftID = "1000";

		public ATSSubjectInfoDB()
		{
		}

		#region 员工

		public static string GetEmpName(Guid empID)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Name FROM HM_Employees WHERE EM_ID = ?",
				DbUtils.MakeGuidInParam("EM_ID", empID)));
		}

		public string GetEmpIDByHolidayID(int holidayID)
		{
			object empID = DbUtils.RunScalarCommand("SELECT FEmpID FROM HR_ATS_Holiday WHERE FHolidayID = ?",
				DbUtils.MakeInt32InParam("FHolidayID", holidayID));
			return empID == null || empID is DBNull ? null : empID.ToString();
		}

		/// <summary>用户所对应员工的主职所在组织的编码。</summary>
		public string GetUserRangesCode(string userID)
		{
			Guid id;
			if (!Guid.TryParse(userID, out id))
				return "";
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand(
				"SELECT U.Code FROM HRMS_Users US INNER JOIN ORG_Position_Employee PE ON PE.EmID = US.FEmpID AND PE.IsPrimary = 1 "
				+ "INNER JOIN ORG_Position P ON P.ID = PE.PositionID INNER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE US.ID = ?",
				DbUtils.MakeGuidInParam("ID", id)));
		}

		#endregion

		#region 单据主题

		public static bool IsExistSubject(Guid serviceID, Guid empID)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_ATS_BillSubject WHERE FServiceID = ? AND FEmpID = ?",
				DbUtils.MakeGuidInParam("FServiceID", serviceID), DbUtils.MakeGuidInParam("FEmpID", empID))) > 0;
		}

		public static bool IsExistSubject(Guid serviceID, Guid empID, Guid processID)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_ATS_BillSubject WHERE FServiceID = ? AND FEmpID = ? AND FProcessID = ?",
				DbUtils.MakeGuidInParam("FServiceID", serviceID), DbUtils.MakeGuidInParam("FEmpID", empID),
				DbUtils.MakeGuidInParam("FProcessID", processID))) > 0;
		}

		public static bool IsExistBill(Guid billID, Guid serviceID)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_ATS_BillSubject WHERE FBillID = ? AND FServiceID = ?",
				DbUtils.MakeGuidInParam("FBillID", billID), DbUtils.MakeGuidInParam("FServiceID", serviceID))) > 0;
		}

		public static void InsertBillSubject(Guid billID, string subject, Guid empID, DateTime createTime, Guid serviceID, Guid processID, int status)
		{
			DbUtils.RunCommand("INSERT INTO HR_ATS_BillSubject (FBillID, FSubject, FEmpID, FCreateTime, FServiceID, FProcessID, FStatus) VALUES (?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("FBillID", billID), DbUtils.MakeNVarCharInParam("FSubject", subject, 500),
				DbUtils.MakeGuidInParam("FEmpID", empID), DbUtils.MakeDateTimeInParam("FCreateTime", createTime),
				DbUtils.MakeGuidInParam("FServiceID", serviceID), DbUtils.MakeGuidInParam("FProcessID", processID),
				DbUtils.MakeInt32InParam("FStatus", status));
		}

		public static void UpdateBillSubject(Guid billID, string subject, Guid empID, DateTime createTime, Guid serviceID, Guid processID, int status)
		{
			DbUtils.RunCommand("UPDATE HR_ATS_BillSubject SET FSubject = ?, FEmpID = ?, FCreateTime = ?, FProcessID = ?, FStatus = ? WHERE FBillID = ? AND FServiceID = ?",
				DbUtils.MakeNVarCharInParam("FSubject", subject, 500), DbUtils.MakeGuidInParam("FEmpID", empID),
				DbUtils.MakeDateTimeInParam("FCreateTime", createTime), DbUtils.MakeGuidInParam("FProcessID", processID),
				DbUtils.MakeInt32InParam("FStatus", status), DbUtils.MakeGuidInParam("FBillID", billID),
				DbUtils.MakeGuidInParam("FServiceID", serviceID));
		}

		public static void UpdateBillSubject(Guid billID, string subject, Guid empID, DateTime createTime, Guid serviceID, int status)
		{
			DbUtils.RunCommand("UPDATE HR_ATS_BillSubject SET FSubject = ?, FEmpID = ?, FCreateTime = ?, FStatus = ? WHERE FBillID = ? AND FServiceID = ?",
				DbUtils.MakeNVarCharInParam("FSubject", subject, 500), DbUtils.MakeGuidInParam("FEmpID", empID),
				DbUtils.MakeDateTimeInParam("FCreateTime", createTime), DbUtils.MakeInt32InParam("FStatus", status),
				DbUtils.MakeGuidInParam("FBillID", billID), DbUtils.MakeGuidInParam("FServiceID", serviceID));
		}

		/// <summary>单据的状态；单据不存在时为 -1。</summary>
		public static int GetStatusByBillID(Guid billID)
		{
			object status = DbUtils.RunScalarCommand("SELECT FStatus FROM HR_ATS_BillSubject WHERE FBillID = ?", DbUtils.MakeGuidInParam("FBillID", billID));
			return status == null || status is DBNull ? -1 : Convert.ToInt32(status);
		}

		/// <summary>单据的审批汇总选项（0 为不汇总）。</summary>
		public static int GetSumOptionByBillID(Guid billID)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT FSumOption FROM HR_ATS_BillSubject WHERE FBillID = ?",
				DbUtils.MakeGuidInParam("FBillID", billID)));
		}

		public static string GetSheetNoByBillID(Guid billID, string serviceType)
		{
			int type = ATSBill.ParseType(serviceType);
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT MIN(FSheetNo) FROM " + ATSBill.TableOf(type) + " WHERE FBillID = ?",
				DbUtils.MakeGuidInParam("FBillID", billID)));
		}

		public static DataTable GetSubjectList(Guid serviceID, Guid empID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FID, FBillID, FSubject, FEmpID, FCreateTime, FServiceID, FProcessID, FStatus FROM HR_ATS_BillSubject "
				+ "WHERE FServiceID = ? AND FEmpID = ? ORDER BY FCreateTime DESC", out dataTable,
				DbUtils.MakeGuidInParam("FServiceID", serviceID), DbUtils.MakeGuidInParam("FEmpID", empID));
			return dataTable;
		}

		public static DataTable GetSubjectList(Guid serviceID, Guid empID, Guid processID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FID, FBillID, FSubject, FEmpID, FCreateTime, FServiceID, FProcessID, FStatus FROM HR_ATS_BillSubject "
				+ "WHERE FServiceID = ? AND FEmpID = ? AND FProcessID = ? ORDER BY FCreateTime DESC", out dataTable,
				DbUtils.MakeGuidInParam("FServiceID", serviceID), DbUtils.MakeGuidInParam("FEmpID", empID),
				DbUtils.MakeGuidInParam("FProcessID", processID));
			return dataTable;
		}

		public static DataTable GetServiceList()
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FServiceID, FServiceType, FName FROM HR_ATS_Service ORDER BY FServiceType", out dataTable);
			return dataTable;
		}

		/// <summary>公共代码类别下的代码（时间单位、跨天标志等）：FID, FName, FEnum。</summary>
		public static DataTable GetDateUnit(Guid typeID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FID, FNumber, FName, FName_EN, FName_CHT, FEnum FROM HR_Base_PublicCode WHERE FCategoryTypeID = ? ORDER BY FIndex, FNumber",
				out dataTable, DbUtils.MakeGuidInParam("FCategoryTypeID", typeID));
			return dataTable;
		}

		/// <summary>删除各单据（主题及该服务类型的单据行）。</summary>
		public static void DeleteBillInfoByID(string[] billIDs, string serviceType)
		{
			foreach (string billID in billIDs)
			{
				Guid id;
				if (Guid.TryParse((billID ?? "").Trim().Trim('\''), out id))
					DeleteSubjuctByID(id, serviceType);
			}
		}

		public static void DeleteSubjuctByID(Guid billID, string serviceType)
		{
			int type = ATSBill.ParseType(serviceType);
			if (type > 0)
			{
				DataTable rows;
				DbUtils.RunSelectCommand("SELECT " + ATSBill.KeyOf(type) + " FROM " + ATSBill.TableOf(type) + " WHERE FBillID = ?",
					out rows, DbUtils.MakeGuidInParam("FBillID", billID));
				foreach (DataRow row in rows.Rows)
					ATSBill.DeleteRow(type, Convert.ToInt32(row[0]));
			}
			DbUtils.RunCommand("DELETE FROM HR_ATS_BillSubject WHERE FBillID = ?", DbUtils.MakeGuidInParam("FBillID", billID));
		}

		/// <summary>删除一行单据数据（及其明细、子单据关系）。</summary>
		public void DeleteATSFlowDataByID(int id, string serviceType)
		{
			int type = ATSBill.ParseType(serviceType);
			if (type > 0)
				ATSBill.DeleteRow(type, id);
		}

		/// <summary>单据的行是否全部审批完成（状态 5）。</summary>
		public bool IsAllTerminated(int serviceType, Guid billID)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM " + ATSBill.TableOf(serviceType) + " WHERE FBillID = ? AND FStatus <> 5",
				DbUtils.MakeGuidInParam("FBillID", billID))) == 0;
		}

		/// <summary>V7.1.3 之前的流程：单据的子单据都未绑定到消息。</summary>
		public bool IsOldWokflowBill(Guid billID)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
				"SELECT COUNT(*) FROM HR_ATS_MsgBizData M INNER JOIN HR_ATS_SubBill S ON S.FSubBillID = M.FSubBillID "
				+ "WHERE S.FSubBillID = ? OR S.FMainID IN (SELECT FHolidayID FROM HR_ATS_Holiday WHERE FBillID = ?) AND S.FServiceType = 1 "
				+ "OR S.FMainID IN (SELECT FTripID FROM HR_ATS_Trip WHERE FBillID = ?) AND S.FServiceType = 2 "
				+ "OR S.FMainID IN (SELECT FOverTimeID FROM HR_ATS_OverTimeInfo WHERE FBillID = ?) AND S.FServiceType = 3 "
				+ "OR S.FMainID IN (SELECT FID FROM HR_ATS_EmpEditAttend WHERE FBillID = ?) AND S.FServiceType = 4",
				DbUtils.MakeGuidInParam("B0", billID), DbUtils.MakeGuidInParam("B1", billID), DbUtils.MakeGuidInParam("B2", billID),
				DbUtils.MakeGuidInParam("B3", billID), DbUtils.MakeGuidInParam("B4", billID))) == 0;
		}

		#endregion

		#region 单据员工与作废

		/// <summary>单据（useBillID 为 false 时按子单据）中的员工及其单据行。</summary>
		public DataTable GetEmployeesByBillID(Guid billID, string serviceType, int type, bool useBillID)
		{
			int service = ATSBill.ParseType(serviceType);
			DataTable dataTable = ATSBill.Select(service, (useBillID ? "B.FBillID = ?" : "S.FSubBillID = ?"), DbUtils.MakeGuidInParam("ID", billID));
			AddEmployeeColumns(dataTable);
			return dataTable;
		}

		/// <summary>单据中子单据绑定到该消息的员工行；allInst 时为单据的全部行。</summary>
		public DataTable GetEmployeesByMsgID(Guid msgID, Guid billID, string serviceType, int type, bool allInst)
		{
			int service = ATSBill.ParseType(serviceType);
			DataTable dataTable = allInst
				? ATSBill.Select(service, "B.FBillID = ?", DbUtils.MakeGuidInParam("FBillID", billID))
				: ATSBill.Select(service, "B.FBillID = ? AND S.FSubBillID IN (SELECT FSubBillID FROM HR_ATS_MsgBizData WHERE FMsgID = ?)",
					DbUtils.MakeGuidInParam("FBillID", billID), DbUtils.MakeGuidInParam("FMsgID", msgID));
			AddEmployeeColumns(dataTable);
			return dataTable;
		}

		/// <summary>加上员工代码、姓名（EmpCode, EmpName）。</summary>
		static void AddEmployeeColumns(DataTable dataTable)
		{
			dataTable.Columns.Add("EmpCode", typeof(string));
			dataTable.Columns.Add("EmpName", typeof(string));
			foreach (DataRow row in dataTable.Rows)
			{
				if (row["FEmpID"] is DBNull)
					continue;
				DataTable emp;
				DbUtils.RunSelectCommand("SELECT Code, Name FROM HM_Employees WHERE EM_ID = ?", out emp, DbUtils.MakeGuidInParam("EM_ID", (Guid)row["FEmpID"]));
				if (emp.Rows.Count > 0)
				{
					row["EmpCode"] = emp.Rows[0]["Code"];
					row["EmpName"] = emp.Rows[0]["Name"];
				}
			}
			dataTable.AcceptChanges();
		}

		/// <summary>员工已审批（状态 5）的单据行，可供作废。</summary>
		static DataTable GetDisuse(int serviceType, string empID)
		{
			Guid id;
			if (!Guid.TryParse(empID, out id))
				return new DataTable();
			DataTable dataTable = ATSBill.Select(serviceType, "B.FEmpID = ? AND B.FStatus = 5", DbUtils.MakeGuidInParam("FEmpID", id));
			AddEmployeeColumns(dataTable);
			return dataTable;
		}

		public static DataTable GetDisuseHoliday(string empID) { return GetDisuse(1, empID); }
		public static DataTable GetDisuseTrip(string empID) { return GetDisuse(2, empID); }
		public static DataTable GetDisuseOT(string empID) { return GetDisuse(3, empID); }
		public static DataTable GetDisuseEditAttend(string empID) { return GetDisuse(4, empID); }

		#endregion

		#region 班次

		/// <summary>员工在日期范围内排班的班次（FDate 加上班次的各列），按日期排序。</summary>
		public DataTable GetShiftInfo(Guid empID, DateTime startDate, DateTime endDate)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT R.FDate, S.* FROM HR_ATS_EmpRoster R INNER JOIN HR_ATS_ShiftInfo S ON S.FShiftID = R.FShiftID "
				+ "WHERE R.FEmpID = ? AND R.FDate >= ? AND R.FDate < ? ORDER BY R.FDate", out dataTable,
				DbUtils.MakeGuidInParam("FEmpID", empID), DbUtils.MakeDateTimeInParam("Start", startDate.Date),
				DbUtils.MakeDateTimeInParam("End", endDate.Date.AddDays(1)));
			return dataTable;
		}

		public DataTable GetDefaultShift()
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT * FROM HR_ATS_ShiftInfo WHERE FShiftID = ?", out dataTable,
				DbUtils.MakeNVarCharInParam("FShiftID", DefaultShiftID, 50));
			return dataTable;
		}

		/// <summary>员工该日的班次是否为节假日班次。</summary>
		public static bool ChkIsLegalHoliday(Guid empID, DateTime date)
		{
			DataTable shift = new ATSSubjectInfoDB().GetShiftInfo(empID, date, date);
			return shift.Rows.Count > 0 && string.Compare(shift.Rows[0]["FType"].ToString(), HolidayShiftType, true) == 0;
		}

		#endregion

		#region 明细拆分

		/// <summary>
		/// 把员工的一段时间按天拆分到班次的上班时段：每天一行（FEmpID, FDate, FStartTime, FEndTime, FLength 小时,
		/// FDayLength 天, FIsFullDay）。无排班的日期用默认班次；节假日、公休日班次的日期只在 includeLegal、includeRest
		/// 时计入，并按默认班次的时段计算。
		/// </summary>
		internal static DataTable Split(Guid empID, DateTime startTime, DateTime endTime, bool includeLegal, bool includeRest)
		{
			DataTable result = new DataTable();
			result.Columns.Add("FEmpID", typeof(Guid));
			result.Columns.Add("FDate", typeof(DateTime));
			result.Columns.Add("FStartTime", typeof(DateTime));
			result.Columns.Add("FEndTime", typeof(DateTime));
			result.Columns.Add("FLength", typeof(decimal));
			result.Columns.Add("FDayLength", typeof(decimal));
			result.Columns.Add("FIsFullDay", typeof(bool));
			if (endTime <= startTime)
				return result;

			ATSSubjectInfoDB db = new ATSSubjectInfoDB();
			DataTable shifts = db.GetShiftInfo(empID, startTime, endTime);
			DataTable defShift = db.GetDefaultShift();
			DataRow defRow = defShift.Rows.Count > 0 ? defShift.Rows[0] : null;
			for (DateTime day = startTime.Date; day <= endTime.Date; day = day.AddDays(1))
			{
				DataRow shift = defRow;
				foreach (DataRow row in shifts.Rows)
					if (Convert.ToDateTime(row["FDate"]).Date == day)
						shift = row;
				if (shift == null)
					continue;
				string type = shift["FType"].ToString();
				bool legal = string.Compare(type, HolidayShiftType, true) == 0;
				bool rest = string.Compare(type, RestShiftType, true) == 0;
				if (legal && !includeLegal || rest && !includeRest)
					continue;
				if ((legal || rest) && defRow != null)
					shift = defRow;

				decimal length = 0, shiftLength = 0;
				DateTime from = DateTime.MaxValue, to = DateTime.MinValue;
				for (int i = 1; i <= 5; i++)
				{
					if (shift["FCheckIn" + i] is DBNull || shift["FCheckOut" + i] is DBNull)
						continue;
					DateTime checkIn = day + Convert.ToDateTime(shift["FCheckIn" + i]).TimeOfDay;
					DateTime checkOut = day + Convert.ToDateTime(shift["FCheckOut" + i]).TimeOfDay;
					if (checkOut <= checkIn)
						checkOut = checkOut.AddDays(1);
					shiftLength += (decimal)(checkOut - checkIn).TotalHours;
					DateTime s = checkIn > startTime ? checkIn : startTime;
					DateTime e = checkOut < endTime ? checkOut : endTime;
					if (e <= s)
						continue;
					length += (decimal)(e - s).TotalHours;
					if (s < from) from = s;
					if (e > to) to = e;
				}
				if (length <= 0)
					continue;
				decimal labor = shift["FLaborHour"] is DBNull || Convert.ToDecimal(shift["FLaborHour"]) == 0 ? shiftLength : Convert.ToDecimal(shift["FLaborHour"]);
				DataRow detail = result.NewRow();
				detail["FEmpID"] = empID;
				detail["FDate"] = day;
				detail["FStartTime"] = from;
				detail["FEndTime"] = to;
				detail["FLength"] = Math.Round(length, 2);
				detail["FDayLength"] = labor > 0 ? Math.Round(length / labor, 4) : 0;
				detail["FIsFullDay"] = length >= shiftLength;
				result.Rows.Add(detail);
			}
			return result;
		}

		/// <summary>明细的结构：type 2 为出差明细，其他为请假明细；另加 FEmpID。</summary>
		public DataTable GetDetailStruct(int type)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT * FROM " + (type == 2 ? "HR_ATS_TripDetail" : "HR_ATS_HolidayDetail") + " WHERE 1 = 0", out dataTable);
			dataTable.Columns["FID"].AllowDBNull = true;
			dataTable.Columns.Add("FEmpID", typeof(Guid));
			return dataTable;
		}

		/// <summary>把拆分结果写成明细行（请假：FHolidayID, FLeaveDate；出差：FTripID, FTripDate）。</summary>
		internal DataTable ToDetail(DataTable split, int type, int mainID)
		{
			DataTable detail = GetDetailStruct(type);
			foreach (DataRow row in split.Rows)
			{
				DataRow dr = detail.NewRow();
				dr[type == 2 ? "FTripID" : "FHolidayID"] = mainID;
				dr[type == 2 ? "FTripDate" : "FLeaveDate"] = row["FDate"];
				dr["FEmpID"] = row["FEmpID"];
				dr["FStartTime"] = row["FStartTime"];
				dr["FEndTime"] = row["FEndTime"];
				dr["FLength"] = row["FLength"];
				dr["FDayLength"] = row["FDayLength"];
				dr["FIsFullDay"] = row["FIsFullDay"];
				dr["FIsBalance"] = false;
				dr["FBalanceLength"] = 0m;
				detail.Rows.Add(dr);
			}
			return detail;
		}

		static int DetailType(string serviceType)
		{
			return ATSBill.ParseType(serviceType) == 2 ? 2 : 1;
		}

		/// <summary>单据行（mainIDs 为逗号分隔的行ID）已保存的明细；selEmpID 非空时只取该员工。</summary>
		public DataTable GetDetailInfoList(string selEmpID, string mainIDs, Guid billID, string serviceType)
		{
			int type = DetailType(serviceType);
			string table = type == 2 ? "HR_ATS_Trip" : "HR_ATS_Holiday";
			string key = type == 2 ? "FTripID" : "FHolidayID";
			ArrayList prams = new ArrayList();
			string marks = ATSBill.IntMarks((mainIDs ?? "").Split(','), prams);
			string sql = "SELECT D.*, M.FEmpID FROM " + table + "Detail D INNER JOIN " + table + " M ON M." + key + " = D." + key
				+ " WHERE M.FBillID = ? AND D." + key + " IN (" + marks + ")";
			prams.Insert(0, DbUtils.MakeGuidInParam("FBillID", billID));
			Guid empID;
			if (Guid.TryParse(selEmpID, out empID))
			{
				sql += " AND M.FEmpID = ?";
				prams.Add(DbUtils.MakeGuidInParam("FEmpID", empID));
			}
			DataTable dataTable;
			DbUtils.RunSelectCommand(sql + " ORDER BY D." + key + ", D.FStartTime", out dataTable, ATSBill.Params(prams));
			return dataTable;
		}

		/// <summary>员工各自日期范围（整天）拆分出的明细。</summary>
		public DataTable GetAllDayDetail(string[] selEmpID, Guid billID, DateTime[] startDate, DateTime[] endDate, string serviceType, bool isFullDay)
		{
			int type = DetailType(serviceType);
			DataTable detail = GetDetailStruct(type);
			for (int i = 0; i < selEmpID.Length && i < startDate.Length && i < endDate.Length; i++)
				detail.Merge(ToDetail(Split(new Guid(selEmpID[i]), startDate[i].Date, endDate[i].Date.AddDays(1), true, true), type, 0));
			return detail;
		}

		/// <summary>员工在指定日期、指定时段的明细。</summary>
		public DataTable GetSegDetail(string[] selEmpID, Guid billID, DateTime[] segDate, DateTime[] startTime, DateTime[] endTime, string serviceType, bool isFullDay)
		{
			int type = DetailType(serviceType);
			DataTable detail = GetDetailStruct(type);
			for (int i = 0; i < selEmpID.Length && i < segDate.Length; i++)
			{
				DateTime start = segDate[i].Date + startTime[i].TimeOfDay;
				DateTime end = segDate[i].Date + endTime[i].TimeOfDay;
				if (end <= start)
					end = end.AddDays(1);
				detail.Merge(ToDetail(Split(new Guid(selEmpID[i]), start, end, true, true), type, 0));
			}
			return detail;
		}

		/// <summary>
		/// 批量拆分：条件表各行依次为 员工ID、开始日期、结束日期、开始时间、结束时间、是否含公休日、是否含节假日。
		/// </summary>
		public DataTable GetBatchDetailInfo(DataTable condition)
		{
			DataTable detail = GetDetailStruct(1);
			foreach (DataRow row in condition.Rows)
			{
				Guid empID;
				if (!Guid.TryParse(row[0].ToString(), out empID))
					continue;
				DateTime start = Convert.ToDateTime(row[1]).Date + (row[3].ToString().Length > 0 ? Convert.ToDateTime(row[3]).TimeOfDay : TimeSpan.Zero);
				DateTime end = Convert.ToDateTime(row[2]).Date + (row[4].ToString().Length > 0 ? Convert.ToDateTime(row[4]).TimeOfDay : TimeSpan.FromDays(1));
				detail.Merge(ToDetail(Split(empID, start, end, IsTrue(row[6]), IsTrue(row[5])), 1, 0));
			}
			return detail;
		}

		static bool IsTrue(object value)
		{
			string valueText = Convert.ToString(value);
			return valueText == "1" || string.Compare(valueText, "true", true) == 0;
		}

		/// <summary>更新一条明细的时长与是否全天。</summary>
		public static void UpdateDetail(int fID, int fMainID, decimal length, string serviceType, bool isFullDay)
		{
			int type = DetailType(serviceType);
			DbUtils.RunCommand("UPDATE " + (type == 2 ? "HR_ATS_TripDetail" : "HR_ATS_HolidayDetail") + " SET FLength = ?, FIsFullDay = ? WHERE FID = ? AND "
				+ (type == 2 ? "FTripID" : "FHolidayID") + " = ?",
				DbUtils.MakeDecimalInParam("FLength", length), DbUtils.MakeBitInParam("FIsFullDay", isFullDay),
				DbUtils.MakeInt32InParam("FID", fID), DbUtils.MakeInt32InParam("FMainID", fMainID));
		}

		#endregion
	}
}
