using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Text;

namespace Kingdee.K3.HR.ServerCommon.Data
{
    /// <summary>
    /// 数据访问帮助类。参数按名称(@name)传递；每次调用打开自己的连接并在返回前关闭，
    /// ExecuteReader 的连接随读取器关闭。
    /// </summary>
    public sealed class DbUtils
    {
        private DbUtils()
        {
        }

        #region 参数
        private static IDbDataParameter MakeParam(string paramName, SqlDbType dbType, int size, object value)
        {
            SqlParameter param = new SqlParameter(paramName, dbType);
            if (size > 0)
            {
                param.Size = size;
            }
            param.Direction = ParameterDirection.Input;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        /// <summary>
        /// Guid.Empty 作为 NULL 传递
        /// </summary>
        public static IDbDataParameter MakeGuidInParam(string paramName, Guid value)
        {
            return MakeParam(paramName, SqlDbType.UniqueIdentifier, 16, value == Guid.Empty ? (object)DBNull.Value : value);
        }

        /// <summary>
        /// null 作为 NULL 传递
        /// </summary>
        public static IDbDataParameter MakeGuidInParam(string paramName, Guid? value)
        {
            return value.HasValue ? MakeGuidInParam(paramName, value.Value) : MakeParam(paramName, SqlDbType.UniqueIdentifier, 16, DBNull.Value);
        }

        public static IDbDataParameter MakeNVarCharInParam(string paramName, string value, int size)
        {
            return MakeParam(paramName, SqlDbType.NVarChar, size, value);
        }

        public static IDbDataParameter MakeNVarCharInParam(string paramName, string value)
        {
            return MakeParam(paramName, SqlDbType.NVarChar, 0, value);
        }

        public static IDbDataParameter MakeVarCharInParam(string paramName, string value, int size)
        {
            return MakeParam(paramName, SqlDbType.VarChar, size, value);
        }

        public static IDbDataParameter MakeNCharInParam(string paramName, string value, int size)
        {
            return MakeParam(paramName, SqlDbType.NChar, size, value);
        }

        public static IDbDataParameter MakeNTextInParam(string paramName, string value)
        {
            return MakeParam(paramName, SqlDbType.NText, 0, value);
        }

        public static IDbDataParameter MakeTextInParam(string paramName, string value)
        {
            return MakeParam(paramName, SqlDbType.Text, 0, value);
        }

        public static IDbDataParameter MakeInt32InParam(string paramName, int value)
        {
            return MakeParam(paramName, SqlDbType.Int, 4, value);
        }

        public static IDbDataParameter MakeInt64InParam(string paramName, long value)
        {
            return MakeParam(paramName, SqlDbType.BigInt, 8, value);
        }

        /// <summary>
        /// DateTime.MinValue 作为 NULL 传递
        /// </summary>
        public static IDbDataParameter MakeDateTimeInParam(string paramName, DateTime value)
        {
            return MakeParam(paramName, SqlDbType.DateTime, 8, value == DateTime.MinValue ? (object)DBNull.Value : value);
        }

        /// <summary>
        /// null 作为 NULL 传递
        /// </summary>
        public static IDbDataParameter MakeDateTimeInParam(string paramName, DateTime? value)
        {
            return value.HasValue ? MakeDateTimeInParam(paramName, value.Value) : MakeParam(paramName, SqlDbType.DateTime, 8, DBNull.Value);
        }

        public static IDbDataParameter MakeBitInParam(string paramName, bool value)
        {
            return MakeParam(paramName, SqlDbType.Bit, 1, value);
        }

        public static IDbDataParameter MakeVarBinaryInParam(string paramName, byte[] value)
        {
            return MakeParam(paramName, SqlDbType.VarBinary, value == null ? 0 : value.Length, value);
        }
        #endregion

        #region 取值
        public static string GetStringValue(object inValue)
        {
            return inValue == null || inValue == DBNull.Value ? string.Empty : inValue.ToString();
        }

        public static int GetInt32Value(object inValue)
        {
            return GetInt32Value(inValue, 0);
        }

        public static int GetInt32Value(object inValue, int defaultValue)
        {
            if (inValue == null || inValue == DBNull.Value || inValue.ToString().Length == 0)
            {
                return defaultValue;
            }
            if (inValue is bool)
            {
                return (bool)inValue ? 1 : 0;
            }
            return Convert.ToInt32(inValue);
        }

        public static bool GetBooleanValue(object inValue)
        {
            return GetBooleanValue(inValue, false);
        }

        /// <summary>
        /// 1/0、true/false 及数字都可读；null、DBNull 取缺省值
        /// </summary>
        public static bool GetBooleanValue(object inValue, bool defaultValue)
        {
            if (inValue == null || inValue == DBNull.Value)
            {
                return defaultValue;
            }
            string valueText = inValue.ToString().Trim();
            if (valueText == "1" || string.Equals(valueText, "true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (valueText == "0" || valueText.Length == 0 || string.Equals(valueText, "false", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return Convert.ToDecimal(inValue) != 0;
        }

        public static Guid GetGuidValue(object inValue)
        {
            if (inValue == null || inValue == DBNull.Value || inValue.ToString().Length == 0)
            {
                return Guid.Empty;
            }
            return inValue is Guid ? (Guid)inValue : new Guid(inValue.ToString());
        }

        public static DateTime GetDateTimeValue(object inValue)
        {
            if (inValue == null || inValue == DBNull.Value || inValue.ToString().Length == 0)
            {
                return DateTime.MinValue;
            }
            return Convert.ToDateTime(inValue);
        }
        #endregion

        #region 执行
        /// <summary>
        /// 输出调试用的SQL文本
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugSql(string sql)
        {
            Debug.WriteLine(sql);
        }

        private static OleDbConnection OpenConnection()
        {
            OleDbConnection conn = new OleDbConnection(ConnectionString.Current);
            conn.Open();
            return conn;
        }

        private static OleDbCommand MakeCommand(OleDbConnection conn, string sql, CommandType commandType, IDataParameter[] prams)
        {
            List<IDataParameter> ordered = new List<IDataParameter>();
            string commandText = commandType == CommandType.Text ? ToPositional(sql, prams, ordered) : sql;
            if (commandType != CommandType.Text && prams != null)
            {
                ordered.AddRange(prams);
            }
            OleDbCommand cmd = new OleDbCommand(commandText, conn);
            cmd.CommandType = commandType;
            foreach (IDataParameter p in ordered)
            {
                if (p == null)
                {
                    continue;
                }
                OleDbParameter op = new OleDbParameter(p.ParameterName, p.Value ?? DBNull.Value);
                op.Direction = p.Direction;
                cmd.Parameters.Add(op);
            }
            return cmd;
        }

        /// <summary>
        /// 把SQL中的命名参数(@name，与给出的参数同名，不分大小写，名称可不带@)换成OLE DB的
        /// 位置标记 ?，并按出现次序列出参数；同一参数出现几次就传几次。字符串、注释及
        /// 不是参数的 @变量 保持原样。
        /// </summary>
        internal static string ToPositional(string sql, IDataParameter[] prams, List<IDataParameter> ordered)
        {
            Dictionary<string, IDataParameter> byName = new Dictionary<string, IDataParameter>(StringComparer.OrdinalIgnoreCase);
            if (prams != null)
            {
                foreach (IDataParameter p in prams)
                {
                    if (p != null)
                    {
                        byName[(p.ParameterName ?? "").TrimStart('@')] = p;
                    }
                }
            }
            StringBuilder result = new StringBuilder(sql.Length);
            int i = 0;
            int n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    char close = c == '[' ? ']' : c;
                    int j = sql.IndexOf(close, i + 1);
                    while (j >= 0 && close != ']' && j + 1 < n && sql[j + 1] == close)
                    {
                        j = sql.IndexOf(close, j + 2);
                    }
                    j = j < 0 ? n - 1 : j;
                    result.Append(sql, i, j - i + 1);
                    i = j + 1;
                }
                else if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    int j = sql.IndexOf('\n', i);
                    j = j < 0 ? n : j;
                    result.Append(sql, i, j - i);
                    i = j;
                }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int j = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    j = j < 0 ? n : j + 2;
                    result.Append(sql, i, j - i);
                    i = j;
                }
                else if (c == '@' && i + 1 < n && sql[i + 1] == '@')
                {
                    int j = i + 2;
                    while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_')) j++;
                    result.Append(sql, i, j - i);
                    i = j;
                }
                else if (c == '@')
                {
                    int j = i + 1;
                    while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_')) j++;
                    IDataParameter p;
                    if (byName.TryGetValue(sql.Substring(i + 1, j - i - 1), out p))
                    {
                        result.Append('?');
                        ordered.Add(p);
                    }
                    else
                    {
                        result.Append(sql, i, j - i);
                    }
                    i = j;
                }
                else
                {
                    result.Append(c);
                    i++;
                }
            }
            return result.ToString();
        }

