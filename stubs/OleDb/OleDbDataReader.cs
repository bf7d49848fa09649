// Part of the stand-in for System.Data.OleDb (see OleDbConnection.cs): reads PostgreSQL's rows as
// SQL Server's would come: column names in the case the SQL or the schema writes them (PostgreSQL
// folds them to lower case), a computed bigint (count(*), sum of ints) as int, and a column of the
// domain tinyint (T-SQL tinyint) as byte.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Npgsql;
using Npgsql.Schema;

namespace Stubs.OleDb
{
    public sealed class OleDbDataReader : DbDataReader
    {
        readonly NpgsqlDataReader m_reader;
        readonly Dictionary<string, string> m_sqlNames;
        readonly Dictionary<string, string> m_schemaNames;
        readonly HashSet<long> m_tinyintColumns;
        string[] m_names;
        bool[] m_asInt32;
        bool[] m_asByte;

        internal OleDbDataReader(NpgsqlDataReader reader, Dictionary<string, string> sqlNames, OleDbConnection connection)
        {
            m_reader = reader;
            m_sqlNames = sqlNames;
            m_schemaNames = connection.IdentifierCase;
            m_tinyintColumns = connection.TinyintColumns;
            Describe();
        }

        void Describe()
        {
            int n = m_reader.FieldCount;
            m_names = new string[n];
            m_asInt32 = new bool[n];
            m_asByte = new bool[n];
            ReadOnlyCollection<NpgsqlDbColumn> columns = n > 0 ? m_reader.GetColumnSchema() : null;
            for (int i = 0; i < n; i++)
            {
                string name = m_reader.GetName(i);
                string found;
                if (name == name.ToLowerInvariant())
                {
                    if (m_sqlNames != null && m_sqlNames.TryGetValue(name, out found)) name = found;
                    else if (m_schemaNames != null && m_schemaNames.TryGetValue(name, out found)) name = found;
                }
                // PostgreSQL names an unnamed expression "?column?"; SQL Server leaves it empty.
                if (name == "?column?") name = string.Empty;
                m_names[i] = name;
                NpgsqlDbColumn c = columns[i];
                m_asInt32[i] = c.DataType == typeof(long) && (c.TableOID == 0 || c.TableOID == null);
                m_asByte[i] = c.DataType == typeof(short) && m_tinyintColumns != null && c.TableOID != 0
                    && c.ColumnAttributeNumber.HasValue
                    && m_tinyintColumns.Contains(OleDbConnection.TableKey(c.TableOID, c.ColumnAttributeNumber.Value));
            }
        }

        public override bool NextResult()
        {
            bool more = m_reader.NextResult();
            Describe();
            return more;
        }

        public override bool Read() { return m_reader.Read(); }
        public override int FieldCount { get { return m_reader.FieldCount; } }
        public override int Depth { get { return m_reader.Depth; } }
        public override bool HasRows { get { return m_reader.HasRows; } }
        public override bool IsClosed { get { return m_reader.IsClosed; } }
        public override int RecordsAffected { get { return m_reader.RecordsAffected; } }
        public override void Close() { m_reader.Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_reader.Dispose();
            base.Dispose(disposing);
        }

        public override string GetName(int ordinal) { return m_names[ordinal]; }

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < m_names.Length; i++) if (m_names[i] == name) return i;
            for (int i = 0; i < m_names.Length; i++) if (string.Equals(m_names[i], name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }

        public override string GetDataTypeName(int ordinal) { return m_reader.GetDataTypeName(ordinal); }

        public override Type GetFieldType(int ordinal)
        {
            return m_asInt32[ordinal] ? typeof(int) : m_asByte[ordinal] ? typeof(byte) : m_reader.GetFieldType(ordinal);
        }

        public override object GetValue(int ordinal)
        {
            object v = m_reader.GetValue(ordinal);
            if (m_asInt32[ordinal] && v is long) return checked((int)(long)v);
            if (m_asByte[ordinal] && v is short) return checked((byte)(short)v);
            return v;
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override bool IsDBNull(int ordinal) { return m_reader.IsDBNull(ordinal); }
        public override bool GetBoolean(int ordinal) { return m_reader.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return m_reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return m_reader.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return m_reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return m_reader.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { return m_reader.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return m_reader.GetString(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, false); }

        public override DataTable GetSchemaTable()
        {
            DataTable schema = m_reader.GetSchemaTable();
            if (schema == null) return null;
            for (int i = 0; i < schema.Rows.Count && i < m_names.Length; i++)
            {
                schema.Rows[i]["ColumnName"] = m_names[i];
                if (m_asInt32[i]) schema.Rows[i]["DataType"] = typeof(int);
                if (m_asByte[i]) schema.Rows[i]["DataType"] = typeof(byte);
            }
            return schema;
        }
    }
}
