// Part of the stand-in for System.Data.OleDb (see OleDbConnection.cs): a parameter with its
// OleDbType (the framework's enum), handed to Npgsql as the PostgreSQL type it stands for.
// Strings go untyped, so PostgreSQL reads them as the column they meet (uuid, date, text ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Npgsql;
using NpgsqlTypes;
using OleDbType = System.Data.OleDb.OleDbType;

namespace Stubs.OleDb
{
    public sealed class OleDbParameter : DbParameter, ICloneable
    {
        string m_name = string.Empty;
        string m_sourceColumn = string.Empty;
        OleDbType m_type = OleDbType.VarWChar;
        bool m_typeSet;
        object m_value;

        public OleDbParameter() { }
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
        public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; OleDbType = dataType; }
        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType) { Size = size; }
        public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn) : this(name, dataType, size) { SourceColumn = srcColumn; }

        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable,
            byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
            : this(parameterName, dbType, size, srcColumn)
        {
            Direction = direction;
            IsNullable = isNullable;
            Precision = precision;
            Scale = scale;
            SourceVersion = srcVersion;
            Value = value;
        }

        public OleDbType OleDbType
        {
            get { return m_typeSet ? m_type : Infer(m_value); }
            set { m_type = value; m_typeSet = true; }
        }

        public override DbType DbType
        {
            get { return ToDbType(OleDbType); }
            set { OleDbType = FromDbType(value); }
        }

        public override void ResetDbType() { m_typeSet = false; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get { return m_name; } set { m_name = value ?? string.Empty; } }
        public override int Size { get; set; }
        public override string SourceColumn { get { return m_sourceColumn; } set { m_sourceColumn = value ?? string.Empty; } }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get { return m_value; } set { m_value = value; } }
        public new byte Precision { get; set; }
        public new byte Scale { get; set; }

        public override string ToString() { return m_name; }

        public object Clone()
        {
            OleDbParameter p = (OleDbParameter)MemberwiseClone();
            return p;
        }

        static OleDbType Infer(object value)
        {
            if (value == null || value is DBNull) return OleDbType.Empty;
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: return OleDbType.Boolean;
                case TypeCode.Byte: return OleDbType.UnsignedTinyInt;
                case TypeCode.Int16: return OleDbType.SmallInt;
                case TypeCode.Int32: return OleDbType.Integer;
                case TypeCode.Int64: return OleDbType.BigInt;
                case TypeCode.Single: return OleDbType.Single;
                case TypeCode.Double: return OleDbType.Double;
                case TypeCode.Decimal: return OleDbType.Decimal;
                case TypeCode.DateTime: return OleDbType.DBTimeStamp;
                case TypeCode.String: return OleDbType.VarWChar;
            }
            if (value is Guid) return OleDbType.Guid;
            if (value is byte[]) return OleDbType.VarBinary;
            return OleDbType.Variant;
        }

        static DbType ToDbType(OleDbType t)
        {
            switch (t)
            {
                case OleDbType.Boolean: return DbType.Boolean;
                case OleDbType.TinyInt: return DbType.SByte;
                case OleDbType.UnsignedTinyInt: return DbType.Byte;
                case OleDbType.SmallInt: return DbType.Int16;
                case OleDbType.Integer: return DbType.Int32;
                case OleDbType.BigInt: return DbType.Int64;
                case OleDbType.Single: return DbType.Single;
                case OleDbType.Double: return DbType.Double;
                case OleDbType.Currency: return DbType.Currency;
                case OleDbType.Decimal: case OleDbType.Numeric: case OleDbType.VarNumeric: return DbType.Decimal;
                case OleDbType.Date: case OleDbType.DBTimeStamp: case OleDbType.Filetime: return DbType.DateTime;
                case OleDbType.DBDate: return DbType.Date;
                case OleDbType.DBTime: return DbType.Time;
                case OleDbType.Guid: return DbType.Guid;
                case OleDbType.Binary: case OleDbType.VarBinary: case OleDbType.LongVarBinary: return DbType.Binary;
                case OleDbType.Char: case OleDbType.VarChar: case OleDbType.LongVarChar: return DbType.AnsiString;
                case OleDbType.Variant: case OleDbType.Empty: return DbType.Object;
                default: return DbType.String;
            }
        }

        static OleDbType FromDbType(DbType t)
        {
            switch (t)
            {
                case DbType.Boolean: return OleDbType.Boolean;
                case DbType.Byte: return OleDbType.UnsignedTinyInt;
                case DbType.SByte: return OleDbType.TinyInt;
                case DbType.Int16: return OleDbType.SmallInt;
                case DbType.Int32: return OleDbType.Integer;
                case DbType.Int64: return OleDbType.BigInt;
                case DbType.Single: return OleDbType.Single;
                case DbType.Double: return OleDbType.Double;
                case DbType.Currency: return OleDbType.Currency;
                case DbType.Decimal: case DbType.VarNumeric: return OleDbType.Decimal;
                case DbType.Date: return OleDbType.DBDate;
                case DbType.Time: return OleDbType.DBTime;
                case DbType.DateTime: case DbType.DateTime2: case DbType.DateTimeOffset: return OleDbType.DBTimeStamp;
                case DbType.Guid: return OleDbType.Guid;
                case DbType.Binary: return OleDbType.VarBinary;
                case DbType.AnsiString: case DbType.AnsiStringFixedLength: return OleDbType.VarChar;
                case DbType.Object: return OleDbType.Variant;
                default: return OleDbType.VarWChar;
            }
        }

        /// <summary>This parameter's value for PostgreSQL, under the name of its ? marker.</summary>
        internal NpgsqlParameter ToNpgsql(string name)
        {
            NpgsqlParameter p = new NpgsqlParameter();
            p.ParameterName = name;
            object v = m_value;
            if (v == null || v is DBNull)
            {
                p.Value = DBNull.Value;
                // A NULL of a known type (strings stay untyped, as their values do).
                NpgsqlDbType nullType;
                p.NpgsqlDbType = TryType(OleDbType, out nullType) ? nullType : NpgsqlDbType.Unknown;
                return p;
            }
            OleDbType t = OleDbType;
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (t)
            {
                case OleDbType.Guid:
                    p.NpgsqlDbType = NpgsqlDbType.Uuid;
                    p.Value = v is Guid ? v : v is byte[] ? new Guid((byte[])v) : (object)new Guid(Convert.ToString(v, inv));
                    break;
                case OleDbType.Boolean:
                    p.NpgsqlDbType = NpgsqlDbType.Boolean;
                    p.Value = v is string ? ((string)v == "1" || ((string)v != "0" && bool.Parse((string)v))) : Convert.ToBoolean(v, inv);
                    break;
                case OleDbType.Date: case OleDbType.DBDate: case OleDbType.DBTimeStamp: case OleDbType.Filetime:
                    p.NpgsqlDbType = NpgsqlDbType.Timestamp;
                    DateTime d = v is DateTime ? (DateTime)v : Convert.ToDateTime(v, CultureInfo.CurrentCulture);
                    p.Value = DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
                    break;
                case OleDbType.TinyInt: case OleDbType.UnsignedTinyInt: case OleDbType.SmallInt:
                    p.NpgsqlDbType = NpgsqlDbType.Smallint;
                    p.Value = Convert.ToInt16(v, inv);
                    break;
                case OleDbType.Integer: case OleDbType.UnsignedSmallInt:
                    p.NpgsqlDbType = NpgsqlDbType.Integer;
                    p.Value = Convert.ToInt32(v, inv);
                    break;
                case OleDbType.BigInt: case OleDbType.UnsignedInt: case OleDbType.UnsignedBigInt:
                    p.NpgsqlDbType = NpgsqlDbType.Bigint;
                    p.Value = Convert.ToInt64(v, inv);
                    break;
                case OleDbType.Decimal: case OleDbType.Numeric: case OleDbType.VarNumeric: case OleDbType.Currency:
                    p.NpgsqlDbType = NpgsqlDbType.Numeric;
                    p.Value = Convert.ToDecimal(v, inv);
                    break;
                case OleDbType.Double:
                    p.NpgsqlDbType = NpgsqlDbType.Double;
                    p.Value = Convert.ToDouble(v, inv);
                    break;
                case OleDbType.Single:
                    p.NpgsqlDbType = NpgsqlDbType.Real;
                    p.Value = Convert.ToSingle(v, inv);
                    break;
                case OleDbType.Binary: case OleDbType.VarBinary: case OleDbType.LongVarBinary:
                    p.NpgsqlDbType = NpgsqlDbType.Bytea;
                    p.Value = v;
                    break;
                case OleDbType.Char: case OleDbType.WChar: case OleDbType.VarChar: case OleDbType.VarWChar:
                case OleDbType.LongVarChar: case OleDbType.LongVarWChar: case OleDbType.BSTR:
                    p.NpgsqlDbType = NpgsqlDbType.Unknown;
                    p.Value = v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", inv) : Convert.ToString(v, inv);
                    break;
                default:
                    // Variant and the rest: the value's own type decides.
                    if (v is string) p.NpgsqlDbType = NpgsqlDbType.Unknown;
                    else if (v is DateTime) { p.NpgsqlDbType = NpgsqlDbType.Timestamp; v = DateTime.SpecifyKind((DateTime)v, DateTimeKind.Unspecified); }
                    p.Value = v;
                    break;
            }
            return p;
        }

        static bool TryType(OleDbType t, out NpgsqlDbType n)
        {
            switch (t)
            {
                case OleDbType.Guid: n = NpgsqlDbType.Uuid; return true;
                case OleDbType.Boolean: n = NpgsqlDbType.Boolean; return true;
                case OleDbType.Date: case OleDbType.DBDate: case OleDbType.DBTimeStamp: case OleDbType.Filetime: n = NpgsqlDbType.Timestamp; return true;
                case OleDbType.TinyInt: case OleDbType.UnsignedTinyInt: case OleDbType.SmallInt: n = NpgsqlDbType.Smallint; return true;
                case OleDbType.Integer: case OleDbType.UnsignedSmallInt: n = NpgsqlDbType.Integer; return true;
                case OleDbType.BigInt: case OleDbType.UnsignedInt: case OleDbType.UnsignedBigInt: n = NpgsqlDbType.Bigint; return true;
                case OleDbType.Decimal: case OleDbType.Numeric: case OleDbType.VarNumeric: case OleDbType.Currency: n = NpgsqlDbType.Numeric; return true;
                case OleDbType.Double: n = NpgsqlDbType.Double; return true;
                case OleDbType.Single: n = NpgsqlDbType.Real; return true;
                case OleDbType.Binary: case OleDbType.VarBinary: case OleDbType.LongVarBinary: n = NpgsqlDbType.Bytea; return true;
                case OleDbType.Char: case OleDbType.WChar: case OleDbType.VarChar: case OleDbType.VarWChar:
                case OleDbType.LongVarChar: case OleDbType.LongVarWChar: case OleDbType.BSTR: n = NpgsqlDbType.Unknown; return true;
            }
            n = NpgsqlDbType.Unknown;
            return false;
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        readonly List<OleDbParameter> m_items = new List<OleDbParameter>();

        public override int Count { get { return m_items.Count; } }
        public override object SyncRoot { get { return ((ICollection)m_items).SyncRoot; } }

        public new OleDbParameter this[int index] { get { return m_items[index]; } set { m_items[index] = value; } }
        public new OleDbParameter this[string name] { get { return m_items[IndexOfOrThrow(name)]; } set { m_items[IndexOfOrThrow(name)] = value; } }

        public OleDbParameter Add(OleDbParameter value) { m_items.Add(value); return value; }
        public override int Add(object value)
        {
            // Another provider's parameter (a page hands SqlParameters to DbUtils) is taken by its name and value.
            IDataParameter other = value as OleDbParameter == null ? value as IDataParameter : null;
            m_items.Add(other == null ? (OleDbParameter)value : new OleDbParameter(other.ParameterName, other.Value));
            return m_items.Count - 1;
        }
        public OleDbParameter Add(string name, OleDbType type) { return Add(new OleDbParameter(name, type)); }
        public OleDbParameter Add(string name, OleDbType type, int size) { return Add(new OleDbParameter(name, type, size)); }
        public OleDbParameter Add(string name, OleDbType type, int size, string sourceColumn) { return Add(new OleDbParameter(name, type, size, sourceColumn)); }
        public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
        public override void AddRange(Array values) { foreach (object o in values) Add(o); }
        public override void Clear() { m_items.Clear(); }
        public override bool Contains(object value) { return m_items.Contains(value as OleDbParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)m_items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
        public override int IndexOf(object value) { return m_items.IndexOf(value as OleDbParameter); }

        public override int IndexOf(string parameterName)
        {
            for (int i = 0; i < m_items.Count; i++)
                if (string.Equals(m_items[i].ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        int IndexOfOrThrow(string name)
        {
            int i = IndexOf(name);
            if (i < 0) throw new IndexOutOfRangeException("No parameter named " + name);
            return i;
        }

        public override void Insert(int index, object value) { m_items.Insert(index, (OleDbParameter)value); }
        public override void Remove(object value) { m_items.Remove((OleDbParameter)value); }
        public override void RemoveAt(int index) { m_items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { m_items.RemoveAt(IndexOfOrThrow(parameterName)); }
        protected override DbParameter GetParameter(int index) { return m_items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return m_items[IndexOfOrThrow(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { m_items[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { m_items[IndexOfOrThrow(parameterName)] = (OleDbParameter)value; }
    }
}
