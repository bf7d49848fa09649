/*
 * Pairs a TableField with a raw value so that business code can pass both to the data layer.
 * RefDisplayValue turns a stored key into the text shown for it: it reads the field's reference
 * metadata, then looks the value up in the referenced table. FieldValueInfo packages the field ID
 * and the value for DataAccess calls.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// FieldValue 用来过渡业务层和数据访问层.
	/// </summary>
	public class FieldValue
	{
		private TableField m_field;
		private object m_fieldvalue;
		public FieldValue( TableField field, object fieldvalue )
		{
			m_field = field;
			m_fieldvalue = fieldvalue;
		}
		
		public FieldValue( Guid fieldid, object fieldvalue )
		{
			// The field is loaded by ID through TableField.GetTableField when the object is built.
			m_field = TableField.GetTableField(fieldid);
			m_fieldvalue = fieldvalue;
		}

		public TableField Field
		{
			get
			{
				return m_field;
			}
		}

		public static object GetRefDisplayValue( TableField field, object value )
		{
			return new FieldValue(field, value).RefDisplayValue;
		}
		/// <summary>
		/// 取参考对象显示值
		/// </summary>
		public object RefDisplayValue
		{
			get
			{
				Guid refFieldID = m_field.m_reffieldid;
				// A field needs both a reference field ID and a display field ID that are not
				// Guid.Empty. If either is missing, no query runs and null is returned.
				if( refFieldID == Guid.Empty )
				{
					return null;
				}
				Guid refDisplayFieldID = m_field.m_ref_display_field_id;
				if( refDisplayFieldID == Guid.Empty )
				{
					return null;
				}

				// HRMS_Fields is joined to itself: A is this field, B the referenced key field, C
				// the table of B, and D the field whose value is displayed.
				string strSQL = 
					@"SELECT B.ID AS RefFieldID, C.sys_table_name As RefTableSysName,							
										B.sys_field_name_ AS RefFieldSysName, 
										D.sys_field_name_ As RefDisplayFieldSysName
									FROM HRMS_Fields A
									LEFT OUTER JOIN HRMS_Fields B ON A.RefFieldID = B.ID
									LEFT OUTER JOIN HRMS_Tables C ON B.TableID = C.ID
									LEFT OUTER JOIN HRMS_Fields D ON A.RefShowFieldID = D.ID
									WHERE A.ID = ?";
				DataTable dataTable;
				Data.DbUtils.RunSelectCommand(
					strSQL,
					out dataTable,
					Data.DbUtils.MakeGuidInParam("ID", m_field.ID)
					);
				if( dataTable.Rows.Count <= 0 )
				{
					return null;
				}
				string refFieldSysName = dataTable.Rows[0]["RefFieldSysName"].ToString();
				string refTableSysName = dataTable.Rows[0]["RefTableSysName"].ToString();
				string refDisplayFieldSysName = dataTable.Rows[0]["RefDisplayFieldSysName"].ToString();
			
				// Filters the referenced table where its key column equals Value, and returns that
				// row's display column as the data layer gives it.
				object objReturnValue = DataAccess.BaseSystemDB.TableDB.GetFieldValueInfo(
					refTableSysName,													//参考表SysName
					refDisplayFieldSysName,			//显示字段SysName
					refFieldSysName,												//过滤字段SysName
					this.Value														//过滤字段值
					);

				return objReturnValue;
			}
		}
		public object Value
		{
			get
			{
				return m_fieldvalue;
			}
			set
			{
				m_fieldvalue = value;
			}
		}
		
		#region internal           

		internal DataAccess.BaseSystemDB.FieldValueInfo FieldValueInfo
		{
			get
			{
				// A new data-layer object is built on every read, so it carries the value as it is
				// at that moment.
				DataAccess.BaseSystemDB.FieldValueInfo fieldValueInfo = 
					new DataAccess.BaseSystemDB.FieldValueInfo(this.m_field.ID, this.m_fieldvalue);
				return fieldValueInfo;
			}
		}
		#endregion                        
	}
}
