/*
 * Reads and writes rows of the HR_HIS_Relation table through a single shared instance built on
 * BaseDB with that table name and FID as the key. The column layout is read from the SQL Server
 * system catalogs and mapped to CLR types, so callers can get an empty DataTable shaped like the
 * table, fill it and hand it back to Save. Lookups return rows by FID, by business type, or all
 * rows in a fixed order.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
	public class HistoryRelationDB : BaseDB
	{
		/// <summary>
		/// Created on the first read of Instance and reused on every later read.
		/// </summary>
		private static HistoryRelationDB _instance = null;
		
		private HistoryRelationDB() : base("HR_HIS_Relation", "FID")
		{}

		public static HistoryRelationDB Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new HistoryRelationDB();
				}

				return _instance;
			}
		}
        /// <summary>
        /// Returns one row per column of the table, with its name, SQL type name and nullability.
        /// The query runs again on every read, so EmptyTable and Save each make a fresh catalog
        /// query.
        /// </summary>
        protected DataTable SchemaTable
        {
            get
            {
                string strSql = @"
						SELECT A.name AS FieldName, B.name AS DataType, A.isnullable AS AllowDBNull 
						FROM syscolumns A
							INNER JOIN systypes B ON A.xtype = B.xtype
							INNER JOIN sysobjects C ON A.id = C.id
						WHERE (B.status = '0' OR B.status = '2') AND C.name = '{0}'
					";
                // The table name is put into the query text with string.Format, not passed as a
                // parameter.
                return DbUtils.ExecuteDataTable(string.Format(strSql, m_tableName));
            }
        }

        /// <summary>
        /// Builds a DataTable with one column per row of SchemaTable. For example, a nullable
        /// column of SQL type int becomes a System.Int32 column with AllowDBNull true.
        /// </summary>
        public DataTable EmptyTable
        {
            get
            {
                DataTable schemaTable = SchemaTable;
                if (schemaTable == null)
                {
                    // Thrown only when SchemaTable comes back null. A table that is not found
                    // yields an empty schema and so a table with no columns.
                    throw new Exception("No SchemaTable!");
                }

                DataTable retDataTable = new DataTable(m_tableName);
                DataRowCollection rows = schemaTable.Rows;

                for ( int i=0; i<rows.Count; i++ )
                {
                    DataColumn column = new DataColumn((string)rows[i]["FieldName"], Type.GetType(GetFieldType(rows[i]["DataType"].ToString())));
                    column.AllowDBNull = Convert.ToBoolean(rows[i]["AllowDBNull"]);
                    retDataTable.Columns.Add(column);

                }

                // Clone copies the columns into a new table without rows.
                return retDataTable.Clone();
            }
        }

        public void Save(DataTable dataTable)
        {
            // The schema is passed along with the data, so each save reads the catalog again.
            DbUtils.UpdateDataSet(dataTable, SchemaTable);
        }

        /// <summary>
        /// Uses the inherited m_tableName and m_primaryKey fields, with the id bound as a GUID
        /// parameter.
        /// </summary>
        public DataTable GetEntity(Guid id)
        {
            string sql = @"select * from {0} where {1}=@FID";

            return DbUtils.ExecuteDataTable(
                string.Format(sql, m_tableName, m_primaryKey),
                DbUtils.MakeGuidInParam("@FID", id)
                );
        }

		/// <summary>
		/// Uses a fixed table name rather than the instance fields, so it can be static. Rows for
		/// one business type come back with the highest FOperType first.
		/// </summary>
		public static DataTable GetBusinessRelation(Guid id)
		{
			string strSql =
				" SELECT * FROM HR_HIS_Relation WHERE FBusiTypeID=@FBusiTypeID "+
				" ORDER BY fopertype DESC";

			return DbUtils.ExecuteDataTable(
				strSql, 
				DbUtils.MakeGuidInParam("@FBusiTypeID", id));
		}

        /// <summary>
        /// Returns every row, grouped by FBusiTypeID with FOperType descending inside each group.
        /// </summary>
        public static DataTable GetHistoryRelation()
        {
            string sql = @"
							SELECT FID,FHisTypeID,FBusiTypeID,FHisTableID,FBusiTableID,FHisWhere,FBusiWhere,FOperType,FIsUsed,FRemark
							FROM hr_his_relation
							ORDER BY FBusiTypeID,FOperType DESC
						";
            return DbUtils.ExecuteDataTable(sql);
        }
        #region private function 

        /// <summary>
        /// Matches the SQL type name case-insensitively, so "TinyInt" returns "System.Int16". Any
        /// name not listed, including an empty one, falls back to "System.String". The result is
        /// passed to Type.GetType in EmptyTable.
        /// </summary>
        private string GetFieldType(string value)
        {
            switch (value.ToLower())
            {
                case "varchar":
                    return "System.String";
                case "varbinary":
                    return "System.Byte[]";
                case "uniqueidentifier":
                    return "System.Guid";
                case "tinyint":
                    return "System.Int16";
                case "text":
                    return "System.String";
                case "smallint":
                    return "System.Int16";
                case "smalldatetime":
                    return "System.DateTime";
                case "real":
                    return "System.Double";
                case "nvarchar":
                    return "System.String";
                case "numeric":
                    return "System.Decimal";
                case "ntext":
                    return "System.String";
                case "nchar":
                    return "System.String";
                case "int":
                    return "System.Int32";
                case "float":
                    return "System.Double";
                case "decimal":
                    return "System.Decimal";
                case "datetime":
                    return "System.DateTime";
                case "char":
                    return "System.String";
                case "bit":
                    return "System.Boolean";
                case "binary":
                    return "System.Byte[]";
                case "bigint":
                    return "System.Int64";
                case "money":
                    return "System.Decimal";
                case "timestamp":
                    return "System.Byte[]";
                case "image":
                    return "System.Byte[]";
                default:
                    return "System.String";
            }
        }
        #endregion
	}
}
