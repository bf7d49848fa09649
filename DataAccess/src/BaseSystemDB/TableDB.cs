using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.BaseSystemDB
{
	/// <summary>
	/// 一个字段的值：字段（HRMS_Fields.ID）与值。
	/// </summary>
	[Serializable]
	public class FieldValueInfo
	{
		public readonly Guid FieldID;
		public readonly object Value;

		public FieldValueInfo(Guid fieldID, object value)
		{
			FieldID = fieldID;
			Value = value;
		}
	}

	/// <summary>
	/// 字段值的集合。
	/// </summary>
	[Serializable]
	public class FieldValueInfoCollection : CollectionBase
	{
		public FieldValueInfo this[int index]
		{
			get { return (FieldValueInfo)List[index]; }
		}

		public int Add(FieldValueInfo value)
		{
			return List.Add(value);
		}
	}

	/// <summary>
	/// 台帐表的元数据与数据。表（HRMS_Tables：ID、Name、Name_CHT、Name_En、sys_table_name 物理表名、Built_in、Category、Description）
	/// 的字段记在 HRMS_Fields（ID、TableID、Name、sys_field_name_ 物理列名、DataType SqlDbType 名、DataLength、AllowNull、
	/// DefaultExpress、RefFieldID、RefShowFieldID、InputType、Sequence_ ...）。各物理表以 ID 列为行的主键。
	/// </summary>
	public class TableDB : RowDB
	{
		private TableDB()
		{
		}

		#region 表
		public static DataRow GetTable(Guid id)
		{
			DataTable table = Select("SELECT * FROM HRMS_Tables WHERE ID = ?", P("ID", id));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		private static object TableColumn(Guid id, string column)
		{
			return DbUtils.RunScalarCommand("SELECT " + column + " FROM HRMS_Tables WHERE ID = ?", P("ID", id));
		}

		public static bool IsBuiltInTable(Guid id)
		{
			return DbUtils.GetStringValue(TableColumn(id, "Built_in")) == "1";
		}

		public static string GetTableName(Guid id) { return DbUtils.GetStringValue(TableColumn(id, "Name")); }
		public static string GetTableSysName(Guid id) { return DbUtils.GetStringValue(TableColumn(id, "sys_table_name")); }
		public static string GetTableCategory(Guid id) { return DbUtils.GetStringValue(TableColumn(id, "Category")); }
		public static int GetTableType(Guid id) { return DbUtils.GetInt32Value(TableColumn(id, "TableType"), 0); }
		public static string GetTableDescription(Guid id) { return DbUtils.GetStringValue(TableColumn(id, "Description")); }

		public static void SetTableCategory(Guid id, string category)
		{
			DbUtils.RunCommand("UPDATE HRMS_Tables SET Category = ? WHERE ID = ?", P("Category", category), P("ID", id));
		}

		/// <summary>表的说明</summary>
		public static void SetFieldDescription(Guid id, string description)
		{
			DbUtils.RunCommand("UPDATE HRMS_Tables SET Description = ? WHERE ID = ?", P("Description", description), P("ID", id));
		}

		public static bool ExistTable(string sysname)
		{
			return Count("SELECT COUNT(*) FROM information_schema.tables WHERE lower(table_name) = lower(?)", P("Name", sysname)) > 0
				|| Count("SELECT COUNT(*) FROM HRMS_Tables WHERE sys_table_name = ?", P("Name", sysname)) > 0;
		}

		/// <summary>登记已有的物理表</summary>
		public static Guid RegisteTable(string tablename, string tablesysname)
		{
			return RegisteTable(tablename, tablesysname, null);
		}

		public static Guid RegisteTable(string tablename, string tablesysname, string category)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HRMS_Tables (ID, Name, sys_table_name, Built_in, Category) VALUES (?, ?, ?, 0, ?)",
				P("ID", id), P("Name", tablename), P("sys_table_name", tablesysname), P("Category", category));
			return id;
		}

		/// <summary>新建物理表（只有主键 ID）并登记它与其主键字段</summary>
		public static Guid CreateTable(string tablename, string sysname)
		{
			DbUtils.RunCommand("CREATE TABLE " + sysname + " (ID uuid PRIMARY KEY)");
			Guid id = RegisteTable(tablename, sysname);
			Guid keyId = Guid.NewGuid();
			InsertField(keyId, id, "ID", "ID", "UniqueIdentifier", 16, "", false, 0, 0, "");
			// 表的主键字段（HRMS_Tables.PrimaryKeyID），如业务的操作查询（ServiceDB.GetServiceOperate）所读
			DbUtils.RunCommand("UPDATE HRMS_Tables SET PrimaryKeyID = ? WHERE ID = ?", P("PrimaryKeyID", keyId), P("ID", id));
			return id;
		}

		public static DataTable GetTableList()
		{
			return Select("SELECT * FROM HRMS_Tables ORDER BY Name");
		}

		/// <summary>按给定条件（页面拼好的 SQL 条件）列出表</summary>
		public static DataTable GetTableListWithCondition(string condition)
		{
			return Select("SELECT * FROM HRMS_Tables" + (condition != null && condition.Trim().Length > 0 ? " WHERE " + condition : "") + " ORDER BY Name");
		}

		public static DataTable GetTableList(string category)
		{
			return Select("SELECT * FROM HRMS_Tables WHERE Category = ? ORDER BY Name", P("Category", category));
		}

		/// <summary>类别的表（conditionvalue 为假时为类别以外的表）</summary>
		public static DataTable GetTableList(string category, bool conditionvalue)
		{
			return Select("SELECT * FROM HRMS_Tables WHERE (Category = ?) = ? ORDER BY Name", P("Category", category), DbUtils.MakeBitInParam("Value", conditionvalue));
		}

		public static Guid GetTableIDByName(string tablename)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Tables WHERE Name = ?", P("Name", tablename)));
		}

		public static Guid GetTableIDBySysName(string tablesysname)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Tables WHERE lower(sys_table_name) = lower(?)", P("Name", tablesysname)));
		}
		#endregion

		#region 字段
		public static Guid GetTableFieldByName(Guid tableID, string fieldname)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Fields WHERE TableID = ? AND Name = ?", P("TableID", tableID), P("Name", fieldname)));
		}

		public static Guid GetTableFieldBySysName(Guid tableID, string fieldsysname)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HRMS_Fields WHERE TableID = ? AND lower(sys_field_name_) = lower(?)",
				P("TableID", tableID), P("Name", fieldsysname)));
		}

		/// <summary>主键字段（物理列 ID）</summary>
		public static Guid GetTablePrimaryKeyID(Guid tableID)
		{
			return GetTableFieldBySysName(tableID, "ID");
		}

		/// <summary>字段的元数据（一行；列名同 Table.Fields 的查询：SysName 为物理列名）</summary>
		public static DataRow GetField(Guid fieldID)
		{
			DataTable table = Select(@"SELECT ID, Name, sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, RefShowFieldID, AllowNull,
					DefaultExpress, InputType, Remark, Status, Built_in, Category, Alias, Sequence_, FWeisu, FBusinessTypeID, FF7NameFieldID FROM HRMS_Fields WHERE ID = ?", P("ID", fieldID));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		/// <summary>字段是否属于字段类别（HRMS_FieldCategoryMembers）</summary>
		public static bool IsFieldInCategory(Guid categoryID, Guid fieldID)
		{
			return Count("SELECT COUNT(*) FROM HRMS_FieldCategoryMembers WHERE CategoryID = ? AND FieldID = ?", P("CategoryID", categoryID), P("FieldID", fieldID)) > 0;
		}

		/// <summary>名称为 name 的字段类别（HRMS_FieldCategories：ID、Name）；没有时为 Guid.Empty</summary>
		public static Guid GetFieldCategoryIDByName(string name)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HRMS_FieldCategories WHERE Name = ?", P("Name", name)));
		}

		/// <summary>字段的 F7 参数（FF7Parameter）；没有时为空串</summary>
		public static string GetF7Parameters(Guid fieldID)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FF7Parameter FROM HRMS_Fields WHERE ID = ?", P("ID", fieldID)));
		}

		/// <summary>
		/// 字段列表的列（013 的组织控件按这些列名读取）：Name 为该语言的名称（zh-cht 取 Name_CHT，en 取 Name_En），
		/// IsLocked 为布尔值，InputOptionID 在字段有录入选项时为 'true'；CategoryID 与 RightType 由各查询给出。
		/// </summary>
		private static string FieldListColumns(string cultureName)
		{
			string name = string.Equals(cultureName, "zh-cht", StringComparison.OrdinalIgnoreCase) ? "COALESCE(F.Name_CHT, F.Name)"
				: string.Equals(cultureName, "en", StringComparison.OrdinalIgnoreCase) ? "COALESCE(F.Name_En, F.Name)" : "F.Name";
			return @"F.ID, " + name + @" AS Name, F.sys_field_name_ AS SysName, F.DataType, F.DataLength, F.TableID, F.RefFieldID,
					F.RefShowFieldID, F.AllowNull, F.DefaultExpress, F.InputType, F.FF7Parameter, F.Remark, F.Status, F.Built_in, F.Category,
					F.Alias, F.Sequence_, (COALESCE(F.IsLocked, 0) <> 0) AS IsLocked, F.FBusinessTypeID, F.FF7NameFieldID, F.FWeiSu,
					CASE WHEN EXISTS (SELECT 1 FROM HRMS_Fields_InputOptions O WHERE O.FieldID = F.ID) THEN 'true' END AS InputOptionID";
		}

		/// <summary>表的全部字段（列见 FieldListColumns；CategoryID 为空），按 Sequence_</summary>
		public static DataTable GetFieldList(Guid tableID, string cultureName)
		{
			return Select("SELECT " + FieldListColumns(cultureName) + @", CAST(NULL AS uuid) AS CategoryID, CAST(NULL AS int) AS RightType
					FROM HRMS_Fields F WHERE F.TableID = ? ORDER BY F.Sequence_", P("TableID", tableID));
		}

		/// <summary>表的全部字段；属于字段类别的，CategoryID 为该类别</summary>
		public static DataTable GetFieldList(Guid tableID, Guid categoryID, string cultureName)
		{
			return Select("SELECT " + FieldListColumns(cultureName) + @", M.CategoryID, CAST(NULL AS int) AS RightType
					FROM HRMS_Fields F LEFT JOIN HRMS_FieldCategoryMembers M ON M.FieldID = F.ID AND M.CategoryID = ?
					WHERE F.TableID = ? ORDER BY F.Sequence_", P("CategoryID", categoryID), P("TableID", tableID));
		}

		/// <summary>
		/// 职员有权限的字段：职员本人的字段权限（HRMS_EmployeeRight_Field）与其所属数据权限方案
		/// （HRMS_DataRightScheme_Employee、未删除的 HRMS_DataRightScheme、HRMS_DataRightScheme_Field）中权限不为 0 的字段；
		/// RightType 取其中最大的权限
		/// </summary>
		public static DataTable GetEmployeeFieldList(Guid tableID, Guid employeeID, string cultureName)
		{
			return Select("SELECT " + FieldListColumns(cultureName) + @", CAST(NULL AS uuid) AS CategoryID, R.RightType
					FROM HRMS_Fields F INNER JOIN (
						SELECT FieldID, MAX(RightType) AS RightType FROM (
							SELECT FieldID, rightType AS RightType FROM HRMS_EmployeeRight_Field WHERE EM_ID = ?
							UNION ALL
							SELECT SF.FFieldID, SF.FRightType FROM HRMS_DataRightScheme_Employee SE
								INNER JOIN HRMS_DataRightScheme S ON S.FID = SE.FDataRightSchemeID AND S.FIsDeleted = 0
								INNER JOIN HRMS_DataRightScheme_Field SF ON SF.FSchemeID = SE.FDataRightSchemeID
								WHERE SE.FEmployeeID = ?) G
						GROUP BY FieldID) R ON R.FieldID = F.ID
					WHERE F.TableID = ? AND R.RightType <> 0 ORDER BY F.Sequence_",
				P("EM_ID", employeeID), P("FEmployeeID", employeeID), P("TableID", tableID));
		}

		/// <summary>
		/// 参照字段 refFieldID 的值 value 在参照表中的显示值（参照显示字段 refShowFieldID 的值）；没有时为 null
		/// </summary>
		public static object GetRefDisplayValue(Guid refFieldID, Guid refShowFieldID, object value)
		{
			if (value == null || value is DBNull)
				return null;
			DataRow refField = GetField(refFieldID);
			if (refField == null)
				return null;
			string display = refShowFieldID == Guid.Empty ? refField["SysName"].ToString() : FieldSysName(refShowFieldID);
			object result = GetFieldValueInfo(GetTableSysName((Guid)refField["TableID"]), display, refField["SysName"].ToString(), value);
			return result is DBNull ? null : result;
		}

		/// <summary>表中属于字段类别的字段（列同 GetField）</summary>
		public static DataTable GetFieldsOfCategory(Guid tableID, Guid categoryID)
		{
			return Select(@"SELECT F.ID, F.Name, F.sys_field_name_ AS SysName, F.DataType, F.DataLength, F.TableID, F.RefFieldID, F.RefShowFieldID,
					F.AllowNull, F.DefaultExpress, F.InputType, F.Remark, F.Status, F.Built_in, F.Category, F.Alias, F.Sequence_, F.FWeisu
					FROM HRMS_Fields F INNER JOIN HRMS_FieldCategoryMembers M ON M.FieldID = F.ID
					WHERE F.TableID = ? AND M.CategoryID = ? ORDER BY F.Sequence_", P("TableID", tableID), P("CategoryID", categoryID));
		}

		/// <summary>登记物理表中已有的列</summary>
		public static Guid RegisteField(Guid tableID, string fieldname, string sysname, string dataType, int size, string defaultExpress, bool allowNull)
		{
			Guid id = Guid.NewGuid();
			InsertField(id, tableID, fieldname, sysname, dataType, size, defaultExpress, allowNull, 0, NextSequence(tableID), "");
			return id;
		}

		/// <summary>
		/// 在物理表中加一列并登记为字段。
		/// </summary>
		public static Guid CreateField(Guid fieldID, Guid tableID, string fieldname, string sysname, string dataType, int length, string defaultExpress,
			bool allowNull, int weiSu, int sequence, string remark)
		{
			DbUtils.RunCommand("ALTER TABLE " + GetTableSysName(tableID) + " ADD " + sysname + " " + Utils.GetColumnType(dataType, length, weiSu)
				+ (allowNull ? "" : " NOT NULL") + (defaultExpress != null && defaultExpress.Length > 0 ? " DEFAULT " + defaultExpress : ""));
			InsertField(fieldID, tableID, fieldname, sysname, dataType, length, defaultExpress, allowNull, weiSu, sequence < 0 ? NextSequence(tableID) : sequence, remark);
			return fieldID;
		}

		/// <summary>删除物理表中的列及字段的登记与录入选项</summary>
		public static void DropField(Guid fieldID)
		{
			DataRow field = GetField(fieldID);
			if (field == null)
				return;
			DbUtils.RunCommand("ALTER TABLE " + GetTableSysName((Guid)field["TableID"]) + " DROP COLUMN " + field["SysName"]);
			DbUtils.RunCommand("DELETE FROM HRMS_Fields_InputOptions WHERE FieldID = ?", P("FieldID", fieldID));
			DbUtils.RunCommand("DELETE FROM HRMS_Fields WHERE ID = ?", P("ID", fieldID));
		}

		private static int NextSequence(Guid tableID)
		{
			return Count("SELECT COALESCE(MAX(Sequence_), 0) + 1 FROM HRMS_Fields WHERE TableID = ?", P("TableID", tableID));
		}

		private static void InsertField(Guid id, Guid tableID, string name, string sysname, string dataType, int length, string defaultExpress,
			bool allowNull, int weiSu, int sequence, string remark)
		{
			DbUtils.RunCommand(@"INSERT INTO HRMS_Fields (ID, TableID, Name, sys_field_name_, DataType, DataLength, DefaultExpress, AllowNull, FWeisu,
					Sequence_, Remark, Built_in, Status) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 0, 1)",
				P("ID", id), P("TableID", tableID), P("Name", name), P("sys_field_name_", sysname), P("DataType", dataType), P("DataLength", length),
				P("DefaultExpress", defaultExpress), P("AllowNull", allowNull ? 1 : 0), P("FWeisu", weiSu), P("Sequence_", sequence), P("Remark", remark));
		}

		private static string FieldSysName(Guid fieldID)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT sys_field_name_ FROM HRMS_Fields WHERE ID = ?", P("ID", fieldID)));
		}

		/// <summary>字段值的参数（空值为 DBNull）</summary>
		private static IDbDataParameter ValueParam(FieldValueInfo value)
		{
			object v = value.Value;
			return EntityDB.MakeParam("V", v, v == null || v is DBNull ? typeof(string) : v.GetType());
		}

		private static string Columns(Guid[] fieldIDs)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Guid id in fieldIDs)
				sb.Append(sb.Length == 0 ? "" : ", ").Append(FieldSysName(id));
			return sb.ToString();
		}

		/// <summary>条件：各字段等于给定值（空值为 IS NULL）</summary>
		private static string Where(FieldValueInfoCollection conditions, ArrayList prams)
		{
			StringBuilder sb = new StringBuilder();
			foreach (FieldValueInfo condition in conditions)
				sb.Append(sb.Length == 0 ? " WHERE " : " AND ").Append(Condition(condition, prams));
			return sb.ToString();
		}

		private static string Condition(FieldValueInfo condition, ArrayList prams)
		{
			string column = FieldSysName(condition.FieldID);
			if (condition.Value == null || condition.Value is DBNull)
				return column + " IS NULL";
			prams.Add(ValueParam(condition));
			return column + " = ?";
		}

		private static IDbDataParameter[] Array(ArrayList prams)
		{
			return (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter));
		}
		#endregion

		#region 数据
		/// <summary>表的全部数据</summary>
		public static DataTable GetData(Guid tableID)
		{
			DataTable table = Select("SELECT * FROM " + GetTableSysName(tableID));
			table.TableName = GetTableSysName(tableID);
			return table;
		}

		public static DataView GetDataView(Guid tableID)
		{
			return GetData(tableID).DefaultView;
		}

		/// <summary>各行的 ID</summary>
		public static DataTable GetTableRowIDs(Guid tableID)
		{
			return Select("SELECT ID FROM " + GetTableSysName(tableID));
		}

		/// <summary>各行的基本信息（ID 与各字段）</summary>
		public static DataTable GetTableRowsBaseInfo(Guid tableID)
		{
			return GetData(tableID);
		}

		/// <summary>一行的数据</summary>
		public static DataTable GetTableRow(Guid tableID, Guid rowID)
		{
			return Select("SELECT * FROM " + GetTableSysName(tableID) + " WHERE ID = ?", P("ID", rowID));
		}

		/// <summary>字段等于给定值的第一行的 ID；没有时为 Guid.Empty。</summary>
		public static Guid GetTableRow(Guid tableID, FieldValueInfo value)
		{
			ArrayList prams = new ArrayList();
			string sql = "SELECT ID FROM " + GetTableSysName(tableID) + " WHERE " + Condition(value, prams);
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sql, Array(prams)));
		}

		public static DataTable GetTableRows(Guid tableID, FieldValueInfo value)
		{
			ArrayList prams = new ArrayList();
			return Select("SELECT ID FROM " + GetTableSysName(tableID) + " WHERE " + Condition(value, prams), Array(prams));
		}

		public static bool HasRow(Guid tableID, FieldValueInfo value)
		{
			return GetTableRow(tableID, value) != Guid.Empty;
		}

		public static object GetFieldValueInfo(Guid tableID, Guid rowID, Guid fieldID)
		{
			return DbUtils.RunScalarCommand("SELECT " + FieldSysName(fieldID) + " FROM " + GetTableSysName(tableID) + " WHERE ID = ?", P("ID", rowID));
		}

		/// <summary>
		/// 参照表（物理表名）中过滤列等于给定值的第一行的显示列值；没有时为 null。
		/// </summary>
		public static object GetFieldValueInfo(string tableSysName, string displayFieldSysName, string filterFieldSysName, object value)
		{
			return DbUtils.RunScalarCommand("SELECT " + displayFieldSysName + " FROM " + tableSysName + " WHERE " + filterFieldSysName + " = ?",
				EntityDB.MakeParam("V", value, value == null || value is DBNull ? typeof(string) : value.GetType()));
		}

		/// <summary>
		/// 参照表的选项（ID 为值列、Name 为显示列）。表名可带“!类别”：基础资料表按类别（FItemClassID）筛选。
		/// </summary>
		public static DataTable GetRefFieldDataTable(string tableSysName, string displayFieldSysName, string valueFieldSysName)
		{
			string[] parts = tableSysName.Split('!');
			string sql = "SELECT " + valueFieldSysName + " AS ID, " + displayFieldSysName + " AS Name FROM " + parts[0];
			if (parts.Length > 1 && parts[1].Length > 0)
				return Select(sql + " WHERE FItemClassID = ? ORDER BY 2", P("FItemClassID", parts[1]));
			return Select(sql + " ORDER BY 2");
		}

		/// <summary>字段的录入选项（HRMS_Fields_InputOptions：ID、FieldID、FieldValue、Text_、Sequence_）</summary>
		public static DataTable GetFieldOptions(Guid fieldID)
		{
			return Select("SELECT ID, FieldValue, Text_ FROM HRMS_Fields_InputOptions WHERE FieldID = ? ORDER BY Sequence_", P("FieldID", fieldID));
		}

		/// <summary>面试评价的选项（REC_Code_AppraiseGrade：ID、Name，按 Index_ 排序）</summary>
		public static DataTable GetInterAppRefFieldData()
		{
			return Select("SELECT ID, Name FROM REC_Code_AppraiseGrade ORDER BY Index_");
		}

		/// <summary>启用的假期类型（HR_ATS_HolidayType：FID、FName，按 FCode 排序）</summary>
		public static DataTable GetHolidayType()
		{
			return Select("SELECT FID, FName FROM HR_ATS_HolidayType WHERE FStatus = 1 ORDER BY FCode");
		}

		public static DataTable GetDataWithoutFilter(Guid tableID, Guid[] fieldIDs)
		{
			return Select("SELECT " + Columns(fieldIDs) + " FROM " + GetTableSysName(tableID));
		}

		/// <summary>同 GetDataWithoutFilter，表名为物理表名</summary>
		public static DataTable GetDataWithoutFilterByDataTable(Guid tableID, Guid[] fieldIDs)
		{
			DataTable table = GetDataWithoutFilter(tableID, fieldIDs);
			table.TableName = GetTableSysName(tableID);
			return table;
		}

		public static DataTable GetTableData(Guid tableID, Guid[] fieldIDs, FieldValueInfo condition)
		{
			ArrayList prams = new ArrayList();
			return Select("SELECT " + Columns(fieldIDs) + " FROM " + GetTableSysName(tableID) + " WHERE " + Condition(condition, prams), Array(prams));
		}

		public static DataTable GetTableData(Guid tableID, FieldValueInfo condition)
		{
			ArrayList prams = new ArrayList();
			return Select("SELECT * FROM " + GetTableSysName(tableID) + " WHERE " + Condition(condition, prams), Array(prams));
		}

		/// <summary>字段等于给定值、另加条件（" and 列 = 值" 形式的 SQL 文本，调用方给出）的行</summary>
		public static DataTable GetTableData(Guid tableID, FieldValueInfo condition, string andCondition)
		{
			ArrayList prams = new ArrayList();
			return Select("SELECT * FROM " + GetTableSysName(tableID) + " WHERE " + Condition(condition, prams) + " " + andCondition, Array(prams));
		}

		/// <summary>新增一行（ID 未给出时新生成），返回行ID</summary>
		public static Guid NewTableRow(Guid tableID, FieldValueInfoCollection values)
		{
			Guid rowID = Guid.NewGuid();
			Guid keyField = GetTablePrimaryKeyID(tableID);
			StringBuilder columns = new StringBuilder();
			StringBuilder marks = new StringBuilder();
			ArrayList prams = new ArrayList();
			bool hasKey = false;
			foreach (FieldValueInfo value in values)
			{
				if (value.FieldID == keyField && value.Value is Guid)
				{
					hasKey = true;
					rowID = (Guid)value.Value;
				}
				columns.Append(columns.Length == 0 ? "" : ", ").Append(FieldSysName(value.FieldID));
				marks.Append(marks.Length == 0 ? "?" : ", ?");
				prams.Add(ValueParam(value));
			}
			if (!hasKey)
			{
				columns.Append(columns.Length == 0 ? "" : ", ").Append("ID");
				marks.Append(marks.Length == 0 ? "?" : ", ?");
				prams.Add(P("ID", rowID));
			}
			DbUtils.RunCommand("INSERT INTO " + GetTableSysName(tableID) + " (" + columns + ") VALUES (" + marks + ")", Array(prams));
			return rowID;
		}

		private static string Sets(FieldValueInfoCollection values, ArrayList prams)
		{
			StringBuilder sets = new StringBuilder();
			foreach (FieldValueInfo value in values)
			{
				sets.Append(sets.Length == 0 ? "" : ", ").Append(FieldSysName(value.FieldID)).Append(" = ?");
				prams.Add(ValueParam(value));
			}
			return sets.ToString();
		}

		public static void UpdateRow(Guid tableID, Guid rowID, FieldValueInfoCollection values)
		{
			ArrayList prams = new ArrayList();
			string sets = Sets(values, prams);
			prams.Add(P("ID", rowID));
			DbUtils.RunCommand("UPDATE " + GetTableSysName(tableID) + " SET " + sets + " WHERE ID = ?", Array(prams));
		}

		public static void Update(Guid tableID, FieldValueInfoCollection values, FieldValueInfoCollection conditions)
		{
			ArrayList prams = new ArrayList();
			string sets = Sets(values, prams);
			DbUtils.RunCommand("UPDATE " + GetTableSysName(tableID) + " SET " + sets + Where(conditions, prams), Array(prams));
		}

		public static void DropTableRow(Guid tableID, Guid rowID)
		{
			DbUtils.RunCommand("DELETE FROM " + GetTableSysName(tableID) + " WHERE ID = ?", P("ID", rowID));
		}

		/// <summary>删除键列 keyItemName 等于 keyItemID 的行中 ID 为 rowID 的一行</summary>
		public static void DropTableRow(Guid tableID, Guid rowID, string keyItemName, Guid keyItemID)
		{
			DbUtils.RunCommand("DELETE FROM " + GetTableSysName(tableID) + " WHERE ID = ? AND " + keyItemName + " = ?",
				P("ID", rowID), P(keyItemName, keyItemID));
		}

		public static void DropTableRow(Guid tableID, FieldValueInfoCollection conditions)
		{
			ArrayList prams = new ArrayList();
			DbUtils.RunCommand("DELETE FROM " + GetTableSysName(tableID) + Where(conditions, prams), Array(prams));
		}
		#endregion
	}

	/// <summary>
	/// 把数据表按行状态写回同名（或给定名称）的物理表，以 ID 列为主键。
	/// </summary>
	public class TableDBUpdate
	{
		public void Update(DataTable table)
		{
			Update(table, table.TableName);
		}

		public void Update(DataTable table, string tableName)
		{
			new PhysicalTableDB(tableName).Save(table);
		}

		private class PhysicalTableDB : EntityDB
		{
			public PhysicalTableDB(string tableName) : base(tableName, "ID")
			{
			}
		}
	}

	/// <summary>
	/// 表的类别（HRMS_TableCategories：ID、Name）与类别中的表（HRMS_TableCategoryMembers：TableID、CategoryID）。
	/// </summary>
	public class TableCategoryDB : RowDB
	{
		private TableCategoryDB()
		{
		}

		/// <summary>表所属的类别（ID 列）</summary>
		public static DataTable GetTableCategoryList(Guid tableID)
		{
			return Select("SELECT CategoryID AS ID FROM HRMS_TableCategoryMembers WHERE TableID = ?", P("TableID", tableID));
		}

		/// <summary>所有类别（ID、Name）及表是否属于它（InCategory）</summary>
		public static DataTable GetAllTableCategoryList(Guid tableID)
		{
			return Select(@"SELECT C.ID, C.Name, CASE WHEN M.TableID IS NULL THEN 0 ELSE 1 END AS InCategory FROM HRMS_TableCategories C
					LEFT OUTER JOIN HRMS_TableCategoryMembers M ON M.CategoryID = C.ID AND M.TableID = ? ORDER BY C.Name", P("TableID", tableID));
		}

		public static void AddMemberTable(Guid categoryID, Guid tableID)
		{
			if (Count("SELECT COUNT(*) FROM HRMS_TableCategoryMembers WHERE CategoryID = ? AND TableID = ?", P("CategoryID", categoryID), P("TableID", tableID)) == 0)
				DbUtils.RunCommand("INSERT INTO HRMS_TableCategoryMembers (TableID, CategoryID) VALUES (?, ?)", P("TableID", tableID), P("CategoryID", categoryID));
		}

		public static void DropMemberTable(Guid categoryID, Guid tableID)
		{
			DbUtils.RunCommand("DELETE FROM HRMS_TableCategoryMembers WHERE CategoryID = ? AND TableID = ?", P("CategoryID", categoryID), P("TableID", tableID));
		}

		/// <summary>同时属于两个类别的表（ID 列）</summary>
		public static DataTable GetMemberTableList(Guid category1, Guid category2)
		{
			return Select(@"SELECT A.TableID AS ID FROM HRMS_TableCategoryMembers A INNER JOIN HRMS_TableCategoryMembers B ON B.TableID = A.TableID
					WHERE A.CategoryID = ? AND B.CategoryID = ?", P("C1", category1), P("C2", category2));
		}

		/// <summary>类别中的表（ID 列）</summary>
		public static DataTable GetMemberTableList(Guid categoryID)
		{
			return Select("SELECT TableID AS ID FROM HRMS_TableCategoryMembers WHERE CategoryID = ?", P("CategoryID", categoryID));
		}
	}
}
