namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    #region 枚举
    /// <summary>
    /// Despite the names, the value shows whether composing is finished: 1 means finished and 0
    /// means still being written.
    /// </summary>
    public enum IfSent
    {
        /// <summary>
        /// 编写完毕
        /// </summary>
        Sent = 1,
        /// <summary>
        /// 编写中
        /// </summary>
        NoSent = 0
    }
    /// <summary>
    /// 重要程度
    /// </summary>
    public enum Importance
    {
        /// <summary>
        /// 重要
        /// </summary>
        Hign=0,
        /// <summary>
        /// 低
        /// </summary>
        Low=1,
        /// <summary>
        /// 普通
        /// </summary>
        Normal=2
    }

    /// <summary>
    /// 类别
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// 信息
        /// </summary>
        Message = 0,
        /// <summary>
        /// A task, as distinct from a plain message, also takes TaskStatus, TaskResponse and
        /// Ownership values.
        /// </summary>
        Task = 1
    }

    /// <summary>
    /// 归属权
    /// </summary>
    public enum Ownership
    {
        /// <summary>
        /// 委托任务
        /// </summary>
        DelegatedTask =0,
        /// <summary>
        /// 新任务
        /// </summary>
        NewTask = 1,
        /// <summary>
        /// 自己的任务
        /// </summary>
        OwnTask = 2
    }

    /// <summary>
    /// 收件人列表类型
    /// </summary>
    public enum RecipientListCategory
    {
        /// <summary>
        /// 自定义列表
        /// </summary>
        NoSpecified = 0,
        /// <summary>
        /// 绩效方案的评估关系列表
        /// </summary>
        AppraisalSolution = 1
    }

    /// <summary>
    /// 响应
    /// </summary>
    public enum TaskResponse
    {
        /// <summary>
        /// These responses are stored as numbers, so keep 0 to 3 in place.
        /// </summary>
        TaskAccept = 0,
        TaskAssign=1,
        TaskDecline=2,
        TaskSimple=3
    }

    /// <summary>
    /// 状态
    /// </summary>
    public enum TaskStatus
    {
        /// <summary>
        /// TaskComplete is zero, so a default-initialized status reads as complete, not as not
        /// started.
        /// </summary>
        TaskComplete = 0,
        TaskDeferred=1,
        TaskInProcess=2,
        TaskNotStarted=3,
        TaskWaiting=4
    }
    #endregion
}
