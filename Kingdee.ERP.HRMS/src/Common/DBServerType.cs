namespace Kingdee.ERP.HRMS.Common
{
     /// <summary>
    /// 数据库的类型.
    /// </summary>
    public enum DbServerType
    {
        /// <summary>
        /// Chooses which SQL dialect is used.
        /// </summary>
        SqlServer,
        Oracle,
        /// <summary>
        /// The name part 011 uses for SqlServer.
        /// </summary>
        Sql = SqlServer,
        /// <summary>
        /// The name part 011's sign-in (LoginInfo) keeps in the session for SqlServer.
        /// </summary>
        DtSqlServer = SqlServer,
        /// <summary>
        /// The name the sign-in from the pay system (LoginFromPaySystem) keeps in the session for SqlServer.
        /// </summary>
        MSSql = SqlServer
    }
}
