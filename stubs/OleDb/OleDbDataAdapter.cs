// Part of the stand-in for System.Data.OleDb (see OleDbConnection.cs): fills DataTables and
// writes changed rows back through OleDbCommands; the work is DbDataAdapter's own.
using System.Data;
using System.Data.Common;

namespace Stubs.OleDb
{
    public sealed class OleDbDataAdapter : DbDataAdapter, IDbDataAdapter
    {
        // DbDataAdapter reads its commands through IDbDataAdapter, i.e. from these fields.
        OleDbCommand m_select, m_insert, m_update, m_delete;

        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
            : this(new OleDbCommand(selectCommandText, selectConnection)) { }
        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
            : this(new OleDbCommand(selectCommandText, new OleDbConnection(selectConnectionString))) { }

        public new OleDbCommand SelectCommand { get { return m_select; } set { m_select = value; } }

        public new OleDbCommand InsertCommand { get { return m_insert; } set { m_insert = value; } }

        public new OleDbCommand UpdateCommand { get { return m_update; } set { m_update = value; } }

        public new OleDbCommand DeleteCommand { get { return m_delete; } set { m_delete = value; } }

        IDbCommand IDbDataAdapter.SelectCommand { get { return SelectCommand; } set { SelectCommand = (OleDbCommand)value; } }
        IDbCommand IDbDataAdapter.InsertCommand { get { return InsertCommand; } set { InsertCommand = (OleDbCommand)value; } }
        IDbCommand IDbDataAdapter.UpdateCommand { get { return UpdateCommand; } set { UpdateCommand = (OleDbCommand)value; } }
        IDbCommand IDbDataAdapter.DeleteCommand { get { return DeleteCommand; } set { DeleteCommand = (OleDbCommand)value; } }
    }
}
