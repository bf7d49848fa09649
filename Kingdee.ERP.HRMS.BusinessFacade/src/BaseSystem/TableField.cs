namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;

	/// <summary>
	/// 台帐表的字段（HRMS_Fields）：名称、物理列名、类型、参照字段与录入方式。
	/// </summary>
	[Serializable]
	public partial class TableField
	{
		private Guid m_id;
		private DataRow m_dataRow;
		/// <summary>
		/// 参照的字段（外键所指的字段）
		/// </summary>
		public Guid m_reffieldid;
		/// <summary>
		/// 参照时显示的字段
		/// </summary>
		public Guid m_ref_display_field_id;
		/// <summary>
		/// 字段的业务类型（公共代码类别，FBusinessTypeID）：下拉字段的选项取该类别的公共代码
		/// </summary>
		public Guid m_fbusinesstypeid;

		/// <summary>
		/// 由字段的元数据行（列 ID、Name、SysName、DataType、DataLength、TableID、RefFieldID、RefShowFieldID、InputType ...）生成
		/// </summary>
		public TableField(DataRow dataRow)
		{
			m_dataRow = dataRow;
			m_id = (Guid)dataRow["ID"];
			m_reffieldid = Data.DbUtils.GetGuidValue(dataRow["RefFieldID"]);
			m_ref_display_field_id = Data.DbUtils.GetGuidValue(dataRow["RefShowFieldID"]);
			if (dataRow.Table.Columns.Contains("FBusinessTypeID"))
				m_fbusinesstypeid = Data.DbUtils.GetGuidValue(dataRow["FBusinessTypeID"]);
		}

		public static TableField GetTableField(Guid fieldid)
		{
			DataRow row = TableDB.GetField(fieldid);
			if (row == null)
			{
				return null;
			}
			return new TableField(row);
		}

		/// <summary>
		/// 按表与字段的物理名称取字段；没有时为 null
		/// </summary>
		public static TableField GetTableField(string tableSysName, string fieldSysName)
		{
			Guid fieldid = TableDB.GetTableFieldBySysName(TableDB.GetTableIDBySysName(tableSysName), fieldSysName);
			if (fieldid == Guid.Empty)
			{
				return null;
			}
			return GetTableField(fieldid);
		}

		/// <summary>
		/// 在表中新建字段（物理列名同字段名）
		/// </summary>
		public static TableField CreateField(Table table, string fieldname, SqlDbType datatype, int length)
		{
			return CreateField(table, fieldname, fieldname, datatype, length);
		}

		public static TableField CreateField(Table table, string fieldname, string fieldsysname, SqlDbType datatype, int length)
		{
			return CreateField(Guid.NewGuid(), table.ID, fieldname, fieldsysname, datatype.ToString(), length, "", true, 0, -1, "");
		}

		public static TableField CreateField(Guid fieldid, Guid tableid, string fieldname, string sysfieldname, string fielddatatype, int fieldlength,
			string defaultexpress, bool allownull, int fWeiSu, int sequence, string remark)
		{
			TableDB.CreateField(fieldid, tableid, fieldname, sysfieldname, fielddatatype, fieldlength, defaultexpress, allownull, fWeiSu, sequence, remark);
			return GetTableField(fieldid);
		}

		/// <summary>
		/// 删除字段：物理列与其登记
		/// </summary>
		public static void DropField(Guid fieldid)
		{
			TableDB.DropField(fieldid);
		}

		public Guid ID
		{
			get { return m_id; }
		}

		public string Name
		{
			get { return m_dataRow["Name"].ToString(); }
		}

		/// <summary>
		/// 物理列名
		/// </summary>
		public string SysName
		{
			get { return m_dataRow["SysName"].ToString(); }
		}

		/// <summary>
		/// 类型（存为 SqlDbType 的名称或数值）
		/// </summary>
		public SqlDbType DataType
		{
			get
			{
				string type = m_dataRow["DataType"].ToString();
				int number;
				if (int.TryParse(type, out number))
				{
					return (SqlDbType)number;
				}
				return (SqlDbType)Enum.Parse(typeof(SqlDbType), type, true);
			}
		}

		/// <summary>
		/// 字段所在的表
		/// </summary>
		public Table Table
		{
			get { return new Table((Guid)m_dataRow["TableID"]); }
		}

		/// <summary>
		/// 字段的录入选项
		/// </summary>
		public TableFieldInputOptionCollection InputOptions
		{
			get { return new TableFieldInputOptionCollection(TableDB.GetFieldOptions(m_id)); }
		}

		/// <summary>
		/// 录入选项中取值为 value 的显示文字；没有这一选项时为 value 本身
		/// </summary>
		public string GetInputOptionTextByValue(string value)
		{
			foreach (TableFieldInputOption option in InputOptions)
			{
				if (option.Value == value)
				{
					return option.Text;
				}
			}
			return value;
		}

		/// <summary>
		/// 是否允许为空（AllowNull：布尔或 0/1，空时允许）
		/// </summary>
		public bool AllowNull
		{
			get { return m_dataRow["AllowNull"] is DBNull || Convert.ToBoolean(m_dataRow["AllowNull"]); }
		}

		/// <summary>
		/// 长度（DataLength）
		/// </summary>
		public int DataLength
		{
			get { return Data.DbUtils.GetInt32Value(m_dataRow["DataLength"], 0); }
		}

		/// <summary>
		/// 小数位数（FWeisu）
		/// </summary>
		public int WeiShu
		{
			get { return Data.DbUtils.GetInt32Value(m_dataRow["FWeisu"], 0); }
		}

		/// <summary>
		/// 录入方式（InputType 中存的名称，大小写不论；空或不认识的名称为 TextBox）
		/// </summary>
		public InputControlType InputControlType
		{
			get
			{
				string name = m_dataRow["InputType"].ToString().Trim();
				InputControlType type;
				return name.Length > 0 && !char.IsDigit(name[0]) && Enum.TryParse(name, true, out type) ? type : InputControlType.TextBox;
			}
		}

		/// <summary>
		/// 字段是否属于字段类别
		/// </summary>
		public bool InCategory(TableFieldCategory category)
		{
			return category.ContainField(m_id);
		}

		/// <summary>
		/// 参照字段的值 value 在参照表中的显示值（参照显示字段的值；没有参照显示字段时为参照字段的值）；找不到时为空串
		/// </summary>
		public object GetRefDispalyValue(object value)
		{
			object result = TableDB.GetRefDisplayValue(m_reffieldid, m_ref_display_field_id, value);
			return result == null ? string.Empty : result;
		}

		/// <summary>
		/// 字段的 F7 参数（HRMS_Fields.FF7Parameter：“F7类型~业务条件~显示字段”）；没有时为空串
		/// </summary>
		public static string GetF7Parameters(Guid fieldID)
		{
			return TableDB.GetF7Parameters(fieldID);
		}
	}

	/// <summary>
	/// 表的类别
	/// </summary>
	[Serializable]
	public class TableCategory
	{
		private Guid m_id;

		public TableCategory(Guid id)
		{
			m_id = id;
		}

		public Guid ID
		{
			get { return m_id; }
		}

		/// <summary>
		/// 类别中的表
		/// </summary>
		public TableCollection Tables
		{
			get { return new TableCollection(TableCategoryDB.GetMemberTableList(m_id)); }
		}
	}

	/// <summary>
	/// 字段的类别（HRMS_FieldCategoryMembers：CategoryID、FieldID）
	/// </summary>
	[Serializable]
	public class TableFieldCategory
	{
		private Guid m_id;

		public TableFieldCategory(Guid id)
		{
			m_id = id;
		}

		/// <summary>
		/// 名称为 name 的字段类别（HRMS_FieldCategories）；没有时为 null
		/// </summary>
		public static TableFieldCategory GetTableFieldCategory(string name)
		{
			Guid id = TableDB.GetFieldCategoryIDByName(name);
			return id == Guid.Empty ? null : new TableFieldCategory(id);
		}

		public Guid ID
		{
			get { return m_id; }
		}

		/// <summary>
		/// 字段是否属于这一类别
		/// </summary>
		public bool ContainField(Guid fieldID)
		{
			return TableDB.IsFieldInCategory(m_id, fieldID);
		}

		/// <summary>
		/// 表中属于这一类别的字段
		/// </summary>
		public TableFieldCollection GetFields(Table table)
		{
			return new TableFieldCollection(TableDB.GetFieldsOfCategory(table.ID, m_id), true);
		}
	}

	/// <summary>
	/// 按物理名称找表与字段
	/// </summary>
	public partial class TableFactory
	{
		public Guid GetFieldID_By_TableSysName_And_FiledSysName(string tableSysName, string fieldSysName)
		{
			Guid tableID = TableDB.GetTableIDBySysName(tableSysName);
			return TableDB.GetTableFieldBySysName(tableID, fieldSysName);
		}

		/// <summary>
		/// 表中物理名称为 sysName 的字段；没有时为 Guid.Empty
		/// </summary>
		public Guid GetTableFieldBySysName(Guid tableID, string sysName)
		{
			return TableDB.GetTableFieldBySysName(tableID, sysName);
		}

		/// <summary>
		/// 表中名称为 name 的字段；没有时为 Guid.Empty
		/// </summary>
		public Guid GetTableFieldByName(Guid tableID, string name)
		{
			return TableDB.GetTableFieldByName(tableID, name);
		}

		/// <summary>
		/// 字段 fieldID 的录入选项中取值为 value 的显示文字；没有这一选项时为 value 本身
		/// </summary>
		public string GetInputOptionTextByValue(Guid fieldID, string value)
		{
			TableField field = TableField.GetTableField(fieldID);
			return field == null ? value : field.GetInputOptionTextByValue(value);
		}

		/// <summary>
		/// 字段的录入选项（FieldValue、Text_）
		/// </summary>
		public DataTable GetOptions(Guid fieldID)
		{
			return TableDB.GetFieldOptions(fieldID);
		}

		/// <summary>
		/// 表中字段等于给定值的行
		/// </summary>
		public DataTable GetTableData(Guid tableID, Guid fieldID, object value)
		{
			return TableDB.GetTableData(tableID, new FieldValueInfo(fieldID, value));
		}

		/// <summary>
		/// 参照字段的选项：参照表中各行的参照字段值（ID）与显示值（Name），按显示值排序
		/// </summary>
		public DataTable GetDataWithoutFilter(TableField field)
		{
			TableField refField = field.RefField;
			TableField display = field.RefDisplayField == null ? refField : field.RefDisplayField;
			return TableDB.GetRefFieldDataTable(refField.Table.SysName, display.SysName, refField.SysName);
		}

		/// <summary>
		/// 假期类型（FID、FName）
		/// </summary>
		public DataTable GetHolidayType()
		{
			return TableDB.GetHolidayType();
		}
	}

	/// <summary>
	/// 基础资料类别（HR_Base_ItemClass）
	/// </summary>
	[Serializable]
	public class HRBaseItemClass
	{
		private Guid m_id;

		public HRBaseItemClass(Guid id)
		{
			m_id = id;
		}

		public Guid ID
		{
			get { return m_id; }
		}
	}
}
