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
            TranslatedSql sql;
            NpgsqlCommand cmd = Build(out sql);
            try
            {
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
