using System;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 审批代理状态（HR_WF_Proxy.FStatus）。
    /// 值取自代理查询（ProxyDB.Select 的高级条件按位 0-3 依次为 未启用、启用、停用、失效；默认只列 0 和 1）
    /// 与代理任务查询（Message.GetProxyTaskQuery：FStatus = 1 为启用）。
    /// </summary>
    public enum ProxyStatus
    {
        /// <summary>
        /// 未启用
        /// </summary>
        NotEnable = 0,
        /// <summary>
        /// 已启用
        /// </summary>
        Enabled = 1,
        /// <summary>
        /// 停用
        /// </summary>
        Disabled = 2,
        /// <summary>
        /// 已失效
        /// </summary>
        Failure = 3,
        /// <summary>
        /// 未启用（NotEnable 的另一个名称：编辑页只在此状态下开放工具栏，推断）
        /// </summary>
        Negative = NotEnable,
    }
}
