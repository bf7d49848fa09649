namespace Kingdee.ERP.HRMS.BusinessFacade.ReminderSystem
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum ReminderType
    {
        /// <summary>
        /// 通知
        /// </summary>
        Information,
        /// <summary>
        /// 警告
        /// </summary>
        Warning,
        /// <summary>
        /// 错误
        /// </summary>
        Error
    }
}
