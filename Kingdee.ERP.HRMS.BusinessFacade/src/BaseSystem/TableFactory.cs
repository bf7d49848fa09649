namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

	/// <summary>
	/// 台帐表的字段列表与数据（013 的组织信息控件、人事与招聘页面用）。
	/// 字段列表的列：ID、Name（当前语言）、SysName、DataType、DataLength、TableID、RefFieldID、RefShowFieldID、AllowNull、
	/// DefaultExpress、InputType、FF7Parameter、Remark、Status、Built_in、Category、Alias、Sequence_、IsLocked、FBusinessTypeID、
	/// FF7NameFieldID、FWeiSu、InputOptionID、CategoryID、RightType。
	/// </summary>
	public partial class TableFactory
	{
		/// <summary>
		/// 表的全部字段，按 Sequence_
		/// </summary>
		public DataTable GetFields(Guid tableID)
		{
			return TableDB.GetFieldList(tableID, HRResource.GetCultureInfo().Name);
		}

		/// <summary>
		/// 表的全部字段；属于字段类别 categoryID 的字段 CategoryID 为该类别，其余为空
		/// </summary>
		public DataTable GetFieldsByCategory(Guid tableID, Guid categoryID)
		{
			return TableDB.GetFieldList(tableID, categoryID, HRResource.GetCultureInfo().Name);
		}

		/// <summary>
		/// 表中职员有权限（权限不为 0）的字段；RightType 为职员的权限
		/// </summary>
		public DataTable GetEmployeeFieldList(Guid tableID, Guid employeeID)
		{
			return TableDB.GetEmployeeFieldList(tableID, employeeID, HRResource.GetCultureInfo().Name);
		}

		/// <summary>
		/// 表中职员有权限的字段（同 GetEmployeeFieldList）
		/// </summary>
		public DataTable GetFieldsByEmployee(Guid tableID, Guid employeeID)
		{
			return GetEmployeeFieldList(tableID, employeeID);
		}

		/// <summary>
		/// 参照字段的值在参照表中的显示值（参照显示字段的值）；值为空或找不到时为 null。
		/// 值本身定位参照表的行，所以业务类型（公共代码类别）不再作为条件。
		/// </summary>
		public object RefDisplayValue(Guid fieldID, Guid refFieldID, Guid refShowFieldID, object value, Guid businessTypeID)
		{
			return TableDB.GetRefDisplayValue(refFieldID, refShowFieldID, value);
		}

		/// <summary>
		/// 字段的物理列名；字段不存在时为空串
		/// </summary>
		public string GetFieldName(Guid fieldID)
		{
			return GetFieldSysName(fieldID);
		}

		/// <summary>
		/// 按名称取一张表的ID列与名称列（如考勤的假期类型）；condition 为页面给的固定条件（" and 列 = 值" 形式的 SQL 文本，可为空串）
		/// </summary>
		public DataTable GetTableData(string tableName, string idField, string textField, string condition)
		{
			DataTable dt;
			Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand("SELECT " + idField + ", " + textField + " FROM " + tableName + " WHERE 1 = 1 " + condition, out dt);
			return dt;
		}

		/// <summary>
		/// 表中字段等于给定值、并满足另加条件（" and 列 = 值" 形式的 SQL 文本）的行
		/// </summary>
		public DataTable GetTableData(Guid tableID, Guid fieldID, object value, string andCondition)
		{
			return TableDB.GetTableData(tableID, new FieldValueInfo(fieldID, value), andCondition);
		}

		/// <summary>
		/// 删除键列 keyItemName 等于 keyItemID 的行中 ID 为 rowID 的一行
		/// </summary>
		public void DropTableRow(Guid tableID, Guid rowID, string keyItemName, Guid keyItemID)
		{
			TableDB.DropTableRow(tableID, rowID, keyItemName, keyItemID);
		}

		/// <summary>
		/// 值的 SQL 字面量（字符串与日期、Guid 加引号，布尔为 1/0，空值为 NULL）；
		/// 013 的录入控件以 "NULL" 表示没有录入的文本与日期，也写为 NULL
		/// </summary>
		public static string GetValueSql(SqlDbType type, object value)
		{
			return DataAccess.Utils.GetValueSql(type, "NULL".Equals(value) ? null : value);
		}

		/// <summary>
		/// 表的类型（HRMS_Tables.TableType，见 DefineTableType）；表不存在时为 0
		/// </summary>
		public static int GetTableType(Guid tableID)
		{
			return TableDB.GetTableType(tableID);
		}
	}

	/// <summary>
	/// 表的类型（HRMS_Tables.TableType）：单行（每个对象一行）或多行。数值取自调用方：页面按 1 为单行、2 为多行处理。
	/// </summary>
	public enum DefineTableType
	{
		/// <summary>
		/// 单行表
		/// </summary>
		IsSingleton = 1,
		/// <summary>
		/// 多行表
		/// </summary>
		IsNotSingleton = 2
	}
}
