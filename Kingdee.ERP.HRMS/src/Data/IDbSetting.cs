namespace Kingdee.ERP.HRMS.Data
{
    /// <summary>
    /// Connection and environment settings for the current database session.
    /// </summary>
    public interface IDbSetting
    {
        /// <summary>
        /// 取得与数据库连接的连接字符串
        /// </summary>
        string ConnectionString { get;}
        
        /// <summary>
        /// 取用户登录使用的机器名
        /// </summary>
        string MachineName { get;}

        /// <summary>
        /// 取K3产品安装的数据库版本
        /// </summary>
        /// <value></value>
        Common.DbServerType DbServerType { get;}

        /// <summary>
        /// 数据库版本
        /// </summary>
        K3Version K3Version { get;set;}

        /// <summary>
        /// Language for the session. It is settable, unlike the connection details.
        /// </summary>
        string Language { get;set;}

    }
}
