namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 时间单位
    /// </summary>
    public enum TimeUnit
    {
        /// <summary>
        /// 秒
        /// </summary>
        Second=0,

        /// <summary>
        /// 分钟
        /// </summary>
        Minute = 1,

        /// <summary>
        /// 小时
        /// </summary>
        Hour = 2,

        /// <summary>
        /// 天
        /// </summary>
        Day = 3,
        
        /// <summary>
        /// 周
        /// </summary>
        Week = 4,

        /// <summary>
        /// 工作周
        /// </summary>
        WorkDay = 5,

        /// <summary>
        /// 月
        /// </summary>
        Month=6,

        /// <summary>
        /// 年
        /// </summary>
        Year=7
   }
}
