// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException: OleDb is not
// implemented, and there is no SQL Server here). A small working replacement: the OleDb classes
// that the program calls, handing the given SQL on to PostgreSQL through Npgsql. T-SQL forms are
// turned into PostgreSQL by TSqlTranslator and by the functions in db/schema/00-functions.sql.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Stubs.OleDb
{
    public sealed class OleDbConnection : DbConnection, ICloneable
    {
        static readonly ConcurrentDictionary<string, Dictionary<string, string>> s_identifierCase =
            new ConcurrentDictionary<string, Dictionary<string, string>>();
        static readonly ConcurrentDictionary<string, HashSet<long>> s_tinyintColumns =
            new ConcurrentDictionary<string, HashSet<long>>();

        string m_connectionString = string.Empty;
        NpgsqlConnection m_connection;
        ExcelFile m_excel;

        public OleDbConnection() { }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        internal NpgsqlConnection Inner { get { return m_connection; } }

        /// <summary>The Excel file that a Jet or ACE connection string names, while open (see ExcelFile.cs).</summary>
        internal ExcelFile Excel { get { return m_excel; } }

        /// <summary>Names of the schema in the case the schema files write them (see scripts/db.sh).</summary>
        internal Dictionary<string, string> IdentifierCase
        {
            get
            {
                Dictionary<string, string> map;
                return s_identifierCase.TryGetValue(m_connection.ConnectionString, out map) ? map : null;
            }
        }

        /// <summary>Columns declared with the domain tinyint (00-functions.sql), as TableKey(table oid, attnum):
        /// T-SQL tinyint, which the program reads back as byte.</summary>
        internal HashSet<long> TinyintColumns
        {
            get
            {
                HashSet<long> set;
                return s_tinyintColumns.TryGetValue(m_connection.ConnectionString, out set) ? set : null;
            }
        }

        internal static long TableKey(uint tableOid, short attributeNumber) { return ((long)tableOid << 16) | (ushort)attributeNumber; }

        public override string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                if (m_connection != null && m_connection.State != ConnectionState.Closed)
                    throw new InvalidOperationException("The connection is open.");
                m_connectionString = value ?? string.Empty;
                if (m_connection != null) { m_connection.Dispose(); m_connection = null; }
            }
        }

        public override string Database { get { return m_connection == null ? string.Empty : m_connection.Database; } }
        public override string DataSource { get { return m_connection == null ? string.Empty : m_connection.DataSource; } }
        public override string ServerVersion { get { return m_connection == null ? string.Empty : m_connection.ServerVersion; } }
        public override int ConnectionTimeout { get { return 15; } }
        public string Provider { get { return ConnectionStrings.Provider(m_connectionString); } }

        public override ConnectionState State
        {
            get { return m_excel != null ? ConnectionState.Open : m_connection == null ? ConnectionState.Closed : m_connection.State; }
        }

        public override void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            if (ExcelFile.IsFileProvider(m_connectionString))
            {
                ExcelFile excel = new ExcelFile(m_connectionString);
                excel.Open();
                m_excel = excel;
                return;
            }
            if (m_connection == null)
                m_connection = new NpgsqlConnection(ConnectionStrings.ToNpgsql(m_connectionString));
            try
            {
                m_connection.Open();
            }
            catch (NpgsqlException e)
            {
                throw new OleDbException(e.Message, e);
            }
            if (!s_identifierCase.ContainsKey(m_connection.ConnectionString))
                s_identifierCase.TryAdd(m_connection.ConnectionString, LoadIdentifierCase(m_connection));
            if (!s_tinyintColumns.ContainsKey(m_connection.ConnectionString))
                s_tinyintColumns.TryAdd(m_connection.ConnectionString, LoadTinyintColumns(m_connection));
        }

        static HashSet<long> LoadTinyintColumns(NpgsqlConnection conn)
        {
            HashSet<long> set = new HashSet<long>();
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "select a.attrelid::int8, a.attnum from pg_attribute a join pg_type t on t.oid = a.atttypid " +
                "where t.typname = 'tinyint' and a.attnum > 0 and not a.attisdropped", conn))
            using (NpgsqlDataReader r = cmd.ExecuteReader())
                while (r.Read()) set.Add(TableKey((uint)r.GetInt64(0), r.GetInt16(1)));
            return set;
        }

        static Dictionary<string, string> LoadIdentifierCase(NpgsqlConnection conn)
        {
            Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.Ordinal);
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "select lname, name from sys_identifier_case where to_regclass('sys_identifier_case') is not null", conn))
            {
                try
                {
                    using (NpgsqlDataReader r = cmd.ExecuteReader())
                        while (r.Read()) map[r.GetString(0)] = r.GetString(1);
                }
                catch (PostgresException)
                {
                    // A database without the table: names come back as the SQL writes them.
                }
            }
            return map;
        }

        public override void Close()
        {
            m_excel = null;
            if (m_connection != null) m_connection.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("ChangeDatabase");
        }

        public new OleDbTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public new OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return (OleDbTransaction)BeginDbTransaction(isolationLevel);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open)
                throw new InvalidOperationException("BeginTransaction requires an open connection.");
            // PostgreSQL has no dirty reads; READ UNCOMMITTED runs as READ COMMITTED.
            if (isolationLevel == IsolationLevel.Unspecified || isolationLevel == IsolationLevel.Chaos)
                isolationLevel = IsolationLevel.ReadCommitted;
            return new OleDbTransaction(this, m_connection.BeginTransaction(isolationLevel));
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand(string.Empty, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        /// <summary>Only OleDbSchemaGuid.Tables: the tables and views of the database.</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != System.Data.OleDb.OleDbSchemaGuid.Tables)
                throw new NotSupportedException("GetOleDbSchemaTable " + schema);
            if (State != ConnectionState.Open)
                throw new InvalidOperationException("GetOleDbSchemaTable requires an open connection.");
            if (m_excel != null)
                return m_excel.Tables(restrictions);
            string type = restrictions != null && restrictions.Length > 3 ? restrictions[3] as string : null;
            string name = restrictions != null && restrictions.Length > 2 ? restrictions[2] as string : null;
            DataTable dt = new DataTable("Tables");
            using (NpgsqlCommand cmd = new NpgsqlCommand(
                "select table_catalog as \"TABLE_CATALOG\", table_schema as \"TABLE_SCHEMA\", table_name as \"TABLE_NAME\", " +
                "case table_type when 'BASE TABLE' then 'TABLE' else table_type end as \"TABLE_TYPE\" " +
                "from information_schema.tables where table_schema not in ('pg_catalog', 'information_schema') " +
                "and (@name::text is null or table_name = lower(@name::text)) " +
                "and (@type::text is null or (case table_type when 'BASE TABLE' then 'TABLE' else table_type end) = @type::text) " +
                "order by table_name", m_connection))
            {
                cmd.Parameters.AddWithValue("name", (object)name ?? DBNull.Value);
                cmd.Parameters.AddWithValue("type", (object)type ?? DBNull.Value);
                using (NpgsqlDataReader r = cmd.ExecuteReader()) dt.Load(r);
            }
            return dt;
        }

        public object Clone()
        {
            return new OleDbConnection(m_connectionString);
        }
    }

    /// <summary>OLE DB connection strings (Provider=...;Data Source=host[,port];Initial Catalog=...) for Npgsql.</summary>
    internal static class ConnectionStrings
    {
        public static string Provider(string oleDb)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = oleDb ?? string.Empty;
            object p;
            return b.TryGetValue("Provider", out p) ? Convert.ToString(p) : string.Empty;
        }

        public static string ToNpgsql(string oleDb)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = oleDb ?? string.Empty;
            string provider = Provider(oleDb);
            if (provider.IndexOf("Jet", StringComparison.OrdinalIgnoreCase) >= 0 || provider.IndexOf("ACE", StringComparison.OrdinalIgnoreCase) >= 0)
                throw new OleDbException("No OLE DB provider for files (" + provider + ") is available; only PostgreSQL is.", null);

            NpgsqlConnectionStringBuilder n = new NpgsqlConnectionStringBuilder();
            foreach (string key in b.Keys)
            {
                string value = Convert.ToString(b[key]);
                switch (key.ToLowerInvariant().Replace(" ", ""))
                {
                    case "provider": case "integratedsecurity": case "persistsecurityinfo": case "extendedproperties":
                    case "useprocedureforprepare": case "autotranslate": case "packetsize": case "workstationid":
                    case "usencryptionfordata": case "tagwithcolumncollation": case "applicationname":
                        break;
                    case "datasource": case "server": case "addr": case "address": case "networkaddress":
                        // SQL Server writes host,port; host:port is read too.
                        int sep = value.LastIndexOfAny(new[] { ',', ':' });
                        if (sep > 0)
                        {
                            n.Host = value.Substring(0, sep).Trim();
                            n.Port = int.Parse(value.Substring(sep + 1).Trim());
                        }
                        else n.Host = value.Trim();
                        break;
                    case "initialcatalog": case "database":
                        n.Database = value;
                        break;
                    case "userid": case "uid": case "user": case "username":
                        n.Username = value;
                        break;
                    case "password": case "pwd":
                        n.Password = value;
                        break;
                    default:
                        n[key] = value;
                        break;
                }
            }
            n.Enlist = false;
            return n.ConnectionString;
        }
    }
}
