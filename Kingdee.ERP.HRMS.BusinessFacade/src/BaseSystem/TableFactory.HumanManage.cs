namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

	/// <summary>
	/// 人事与后备人才页面（职员列表、InfoMain、基本与工作信息、批量录入）所用的表列表与表权限。
	/// 表列表的列：ID、sys_table_name、Name、TableType、IsLocked、FSequence、TableID、RightType（0 无、1 查看、2 修改），
	/// 同 BaseOutOfPosition.GetRightTables。职员对表的权限取其本人的表权限（HRMS_EmployeeRight_Table）与分配给他的
	/// 数据权限方案（HRMS_DataRightScheme_Employee、HRMS_DataRightScheme_Table）中最大的一个。
	/// </summary>
	public partial class TableFactory
	{
		/// <summary>人事信息表的类别</summary>
		private static readonly Guid EmployeeTableCategory = new Guid("6E1D1B8A-127D-4F92-AD56-3646A8CF0215");
		/// <summary>后备人才信息表的类别（ReserveManage/InfoMain 所给）</summary>
		private static readonly Guid ReservedTableCategory = new Guid("7E3E6B30-4064-45D7-BD2A-A644D01E4781");

		private const string EmployeeRights = @"SELECT TableID, MAX(RightType) AS RightType FROM (
				SELECT TableID, rightType AS RightType FROM HRMS_EmployeeRight_Table WHERE EM_ID = ?
				UNION ALL SELECT T.FTableID, T.FRightType FROM HRMS_DataRightScheme_Table T
					INNER JOIN HRMS_DataRightScheme S ON S.FID = T.FSchemeID AND S.FIsDeleted = 0
					INNER JOIN HRMS_DataRightScheme_Employee E ON E.FDataRightSchemeID = T.FSchemeID WHERE E.FEmployeeID = ?) R
			GROUP BY TableID";

		private static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable dt;
			DbUtils.RunSelectCommand(sql, out dt, prams);
			return dt;
		}

		/// <summary>类别中的表；employeeID 为空时权限都为 2，否则只取职员有权限的表</summary>
		private static DataTable CategoryTables(Guid categoryID, Guid employeeID)
		{
			const string columns = "SELECT T.ID, T.sys_table_name, T.Name, T.TableType, T.IsLocked, T.FSequence, T.ID AS TableID, ";
			const string from = " FROM HRMS_Tables T INNER JOIN HRMS_TableCategoryMembers M ON M.TableID = T.ID AND M.CategoryID = ?";
			if (employeeID == Guid.Empty)
				return Select(columns + "2 AS RightType" + from + " ORDER BY T.FSequence, T.Name", DbUtils.MakeGuidInParam("CategoryID", categoryID));
			return Select(columns + "R.RightType" + from + " INNER JOIN (" + EmployeeRights + ") R ON R.TableID = T.ID AND R.RightType > 0 ORDER BY T.FSequence, T.Name",
				DbUtils.MakeGuidInParam("CategoryID", categoryID), DbUtils.MakeGuidInParam("EM_ID", employeeID), DbUtils.MakeGuidInParam("EM_ID", employeeID));
		}

		/// <summary>职员有权限的人事信息表</summary>
		public DataTable GetRightTables(Guid employeeID)
		{
			return CategoryTables(EmployeeTableCategory, employeeID);
		}

		/// <summary>全部人事信息表（管理员不受数据权限约束）</summary>
		public DataTable GetAdministratorRightTables()
		{
			return CategoryTables(EmployeeTableCategory, Guid.Empty);
		}

		/// <summary>职员有权限的后备人才信息表</summary>
		public DataTable GetReservedRightTables(Guid employeeID)
		{
			return CategoryTables(ReservedTableCategory, employeeID);
		}

		/// <summary>类别中的全部表</summary>
		public DataTable GetTablesByCategoryID(Guid categoryID)
		{
			return CategoryTables(categoryID, Guid.Empty);
		}

		/// <summary>职员对各表的权限（TableID、RightType）：页面从中找出异动记录表（任职、培训、考评历史等）的权限</summary>
		public DataTable GetAlterateRightTables(Guid employeeID)
		{
			return Select(EmployeeRights, DbUtils.MakeGuidInParam("EM_ID", employeeID), DbUtils.MakeGuidInParam("EM_ID", employeeID));
		}

		/// <summary>职员对一个表的权限（一行，列 rightType；没有权限时为空）</summary>
		public DataTable GetTableRight(Guid employeeID, Guid tableID)
		{
			return Select("SELECT MAX(R.RightType) AS rightType FROM (" + EmployeeRights + ") R WHERE R.TableID = ?",
				DbUtils.MakeGuidInParam("EM_ID", employeeID), DbUtils.MakeGuidInParam("EM_ID", employeeID), DbUtils.MakeGuidInParam("TableID", tableID));
		}

		/// <summary>
		/// 多行表：行 rowID 是否为对象 keyID 的默认一行（IsDefaultSingletonValue）；设为默认时其余行随之取消默认
		/// </summary>
		public void SetDefaultSingletonValue(Guid tableID, Guid rowID, string keyItemName, Guid keyID, bool isDefaultSingletonValue)
		{
			DbUtils.RunCommand("UPDATE " + TableDB.GetTableSysName(tableID) + " SET IsDefaultSingletonValue = ? WHERE ID = ?",
				DbUtils.MakeBitInParam("IsDefaultSingletonValue", isDefaultSingletonValue), DbUtils.MakeGuidInParam("ID", rowID));
			ClearOtherDefault(tableID, rowID, keyItemName, keyID, isDefaultSingletonValue);
		}
	}

	/// <summary>
	/// 内置的表类别（HRMS_TableCategories）：HMPartyInfoTables 党员信息表（推断：树中没有给出其内码，取一个新的固定 ID）
	/// </summary>
	public static class BuiltInTableCategory
	{
		public static readonly TableCategory HMPartyInfoTables = new TableCategory(new Guid("5B0E8C2A-35D1-4F0B-9C57-0E2F6A1D3B41"));
	}

	/// <summary>
	/// 职员对表或字段的权限（RightType）：0 禁用、1 只读、2 可写（同表列表的 RightType）
	/// </summary>
	public enum FieldAccessMode
	{
		Restricted = 0,
		Readable = 1,
		Modifiable = 2
	}
}
