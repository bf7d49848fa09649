using System;
using System.Configuration;
using System.Runtime.Remoting.Messaging;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ServerCommon.Data
{
    /// <summary>
    /// 数据库连接串。登录或服务启动时设置；未设置时取配置项 K3HRConnectionString
    /// (appSettings)，再取环境变量 HR_DB_CONNECTION(scripts/db.sh 给出)。调用上下文中的 "userinfo" 带有连接串时优先使用它。
    /// </summary>
    public static class ConnectionString
    {
        private static string sqlConnectionString;

        public static string SqlConnectionString
        {
            get
            {
                if (string.IsNullOrEmpty(sqlConnectionString))
                {
                    sqlConnectionString = ConfigurationManager.AppSettings["K3HRConnectionString"];
                    if (string.IsNullOrEmpty(sqlConnectionString))
                    {
                        sqlConnectionString = System.Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
                    }
                }
                return sqlConnectionString;
            }
            set { sqlConnectionString = value; }
        }

        /// <summary>
        /// 当前调用使用的连接串
        /// </summary>
        internal static string Current
        {
            get
            {
                UserIdentity identity = CallContext.GetData("userinfo") as UserIdentity;
                if (identity != null && !string.IsNullOrEmpty(identity.ConnectionString))
                {
                    return identity.ConnectionString;
                }
                return SqlConnectionString;
            }
        }
    }

    /// <summary>
    /// 事务隔离级别
    /// </summary>
    public enum Isolation
    {
        Default,
        ReadCommitted,
        ReadUncommitted
    }
}
