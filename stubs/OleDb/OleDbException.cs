// Part of the stand-in for System.Data.OleDb (see OleDbConnection.cs): the error that a command
// or connection raises, carrying PostgreSQL's message and the SQL that was sent.
using System;
using System.Data.Common;
using Npgsql;

namespace Stubs.OleDb
{
    [Serializable]
    public sealed class OleDbException : DbException
    {
        public OleDbException(string message, Exception inner) : base(message, inner) { }

        internal OleDbException(PostgresException e, string sql)
            : base(e.MessageText + " (" + e.SqlState + ") in: " + sql, e)
        {
            SqlState = e.SqlState;
        }

        /// <summary>PostgreSQL's error code, e.g. 23505 for a duplicate key.</summary>
        public string SqlState { get; private set; }
    }
}
