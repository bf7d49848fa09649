/*
 * Builds and queries ADO.NET tables for the HR_HIS_RelationDetail history table. The single
 * instance reads the table's column list from the SQL Server system catalogs. GetFieldType turns
 * each SQL type name into a .NET type, and EmptyTable uses those types to build an empty typed
 * table that callers fill and pass back to Save. The static lookups fetch detail rows by relation
 * ID, and field rows linked through HR_HIS_Relation.
 */
using System;
using System.Text.RegularExpressions;
using Kingdee.K3.HR.ServerCommon.Data;
using System.Data;

namespace Kingdee.K3.HR.DataAccess
{
	public class HistoryRelationDetailDB : BaseDB
	{
		/// <summary>
		/// Created on the first read of Instance and reused afterwards; the private constructor
		/// leaves Instance as the only way to get one.
		/// </summary>
		private static HistoryRelationDetailDB _instance = null;

		/// <summary>
		/// Fixes the table name and key column that GetEntity and the schema query format into
		/// their SQL.
		/// </summary>
		private HistoryRelationDetailDB() : base("HR_HIS_RelationDetail", "FID") {}

		public static HistoryRelationDetailDB Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new HistoryRelationDetailDB();
				}
				return _instance;
			}
		}

		protected DataTable SchemaTable
		{
			get
			{
				// Returns one row per column of the table, giving its name, type name and
				// nullability; the query runs again on every access.
				string strSql = @"
						SELECT A.name AS FieldName, B.name AS DataType, A.isnullable AS AllowDBNull 
						FROM syscolumns A
							INNER JOIN systypes B ON A.xtype = B.xtype
							INNER JOIN sysobjects C ON A.id = C.id
						WHERE (B.status = '0' OR B.status = '2') AND C.name = '{0}'
					";
				return DbUtils.ExecuteDataTable(string.Format(strSql, this.m_tableName));
			}
		}

		public DataTable EmptyTable
		{
			get
			{
				DataTable schemaTable = SchemaTable;
				if (schemaTable == null)
				{
					throw new Exception("No SchemaTable!");
				}
				DataTable emptyTable = new DataTable(m_tableName);
				DataRowCollection rows = schemaTable.Rows;

				for (int i = 0; i < rows.Count; i++)
				{
					// Each schema row becomes one typed column, so a tinyint column becomes
					// System.Int16 through GetFieldType and Type.GetType, and its nullability
					// comes from isnullable.
					DataColumn column = new DataColumn((string)rows[i]["FieldName"],
						Type.GetType(GetFieldType(rows[i]["DataType"].ToString())));
					column.AllowDBNull = Convert.ToBoolean(rows[i]["AllowDBNull"]);
					emptyTable.Columns.Add(column);
				}
				// Clone copies only the column definitions, so the caller gets a table with no
				// rows.
				return emptyTable.Clone();
			}
		}

		public void Save(DataTable dataTable)
		{
			// SchemaTable is queried again for each save.
			DbUtils.UpdateDataSet(dataTable, SchemaTable);
		}

		public DataTable GetEntity(Guid id)
		{
			string strSql = "select * from {0} where {1}=@FID";
			strSql = string.Format(strSql, this.m_tableName, this.m_primaryKey);
			return DbUtils.ExecuteDataTable(strSql, new IDbDataParameter[]{	DbUtils.MakeGuidInParam("@FID", id)});
		}

		/// <summary>
		/// 根据业务关系的ID，获取历史信息业务关系明细表
		/// </summary>
		/// <param name="id">业务关系的ID</param>
		/// <returns></returns>
		public static DataTable GetBusinessRelationDetail(Guid id)
		{
			string strSql = "SELECT * FROM HR_HIS_RelationDetail WHERE FRelationID=@FRelationID";
			return DbUtils.ExecuteDataTable(strSql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@FRelationID", id) });
		}

		/// <summary>
		/// 根据业务关系的ID，获取所关联的头表和明细表
		/// </summary>
		/// <param name="id">业务关系的ID</param>
		/// <param name="fieldType">字段类型(TableHeadID,TableID)</param>
		/// <returns></returns>
		public static DataTable GetFieldsByRelation(Guid id, string fieldType)
		{
			// fieldType is pasted into the SQL as a column name rather than passed as a parameter,
			// so it must be a plain identifier: "TableID" passes, while "TableID; x" or an empty
			// string throws.
			if (fieldType == null || !Regex.IsMatch(fieldType, @"^[A-Za-z_][A-Za-z0-9_]*$"))
			{
				throw new ArgumentException("Invalid field type.", "fieldType");
			}
			string strSql = @"
							SELECT ID,Name FROM HRMS_Fields FEILD
							LEFT JOIN HR_HIS_Relation Re ON FEILD.TABLEID=Re." + fieldType + @" 
							WHERE Re.FID=@FID
						";
			return DbUtils.ExecuteDataTable(strSql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@FID", id) });
		}

		private string GetFieldType(string value)
		{
			// Lowercasing first lets "NVarChar" match; unknown or user-defined type names fall
			// back to System.String rather than failing.
			switch (value.ToLower())
			{
				case "varchar": return "System.String";
				case "varbinary": return "System.Byte[]";
				case "uniqueidentifier": return "System.Guid";
				case "tinyint": return "System.Int16";
				case "text": return "System.String";
				case "smallint": return "System.Int16";
				case "smalldatetime": return "System.DateTime";
				case "real": return "System.Double";
				case "nvarchar": return "System.String";
				case "numeric": return "System.Decimal";
				case "ntext": return "System.String";
				case "nchar": return "System.String";
				case "int": return "System.Int32";
				case "float": return "System.Double";
				case "decimal": return "System.Decimal";
				case "datetime": return "System.DateTime";
				case "char": return "System.String";
				case "bit": return "System.Boolean";
				case "binary": return "System.Byte[]";
				case "bigint": return "System.Int64";
				case "money": return "System.Decimal";
				case "timestamp": return "System.Byte[]";
				case "image": return "System.Byte[]";
				default: return "System.String";
			}
		}
	}
}
