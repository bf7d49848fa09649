// Part of the stand-in for System.Data.OleDb (see OleDbConnection.cs): runs the command's T-SQL,
// translated, on the connection's Npgsql connection; ? markers bind the parameters by position.
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Npgsql;

namespace Stubs.OleDb
{
    public sealed class OleDbCommand : DbCommand, ICloneable
    {
        string m_commandText = string.Empty;
        OleDbConnection m_connection;
        OleDbTransaction m_transaction;
        readonly OleDbParameterCollection m_parameters = new OleDbParameterCollection();

        public OleDbCommand() { }
        public OleDbCommand(string commandText) { CommandText = commandText; }
        public OleDbCommand(string commandText, OleDbConnection connection) : this(commandText) { m_connection = connection; }
        public OleDbCommand(string commandText, OleDbConnection connection, OleDbTransaction transaction)
            : this(commandText, connection) { m_transaction = transaction; }

        public override string CommandText
        {
            get { return m_commandText; }
            set { m_commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        public new OleDbConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            set { m_connection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters { get { return m_parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return m_parameters; } }

        public new OleDbTransaction Transaction
        {
            get { return m_transaction; }
            set { m_transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_transaction; }
            set { m_transaction = (OleDbTransaction)value; }
        }

        public override void Cancel() { }
        public override void Prepare() { }

        public new OleDbParameter CreateParameter() { return new OleDbParameter(); }
        protected override DbParameter CreateDbParameter() { return CreateParameter(); }

        /// <summary>The Npgsql command for this command's text and parameters.</summary>
        NpgsqlCommand Build(out TranslatedSql sql)
        {
            if (m_connection == null)
                throw new InvalidOperationException("The command has no connection.");
            if (m_connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command's connection is not open.");
            if (m_connection.Excel != null)
                throw new OleDbException("An Excel file is only read here: " + m_commandText, null);

            string text = m_commandText;
            if (CommandType == CommandType.StoredProcedure)
            {
                // A procedure is a PostgreSQL function of the same name, its arguments in order.
                StringBuilder call = new StringBuilder("select * from ").Append(text).Append("(");
                bool firstArg = true;
                foreach (OleDbParameter p in m_parameters)
                {
                    if (p.Direction == ParameterDirection.ReturnValue || p.Direction == ParameterDirection.Output) continue;
                    call.Append(firstArg ? "?" : ", ?");
                    firstArg = false;
                }
                text = call.Append(")").ToString();
            }
            else if (CommandType == CommandType.TableDirect)
            {
                text = "select * from " + text;
            }

            sql = TSqlTranslator.Translate(text);
            NpgsqlCommand cmd = new NpgsqlCommand(sql.Text, m_connection.Inner);
            cmd.CommandTimeout = CommandTimeout;
            if (m_transaction != null) cmd.Transaction = m_transaction.Inner;
            int marker = 0;
            foreach (OleDbParameter p in m_parameters)
            {
                if (p.Direction == ParameterDirection.ReturnValue || p.Direction == ParameterDirection.Output) continue;
                if (sql.MarkerCount == 0 && p.ParameterName != null && p.ParameterName.StartsWith("@", StringComparison.Ordinal)
                    && sql.Text.IndexOf(p.ParameterName, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // No ? markers: the statement names its parameters (@name), and they are bound by name.
                    cmd.Parameters.Add(p.ToNpgsql(p.ParameterName.Substring(1)));
                    continue;
                }
                marker++;
                if (marker > sql.MarkerCount) break;
                cmd.Parameters.Add(p.ToNpgsql(TSqlTranslator.MarkerPrefix + marker));
            }
            if (marker < sql.MarkerCount)
                throw new OleDbException(string.Format("The command has {0} ? markers but {1} parameters.", sql.MarkerCount, marker), null);
            return cmd;
        }

        public override int ExecuteNonQuery()
        {
            if (CommandType == CommandType.StoredProcedure && HasOutputParameters())
            {
                // The function's result row carries the procedure's output parameters.
                using (DbDataReader r = ExecuteDbDataReader(CommandBehavior.Default))
                {
                    if (r.Read()) SetOutputParameters(r);
                    return r.RecordsAffected;
                }
            }
            if (CommandType == CommandType.Text && TSqlBatch.IsProcedural(m_commandText)) return RunBatch().RecordsAffected;
            TranslatedSql sql;
            using (NpgsqlCommand cmd = Build(out sql))
            {
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (PostgresException e)
                {
                    throw new OleDbException(e, sql.Text);
                }
                catch (NpgsqlException e)
                {
                    throw new OleDbException(e.Message, e);
                }
            }
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader r = ExecuteDbDataReader(CommandBehavior.Default))
            {
                do
                {
                    if (r.FieldCount > 0) return r.Read() ? r.GetValue(0) : null;
                } while (r.NextResult());
                return null;
            }
        }

        public new OleDbDataReader ExecuteReader()
        {
            return (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return (OleDbDataReader)ExecuteDbDataReader(behavior);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (m_connection != null && m_connection.Excel != null)
                return m_connection.Excel.Select(m_commandText).CreateDataReader();
            if (CommandType == CommandType.Text && TSqlBatch.IsProcedural(m_commandText)) return RunBatch().Results.CreateDataReader();
            TranslatedSql sql;
            NpgsqlCommand cmd = Build(out sql);
            try
            {
                if (CommandType == CommandType.StoredProcedure && (behavior & CommandBehavior.SchemaOnly) == 0 && ReturnsCursors())
                    return ExecuteCursors(cmd, sql);
                // Npgsql's SchemaOnly still runs nothing; KeyInfo adds the key columns' details.
                return new OleDbDataReader(cmd.ExecuteReader(behavior), sql.Names, m_connection);
            }
            catch (PostgresException e)
            {
                cmd.Dispose();
                throw new OleDbException(e, sql.Text);
            }
            catch (NpgsqlException e)
            {
                cmd.Dispose();
                throw new OleDbException(e.Message, e);
            }
        }

        /// <summary>A T-SQL procedural batch, run by TSqlBatch; the ? markers bind the parameters in order.</summary>
        TSqlBatch RunBatch()
        {
            TranslatedSql counted = new TranslatedSql();
            TSqlTranslator.Tokenize(m_commandText, counted);
            System.Collections.Generic.Dictionary<string, NpgsqlParameter> markers = new System.Collections.Generic.Dictionary<string, NpgsqlParameter>();
            foreach (OleDbParameter p in m_parameters)
            {
                if (p.Direction == ParameterDirection.ReturnValue || p.Direction == ParameterDirection.Output) continue;
                if (markers.Count == counted.MarkerCount) break;
                string name = TSqlTranslator.MarkerPrefix + (markers.Count + 1);
                markers.Add(name, p.ToNpgsql(name));
            }
            if (markers.Count < counted.MarkerCount)
                throw new OleDbException(string.Format("The command has {0} ? markers but {1} parameters.", counted.MarkerCount, markers.Count), null);
            TSqlBatch batch = new TSqlBatch(m_connection, m_transaction == null ? null : m_transaction.Inner, CommandTimeout, markers, null);
            try
            {
                batch.Run(m_commandText);
            }
            catch (PostgresException e)
            {
                throw new OleDbException(e, batch.LastSql);
            }
            catch (NpgsqlException e)
            {
                throw new OleDbException(e.Message, e);
            }
            if (batch.Results.Tables.Count == 0) batch.Results.Tables.Add(new DataTable());
            return batch;
        }

        /// <summary>Whether the procedure's function returns cursors (setof refcursor).</summary>
        bool ReturnsCursors()
        {
            using (NpgsqlCommand q = new NpgsqlCommand("select count(*) from pg_proc where lower(proname) = lower(@name) and prorettype = 'refcursor'::regtype", m_connection.Inner))
            {
                if (m_transaction != null) q.Transaction = m_transaction.Inner;
                q.Parameters.AddWithValue("name", m_commandText.Trim());
                return Convert.ToInt64(q.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// A procedure whose function returns cursors gives their rows as its result sets, in order, as
        /// a SQL Server procedure gives several selects; output parameters take the first result's
        /// row. Cursors live in a transaction: one is opened for the call when the command has none.
        /// </summary>
        DbDataReader ExecuteCursors(NpgsqlCommand cmd, TranslatedSql sql)
        {
            NpgsqlTransaction own = cmd.Transaction == null ? m_connection.Inner.BeginTransaction() : null;
            if (own != null) cmd.Transaction = own;
            try
            {
                System.Collections.Generic.List<string> cursors = new System.Collections.Generic.List<string>();
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                    while (r.Read()) cursors.Add(r.GetString(0));
                DataSet results = new DataSet();
                foreach (string cursor in cursors)
                {
                    using (NpgsqlCommand fetch = new NpgsqlCommand("fetch all from \"" + cursor.Replace("\"", "\"\"") + "\"", m_connection.Inner, cmd.Transaction))
                    using (OleDbDataReader r = new OleDbDataReader(fetch.ExecuteReader(), sql.Names, m_connection))
                    {
                        DataTable table = new DataTable();
                        table.Load(r);
                        results.Tables.Add(table);
                    }
                }
                if (own != null) own.Commit();
                if (results.Tables.Count > 0 && HasOutputParameters())
                {
                    using (DataTableReader first = results.Tables[0].CreateDataReader())
                        if (first.Read()) SetOutputParameters(first);
                }
                return results.CreateDataReader();
            }
            finally
            {
                if (own != null) own.Dispose();
                cmd.Dispose();
            }
        }

        bool HasOutputParameters()
        {
            foreach (OleDbParameter p in m_parameters)
                if (p.Direction != ParameterDirection.Input) return true;
            return false;
        }

        /// <summary>Output parameters take the result column of their name (without @), else the columns in order.</summary>
        void SetOutputParameters(DbDataReader r)
        {
            int next = 0;
            foreach (OleDbParameter p in m_parameters)
            {
                if (p.Direction == ParameterDirection.Input) continue;
                int ordinal = -1;
                string name = (p.ParameterName ?? string.Empty).TrimStart('@');
                for (int i = 0; i < r.FieldCount && name.Length > 0; i++)
                    if (string.Equals(r.GetName(i), name, StringComparison.OrdinalIgnoreCase)) ordinal = i;
                if (ordinal < 0) ordinal = next;
                if (ordinal < r.FieldCount) p.Value = r.GetValue(ordinal);
                next = ordinal + 1;
            }
        }

        public object Clone()
        {
            OleDbCommand c = new OleDbCommand(m_commandText, m_connection, m_transaction);
            c.CommandType = CommandType;
            c.CommandTimeout = CommandTimeout;
            c.UpdatedRowSource = UpdatedRowSource;
            foreach (OleDbParameter p in m_parameters) c.Parameters.Add((OleDbParameter)((ICloneable)p).Clone());
            return c;
        }
    }
}
