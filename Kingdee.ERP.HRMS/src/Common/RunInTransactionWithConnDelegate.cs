namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 全局委托
    /// 在事务中调用不带参数的方法
    /// </summary>
    /// <param name="connection">链接对象.</param>
    public delegate void RunInTransactionWithConnDelegate(System.Data.IDbConnection connection);
}
