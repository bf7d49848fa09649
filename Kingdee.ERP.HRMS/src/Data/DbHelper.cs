using System;
using System.Data;

namespace Kingdee.ERP.HRMS.Data
{
    /// <summary>
    /// 按连接串与命令类型执行SQL的帮助类，交由 DbUtils 执行
    /// </summary>
    public sealed class DbHelper
    {
        private DbHelper()
        {
        }

        public static void RunCommand(string connectionString, string commandText)
        {
            RunCommand(connectionString, CommandType.Text, commandText);
        }

        public static void RunCommand(string connectionString, CommandType commandType, string commandText, params IDbDataParameter[] prams)
        {
            if (commandType == CommandType.StoredProcedure)
                DbUtils.RunStoredProcedure(commandText, connectionString, prams);
            else
                DbUtils.RunCommand(commandText, connectionString, prams);
        }

        public static object ExecuteScalar(string connectionString, string commandText)
        {
            return ExecuteScalar(connectionString, CommandType.Text, commandText);
        }

        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params IDbDataParameter[] prams)
        {
            return DbUtils.RunScalarCommand(commandText, connectionString, prams);
        }

        public static DataTable ExecuteDataTable(string connectionString, CommandType commandType, string commandText, params IDbDataParameter[] prams)
        {
            DataTable dataTable;
            if (commandType == CommandType.StoredProcedure)
                DbUtils.RunStoredProcedure(commandText, connectionString, out dataTable, prams);
            else
                DbUtils.RunSelectCommand(commandText, connectionString, out dataTable, prams);
            return dataTable;
        }
    }
}
