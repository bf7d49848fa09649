namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    /// <summary>
    /// 结果枚举
    /// </summary>
    public enum ActivityStatus
    {
        /// <summary>
        /// 未开始
        /// </summary>
        NoStart,
        /// <summary>
        /// 进行中
        /// </summary>
        Process,
        /// <summary>
        /// 已经完成
        /// </summary>
        Finish
    }
    /// <summary>
    /// 结果枚举
    /// </summary>
    public enum InterViewResult
    {
        /// <summary>
        /// 未通过
        /// </summary>
        NoPass,
        /// <summary>
        /// 通过
        /// </summary>
        Pass,
        /// <summary>
        /// 备选
        /// </summary>
        Spare = 3,
        /// <summary>
        /// 转其他职位
        /// </summary>
        OtherPosition = 2
    }

    /// <summary>
    /// 渠道枚举
    /// </summary>
    public enum RecruitUnitType
    {
        /// <summary>
        /// 内部渠道
        /// </summary>
        Inside,
        /// <summary>
        /// 外部渠道
        /// </summary>
        Outside,
        /// <summary>
        /// 两者都是
        /// </summary>
        Both
    }

}
