namespace Kingdee.ERP.HRMS.Common
{
    /// 全局委托
    /// 在事务中调用带参数的有返回的方法
    /// <param name="list">参数.</param>
    public delegate int RunInTransactionReturnValueDelegate(params object[] list);
}
