namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    /// <summary>
    /// 考核方式
    /// </summary>
    public enum CheckMode
    {
        /// <summary>
        /// 考核目标
        /// </summary>
        BusinessTarget,

        /// <summary>
        /// 考核能力
        /// </summary>
        Capability
    }

    /// <summary>
    /// 考核状态枚举
    /// </summary>
    public enum EvateStatus
    {
        /// <summary>
        /// 未启用
        /// </summary>
        Deactivate,

        /// <summary>
        /// 运行中
        /// </summary>
        Running,

        /// <summary>
        /// 已完成
        /// </summary>
        Completed
    }

    /// <summary>
    /// 表格填写方式
    /// </summary>
    public enum FillMode
    {
        /// <summary>
        /// 只考核上级填写
        /// </summary>
        Top,

        /// <summary>
        /// 只考核本人填写
        /// </summary>
        Self,

        /// <summary>
        /// 两者都是
        /// </summary>
        Both
    }

    /// <summary>
    /// 考核期间状态
    /// </summary>
    public enum PeriodStatus
    {
        /// <summary>
        /// 禁用
        /// </summary>
        Inactive,

        /// <summary>
        /// 运行中
        /// </summary>
        Running, 

        /// <summary>
        /// 已完成
        /// </summary>
        Completed
    }

    /// <summary>
    /// 考核期间计数单位
    /// </summary>
    public enum PeriodType
    {
        /// <summary>
        /// 年
        /// </summary>
        year,

        /// <summary>
        /// 月
        /// </summary>
        month,

        /// <summary>
        /// 周
        /// </summary>
        week,

        /// <summary>
        /// 日
        /// </summary>
        day
    }

    /// <summary>
    /// 考核目标状态
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// 未启用
        /// </summary>
        Deactivate, 
        
        /// <summary>
        /// 运行中
        /// </summary>
        Running,
        
        /// <summary>
        /// 已完成
        /// </summary>
        Completed
    }

    /// <summary>
    /// 目标考核单据关联的目标形式
    /// </summary>
   public enum TargetType
   {
       /// <summary>
       /// 不选择
       /// </summary>
       None = -1,
       /// <summary>
       /// 指定目标
       /// </summary>
       Order,
       /// <summary>
       /// 员工自定义目标
       /// </summary>
       Self,
       /// <summary>
       /// 包含指定目标和自定义目标
       /// </summary>
       All
   }

}
