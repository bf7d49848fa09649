namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// 高级查询统一提供IAdvanceTab这一个接口
    /// </summary>
    public interface IAdvanceTab
    {
        /// <summary>
        /// 外部模块调用这个接口来设置高级查询的初始值
        /// </summary>
        /// <param name="strAdvanceTabValue">用","连接的高级查询字段1,高级查询字段2…格式数据</param>
        /// <param name="isDefaultCase">新高级查询中strAdvanceTabValue表示的是高级查询器Id</param>
        void SetAdvanceTabValue(string strAdvanceTabValue, bool isDefaultCase);

        /// <summary>
        /// 外部模块将调用这个接口来获取高级查询的编辑结果数据
        /// </summary>
        /// <returns>返回的格式数据用","连接</returns>
        string GetAdvanceTabValue();

        /// <summary>
        /// 包含高级查询条件的完整数据，用于保存到数据库
        /// </summary>
        string GetAdvanceTabData();

        /// <summary>
        /// 判断是否用户设置了查询条件，如果设置了
        /// 则返回条件内容，如果未设置则返回空
        /// </summary>
        string CheckData();

        /// <summary>
        /// 清空用户的查询条件，恢复初始态
        /// </summary>
        void Reset();
    }
}
