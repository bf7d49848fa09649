using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 员工合同（HM_EM_Contracts，HumanSystem.Contract）：新签、续签或变更、终止、解除。合同状态为公共代码
	/// （HR_BASE_PublicCode，类别 1888163F-…）：新签 2A25A63D-…、续签 6AFAD56D-…、变更 34868D8C-…、终止 53E9D1C7-…、解除 19249139-…。
	/// 每一合同类别下员工正在执行的合同 IsCurrentStatus = 1、IsDefaultSingletonValue 为真。合同附件在 hm_em_contractaccessory。
	/// </summary>
	public class ContractDB
	{
		public static readonly Guid EndStatus = new Guid("53E9D1C7-B37C-477B-8526-39EA0EF31666");
		public static readonly Guid BreakStatus = new Guid("19249139-ADB8-457F-9790-ADED8FB75042");

		private ContractDB()
		{
		}

		/// <summary>
		/// 与合同表同结构、尚未加入表的空行。
		/// </summary>
		public static DataRow GetEmptyData()
		{
			return ContractProcessDB.Instance.EmptyTable.NewRow();
		}

		/// <summary>
		/// 合同行；没有时为 null。
		/// </summary>
		public static DataRow GetData(Guid id)
		{
			DataTable table = ContractProcessDB.Instance.GetEntityData(id.ToString());
			return table.Rows.Count == 0 ? null : table.Rows[0];
		}

		public static DataRow GetData(Guid id, string connectString)
		{
			if (connectString == null || connectString.Length == 0)
				return GetData(id);
			DataTable table;
			DbUtils.RunSelectCommand("SELECT * FROM HM_EM_Contracts WHERE ID = ?", connectString, out table, DbUtils.MakeGuidInParam("ID", id));
			table.TableName = "HM_EM_Contracts";
			return table.Rows.Count == 0 ? null : table.Rows[0];
		}

		private static int Count(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, prams), 0);
		}

		/// <summary>
		/// 是否已有该编号的合同。
		/// </summary>
		public static bool Exists(string serialNo)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_Contracts WHERE SerialNo = ?", DbUtils.MakeNVarCharInParam("SerialNo", serialNo, 100)) > 0;
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_Contracts WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id)) > 0;
		}

		/// <summary>
		/// 除给定合同外是否已有该编号的合同。
		/// </summary>
		public static bool Exists(Guid id, string serialNo)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_Contracts WHERE SerialNo = ? AND ID <> ?",
				DbUtils.MakeNVarCharInParam("SerialNo", serialNo, 100), DbUtils.MakeGuidInParam("ID", id)) > 0;
		}

		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM hm_em_contractaccessory WHERE contractid = ?", DbUtils.MakeGuidInParam("contractid", id));
			ContractProcessDB.Instance.Delete(id.ToString());
		}

		/// <summary>
		/// 新签合同：写入已加入表的新行（没有ID时给一个新ID，没有当前状态时为正在执行），返回合同ID。
		/// </summary>
		public static Guid Create(DataRow row)
		{
			if (Convert.IsDBNull(row["ID"]))
				row["ID"] = Guid.NewGuid();
			if (Convert.IsDBNull(row["IsCurrentStatus"]))
				row["IsCurrentStatus"] = 1;
			if (Convert.IsDBNull(row["IsDefaultSingletonValue"]))
				row["IsDefaultSingletonValue"] = true;
			ContractProcessDB.Instance.Save(row.Table);
			return (Guid)row["ID"];
		}

		/// <summary>
		/// 新签合同并保存其附件。
		/// </summary>
		public static Guid Create(DataRow row, byte[] content, string contentType, DateTime createDate, string fileName)
		{
			Guid id = Create(row);
			SaveAccessory(id, content, contentType, createDate, fileName);
			return id;
		}

		/// <summary>
		/// 续签或变更：员工在该合同类别下正在执行的合同于 terminateDate 终止、不再是当前合同，新合同（新的 ID，表单带来的是原合同的 ID）成为当前合同。
		/// </summary>
		public static Guid CreateContinueOrChange(DataRow row, DateTime terminateDate)
		{
			DbUtils.RunCommand(@"UPDATE HM_EM_Contracts SET TerminateDate = ?, IsCurrentStatus = 0, IsDefaultSingletonValue = FALSE
					WHERE EM_ID = ? AND ContractCategoryID = ? AND IsCurrentStatus = 1",
				DbUtils.MakeDateTimeInParam("TerminateDate", terminateDate), DbUtils.MakeGuidInParam("EM_ID", DbUtils.GetGuidValue(row["EM_ID"])),
				DbUtils.MakeGuidInParam("ContractCategoryID", DbUtils.GetGuidValue(row["ContractCategoryID"])));
			row["ID"] = Guid.NewGuid();
			row["IsCurrentStatus"] = 1;
			row["IsDefaultSingletonValue"] = true;
			return Create(row);
		}

		public static Guid CreateContinueOrChange(DataRow row, DateTime terminateDate, byte[] content, string contentType, DateTime createDate, string fileName)
		{
			Guid id = CreateContinueOrChange(row, terminateDate);
			SaveAccessory(id, content, contentType, createDate, fileName);
			return id;
		}

		private static void SaveAccessory(Guid contractID, byte[] content, string contentType, DateTime createDate, string fileName)
		{
			Guid attachmentID = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO hm_em_contractaccessory (id, contractid, content, contenttype, createdate, filename) VALUES (?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("id", attachmentID), DbUtils.MakeGuidInParam("contractid", contractID),
				DbUtils.MakeLongVarBinaryInParam("content", content), DbUtils.MakeNVarCharInParam("contenttype", contentType, 100),
				DbUtils.MakeDateTimeInParam("createdate", createDate), DbUtils.MakeNVarCharInParam("filename", fileName, 100));
			DbUtils.RunCommand("UPDATE HM_EM_Contracts SET ContractFile = ? WHERE ID = ?",
				DbUtils.MakeGuidInParam("ContractFile", attachmentID), DbUtils.MakeGuidInParam("ID", contractID));
		}

		/// <summary>
		/// 终止合同：写入终止信息（列名与值），合同状态为终止，不再是正在执行的合同。
		/// </summary>
		public static void EndContract(Guid contractID, Hashtable endInfo)
		{
			Close(contractID, endInfo, EndStatus);
		}

		/// <summary>
		/// 解除合同：写入解除信息（列名与值），合同状态为解除，不再是正在执行的合同。
		/// </summary>
		public static void BreakContract(Guid contractID, Hashtable breakInfo)
		{
			Close(contractID, breakInfo, BreakStatus);
		}

		/// <summary>
		/// 值按合同表的列类型转换：DateTime.MinValue、空串与 DBNull 为空值，文字按列类型解析。
		/// </summary>
		private static void Close(Guid contractID, Hashtable info, Guid status)
		{
			DataTable schema = ContractProcessDB.Instance.EmptyTable;
			System.Text.StringBuilder sql = new System.Text.StringBuilder("UPDATE HM_EM_Contracts SET ContractStatus = ?, IsCurrentStatus = 0");
			ArrayList prams = new ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("ContractStatus", status));
			foreach (DictionaryEntry entry in info)
			{
				string column = entry.Key.ToString();
				if (!schema.Columns.Contains(column))
					throw new DataAccessExcepiton("HM_EM_Contracts has no column " + column + ".");
				Type type = schema.Columns[column].DataType;
				object value = entry.Value;
				if (value == null || (value is DateTime && (DateTime)value == DateTime.MinValue) || (value is string && ((string)value).Length == 0))
					value = DBNull.Value;
				else if (value is string && type == typeof(Guid))
					value = new Guid((string)value);
				else if (!(value is DBNull) && type != typeof(Guid) && type != typeof(byte[]))
					value = Convert.ChangeType(value, type);
				sql.Append(", ").Append(schema.Columns[column].ColumnName).Append(" = ?");
				prams.Add(EntityDB.MakeParam(column, value, type));
			}
			sql.Append(" WHERE ID = ?");
			prams.Add(DbUtils.MakeGuidInParam("ID", contractID));
			DbUtils.RunCommand(sql.ToString(), (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}
	}
}
