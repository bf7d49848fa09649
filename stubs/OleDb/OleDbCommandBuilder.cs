// Part of the stand-in for System.Data.OleDb (see OleDbConnection.cs): builds a data adapter's
// insert, update and delete commands from its select command (DbCommandBuilder's own work), with
// ? markers as OLE DB writes them.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;
using OleDbType = System.Data.OleDb.OleDbType;

namespace Stubs.OleDb
{
    public sealed class OleDbCommandBuilder : DbCommandBuilder
    {
        public OleDbCommandBuilder() { }
        public OleDbCommandBuilder(OleDbDataAdapter adapter) { DataAdapter = adapter; }

        public new OleDbDataAdapter DataAdapter
        {
            get { return (OleDbDataAdapter)base.DataAdapter; }
            set { base.DataAdapter = value; }
        }

        public new OleDbCommand GetInsertCommand() { return (OleDbCommand)base.GetInsertCommand(); }
        public new OleDbCommand GetUpdateCommand() { return (OleDbCommand)base.GetUpdateCommand(); }
        public new OleDbCommand GetDeleteCommand() { return (OleDbCommand)base.GetDeleteCommand(); }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, System.Data.StatementType statementType, bool whereClause)
        {
        }

        protected override string GetParameterName(int parameterOrdinal) { return "p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "?"; }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
        }

        /// <summary>Fills a procedure command's parameters from the PostgreSQL function's arguments.</summary>
        public static void DeriveParameters(OleDbCommand command)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (command.CommandType != CommandType.StoredProcedure)
                throw new InvalidOperationException("DeriveParameters needs a stored procedure command.");
            if (command.Connection == null || command.Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("DeriveParameters needs an open connection.");
            command.Parameters.Clear();
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "select a.name, t.typname from pg_proc p " +
                "cross join lateral unnest(p.proargtypes::oid[], coalesce(p.proargnames, array[]::text[])) with ordinality as a(type, name, n) " +
                "join pg_type t on t.oid = a.type where p.proname = lower(@name) order by a.n", command.Connection.Inner))
            {
                string name = command.CommandText.Trim().Trim('[', ']');
                int dot = name.LastIndexOf('.');
                cmd.Parameters.AddWithValue("name", dot >= 0 ? name.Substring(dot + 1) : name);
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        command.Parameters.Add(new OleDbParameter(r.IsDBNull(0) ? string.Empty : r.GetString(0), TypeOf(r.GetString(1))));
            }
        }

        static OleDbType TypeOf(string pgType)
        {
            switch (pgType)
            {
                case "uuid": return OleDbType.Guid;
                case "bool": return OleDbType.Boolean;
                case "int2": return OleDbType.SmallInt;
                case "int4": return OleDbType.Integer;
                case "int8": return OleDbType.BigInt;
                case "numeric": return OleDbType.Decimal;
                case "float4": return OleDbType.Single;
                case "float8": return OleDbType.Double;
                case "timestamp": case "timestamptz": case "date": return OleDbType.DBTimeStamp;
                case "bytea": return OleDbType.VarBinary;
                default: return OleDbType.VarWChar;
            }
        }
    }
}