        public static DataTable ExecuteDataTable(string sql, params IDataParameter[] prams)
        {
            return ExecuteDataSet(sql, prams).Tables[0];
        }

        public static DataTable ExecuteDataTable(string sql, Isolation isolation, params IDataParameter[] prams)
        {
            return ExecuteDataTable(sql, prams);
        }

        public static DataSet ExecuteDataSet(string sql, params IDataParameter[] prams)
        {
            return Fill(sql, CommandType.Text, prams);
        }

        private static DataSet Fill(string sql, CommandType commandType, IDataParameter[] prams)
        {
            using (OleDbConnection conn = OpenConnection())
            using (OleDbCommand cmd = MakeCommand(conn, sql, commandType, prams))
            {
                DataSet ds = new DataSet();
                new OleDbDataAdapter(cmd).Fill(ds);
                if (ds.Tables.Count == 0)
                {
                    ds.Tables.Add(new DataTable());
                }
                return ds;
            }
        }

        public static int ExecuteNonQuery(string sql, params IDataParameter[] prams)
        {
            using (OleDbConnection conn = OpenConnection())
            using (OleDbCommand cmd = MakeCommand(conn, sql, CommandType.Text, prams))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 没有行时返回 null
        /// </summary>
        public static object ExecuteScalar(string sql, params IDataParameter[] prams)
        {
            using (OleDbConnection conn = OpenConnection())
            using (OleDbCommand cmd = MakeCommand(conn, sql, CommandType.Text, prams))
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 调用者负责关闭读取器，连接随之关闭
        /// </summary>
        public static IDataReader ExecuteReader(string sql, params IDataParameter[] prams)
        {
            OleDbConnection conn = OpenConnection();
            try
            {
                OleDbCommand cmd = MakeCommand(conn, sql, CommandType.Text, prams);
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                conn.Close();
                throw;
            }
        }

        public static void ExcuteStoredProc(string procName, params IDataParameter[] prams)
        {
            using (OleDbConnection conn = OpenConnection())
            using (OleDbCommand cmd = MakeCommand(conn, procName, CommandType.StoredProcedure, prams))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public static DataSet ExcuteStoredProcToDataSet(string procName, params IDataParameter[] prams)
        {
            return Fill(procName, CommandType.StoredProcedure, prams);
        }

        /// <summary>
        /// 把表 dataTable(表名为库表名)中的改动写回数据库：新增行插入，修改、删除的行按
        /// 结构表(FieldName/DataType/AllowDBNull)的第一列定位。
        /// </summary>
        public static void UpdateDataSet(DataTable dataTable, DataTable schemaTable)
        {
            List<string> columns = new List<string>();
            foreach (DataRow schemaRow in schemaTable.Rows)
            {
                string name = schemaRow["FieldName"].ToString();
                if (dataTable.Columns.Contains(name))
                {
                    columns.Add(name);
                }
            }
            if (columns.Count == 0)
            {
                return;
            }
            string key = columns[0];
            foreach (DataRow row in dataTable.Rows)
            {
                List<IDataParameter> prams = new List<IDataParameter>();
                StringBuilder sql = new StringBuilder();
                switch (row.RowState)
                {
                    case DataRowState.Added:
                        sql.AppendFormat("INSERT INTO {0}({1}) VALUES(", dataTable.TableName, string.Join(",", columns.ToArray()));
                        for (int i = 0; i < columns.Count; i++)
                        {
                            sql.Append(i == 0 ? "@p" + i : ",@p" + i);
                            prams.Add(new SqlParameter("@p" + i, row[columns[i]]));
                        }
                        sql.Append(")");
                        break;
                    case DataRowState.Modified:
                        sql.AppendFormat("UPDATE {0} SET ", dataTable.TableName);
                        for (int i = 1; i < columns.Count; i++)
                        {
                            sql.Append(i == 1 ? "" : ",").AppendFormat("{0}=@p{1}", columns[i], i);
                            prams.Add(new SqlParameter("@p" + i, row[columns[i]]));
                        }
                        sql.AppendFormat(" WHERE {0}=@p0", key);
                        prams.Add(new SqlParameter("@p0", row[key, DataRowVersion.Original]));
                        break;
                    case DataRowState.Deleted:
                        sql.AppendFormat("DELETE FROM {0} WHERE {1}=@p0", dataTable.TableName, key);
                        prams.Add(new SqlParameter("@p0", row[key, DataRowVersion.Original]));
                        break;
                    default:
                        continue;
                }
                ExecuteNonQuery(sql.ToString(), prams.ToArray());
            }
            dataTable.AcceptChanges();
        }
        #endregion
    }
}
