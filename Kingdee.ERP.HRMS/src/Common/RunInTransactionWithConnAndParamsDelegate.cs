namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 全局委托
    /// 在事务中调用带链接对象和参数的方法
    /// </summary>
    /// <param name="connection">链接对象.</param>
    /// <param name="list">参数.</param>
    public delegate void RunInTransactionWithConnAndParamsDelegate(System.Data.IDbConnection connection, params object[] list);
}
