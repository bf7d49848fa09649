namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 全局委托
    /// 在事务中执行带参数的委托
    /// </summary>
    /// <param name="list">参数.</param>
    public delegate void RunInTransactionWithParamsDelegate(params object[] list);
}
