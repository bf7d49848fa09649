namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 全局委托
    /// 在事务中调用不带参数的方法
    /// </summary>
    public delegate void RunInTransactionDelegate();
}
