namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Text.RegularExpressions;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess;
	using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

	/// <summary>
	/// 013 的组织信息录入控件（OrganizationalSingletonInputControl、OrganizationalMultiInputControl）与
	/// 人事信息保存页面（GetDataForClient）用的台帐表读写。
	/// setSql（"[列] = 值,…"）、fieldSet（",[列],…"）、values（",值,…"）、where 条件由调用方拼好，原样使用；
	/// 行 ID 与键列的值以参数传入。
	/// </summary>
	public partial class TableFactory
	{
		/// <summary>
		/// 字段（字段列表的一行）所属业务类型（FBusinessTypeID，公共代码类别）的公共代码：ID、Name，按 FIndex、FNumber
		/// </summary>
		public DataTable GetPubCodeByBusinessTypeID(DataRow field)
		{
			DataTable data;
			DbUtils.RunSelectCommand("SELECT FID AS ID, FName AS Name FROM HR_Base_PublicCode WHERE FCategoryTypeID = ? ORDER BY FIndex, FNumber",
				out data, DbUtils.MakeGuidInParam("FCategoryTypeID", new Guid(field["FBusinessTypeID"].ToString())));
			return data;
		}

		/// <summary>
		/// 参照字段（字段列表的一行）的选项，同 GetDataWithoutFilter(TableField)
		/// </summary>
		public DataTable GetDataWithoutFilter(DataRow field)
		{
			return GetDataWithoutFilter(TableField.GetTableField(new Guid(field["ID"].ToString())));
		}

		/// <summary>
		/// 字段列表中在 filter 里的字段（过滤转来的字段），以及表的主键 ID 与锁定的对象键（如 EM_ID：输入控件保存时按它们定位行）；
		/// filter 为空时原样返回
		/// </summary>
		public DataTable GetFieldsFromFieldCollection(DataTable fields, TableFieldCollection filter)
		{
			if (filter == null) return fields;
			Hashtable ids = new Hashtable();
			foreach (TableField field in filter)
			{
				ids[field.ID] = null;
			}
			DataTable result = fields.Clone();
			foreach (DataRow row in fields.Rows)
			{
				if (ids.ContainsKey(new Guid(row["ID"].ToString())) || row["SysName"].ToString() == "ID"
					|| (row.Table.Columns.Contains("IsLocked") && DbUtils.GetBooleanValue(row["IsLocked"]))) result.ImportRow(row);
			}
			return result;
		}

		/// <summary>
		/// 表中字段等于给定值、ID 为 rowID 的行
		/// </summary>
		public DataTable GetTableData(Guid tableID, Guid fieldID, object value, Guid rowID)
		{
			return SelectRows(tableID, fieldID, value, " AND ID = ?", rowID);
		}

		/// <summary>
		/// 附属记录：表中字段等于给定值、ID 为 accessoryID 的行（推断：附属记录以 accessoryID 为行 ID 保存，
		/// 见 CreateRowWithSingletonValueSet 带行 ID 的写法）
		/// </summary>
		public DataTable GetAccessoryTableData(Guid tableID, Guid fieldID, object value, Guid accessoryID)
		{
			return SelectRows(tableID, fieldID, value, " AND ID = ?", accessoryID);
		}

		/// <summary>
		/// 职员批量修改：表中字段等于给定值、并满足批量过滤条件的行。
		/// conditionSql 是员工批查询的条件（Session["BatchAdvanceSql"]），按 表.字段 写在 v_EmployeeBatch、单行表和本表上；
		/// 本表以外的表按 EM_ID 联上（同 EmployeeBatchXmlDoc.GetDataSourceByFilter），引号中的值不算表名。
		/// </summary>
		public DataTable GetTableDataInEmployeeBatch(Guid tableID, Guid fieldID, object value, string conditionSql)
		{
			string table = TableDB.GetTableSysName(tableID), joins = "";
			foreach (Match match in Regex.Matches(conditionSql.Replace("''", ""), @"'[^']*'|([A-Za-z_]\w*)\.\w+"))
			{
				string name = match.Groups[1].Value;
				if (name != "" && name.ToUpper() != table.ToUpper() && joins.ToUpper().IndexOf(" " + name.ToUpper() + " ON ") < 0)
				{
					joins += " LEFT JOIN " + name + " ON " + name + ".EM_ID = " + table + ".EM_ID";
				}
			}
			return GetTableData(tableID, fieldID, value, " AND ID IN (SELECT " + table + ".ID FROM " + table + joins + " WHERE " + conditionSql + ")");
		}

		private static IDbDataParameter ValueParam(string name, object value)
		{
			return EntityDB.MakeParam(name, value, value == null || value is DBNull ? typeof(string) : value.GetType());
		}

		private DataTable SelectRows(Guid tableID, Guid fieldID, object value, string andCondition, Guid rowID)
		{
			DataTable data;
			DbUtils.RunSelectCommand("SELECT * FROM " + TableDB.GetTableSysName(tableID) + " WHERE " + GetFieldSysName(fieldID) + " = ?" + andCondition,
				out data, ValueParam("Value", value), DbUtils.MakeGuidInParam("ID", rowID));
			return data;
		}

		/// <summary>
		/// 单行表：按条件 where 更新 setSql
		/// </summary>
		public void UpdateSingleton(Guid tableID, string setSql, string where)
		{
			DbUtils.RunCommand("UPDATE " + TableDB.GetTableSysName(tableID) + " SET " + setSql + " WHERE " + where);
		}

		/// <summary>
		/// 多行表：更新键列为 keyID 的行中 ID 为 rowID 的一行
		/// </summary>
		public void UpdateMulti(Guid tableID, string setSql, Guid rowID, string keyItemName, Guid keyID, bool isDefaultSingletonValue)
		{
			DbUtils.RunCommand("UPDATE " + TableDB.GetTableSysName(tableID) + " SET " + setSql + " WHERE ID = ? AND " + keyItemName + " = ?",
				DbUtils.MakeGuidInParam("ID", rowID), DbUtils.MakeGuidInParam(keyItemName, keyID));
			ClearOtherDefault(tableID, rowID, keyItemName, keyID, isDefaultSingletonValue);
		}

		/// <summary>
		/// 多行表新增一行（新 ID），键列为 keyID
		/// </summary>
		public void CreateRowWithSingletonValueSet(Guid tableID, string fieldSet, string values, string keyItemName, Guid keyID, bool isDefaultSingletonValue)
		{
			CreateRowWithSingletonValueSet(tableID, fieldSet, values, Guid.NewGuid(), keyItemName, keyID, isDefaultSingletonValue);
		}

		/// <summary>
		/// 多行表新增 ID 为 rowID 的一行，键列为 keyID。
		/// 推断：IsDefaultSingletonValue 为真的行是该对象多行记录中的默认一行，其余行随之取消默认。
		/// </summary>
		public void CreateRowWithSingletonValueSet(Guid tableID, string fieldSet, string values, Guid rowID, string keyItemName, Guid keyID, bool isDefaultSingletonValue)
		{
			InsertRow(tableID, fieldSet, values, rowID, keyItemName, keyID);
			ClearOtherDefault(tableID, rowID, keyItemName, keyID, isDefaultSingletonValue);
		}

		/// <summary>
		/// 单行表新增对象 keyID 的一行
		/// </summary>
		public void CreateRow(Guid tableID, string fieldSet, string values, Guid keyID, string keyItemName)
		{
			InsertRow(tableID, fieldSet, values, Guid.NewGuid(), keyItemName, keyID);
		}

		private void InsertRow(Guid tableID, string fieldSet, string values, Guid rowID, string keyItemName, Guid keyID)
		{
			DbUtils.RunCommand("INSERT INTO " + TableDB.GetTableSysName(tableID) + " (ID, " + keyItemName + fieldSet + ") VALUES (?, ?" + values + ")",
				DbUtils.MakeGuidInParam("ID", rowID), DbUtils.MakeGuidInParam(keyItemName, keyID));
		}

		private void ClearOtherDefault(Guid tableID, Guid rowID, string keyItemName, Guid keyID, bool isDefaultSingletonValue)
		{
			if (!isDefaultSingletonValue) return;
			DbUtils.RunCommand("UPDATE " + TableDB.GetTableSysName(tableID) + " SET IsDefaultSingletonValue = 0 WHERE ID <> ? AND " + keyItemName + " = ?",
				DbUtils.MakeGuidInParam("ID", rowID), DbUtils.MakeGuidInParam(keyItemName, keyID));
		}

		/// <summary>
		/// 结束职员的兼职记录：rowIDs 为兼职记录（HM_EM_PartTime.ID）的逗号分隔串，记下结束日期并取消当前兼职标记
		/// （推断：同 PositionParttimeDB.EndPartTimeInfo 对单条记录的写法）
		/// </summary>
		public void EndPartTime(string rowIDs, DateTime endDate, Guid employeeID)
		{
			foreach (string id in rowIDs.Split(','))
			{
				string trimmed = id.Trim().Trim('\'');
				if (trimmed.Length == 0) continue;
				DbUtils.RunCommand("UPDATE HM_EM_PartTime SET EndDate = ?, IsDefaultSingletonValue = FALSE WHERE ID = ? AND EM_ID = ?",
					DbUtils.MakeDateTimeInParam("EndDate", endDate), DbUtils.MakeGuidInParam("ID", new Guid(trimmed)),
					DbUtils.MakeGuidInParam("EM_ID", employeeID));
			}
		}

		/// <summary>
		/// 设置老员工试用期类别：职员任职记录（HM_EM_JobHistory，见 db/schema/017-controls.sql）的雇员类别；
		/// 职员还没有任职记录时新建一条（推断：树中没有任职记录表，取最简单的一行一职员）。
		/// </summary>
		public void UpdateHireTypeInJobHistory(Guid employeeID, Guid hireTypeID)
		{
			object hireType = hireTypeID == Guid.Empty ? (object)DBNull.Value : hireTypeID;
			int count;
			DbUtils.RunCommand("UPDATE HM_EM_JobHistory SET HireTypeID = ? WHERE EmployeeID = ?", out count,
				EntityDB.MakeParam("HireTypeID", hireType, typeof(Guid)), DbUtils.MakeGuidInParam("EmployeeID", employeeID));
			if (count == 0)
			{
				DbUtils.RunCommand("INSERT INTO HM_EM_JobHistory (ID, EmployeeID, HireTypeID) VALUES (?, ?, ?)",
					DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EmployeeID", employeeID),
					EntityDB.MakeParam("HireTypeID", hireType, typeof(Guid)));
			}
		}
	}
}
