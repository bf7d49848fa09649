using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 补签卡申请（HR_ATS_EmpEditAttend）；子单据ID存于 HR_ATS_SubBill（服务类型 4），读出时作为 FSubBillID 列。
	/// </summary>
	public class WfATSEmpAttendDB : EntityDB
	{
		const int ServiceType = 4;
		public static readonly WfATSEmpAttendDB Instance = new WfATSEmpAttendDB();

		public WfATSEmpAttendDB() : base("HR_ATS_EmpEditAttend", "FID")
		{
		}

		#region 实体

		public new DataTable GetEntityData(string id)
		{
			return ATSBill.Select(ServiceType, "B.FID = ?", DbUtils.MakeInt32InParam("FID", Convert.ToInt32(id)));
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

		public DataTable GetEmpEditAttendInfo(Guid subBillId)
		{
			return ATSBill.Select(ServiceType, "S.FSubBillID = ?", DbUtils.MakeGuidInParam("FSubBillID", subBillId));
		}

		#endregion

		#region 单据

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

		/// <summary>单据中该员工在该考勤日的补签卡行。</summary>
		public static DataTable GetEmpEditAttendBill(Guid empID, Guid billID, DateTime attendDay)
		{
			return ATSBill.Select(ServiceType, "B.FEmpID = ? AND B.FBillID = ? AND B.FAttendDay = ?",
				DbUtils.MakeGuidInParam("FEmpID", empID), DbUtils.MakeGuidInParam("FBillID", billID),
				DbUtils.MakeDateTimeInParam("FAttendDay", attendDay.Date));
		}

		/// <summary>补签原因：公共代码类别 typeID 下的代码。</summary>
		public static DataTable GetReasonType(Guid typeID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FID, FNumber, FName, FName_EN, FName_CHT FROM HR_Base_PublicCode WHERE FCategoryTypeID = ? ORDER BY FIndex, FNumber",
				out dataTable, DbUtils.MakeGuidInParam("FCategoryTypeID", typeID));
			return dataTable;
		}

		/// <summary>
		/// 行中的员工在同一考勤日已有其他补签卡记录时，返回这些员工的“姓名 日期”（以换行分隔）；无重复时返回空串。
		/// </summary>
		public static string ExistsEmpEditAttendBillInfo(DataTable dtEditAttend)
		{
			string msg = "";
			foreach (DataRow row in dtEditAttend.Rows)
			{
				object empID = ATSBill.Coerce(row["FEmpID"], typeof(Guid));
				object day = ATSBill.Coerce(row["FAttendDay"], typeof(DateTime));
				if (empID is DBNull || day is DBNull)
					continue;
				int id = dtEditAttend.Columns.Contains("FID") && !(row["FID"] is DBNull) && row["FID"].ToString().Length > 0 ? Convert.ToInt32(row["FID"]) : 0;
				object count = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_ATS_EmpEditAttend WHERE FEmpID = ? AND FAttendDay = ? AND FID <> ?",
					DbUtils.MakeGuidInParam("FEmpID", (Guid)empID), DbUtils.MakeDateTimeInParam("FAttendDay", ((DateTime)day).Date),
					DbUtils.MakeInt32InParam("FID", id));
				if (DbUtils.GetInt32Value(count) > 0)
					msg += ATSSubjectInfoDB.GetEmpName((Guid)empID) + " " + ((DateTime)day).ToString("yyyy-MM-dd") + "\n";
			}
			return msg;
		}

		#endregion
	}
}
