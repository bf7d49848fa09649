using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 请假单（HR_ATS_Holiday）及其按天拆分的明细（HR_ATS_HolidayDetail）、假期类型（HR_ATS_HolidayType）
	/// 与假期额度（HR_ATS_HolidayLimit）；子单据ID存于 HR_ATS_SubBill（服务类型 1）。
	/// </summary>
	public class WfATSHolidayDB : EntityDB
	{
		const int ServiceType = 1;
		public static readonly WfATSHolidayDB Instance = new WfATSHolidayDB();

		public WfATSHolidayDB() : base("HR_ATS_Holiday", "FHolidayID")
		{
		}

		#region 实体

		/// <summary>按行状态写回；新行的 FHolidayID 由库生成。</summary>
		public new void Save(DataTable dataTable)
		{
			foreach (DataRow row in dataTable.Rows)
			{
				if (row.RowState == DataRowState.Added)
					ATSBill.Insert(m_tableName, m_primaryKey, row);
				else if (row.RowState == DataRowState.Modified)
					ATSBill.Update(m_tableName, m_primaryKey, row);
				else if (row.RowState == DataRowState.Deleted)
					ATSBill.DeleteRow(ServiceType, Convert.ToInt32(row[m_primaryKey, DataRowVersion.Original]));
			}
			dataTable.AcceptChanges();
		}

		public new void Delete(string id)
		{
			ATSBill.DeleteRow(ServiceType, Convert.ToInt32(id));
		}

		public DataTable GetHolidayInfo(Guid subBillId)
		{
			return ATSBill.Select(ServiceType, "S.FSubBillID = ?", DbUtils.MakeGuidInParam("FSubBillID", subBillId));
		}

		#endregion

		#region 单据

		public static void InsertHolidayBillInfo(DataRow row, bool noOtherWF)
		{
			int id = ATSBill.Insert(Instance.TableName, Instance.PrimaryKey, row);
			if (noOtherWF && !(row["FBillID"] is DBNull))
				ATSBill.SetSubBillID(ServiceType, id, (Guid)ATSBill.Coerce(row["FBillID"], typeof(Guid)));
		}

		public static void InsertHolidayBillInfo(DataRow row)
		{
			ATSBill.Insert(Instance.TableName, Instance.PrimaryKey, row);
		}

		public static void UpdateHolidayBillInfo(DataRow row)
		{
			ATSBill.Update(Instance.TableName, Instance.PrimaryKey, row);
		}

		public static int GetMaxHolidayID()
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT MAX(FHolidayID) FROM HR_ATS_Holiday"));
		}

		public static void SetBillStatus(int infoID, Guid billID, int sheetStatus)
		{
			ATSBill.SetBillStatus(ServiceType, infoID, billID, sheetStatus);
		}

		public static void SetBillStatus(Guid subBillID, int sheetStatus)
		{
			ATSBill.SetBillStatus(ServiceType, subBillID, sheetStatus);
		}

		public static void UpDateSubBillID(int infoID, Guid subBillID)
		{
			ATSBill.SetSubBillID(ServiceType, infoID, subBillID);
		}

		public static void SetBatchSubBillID(Guid billID)
		{
			ATSBill.SetBatchSubBillID(ServiceType, billID);
		}

		/// <summary>单据中该员工与给定时间段相交的请假行。</summary>
		public static DataTable GetHolidayBill(Guid empID, DateTime startTime, DateTime endTime, Guid billID)
		{
			return ATSBill.Select(ServiceType, "B.FEmpID = ? AND B.FBillID = ? AND B.FStartTime < ? AND B.FEndTime > ?",
				DbUtils.MakeGuidInParam("FEmpID", empID), DbUtils.MakeGuidInParam("FBillID", billID),
				DbUtils.MakeDateTimeInParam("FEndTime", endTime), DbUtils.MakeDateTimeInParam("FStartTime", startTime));
		}

		/// <summary>
		/// 该员工与给定时间段相交、且不在 holidayIDsInBill（本单据的行）中的请假行；FBillID 为空的行是直接录入考勤系统的。
		/// </summary>
		public static DataTable IsExistHolidayBill(Guid empID, DateTime startTime, DateTime endTime, List<string> holidayIDsInBill)
		{
			ArrayList prams = new ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("FEmpID", empID));
			prams.Add(DbUtils.MakeDateTimeInParam("FEndTime", endTime));
			prams.Add(DbUtils.MakeDateTimeInParam("FStartTime", startTime));
			string sql = "SELECT FHolidayID, FBillID, FStartTime, FEndTime FROM HR_ATS_Holiday WHERE FEmpID = ? AND FStartTime < ? AND FEndTime > ?";
			if (holidayIDsInBill != null && holidayIDsInBill.Count > 0)
				sql += " AND FHolidayID NOT IN (" + ATSBill.IntMarks(holidayIDsInBill, prams) + ")";
			DataTable dataTable;
			DbUtils.RunSelectCommand(sql, out dataTable, ATSBill.Params(prams));
			return dataTable;
		}

		/// <summary>请假行（holidayIDs 为引号括起、逗号分隔的行ID）的员工与假期类型。</summary>
		public static DataTable GetHolidayTypeInfoSingle(string holidayIDs)
		{
			ArrayList prams = new ArrayList();
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FHolidayID, FEmpID, FHolidayTypeID FROM HR_ATS_Holiday WHERE FHolidayID IN ("
				+ ATSBill.IntMarks((holidayIDs ?? "").Split(','), prams) + ")", out dataTable, ATSBill.Params(prams));
			return dataTable;
		}

		/// <summary>这些请假行（逗号分隔的行ID）中该假期类型已记下的请假时长。</summary>
		public static decimal GetUsedHolidayLengthByID(string holidayIDs, int holidayTypeID)
		{
			ArrayList prams = new ArrayList();
			string marks = ATSBill.IntMarks((holidayIDs ?? "").Split(','), prams);
			prams.Add(DbUtils.MakeInt32InParam("FHolidayTypeID", holidayTypeID));
			return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand("SELECT SUM(FLeaveLength) FROM HR_ATS_Holiday WHERE FHolidayID IN ("
				+ marks + ") AND FHolidayTypeID = ?", ATSBill.Params(prams)), 0);
		}

		/// <summary>审批汇总选项非 0 时，把单据各行的请假时长重算为明细之和（1 按天，其他按小时）。</summary>
		public static void UpdateHolidayTotalLengthByBillID(Guid billID, int sumOption)
		{
			DbUtils.RunCommand("UPDATE HR_ATS_Holiday SET FLeaveLength = (SELECT COALESCE(SUM(" + (sumOption == 1 ? "D.FDayLength" : "D.FLength")
				+ "), 0) FROM HR_ATS_HolidayDetail D WHERE D.FHolidayID = HR_ATS_Holiday.FHolidayID) WHERE FBillID = ?",
				DbUtils.MakeGuidInParam("FBillID", billID));
		}

		/// <summary>把请假行的时长重算为明细之和：unit 1 按天（FDayLength），2 按小时（FLength）。</summary>
		public static void UpdateHolidayLengthByID(int holidayID, int unit)
		{
			DbUtils.RunCommand("UPDATE HR_ATS_Holiday SET FLeaveLength = (SELECT COALESCE(SUM(" + (unit == 1 ? "FDayLength" : "FLength")
				+ "), 0) FROM HR_ATS_HolidayDetail WHERE FHolidayID = ?) WHERE FHolidayID = ?",
				DbUtils.MakeInt32InParam("D", holidayID), DbUtils.MakeInt32InParam("FHolidayID", holidayID));
		}

		#endregion

		#region 明细

		public static DataTable GetHolidayDetailByID(string[] holidayIDs, Guid billID)
		{
			ArrayList prams = new ArrayList();
			string marks = ATSBill.IntMarks(holidayIDs, prams);
			prams.Add(DbUtils.MakeGuidInParam("FBillID", billID));
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT D.*, H.FEmpID, H.FHolidayTypeID FROM HR_ATS_HolidayDetail D INNER JOIN HR_ATS_Holiday H ON H.FHolidayID = D.FHolidayID "
				+ "WHERE D.FHolidayID IN (" + marks + ") AND H.FBillID = ? ORDER BY D.FHolidayID, D.FStartTime", out dataTable, ATSBill.Params(prams));
			return dataTable;
		}

		public static void DeleteHolidayDetailByID(int holidayID)
		{
			DbUtils.RunCommand("DELETE FROM HR_ATS_HolidayDetail WHERE FHolidayID = ?", DbUtils.MakeInt32InParam("FHolidayID", holidayID));
		}

		public static void InsertHolidayDetailInfo(DataRow row, int holidayID)
		{
			DataTable one = row.Table.Clone();
			DataRow copy = one.Rows.Add(row.ItemArray);
			if (!one.Columns.Contains("FHolidayID"))
				one.Columns.Add("FHolidayID", typeof(int));
			if (!one.Columns.Contains("FLeaveDate") && one.Columns.Contains("FDate"))
				one.Columns["FDate"].ColumnName = "FLeaveDate";
			copy["FHolidayID"] = holidayID;
			ATSBill.Insert("HR_ATS_HolidayDetail", "FID", copy);
		}

		/// <summary>按假期类型是否含节假日、公休日，拆分员工的请假时段（见 ATSSubjectInfoDB.Split）。</summary>
		public static DataTable SplitHolidayDetail(DateTime startTime, DateTime endTime, Guid empID, int holidayTypeID)
		{
			DataTable type;
			DbUtils.RunSelectCommand("SELECT FIsIncludeLegal, FIsIncludeRest FROM HR_ATS_HolidayType WHERE FID = ?", out type,
				DbUtils.MakeInt32InParam("FID", holidayTypeID));
			bool legal = type.Rows.Count > 0 && DbUtils.GetBooleanValue(type.Rows[0]["FIsIncludeLegal"]);
			bool rest = type.Rows.Count > 0 && DbUtils.GetBooleanValue(type.Rows[0]["FIsIncludeRest"]);
			return new ATSSubjectInfoDB().ToDetail(ATSSubjectInfoDB.Split(empID, startTime, endTime, legal, rest), 1, 0);
		}

		/// <summary>按给定的是否含节假日、公休日拆分时段，成出差明细的形式（FTripID, FTripDate, …, FDayLength）。</summary>
		public static DataTable SplitDetail(DateTime beginTime, DateTime endTime, Guid empID, int holidayType, bool isIncludeLegal, bool isIncludeRest)
		{
			return new ATSSubjectInfoDB().ToDetail(ATSSubjectInfoDB.Split(empID, beginTime, endTime, isIncludeLegal, isIncludeRest), 2, 0);
		}

		#endregion

		#region 假期类型与额度

		public DataTable GetHolidayTypeInfo()
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT *, FUnit AS FDateUnit, FIsIncludeLegal AS FIsLegal, FIsIncludeRest AS FIsRest FROM HR_ATS_HolidayType WHERE FStatus = 1 ORDER BY FCode", out dataTable);
			return dataTable;
		}

		public static string GetHolidayTypeName(int holidayTypeID)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FName FROM HR_ATS_HolidayType WHERE FID = ?",
				DbUtils.MakeInt32InParam("FID", holidayTypeID)));
		}

		const string LimitSql = "SELECT L.*, T.FName AS FHolidayTypeName, T.FUnit, T.FIsIncludeLegal, T.FIsIncludeRest, T.FIsFillHoliday, "
			+ "T.FFillUnit, T.FFillAmount, T.FIsOver, E.Name AS FEmpName, E.Code AS FEmpCode, "
			+ "COALESCE(L.FCanCount, 0) + COALESCE(L.FAddCount, 0) - COALESCE(L.FUsedCount, 0) AS FLeftCount "
			+ "FROM HR_ATS_HolidayLimit L INNER JOIN HR_ATS_HolidayType T ON T.FID = L.FHolidayTypeID "
			+ "LEFT JOIN HM_Employees E ON E.EM_ID = L.FEmpID WHERE L.FStatus = 1 AND T.FStatus = 1";

		/// <summary>员工该假期类型在该日期所在额度期间（含延期）的额度，连同假期类型的规则。</summary>
		public static DataTable GetHolidayLimitInfo(Guid empID, int holidayTypeID, DateTime date)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(LimitSql + " AND L.FEmpID = ? AND L.FHolidayTypeID = ? AND L.FStartDate <= ? AND COALESCE(L.FDelayDate, L.FEndDate) >= ? ORDER BY L.FStartDate",
				out dataTable, DbUtils.MakeGuidInParam("FEmpID", empID), DbUtils.MakeInt32InParam("FHolidayTypeID", holidayTypeID),
				DbUtils.MakeDateTimeInParam("D1", date.Date), DbUtils.MakeDateTimeInParam("D2", date.Date));
			return dataTable;
		}

		public DataTable GetHolidayLimitByTypeID(Guid empID, int holidayTypeID, DateTime leaveDate)
		{
			return GetHolidayLimitInfo(empID, holidayTypeID, leaveDate);
		}

		/// <summary>各（员工, 假期类型, 日期）的额度行，依次合在一张表中。</summary>
		public DataTable GetHolidayLimitByArray(string[] empID, string[] holidayType, string[] leaveDate)
		{
			DataTable result = null;
			for (int i = 0; i < empID.Length && i < holidayType.Length && i < leaveDate.Length; i++)
			{
				DataTable one = GetHolidayLimitInfo(new Guid(empID[i]), Convert.ToInt32(holidayType[i]), Convert.ToDateTime(leaveDate[i]));
				if (result == null)
					result = one;
				else
					result.Merge(one);
			}
			return result ?? new DataTable();
		}

		/// <summary>员工们与日期范围相交的额度期间。</summary>
		public DataTable GetHolidayLimitList(string[] empIDs, DateTime startDate, DateTime endDate)
		{
			ArrayList prams = new ArrayList();
			string marks = "";
			foreach (string id in empIDs)
			{
				Guid employeeId;
				if (!Guid.TryParse((id ?? "").Trim().Trim('\''), out employeeId))
					continue;
				marks += marks.Length == 0 ? "?" : ", ?";
				prams.Add(DbUtils.MakeGuidInParam("E" + prams.Count, employeeId));
			}
			prams.Add(DbUtils.MakeDateTimeInParam("End", endDate));
			prams.Add(DbUtils.MakeDateTimeInParam("Start", startDate));
			DataTable dataTable;
			DbUtils.RunSelectCommand(LimitSql + " AND L.FEmpID IN (" + (marks.Length == 0 ? "NULL" : marks) + ") AND L.FStartDate <= ? AND COALESCE(L.FDelayDate, L.FEndDate) >= ? "
				+ "ORDER BY E.Code, T.FCode, L.FStartDate", out dataTable, ATSBill.Params(prams));
			return dataTable;
		}

		#endregion
	}
}
