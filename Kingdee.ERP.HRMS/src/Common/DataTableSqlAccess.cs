/*
 * Writes the pending inserts, updates and deletes of an ADO.NET DataTable back to a database table
 * over OLE DB, building each SQL statement by hand from column-to-parameter mappings. The HrTable
 * overloads build those mappings from the table's field metadata, with one parameter per field and
 * one key field, then call the core overload. The core overload opens the connection if needed,
 * optionally starts a transaction, and handles added rows, then modified rows, then deleted rows
 * through one OleDbDataAdapter and one reused command. Helpers bracket the table name and turn
 * database type names or CLR types into OleDbType values.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 对于OleDB,SQL,ODBC(暂不考虑)
    /// DataTableSqlAccess操作(Update或Delet),请参考<see cref="DataSet.Update"/>
    /// </summary>
    public class DataTableSqlAccess
    {
        #region ParameterColumnMap
        /// <summary>
        /// Binds one database column (SourceColumn) to the DataTable column holding its value
        /// (DataTableColumn) and to the OleDbParameter that carries that value into a positional ?
        /// placeholder. The same parameter object is reused for every row written.
        /// </summary>
        public class ParameterColumnMapping
        {
            #region Constructors
            public ParameterColumnMapping(string sourceColumn, string dataTableColumn, OleDbParameter dbParameter)
            {
                this.m_SourceColumn = sourceColumn;
                this.m_DataTableColumn = dataTableColumn;
                this.m_DbParameter = dbParameter;
            }

            /// <summary>
            /// All three members start null and must be set through the properties before the
            /// mapping is passed to UpdateData.
            /// </summary>
            public ParameterColumnMapping()
                : this(null, null, null)
            { }
            #endregion

            #region Properties
            public string SourceColumn
            {
                get
                {
                    return m_SourceColumn;
                }
                set
                {
                    this.m_SourceColumn = value;
                }
            }

            public string DataTableColumn
            {
                get
                {
                    return m_DataTableColumn;
                }
                set
                {
                    this.m_DataTableColumn = value;
                }
            }

            public OleDbParameter DbParameter
            {
                get
                {
                    return m_DbParameter;
                }
                set
                {
                    this.m_DbParameter = value;
                }
            }
            #endregion

            #region Private Fields
            string m_SourceColumn;
            string m_DataTableColumn;
            OleDbParameter m_DbParameter;
            #endregion
        }
        #endregion

        /// <summary>
        /// 将临时表数据保存到数据库中
        /// </summary>
        /// <param name="table">表定义</param>
        /// <param name="datatable">临时表</param>
        /// <param name="needTransaction">是否需要事务</param>
        public static void UpdateData(HrTable table, DataTable datatable, bool needTransaction)
        {
            DataTable datatableSource = datatable;

            // The array is sized from HtFieldList.Count and filled once per value in the loop
            // below.
            int paramCount = table.HtFieldList.Count;
            ParameterColumnMapping[] paramColumnMapping = new ParameterColumnMapping[paramCount];
            int i = 0;
            foreach (HrField field in table.HtFieldList.Values)
            {

                // ntext columns get a parameter size of 0; other types use the metadata DataLength
                // as the size. Each parameter's source column is the field's FormatStr, which is
                // also the DataTable column name, so the adapter reads the row value from that
                // column.
                if (field.DictField.DataType.ToLower() == "ntext")
                {
                    paramColumnMapping[i++] = new ParameterColumnMapping(field.DictField.Sys_field_name_, field.FormatStr, new OleDbParameter("@" + field.DictField.Sys_field_name_ + "", DataTableSqlAccess.ConvertToOleDbType(field.DictField.DataType), 0, field.FormatStr));

                }
                else
                {
                    paramColumnMapping[i++] = new ParameterColumnMapping(field.DictField.Sys_field_name_, field.FormatStr, new OleDbParameter("@" + field.DictField.Sys_field_name_ + "", DataTableSqlAccess.ConvertToOleDbType(field.DictField.DataType), field.DictField.DataLength, field.FormatStr));
                }
            }

            // Only the table's single KeyField is used as the key. Its parameter reads
            // DataRowVersion.Original, so an UPDATE or DELETE finds the database row by the key
            // value it had when loaded, even if the key was edited since.
            ParameterColumnMapping[] paramKeycolumnMapping = new ParameterColumnMapping[]{
					new ParameterColumnMapping(table.KeyField.DictField.Sys_field_name_,table.KeyField.FormatStr,new OleDbParameter("@"+table.KeyField.DictField.Sys_field_name_+"",DataTableSqlAccess.ConvertToOleDbType(table.KeyField.DictField.DataType),0,ParameterDirection.Input,true,0,0,table.KeyField.FormatStr,DataRowVersion.Original,null))};
            // The connection comes from DbUtils.GetConnection and the target name from the table
            // metadata. The core overload brackets that name, and it opens and closes the
            // connection only if the connection arrives closed.
            UpdateData(datatableSource, Kingdee.ERP.HRMS.Data.DbUtils.GetConnection(), table.HrTableMetaData1.Sys_table_name, paramColumnMapping, paramKeycolumnMapping, needTransaction);
        }
        /// <summary>
        /// Saves the table's own datatablesource inside a transaction, so a failure in any
        /// statement rolls back every insert, update and delete of that call.
        /// </summary>
        public static void UpdateData(HrTable table)
        {
            UpdateData(table, table.datatablesource, true);
        }

        /// <summary>
        /// 将一条数据插入或者更新到数据库中
        /// </summary>
        /// <param name="table">表定义</param>
        /// <param name="datarow">临时表某条数据行</param>
        public static void UpdateData(HrTable table, DataRow datarow)
        {
            // A row detached from any DataTable has no schema to clone, so it is rejected.
            if (datarow.Table == null)
                throw new Exception("datarow must belong to a table");
            // Clone copies only the schema, and ImportRow keeps the row's RowState and its
            // original and current values. The single copied row is therefore written as an
            // insert, update or delete exactly as in its source table, and an unchanged row
            // produces no statement at all.
            DataTable datatableSource = datarow.Table.Clone();
            datatableSource.ImportRow(datarow);
            // No transaction is opened for a single row.
            UpdateData(table, datatableSource, false);
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="table"></param>
        /// <param name="oleDbConn"></param>
        /// <param name="dbTableName"></param>
        /// <param name="dataColumnMappings"></param>
        /// <param name="keyColumnMappings"></param>
        /// <param name="needTransaction"></param>
        public static void UpdateData(DataTable table, OleDbConnection oleDbConn, string dbTableName, ParameterColumnMapping[] dataColumnMappings, ParameterColumnMapping[] keyColumnMappings, bool needTransaction)
        {
            #region 参数检查
            if (table == null)
                throw new ArgumentNullException("table");
            if (oleDbConn == null)
                throw new ArgumentNullException("oleDbConn");
            if (dbTableName == null || dbTableName.Length == 0)
                throw new ArgumentNullException("dbTableName");
            if (dataColumnMappings == null || dataColumnMappings.Length == 0)
                throw new ArgumentNullException("dataColumnMappings");
            // Every argument is required. The key array needs at least one entry because the WHERE
            // clause uses it and the UPDATE key exclusion reads keyColumnMappings[0].
            if (keyColumnMappings == null || keyColumnMappings.Length == 0)
                throw new ArgumentNullException("keyColumnMappings");

            #endregion

            //如果为Null就直接返回
            if (table.Rows.Count == 0)
            {
                return;
            }

            //根据用户设置处理数据库表名称
            dbTableName = PrepareDbTableName(dbTableName);

            // Records whether this call opened the connection. Only then is it closed in finally,
            // so a connection the caller already had open is left open.
            bool isCloseIfOpenedForWork = oleDbConn.State == ConnectionState.Closed;

            OleDbDataAdapter dataAdapter = new OleDbDataAdapter();

            #region 将DataTable的列与Database的表的列进行对应
            // Registers the database table and column names against the DataTable's table and
            // column names on the adapter's mapping collection.
            DataTableMapping tableMapping = dataAdapter.TableMappings.Add(dbTableName, table.TableName);
            for (int i = 0; i < dataColumnMappings.Length; i++)
            {
                tableMapping.ColumnMappings.Add(dataColumnMappings[i].SourceColumn, dataColumnMappings[i].DataTableColumn);
            }
            #endregion

            //构造where条件部分
            StringBuilder sbWhere = new StringBuilder(256);
            // The WHERE text is built once and shared by every UPDATE and by the DELETE. With key
            // columns K1 and K2 it becomes " WHERE [K1] =? AND [K2] = ?". Placeholders are
            // positional, so key parameters must later be added in this same order.
            sbWhere.Append(@" WHERE ");

            for (int i = 0; i < keyColumnMappings.Length; i++)
            {
                if (i == 0)
                {
                    //where条件第一个
                    sbWhere.Append(string.Format("[{0}] =?", keyColumnMappings[i].SourceColumn));
                }
                else
                {
                    //where条件第二个开始到后面的
                    sbWhere.Append(string.Format(" AND [{0}] = ?", keyColumnMappings[i].SourceColumn));
                }
            }

            StringBuilder sbSQL = new StringBuilder(1024);
            OleDbTransaction tran = null;
            DataTable datatable = null;

            // A one-element array lets the adapter run the current command against exactly one
            // row, because the command text is rebuilt for each row.
            DataRow[] rows = new DataRow[1];
            try
            {
                //打开数据库连接
                if (isCloseIfOpenedForWork)
                {
                    oleDbConn.Open();
                }

                //开始事务
                if (needTransaction)
                {
                    tran = oleDbConn.BeginTransaction();
                }

                // One command object serves as InsertCommand, UpdateCommand and DeleteCommand in
                // turn, and its text and parameter list are rebuilt before each use. It is
                // enlisted in tran, which stays null when no transaction was requested.
                OleDbCommand oleDbCmd = new OleDbCommand("", oleDbConn, tran);

                //========增加新数据
                datatable = table.GetChanges(DataRowState.Added);
                // GetChanges returns null when there are no rows in that state, so this phase is
                // skipped.
                if (datatable != null)
                {
                    dataAdapter.InsertCommand = oleDbCmd;
                    StringBuilder sbParaName = new StringBuilder(256);
                    foreach (DataRow row in datatable.Rows)
                    {
                        // Rows flagged with errors are not written and raise no exception; the
                        // update phase treats them the same way.
                        if (row.HasErrors)
                        {
                            continue;
                        }
                        // Parameters are positional, so the list is cleared and then refilled in
                        // the same order as the column names built below.
                        oleDbCmd.Parameters.Clear();
                        sbSQL.Length = 0;
                        sbParaName.Length = 0;

                        sbSQL.Append("INSERT INTO " + dbTableName + " (");

                        for (int i = 0; i < dataColumnMappings.Length; i++)
                        {
                            // Columns whose value is DBNull are left out of both the column list
                            // and the parameters, so this statement gives them no value. For
                            // example, with mapped columns A, B and C where B is null, the
                            // statement is INSERT INTO [T] ( [A], [C] ) VALUES ( ?, ?).
                            if (row[dataColumnMappings[i].DataTableColumn] == System.DBNull.Value)
                            {
                                //如果现有的值DBNull,不改变
                                continue;
                            }

                            //Insert SQL
                            sbSQL.Append(string.Format(" [{0}],", dataColumnMappings[i].SourceColumn));
                            //Insert SQL Parameter name
                            sbParaName.Append(string.Format(" ?,", dataColumnMappings[i].SourceColumn));
                            //Insert SQL Parameter
                            oleDbCmd.Parameters.Add(dataColumnMappings[i].DbParameter);

                        }
                        // Drops the trailing comma left after the last column name and after the
                        // last placeholder.
                        sbSQL.Remove(sbSQL.Length - 1, 1);
                        sbParaName.Remove(sbParaName.Length - 1, 1);
                        //完成Insert SQL
                        sbSQL.Append(string.Format(" ) VALUES ({0})", sbParaName.ToString()));

                        //将SQL添加到DataAdapter中
                        oleDbCmd.CommandText = sbSQL.ToString();

                        //对当前数据集执行SQL
                        rows[0] = row;
                        // The adapter copies this row's values into the parameters from their
                        // source columns and runs the INSERT for this one row.
                        dataAdapter.Update(rows);
                    }
                }

                //==========更新数据
                datatable = table.GetChanges(DataRowState.Modified);
                if (datatable != null)
                {
                    // update action
                    int effectd = 0;
                    dataAdapter.UpdateCommand = oleDbCmd;
                    //构造Update语句
                    foreach (DataRow row in datatable.Rows)
                    {
                        if (row.HasErrors)
                        {
                            continue;
                        }
                        oleDbCmd.Parameters.Clear();
                        sbSQL.Length = 0;
                        sbSQL.Append(string.Format("UPDATE {0} SET", dbTableName));

                        // Unlike inserts, updates set every mapped non-key column, including
                        // columns that hold DBNull; effectd counts them.
                        effectd = 0;
                        for (int i = 0; i < dataColumnMappings.Length; i++)
                        {
                            //主键不需要修改
                            if (dataColumnMappings[i].DataTableColumn == keyColumnMappings[0].DataTableColumn)
                            {
                                continue;
                            }
                            sbSQL.Append(string.Format(" [{0}]=?,", dataColumnMappings[i].SourceColumn));
                            oleDbCmd.Parameters.Add(dataColumnMappings[i].DbParameter);
                            effectd += 1;

                        }
                        // If the key is the only mapped column, there is no SET clause and the row
                        // is skipped without a statement.
                        if (effectd > 0)
                        {
                            sbSQL.Remove(sbSQL.Length - 1, 1);

                            sbSQL.Append(" " + sbWhere.ToString());

                            //添加where条件
                            for (int i = 0; i < keyColumnMappings.Length; i++)
                            {
                                // Key parameters come after the SET parameters to match the order
                                // of the ? placeholders: SET values first, then WHERE keys.
                                oleDbCmd.Parameters.Add(keyColumnMappings[i].DbParameter);
                            }

                            //将SQL添加到DataAdapter中
                            oleDbCmd.CommandText = sbSQL.ToString();

                            //对当前数据集执行SQL
                            rows[0] = row;
                            dataAdapter.Update(rows);
                        }
                    }
                }
                //==========删除数据
                datatable = table.GetChanges(DataRowState.Deleted);
                // Deleted rows are sent in one adapter call; a failing delete throws, so the
                // work is rolled back and the caller sees the error.
                if (datatable != null && datatable.Rows.Count > 0)
                {
                    sbSQL.Length = 0;
                    // Produces, for example, DELETE FROM [T] WHERE [K] =?. The adapter runs it
                    // once per deleted row, and the key value comes from each row's original
                    // version, since a deleted row has no current values.
                    sbSQL.Append("DELETE FROM " + dbTableName + sbWhere.ToString());
                    oleDbCmd.CommandText = sbSQL.ToString();

                    oleDbCmd.Parameters.Clear();
                    for (int i = 0; i < keyColumnMappings.Length; i++)
                    {
                        oleDbCmd.Parameters.Add(keyColumnMappings[i].DbParameter);
                    }

                    dataAdapter.DeleteCommand = oleDbCmd;
                    // With ContinueUpdateOnError false, the first failing row throws instead of
                    // being marked with a row error and skipped.
                    dataAdapter.ContinueUpdateOnError = false;
                    dataAdapter.Update(datatable);
                }

                // The commit runs only after all three phases succeed, so under a transaction the
                // inserts, updates and deletes of one call are applied together or not at all.
                if (tran != null)
                {
                    tran.Commit();
                }
            }
            catch (System.Exception err)
            {
                // Without a transaction, statements that already ran stay in the database when a
                // later one fails. In both cases the exception is rethrown to the caller.
                if (tran != null)
                {
                    tran.Rollback();
                }
                throw err;
            }
            finally
            {
                if (isCloseIfOpenedForWork)
                {
                    oleDbConn.Close();
                }
            }
        }

        /// <summary>
        /// 根据用户设置处理数据库表名称
        /// </summary>
        /// <param name="dbTableName">用户设置名称</param>
        /// <returns>数据库表名</returns>
        static private string PrepareDbTableName(string dbTableName)
        {
            // Splits on '.' and brackets each part that does not already start with '['. "Emp"
            // becomes "[Emp]", "dbo.Emp" becomes "[dbo].[Emp]", and "[dbo].Emp" also becomes
            // "[dbo].[Emp]". Only the first character is checked. An empty part, as in "dbo..Emp",
            // throws IndexOutOfRangeException when its first character is read.
            string[] tableNameArray = dbTableName.Split('.');
            if (tableNameArray.Length == 1)
            {
                if (tableNameArray[0][0] == '[')
                {
                    return tableNameArray[0];
                }
                else
                {
                    return "[" + dbTableName + "]";
                }
            }

            StringBuilder preparedDbTableName = new StringBuilder(100);
            for (int i = 0; i < tableNameArray.Length; i++)
            {
                if (tableNameArray[i][0] == '[')
                    preparedDbTableName.Append(tableNameArray[i] + ".");
                else
                    preparedDbTableName.Append("[" + tableNameArray[i] + "].");
            }
            preparedDbTableName.Remove(preparedDbTableName.Length - 1, 1); //移去最后一个 '.'

            return preparedDbTableName.ToString();
        }

        /// <summary>
        /// 将数据库类型转换为OleDbType类型
        /// </summary>
        /// <param name="datatype"></param>
        /// <returns></returns>
        static public OleDbType ConvertToOleDbType(string datatype)
        {
            // The Guid starting value is always replaced, or else the method throws. Matching
            // ignores case, so "NVarChar" maps like "nvarchar". Any type name not listed, such as
            // char or text, throws.
            OleDbType result = OleDbType.Guid;
            switch (datatype.ToLower())
            {
                case "uniqueidentifier": result = System.Data.OleDb.OleDbType.Guid;
                    break;
                case "nvarchar": result = System.Data.OleDb.OleDbType.VarWChar;
                    break;
                case "varchar": result = System.Data.OleDb.OleDbType.VarChar;
                    break;
                case "int": result = System.Data.OleDb.OleDbType.Integer; break;
                case "datetime": result = System.Data.OleDb.OleDbType.DBTimeStamp; break;
                case "decimal": result = System.Data.OleDb.OleDbType.Decimal; break;
                case "bit": result = System.Data.OleDb.OleDbType.Boolean; break;
                case "tinyint": result = System.Data.OleDb.OleDbType.UnsignedTinyInt; break;
                case "nchar": result = System.Data.OleDb.OleDbType.WChar; break;
                case "ntext": result = System.Data.OleDb.OleDbType.LongVarWChar; break;
                case "float": result = System.Data.OleDb.OleDbType.Double; break;
                default: throw new Exception(string.Format("对不起!{0}没有实现保存", datatype));
            }
            return result;
        }

        /// <summary>
        /// 将System.Type转换为OleDbType
        /// </summary>
        /// <param name="type">System.Type</param>
        /// <returns>OleDbType</returns>
        static public OleDbType ConvertToOleDbType(Type type)
        {
            // Matches on the short Type.Name, so a nullable type such as int? (Name "Nullable`1")
            // is not recognized and throws. These mappings differ from the string overload:
            // DateTime gives Date rather than DBTimeStamp, and Byte gives TinyInt rather than
            // UnsignedTinyInt.
            switch (type.Name)
            {
                case "Boolean": return OleDbType.Boolean;
                case "Byte": return OleDbType.TinyInt;
                case "Int16": return OleDbType.SmallInt;
                case "Int32": return OleDbType.Integer;
                case "Int64": return OleDbType.BigInt;
                case "UInt16": return OleDbType.UnsignedSmallInt;
                case "UInt32": return OleDbType.UnsignedInt;
                case "UInt64": return OleDbType.UnsignedBigInt;
                case "Double": return OleDbType.Double;
                case "Decimal": return OleDbType.Decimal;
                case "Single": return OleDbType.Single;
                case "Guid": return OleDbType.Guid;
                case "DateTime": return OleDbType.Date;
                case "Byte[]": return OleDbType.Binary;
                case "String": return OleDbType.VarWChar;
                default: throw new Exception(string.Format("Convert from Type to OleDbType error: {0}", type.FullName));
            }
        }
    }
}
