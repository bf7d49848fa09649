using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 加班单（HR_ATS_OverTimeInfo）；子单据ID存于 HR_ATS_SubBill（服务类型 3），读出时作为 FSubBillID 列。
	/// </summary>
	public class WfATSOverTimesDB : EntityDB
	{
		const int ServiceType = 3;
		public static readonly WfATSOverTimesDB Instance = new WfATSOverTimesDB();

		public WfATSOverTimesDB() : base("HR_ATS_OverTimeInfo", "FOverTimeID")
		{
		}

		#region 实体

		public new DataTable GetEntityData(string id)
		{
			return ATSBill.Select(ServiceType, "B.FOverTimeID = ?", DbUtils.MakeInt32InParam("FOverTimeID", Convert.ToInt32(id)));
		}

		/// <summary>按行状态写回（行中不属于表的列，如 FSubBillID，不写）。</summary>
		public new void Save(DataTable dataTable)
		{
			foreach (DataRow row in dataTable.Rows)
			{
				if (row.RowState == DataRowState.Added)
					InsertBill(row);
				else if (row.RowState == DataRowState.Modified)
					UpdateBill(row);
				else if (row.RowState == DataRowState.Deleted)
					ATSBill.DeleteRow(ServiceType, Convert.ToInt32(row[m_primaryKey, DataRowVersion.Original]));
			}
			dataTable.AcceptChanges();
		}

		public new void Delete(string id)
		{
			ATSBill.DeleteRow(ServiceType, Convert.ToInt32(id));
		}

		/// <summary>子单据的加班单，带审批列表所读的职员代码、姓名（EmpCode、EmpName）与日期、起止时间（StartDate、StartTime、EndTime）。</summary>
		public DataTable GetOverTiemInfo(Guid subBillId)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT B.*, S.FSubBillID, E.Code AS EmpCode, E.Name AS EmpName, B.FDateTime AS StartDate, B.FStartTime AS StartTime, "
				+ "B.FEndTime AS EndTime FROM HR_ATS_OverTimeInfo B INNER JOIN HR_ATS_SubBill S ON S.FServiceType = 3 AND S.FMainID = B.FOverTimeID "
				+ "LEFT JOIN HM_Employees E ON E.EM_ID = B.FEmpID WHERE S.FSubBillID = ?", out dataTable, DbUtils.MakeGuidInParam("FSubBillID", subBillId));
			return dataTable;
		}

		#endregion

		#region 单据

		/// <summary>新增一行；行中有 FSubBillID 时记下其子单据。</summary>
		public static void InsertBill(DataRow row)
		{
			int id = ATSBill.Insert(Instance.TableName, Instance.PrimaryKey, row, "FSubBillID");
			if (row.Table.Columns.Contains("FSubBillID") && !(row["FSubBillID"] is DBNull))
				ATSBill.SetSubBillID(ServiceType, id, (Guid)ATSBill.Coerce(row["FSubBillID"], typeof(Guid)));
		}

		public static void UpdateBill(DataRow row)
		{
			ATSBill.Update(Instance.TableName, Instance.PrimaryKey, row, "FSubBillID");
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

		/// <summary>单据中该员工与给定时间段相交的加班行。</summary>
		public static DataTable GetOverTimeBill(Guid empID, DateTime startTime, DateTime endTime, Guid billID)
		{
			return ATSBill.Select(ServiceType, "B.FEmpID = ? AND B.FBillID = ? AND B.FStartTime < ? AND B.FEndTime > ?",
				DbUtils.MakeGuidInParam("FEmpID", empID), DbUtils.MakeGuidInParam("FBillID", billID),
				DbUtils.MakeDateTimeInParam("FEndTime", endTime), DbUtils.MakeDateTimeInParam("FStartTime", startTime));
		}

		/// <summary>
		/// 该员工其他（主键不同的）与给定时间段相交的加班行；FBillID 为空的行是直接录入考勤系统的。
		/// </summary>
		public static DataTable ExistsOverTimeBillInfo(Guid empID, DateTime date, DateTime startTime, DateTime endTime, int overTimeID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FOverTimeID, FBillID, FDateTime, FStartTime, FEndTime FROM HR_ATS_OverTimeInfo "
				+ "WHERE FEmpID = ? AND FOverTimeID <> ? AND FStartTime < ? AND FEndTime > ? ORDER BY FOverTimeID",
				out dataTable, DbUtils.MakeGuidInParam("FEmpID", empID), DbUtils.MakeInt32InParam("FOverTimeID", overTimeID),
				DbUtils.MakeDateTimeInParam("FEndTime", endTime), DbUtils.MakeDateTimeInParam("FStartTime", startTime));
			return dataTable;
		}

		#endregion
	}
}
