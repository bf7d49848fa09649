/*
 * Runs non-query SQL inside a COM+ transaction that every call requires. On activation the
 * component opens its own OleDb connection from DbUtils.ConnectionString and first executes
 * DbUtils.SET_ISOLATION_SQL on it. The three RunCommand overloads execute on that connection and
 * then close it, and deactivation disposes it. Because each overload is marked AutoComplete, a
 * normal return votes to commit and an exception aborts the transaction.
 */
using System.Data.OleDb;
using System.Data;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.Data
{
    /// <summary>
    /// 运行更新语句使用的服务组件
    /// </summary>
    [Transaction(TransactionOption.Required)]
    public sealed class DbUpdate : ServicedComponent
    {
        private OleDbConnection m_connection;
         
        protected override void Activate()
        {
            OleDbConnection con = new OleDbConnection(DbUtils.ConnectionString);
            IDbCommand com = new OleDbCommand(DbUtils.SET_ISOLATION_SQL,con);
            com.Connection.Open();
            com.ExecuteNonQuery();
            m_connection = con;
        }

        protected override void Deactivate()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }

        [AutoComplete]
        public void RunCommand(string commandString)
        {
            IDbCommand com = new OleDbCommand(commandString, m_connection);
            // A timeout of 0 lets the command run without a time limit.
            com.CommandTimeout =0;
            if(com.Connection.State!=ConnectionState.Open)
            com.Connection.Open();
            com.ExecuteNonQuery();
            //这时候关闭连接是没有问题的，在java的hibernate机制中也是这样的
            com.Connection.Close();            
            com.Dispose();
        }

        [AutoComplete]
        public void RunCommand(params IDbCommand[] commands)
        {
            // A null array runs nothing and leaves the connection as it is.
            if (commands != null)
            {
                if (m_connection.State != ConnectionState.Open)
                    m_connection.Open();
                foreach (IDbCommand command in commands)
                {
                    // Each command is moved onto this component's connection and disposed after it
                    // runs, so callers must not reuse it.
                    command.Connection = m_connection;
                    command.CommandTimeout = 0;
                    command.ExecuteNonQuery();
                    command.Dispose();
                }
                m_connection.Close();
            }
        }

        [AutoComplete]
        public void RunCommand(string commandString, params IDbDataParameter[] prams)
        {
            IDbCommand com = new OleDbCommand(commandString, m_connection);
            com.CommandTimeout = 0;
            // Null prams runs the text with no parameters.
            if (prams != null)
            {
                foreach (IDbDataParameter para in prams)
                {
                    com.Parameters.Add(para);
                }
            }
            if (com.Connection.State != ConnectionState.Open)
                com.Connection.Open();
            com.ExecuteNonQuery();
            //这时候关闭连接是没有问题的，在java的hibernate机制中也是这样的
            com.Connection.Close();
            com.Dispose();
        }
    }
}
