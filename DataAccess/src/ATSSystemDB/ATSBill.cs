using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ATSSystemDB
{
	/// <summary>
	/// 考勤单据（1 休假、2 出差、3 加班、4 补签卡）的公共数据访问：单据表、子单据关系（HR_ATS_SubBill）、
	/// 按单据表的列写入行、状态与子单据的更新。
	/// </summary>
	internal static class ATSBill
	{
		#region 单据表

		internal static string TableOf(int serviceType)
		{
			switch (serviceType)
			{
				case 1: return "HR_ATS_Holiday";
				case 2: return "HR_ATS_Trip";
				case 4: return "HR_ATS_EmpEditAttend";
				default: return "HR_ATS_OverTimeInfo";
			}
		}

		internal static string KeyOf(int serviceType)
		{
			switch (serviceType)
			{
				case 1: return "FHolidayID";
				case 2: return "FTripID";
				case 4: return "FID";
				default: return "FOverTimeID";
			}
		}

		/// <summary>服务类型字符串（"1".."4"），无法识别时为 0。</summary>
		internal static int ParseType(string serviceType)
		{
			int type;
			return int.TryParse((serviceType ?? "").Trim(), out type) ? type : 0;
		}

		internal static Guid ServiceIDOf(int serviceType)
		{
			switch (serviceType)
			{
				case 1: return new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9");
				case 2: return new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D");
				case 4: return new Guid("D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F");
				default: return new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC");
			}
		}

		/// <summary>单据行连同其子单据ID（FSubBillID）。</summary>
		internal static DataTable Select(int serviceType, string where, params IDbDataParameter[] prams)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT B.*, S.FSubBillID FROM " + TableOf(serviceType) + " B LEFT JOIN HR_ATS_SubBill S ON S.FServiceType = "
				+ serviceType + " AND S.FMainID = B." + KeyOf(serviceType) + " WHERE " + where + " ORDER BY B." + KeyOf(serviceType),
				out dataTable, prams);
			dataTable.TableName = TableOf(serviceType);
			return dataTable;
		}

		#endregion

		#region 写入

		internal static DataColumnCollection ColumnsOf(string tableName)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT * FROM " + tableName + " WHERE 1 = 0", out dataTable);
			return dataTable.Columns;
		}

		/// <summary>把行中的值按表列的类型转换（页面传入的行常以字符串保存 Guid、日期、数值）。</summary>
		internal static object Coerce(object value, Type type)
		{
			if (value == null || value is DBNull)
				return DBNull.Value;
			string stringValue = value as string;
			if (stringValue == null)
			{
				if (type == typeof(bool) && !(value is bool))
					return Convert.ToInt32(value) != 0;
				return value;
			}
			if (stringValue.Trim().Length == 0)
				return type == typeof(string) ? (object)stringValue : DBNull.Value;
			if (type == typeof(Guid)) return new Guid(stringValue);
			if (type == typeof(DateTime)) return Convert.ToDateTime(stringValue);
			if (type == typeof(decimal)) return Convert.ToDecimal(stringValue);
			if (type == typeof(int)) return Convert.ToInt32(stringValue);
			if (type == typeof(short)) return Convert.ToInt16(stringValue);
			if (type == typeof(bool)) return stringValue == "1" || string.Compare(stringValue, "true", true) == 0;
			return stringValue;
		}

		static IDbDataParameter Param(DataColumn target, object value)
		{
			return EntityDB.MakeParam(target.ColumnName, Coerce(value, target.DataType), target.DataType);
		}

		/// <summary>
		/// 按表中存在的列写入新行（主键由库生成），返回新行的主键。
		/// </summary>
		internal static int Insert(string tableName, string key, DataRow row, params string[] skip)
		{
			DataColumnCollection target = ColumnsOf(tableName);
			StringBuilder names = new StringBuilder();
			StringBuilder marks = new StringBuilder();
			ArrayList prams = new ArrayList();
			foreach (DataColumn column in row.Table.Columns)
			{
				if (!target.Contains(column.ColumnName) || string.Compare(column.ColumnName, key, true) == 0
					|| Array.Exists(skip, s => string.Compare(s, column.ColumnName, true) == 0))
					continue;
				names.Append(prams.Count == 0 ? "" : ", ").Append(target[column.ColumnName].ColumnName);
				marks.Append(prams.Count == 0 ? "?" : ", ?");
				prams.Add(Param(target[column.ColumnName], row[column]));
			}
			DbUtils.RunCommand("INSERT INTO " + tableName + " (" + names + ") VALUES (" + marks + ")",
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT MAX(" + key + ") FROM " + tableName));
		}

		/// <summary>
		/// 按主键更新行中与表同名的列。
		/// </summary>
		internal static void Update(string tableName, string key, DataRow row, params string[] skip)
		{
			DataColumnCollection target = ColumnsOf(tableName);
			StringBuilder sets = new StringBuilder();
			ArrayList prams = new ArrayList();
			foreach (DataColumn column in row.Table.Columns)
			{
				if (!target.Contains(column.ColumnName) || string.Compare(column.ColumnName, key, true) == 0
					|| Array.Exists(skip, s => string.Compare(s, column.ColumnName, true) == 0))
					continue;
				sets.Append(prams.Count == 0 ? "" : ", ").Append(target[column.ColumnName].ColumnName).Append(" = ?");
				prams.Add(Param(target[column.ColumnName], row[column]));
			}
			if (prams.Count == 0)
				return;
			prams.Add(DbUtils.MakeInt32InParam(key, Convert.ToInt32(row[key])));
			DbUtils.RunCommand("UPDATE " + tableName + " SET " + sets + " WHERE " + key + " = ?",
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		#endregion

		#region 状态与子单据

		internal static void SetBillStatus(int serviceType, int infoID, Guid billID, int status)
		{
			DbUtils.RunCommand("UPDATE " + TableOf(serviceType) + " SET FStatus = ? WHERE " + KeyOf(serviceType) + " = ? AND FBillID = ?",
				DbUtils.MakeInt32InParam("FStatus", status), DbUtils.MakeInt32InParam("ID", infoID), DbUtils.MakeGuidInParam("FBillID", billID));
		}

		internal static void SetBillStatus(int serviceType, Guid subBillID, int status)
		{
			DbUtils.RunCommand("UPDATE " + TableOf(serviceType) + " SET FStatus = ? WHERE " + KeyOf(serviceType)
				+ " IN (SELECT FMainID FROM HR_ATS_SubBill WHERE FServiceType = ? AND FSubBillID = ?)",
				DbUtils.MakeInt32InParam("FStatus", status), DbUtils.MakeInt32InParam("FServiceType", serviceType),
				DbUtils.MakeGuidInParam("FSubBillID", subBillID));
		}

		internal static void SetSubBillID(int serviceType, int infoID, Guid subBillID)
		{
			DbUtils.RunCommand("DELETE FROM HR_ATS_SubBill WHERE FServiceType = ? AND FMainID = ?",
				DbUtils.MakeInt32InParam("FServiceType", serviceType), DbUtils.MakeInt32InParam("FMainID", infoID));
			if (subBillID != Guid.Empty)
				DbUtils.RunCommand("INSERT INTO HR_ATS_SubBill (FServiceType, FMainID, FSubBillID) VALUES (?, ?, ?)",
					DbUtils.MakeInt32InParam("FServiceType", serviceType), DbUtils.MakeInt32InParam("FMainID", infoID),
					DbUtils.MakeGuidInParam("FSubBillID", subBillID));
		}

		/// <summary>单据的所有行以单据ID为子单据ID（不启用其他考勤流程时）。</summary>
		internal static void SetBatchSubBillID(int serviceType, Guid billID)
		{
			DataTable rows;
			DbUtils.RunSelectCommand("SELECT " + KeyOf(serviceType) + " FROM " + TableOf(serviceType) + " WHERE FBillID = ?",
				out rows, DbUtils.MakeGuidInParam("FBillID", billID));
			foreach (DataRow row in rows.Rows)
				SetSubBillID(serviceType, Convert.ToInt32(row[0]), billID);
		}

		internal static void DeleteRow(int serviceType, int id)
		{
			if (serviceType == 1)
				DbUtils.RunCommand("DELETE FROM HR_ATS_HolidayDetail WHERE FHolidayID = ?", DbUtils.MakeInt32InParam("ID", id));
			else if (serviceType == 2)
				DbUtils.RunCommand("DELETE FROM HR_ATS_TripDetail WHERE FTripID = ?", DbUtils.MakeInt32InParam("ID", id));
			DbUtils.RunCommand("DELETE FROM HR_ATS_SubBill WHERE FServiceType = ? AND FMainID = ?",
				DbUtils.MakeInt32InParam("FServiceType", serviceType), DbUtils.MakeInt32InParam("FMainID", id));
			DbUtils.RunCommand("DELETE FROM " + TableOf(serviceType) + " WHERE " + KeyOf(serviceType) + " = ?", DbUtils.MakeInt32InParam("ID", id));
		}

		/// <summary>以逗号分隔的整数主键（可带引号）生成 IN 列表的参数。</summary>
		internal static string IntMarks(IEnumerable<string> ids, ArrayList prams)
		{
			StringBuilder marks = new StringBuilder();
			foreach (string part in ids)
			{
				int id;
				if (!int.TryParse((part ?? "").Trim().Trim('\''), out id))
					continue;
				marks.Append(marks.Length == 0 ? "?" : ", ?");
				prams.Add(DbUtils.MakeInt32InParam("ID" + prams.Count, id));
			}
			return marks.Length == 0 ? "NULL" : marks.ToString();
		}

		internal static IDbDataParameter[] Params(ArrayList prams)
		{
			return (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter));
		}

		#endregion
	}
}
