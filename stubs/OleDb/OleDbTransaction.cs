// Part of the stand-in for System.Data.OleDb (see OleDbConnection.cs): a transaction on the
// connection's PostgreSQL session.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Stubs.OleDb
{
    public sealed class OleDbTransaction : DbTransaction
    {
        readonly OleDbConnection m_connection;
        readonly NpgsqlTransaction m_transaction;

        internal OleDbTransaction(OleDbConnection connection, NpgsqlTransaction transaction)
        {
            m_connection = connection;
            m_transaction = transaction;
        }

        internal NpgsqlTransaction Inner { get { return m_transaction; } }
        public new OleDbConnection Connection { get { return m_connection; } }
        protected override DbConnection DbConnection { get { return m_connection; } }
        public override IsolationLevel IsolationLevel { get { return m_transaction.IsolationLevel; } }
        public override void Commit() { m_transaction.Commit(); }
        public override void Rollback() { m_transaction.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_transaction.Dispose();
            base.Dispose(disposing);
        }
    }
}
