// Part of the stand-in for the database path (see OleDbConnection.cs): the System.Data.SqlClient
// classes that part 014's DataTableSqlAccess opens itself to save a form's rows (connection,
// command, data adapter, transaction), over the OLE DB replacement. Their parameters stay the
// framework's SqlParameter, a plain holder of a named value (@name), handed on by name.
using System;
using System.Data;
using System.Data.Common;
using Stubs.OleDb;

namespace Stubs.SqlClient
{
    public sealed class SqlConnection : DbConnection
    {
        readonly OleDbConnection m_inner;

        public SqlConnection(string connectionString)
        {
            m_inner = new OleDbConnection(connectionString);
        }

        internal OleDbConnection Inner { get { return m_inner; } }

        public override string ConnectionString
        {
            get { return m_inner.ConnectionString; }
            set { m_inner.ConnectionString = value; }
        }

        public override string Database { get { return m_inner.Database; } }
        public override string DataSource { get { return m_inner.DataSource; } }
        public override string ServerVersion { get { return m_inner.ServerVersion; } }
        public override ConnectionState State { get { return m_inner.State; } }
        public override void Open() { m_inner.Open(); }
        public override void Close() { m_inner.Close(); }
        public override void ChangeDatabase(string databaseName) { m_inner.ChangeDatabase(databaseName); }

        public new SqlTransaction BeginTransaction()
        {
            return new SqlTransaction(this, m_inner.BeginTransaction());
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return BeginTransaction(); }
        protected override DbCommand CreateDbCommand() { return new SqlCommand(string.Empty, this, null); }
    }

    public sealed class SqlTransaction : DbTransaction
    {
        readonly SqlConnection m_connection;
        readonly OleDbTransaction m_inner;

        internal SqlTransaction(SqlConnection connection, OleDbTransaction inner)
        {
            m_connection = connection;
            m_inner = inner;
        }

        internal OleDbTransaction Inner { get { return m_inner; } }
        protected override DbConnection DbConnection { get { return m_connection; } }
        public override IsolationLevel IsolationLevel { get { return m_inner.IsolationLevel; } }
        public override void Commit() { m_inner.Commit(); }
        public override void Rollback() { m_inner.Rollback(); }
    }

    /// <summary>A command whose @name parameters (System.Data.SqlClient.SqlParameter) run by name on the OLE DB replacement.</summary>
    public sealed class SqlCommand : DbCommand
    {
        string m_commandText;
        SqlConnection m_connection;
        SqlTransaction m_transaction;
        readonly System.Data.SqlClient.SqlParameterCollection m_parameters = new System.Data.SqlClient.SqlCommand().Parameters;

        public SqlCommand(string commandText, SqlConnection connection, SqlTransaction transaction)
        {
            m_commandText = commandText;
            m_connection = connection;
            m_transaction = transaction;
        }

        public override string CommandText
        {
            get { return m_commandText; }
            set { m_commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        public new System.Data.SqlClient.SqlParameterCollection Parameters { get { return m_parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return m_parameters; } }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            set { m_connection = (SqlConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_transaction; }
            set { m_transaction = (SqlTransaction)value; }
        }

        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new System.Data.SqlClient.SqlParameter(); }

        /// <summary>The OLE DB command for this command's text, with the parameters' names and values.</summary>
        OleDbCommand Build()
        {
            OleDbCommand command = new OleDbCommand(m_commandText, m_connection.Inner, m_transaction == null ? null : m_transaction.Inner);
            command.CommandType = CommandType;
            command.CommandTimeout = CommandTimeout;
            foreach (System.Data.SqlClient.SqlParameter p in m_parameters)
            {
                OleDbParameter parameter = new OleDbParameter(p.ParameterName, p.Value ?? DBNull.Value);
                parameter.Direction = p.Direction;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        public override int ExecuteNonQuery() { return Build().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Build().ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Build().ExecuteReader(behavior); }
    }

    public sealed class SqlDataAdapter : DbDataAdapter, IDbDataAdapter
    {
        // DbDataAdapter reads its commands through IDbDataAdapter, i.e. from these fields.
        SqlCommand m_select, m_insert, m_update, m_delete;

        public new SqlCommand SelectCommand { get { return m_select; } set { m_select = value; } }
        public new SqlCommand InsertCommand { get { return m_insert; } set { m_insert = value; } }
        public new SqlCommand UpdateCommand { get { return m_update; } set { m_update = value; } }
        public new SqlCommand DeleteCommand { get { return m_delete; } set { m_delete = value; } }

        IDbCommand IDbDataAdapter.SelectCommand { get { return SelectCommand; } set { SelectCommand = (SqlCommand)value; } }
        IDbCommand IDbDataAdapter.InsertCommand { get { return InsertCommand; } set { InsertCommand = (SqlCommand)value; } }
        IDbCommand IDbDataAdapter.UpdateCommand { get { return UpdateCommand; } set { UpdateCommand = (SqlCommand)value; } }
        IDbCommand IDbDataAdapter.DeleteCommand { get { return DeleteCommand; } set { DeleteCommand = (SqlCommand)value; } }
    }
}
