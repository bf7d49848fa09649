using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 合同（模板）：HM_EM_ContractInfo（ContractID、CategoryID 合同类型 HR_Base_Item.FItemID、Name、Expiration 默认有效期（月）、
	/// ContentType、Template 模板文件、Remark、IsEmploymentContract 是否劳动合同）。合同类型的适用对象见 HM_EM_ContractsType_Owners。
	/// </summary>
	public class ContractNameDB
	{
		private const string ListSql = @"SELECT C.ContractID, C.CategoryID, I.FName AS CategoryName, C.Name, C.Expiration, C.ContentType,
				C.Remark, C.IsEmploymentContract FROM HM_EM_ContractInfo C LEFT OUTER JOIN HR_Base_Item I ON I.FItemID = C.CategoryID ";

		public ContractNameDB()
		{
		}

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		private static DataTable Select(string sql, string connectString, params IDbDataParameter[] prams)
		{
			if (connectString == null || connectString.Length == 0)
				return Select(sql, prams);
			DataTable table;
			DbUtils.RunSelectCommand(sql, connectString, out table, prams);
			return table;
		}

		private static int Count(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, prams), 0);
		}

		#region 查询
		/// <summary>
		/// 合同的数据行；没有时为 null。
		/// </summary>
		public static DataRow GetData(Guid id)
		{
			return GetData(id, null);
		}

		public static DataRow GetData(Guid id, string connectString)
		{
			DataTable dt = Select(ListSql + "WHERE C.ContractID = ?", connectString, DbUtils.MakeGuidInParam("ContractID", id));
			return dt.Rows.Count == 0 ? null : dt.Rows[0];
		}

		public static byte[] GetTemplate(Guid id)
		{
			return GetTemplate(id, null);
		}

		/// <summary>
		/// 合同的模板文件；没有时为 null。
		/// </summary>
		public static byte[] GetTemplate(Guid id, string connectString)
		{
			DataTable dt = Select("SELECT Template FROM HM_EM_ContractInfo WHERE ContractID = ?", connectString, DbUtils.MakeGuidInParam("ContractID", id));
			if (dt.Rows.Count == 0 || Convert.IsDBNull(dt.Rows[0][0]))
				return null;
			return (byte[])dt.Rows[0][0];
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_ContractInfo WHERE ContractID = ?", DbUtils.MakeGuidInParam("ContractID", id)) > 0;
		}

		public static bool Exists(string name)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_ContractInfo WHERE Name = ?", DbUtils.MakeNVarCharInParam("Name", name, 200)) > 0;
		}

		/// <summary>
		/// 除给定合同外是否已有同名合同。
		/// </summary>
		public static bool Exists(Guid id, string name)
		{
			return Count("SELECT COUNT(*) FROM HM_EM_ContractInfo WHERE Name = ? AND ContractID <> ?",
				DbUtils.MakeNVarCharInParam("Name", name, 200), DbUtils.MakeGuidInParam("ContractID", id)) > 0;
		}

		public static DataTable GetContractInfo(string name)
		{
			return Select(ListSql + "WHERE C.Name = ?", DbUtils.MakeNVarCharInParam("Name", name, 200));
		}

		/// <summary>
		/// 某一合同类型的合同。
		/// </summary>
		public static DataTable List(Guid itemID)
		{
			return Select(ListSql + "WHERE C.CategoryID = ? ORDER BY C.Name", DbUtils.MakeGuidInParam("CategoryID", itemID));
		}

		/// <summary>
		/// 编码为 itemNumber 的合同类型及其下级类型的合同。
		/// </summary>
		public static DataTable ListByFNumber(string itemNumber)
		{
			return Select(ListSql + "WHERE I.FNumber = ? OR I.FNumber LIKE ? ORDER BY I.FNumber, C.Name",
				DbUtils.MakeNVarCharInParam("FNumber", itemNumber, 200), DbUtils.MakeNVarCharInParam("FNumber2", itemNumber + ".%", 200));
		}

		/// <summary>
		/// 员工适用的合同：合同类型没有指定适用对象，或适用对象是该员工、其任职的岗位或岗位所在单元（含上级单元）。
		/// </summary>
		public static DataTable ListByEmpID(Guid emid)
		{
			return Select(ListSql + @"WHERE NOT EXISTS (SELECT 1 FROM HM_EM_ContractsType_Owners O WHERE O.ItemID = C.CategoryID)
					OR EXISTS (SELECT 1 FROM HM_EM_ContractsType_Owners O WHERE O.ItemID = C.CategoryID AND (O.OwnerID = ?
						OR O.OwnerID IN (SELECT PE.PositionID FROM ORG_Position_Employee PE WHERE PE.EmID = ?)
						OR O.OwnerID IN (SELECT U.ID FROM ORG_Unit U, ORG_Position_Employee PE INNER JOIN ORG_Position P ON P.ID = PE.PositionID
							INNER JOIN ORG_Unit E ON E.ID = P.UnitID WHERE PE.EmID = ? AND (E.Code = U.Code OR E.Code LIKE CONCAT(U.Code, '.%')))))
					ORDER BY CategoryName, C.Name",
				DbUtils.MakeGuidInParam("OwnerID", emid), DbUtils.MakeGuidInParam("EmID", emid), DbUtils.MakeGuidInParam("EmID2", emid));
		}
		#endregion

		#region 维护
		public void Create(string name, Guid categoryID, int expiration, string contentType, byte[] template, string remark)
		{
			DbUtils.RunCommand(@"INSERT INTO HM_EM_ContractInfo (ContractID, CategoryID, Name, Expiration, ContentType, Template, Remark)
					VALUES (?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ContractID", Guid.NewGuid()), DbUtils.MakeGuidInParam("CategoryID", categoryID),
				DbUtils.MakeNVarCharInParam("Name", name, 200), DbUtils.MakeInt32InParam("Expiration", expiration),
				DbUtils.MakeNVarCharInParam("ContentType", contentType, 100), DbUtils.MakeLongVarBinaryInParam("Template", template),
				DbUtils.MakeNVarCharInParam("Remark", remark, 500));
		}

		public void Update(Guid contractID, string name, Guid categoryID, int expiration, string contentType, byte[] template, string remark)
		{
			DbUtils.RunCommand(@"UPDATE HM_EM_ContractInfo SET Name = ?, CategoryID = ?, Expiration = ?, ContentType = ?, Template = ?, Remark = ?
					WHERE ContractID = ?",
				DbUtils.MakeNVarCharInParam("Name", name, 200), DbUtils.MakeGuidInParam("CategoryID", categoryID),
				DbUtils.MakeInt32InParam("Expiration", expiration), DbUtils.MakeNVarCharInParam("ContentType", contentType, 100),
				DbUtils.MakeLongVarBinaryInParam("Template", template), DbUtils.MakeNVarCharInParam("Remark", remark, 500),
				DbUtils.MakeGuidInParam("ContractID", contractID));
		}

		/// <summary>
		/// 修改合同，模板不变。
		/// </summary>
		public void Update(Guid contractID, string name, Guid categoryID, int expiration, string remark)
		{
			DbUtils.RunCommand("UPDATE HM_EM_ContractInfo SET Name = ?, CategoryID = ?, Expiration = ?, Remark = ? WHERE ContractID = ?",
				DbUtils.MakeNVarCharInParam("Name", name, 200), DbUtils.MakeGuidInParam("CategoryID", categoryID),
				DbUtils.MakeInt32InParam("Expiration", expiration), DbUtils.MakeNVarCharInParam("Remark", remark, 500),
				DbUtils.MakeGuidInParam("ContractID", contractID));
		}

		public void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM HM_EM_ContractInfo WHERE ContractID = ?", DbUtils.MakeGuidInParam("ContractID", id));
		}

		/// <summary>
		/// 把所选合同标记为（或不再是）劳动合同。合同模板不属于组织单元，权限范围（permissionCodes）不限制它们。
		/// </summary>
		public static void SetToEmploymentContract(ArrayList contractIds, bool isEmploymentContract, string[] permissionCodes)
		{
			foreach (object id in contractIds)
			{
				string contractIdText = id == null ? string.Empty : id.ToString().Trim();
				if (contractIdText.Length == 0)
					continue;
				DbUtils.RunCommand("UPDATE HM_EM_ContractInfo SET IsEmploymentContract = ? WHERE ContractID = ?",
					DbUtils.MakeBitInParam("IsEmploymentContract", isEmploymentContract), DbUtils.MakeGuidInParam("ContractID", new Guid(contractIdText)));
			}
		}
		#endregion
	}
}
