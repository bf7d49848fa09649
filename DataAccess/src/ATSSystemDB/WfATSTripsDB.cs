using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 出差单（HR_ATS_Trip）及其按天拆分的明细（HR_ATS_TripDetail）；子单据ID存于 HR_ATS_SubBill（服务类型 2）。
	/// </summary>
	public class WfATSTripsDB : EntityDB
	{
		const int ServiceType = 2;
		public static readonly WfATSTripsDB Instance = new WfATSTripsDB();

		public WfATSTripsDB() : base("HR_ATS_Trip", "FTripID")
		{
		}

		#region 实体

		/// <summary>按行状态写回；新行的 FTripID 由库生成。</summary>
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

		public DataTable GetTriptInfo(Guid subBillId)
		{
			return ATSBill.Select(ServiceType, "S.FSubBillID = ?", DbUtils.MakeGuidInParam("FSubBillID", subBillId));
		}

		#endregion

		#region 单据

		public static void InsertTripBillInfo(DataRow row, bool noOtherWF)
		{
			int id = ATSBill.Insert(Instance.TableName, Instance.PrimaryKey, row);
			if (noOtherWF && !(row["FBillID"] is DBNull))
				ATSBill.SetSubBillID(ServiceType, id, (Guid)ATSBill.Coerce(row["FBillID"], typeof(Guid)));
		}

		public static void UpdateTripBillInfo(DataRow row)
		{
			ATSBill.Update(Instance.TableName, Instance.PrimaryKey, row);
		}

		public static int GetMaxTripID()
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT MAX(FTripID) FROM HR_ATS_Trip"));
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

		/// <summary>单据中该员工与给定时间段相交的出差行。</summary>
		public static DataTable GetTripBill(Guid empID, DateTime startTime, DateTime endTime, Guid billID)
		{
			return ATSBill.Select(ServiceType, "B.FEmpID = ? AND B.FBillID = ? AND B.FStartTime < ? AND B.FEndTime > ?",
				DbUtils.MakeGuidInParam("FEmpID", empID), DbUtils.MakeGuidInParam("FBillID", billID),
				DbUtils.MakeDateTimeInParam("FEndTime", endTime), DbUtils.MakeDateTimeInParam("FStartTime", startTime));
		}

		/// <summary>
		/// 该员工与给定时间段相交、且不在 tripIDsInBill（本单据的行）中的出差行；FBillID 为空的行是直接录入考勤系统的。
		/// </summary>
		public static DataTable IsExistTripBill(Guid empID, DateTime startTime, DateTime endTime, List<string> tripIDsInBill)
		{
			ArrayList prams = new ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("FEmpID", empID));
			prams.Add(DbUtils.MakeDateTimeInParam("FEndTime", endTime));
			prams.Add(DbUtils.MakeDateTimeInParam("FStartTime", startTime));
			string sql = "SELECT FTripID, FBillID, FStartTime, FEndTime FROM HR_ATS_Trip WHERE FEmpID = ? AND FStartTime < ? AND FEndTime > ?";
			if (tripIDsInBill != null && tripIDsInBill.Count > 0)
				sql += " AND FTripID NOT IN (" + ATSBill.IntMarks(tripIDsInBill, prams) + ")";
			DataTable dataTable;
			DbUtils.RunSelectCommand(sql, out dataTable, ATSBill.Params(prams));
			return dataTable;
		}

		/// <summary>审批汇总选项非 0 时，把单据各行的出差时长重算为明细之和（1 按天，其他按小时）。</summary>
		public static void UpdateTripTotalLengthByBillID(Guid billID, int sumOption)
		{
			DbUtils.RunCommand("UPDATE HR_ATS_Trip SET FTripLength = (SELECT COALESCE(SUM(" + (sumOption == 1 ? "D.FDayLength" : "D.FLength")
				+ "), 0) FROM HR_ATS_TripDetail D WHERE D.FTripID = HR_ATS_Trip.FTripID) WHERE FBillID = ?",
				DbUtils.MakeGuidInParam("FBillID", billID));
		}

		#endregion

		#region 明细

		public static DataTable GetTripDetailByID(string[] tripIDs, Guid billID)
		{
			ArrayList prams = new ArrayList();
			string marks = ATSBill.IntMarks(tripIDs, prams);
			prams.Add(DbUtils.MakeGuidInParam("FBillID", billID));
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT D.*, T.FEmpID FROM HR_ATS_TripDetail D INNER JOIN HR_ATS_Trip T ON T.FTripID = D.FTripID "
				+ "WHERE D.FTripID IN (" + marks + ") AND T.FBillID = ? ORDER BY D.FTripID, D.FStartTime", out dataTable, ATSBill.Params(prams));
			return dataTable;
		}

		/// <summary>子单据下各出差行的明细（带 FEmpID）。</summary>
		public static DataTable GetTripDetailByBillID(Guid subBillID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT D.*, T.FEmpID FROM HR_ATS_TripDetail D INNER JOIN HR_ATS_Trip T ON T.FTripID = D.FTripID "
				+ "INNER JOIN HR_ATS_SubBill S ON S.FServiceType = 2 AND S.FMainID = T.FTripID WHERE S.FSubBillID = ? ORDER BY D.FTripDate",
				out dataTable, DbUtils.MakeGuidInParam("FSubBillID", subBillID));
			return dataTable;
		}

		public static void DeleteTripDetailByID(int tripID)
		{
			DbUtils.RunCommand("DELETE FROM HR_ATS_TripDetail WHERE FTripID = ?", DbUtils.MakeInt32InParam("FTripID", tripID));
		}

		public static void InsertTripDetailInfo(DataRow row, int tripID)
		{
			DataTable one = row.Table.Clone();
			DataRow copy = one.Rows.Add(row.ItemArray);
			if (!one.Columns.Contains("FTripID"))
				one.Columns.Add("FTripID", typeof(int));
			copy["FTripID"] = tripID;
			ATSBill.Insert("HR_ATS_TripDetail", "FID", copy);
		}

		/// <summary>出差落在节假日、公休日的明细记为需平衡（其时长计入平衡时长）。</summary>
		public static void SetTripDetailBalance(int detailID)
		{
			DbUtils.RunCommand("UPDATE HR_ATS_TripDetail SET FIsBalance = ?, FBalanceLength = FLength WHERE FID = ?",
				DbUtils.MakeBitInParam("FIsBalance", true), DbUtils.MakeInt32InParam("FID", detailID));
		}

		#endregion
	}
}
