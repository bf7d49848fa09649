using System;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 表数据在树上的显示样式
    /// </summary>
    public enum TableShowStyle
    {
        /// <summary>
        /// 单行显示
        /// </summary>
        Single,
        /// <summary>
        /// 多行显示
        /// </summary>
        MultiLine,
        /// <summary>
        /// 表格显示（客户端表单的称呼，推断：即多行显示）
        /// </summary>
        Grid = MultiLine
    }
}
