namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

	/// <summary>
	/// 预警（MessageSystem 的自定义预警）所用的字段查询：按语言取字段名，取参照字段与参照显示字段。
	/// </summary>
	public partial class TableField
	{
		/// <summary>
		/// 字段（Name 为该语言的名称：zh-cht 取 Name_CHT，en 取 Name_En，为空时取 Name）
		/// </summary>
		public static TableField GetTableField(Guid fieldid, string cultureName)
		{
			DataRow row = TableDB.GetField(fieldid);
			if (row == null)
				return null;
			string column = string.Equals(cultureName, "zh-cht", StringComparison.OrdinalIgnoreCase) ? "Name_CHT"
				: string.Equals(cultureName, "en", StringComparison.OrdinalIgnoreCase) ? "Name_En" : null;
			if (column != null)
			{
				string name = DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT " + column + " FROM HRMS_Fields WHERE ID = ?",
					DbUtils.MakeGuidInParam("ID", fieldid)));
				if (name.Length > 0)
					row["Name"] = name;
			}
			return new TableField(row);
		}

		/// <summary>所在表的ID</summary>
		public Guid Tableid
		{
			get { return DbUtils.GetGuidValue(m_dataRow["TableID"]); }
		}

		/// <summary>参照的字段；不是参照字段时为 null</summary>
		public TableField GetRefField(string cultureName)
		{
			return m_reffieldid == Guid.Empty ? null : GetTableField(m_reffieldid, cultureName);
		}

		/// <summary>参照时显示的字段；没有时为 null</summary>
		public TableField GetRefDisplayField(string cultureName)
		{
			return m_ref_display_field_id == Guid.Empty ? null : GetTableField(m_ref_display_field_id, cultureName);
		}
	}

	public partial class TableFactory
	{
		/// <summary>表的全部字段（ID、Name、SysName、DataType、RefFieldID …），按 Sequence_</summary>
		public DataTable GetTableFields(Guid tableID)
		{
			DataTable table;
			DbUtils.RunSelectCommand(@"SELECT ID, Name, sys_field_name_ AS SysName, DataType, DataLength, TableID, RefFieldID, RefShowFieldID
					FROM HRMS_Fields WHERE TableID = ? ORDER BY Sequence_", out table, DbUtils.MakeGuidInParam("TableID", tableID));
			return table;
		}

		/// <summary>表的物理名称</summary>
		public string GetTableSysName(Guid tableID)
		{
			return TableDB.GetTableSysName(tableID);
		}

		/// <summary>字段的物理列名；字段不存在时为空串</summary>
		public string GetFieldSysName(Guid fieldID)
		{
			DataRow row = TableDB.GetField(fieldID);
			return row == null ? string.Empty : row["SysName"].ToString();
		}
	}
}
