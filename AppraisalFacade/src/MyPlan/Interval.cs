namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核方案的考核频度（方案列表显示为 年度、季度、月份、周、日）。数值为推断（// 推断）：
    /// 方案列表把取不到的频度当作 0 显示为“未设置”，故各值从 1 起。
    /// </summary>
    public enum Interval
    {
        Year = 1,    // 推断
        Quarter = 2, // 推断
        Month = 3,   // 推断
        Ten = 4,     // 推断
        Day = 5      // 推断
    }
}
