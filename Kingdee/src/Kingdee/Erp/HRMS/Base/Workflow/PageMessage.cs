using System;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 代理列表检查一项操作（删除、启用、停用）的结果，序列化为 JSON 交给页面脚本（字段名即 JSON 名）。
    /// </summary>
    public class PageMessage
    {
        /// <summary>
        /// 代理ID
        /// </summary>
        public Guid id;
        /// <summary>
        /// 能否执行
        /// </summary>
        public bool result;
        /// <summary>
        /// 排序号
        /// </summary>
        public int order;
        /// <summary>
        /// 不能执行的原因
        /// </summary>
        public string message;
    }
}
