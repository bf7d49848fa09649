using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;

namespace Kingdee.ERP.HRMS.Enumerations
{
    /// <summary>
    /// 应聘记录（REC_InterView.Status）的面试状态
    /// </summary>
    public enum InterViewStatus
    {
        /// <summary>面试已安排（面试中，REC_Code_InterviewStatus 的 6）</summary>
        Arranged = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterViewStatus.Processing
    }

    /// <summary>
    /// 一轮面试（REC_InterViewProcess.Status）的状态（推断：HR 确认安排前新增的各轮为 0，通知第一轮面试人后为 2，
    /// 见维护面试安排与面试记录页面）
    /// </summary>
    public enum InterViewProcessStatus
    {
        /// <summary>新建</summary>
        NewBuilded = 0,
        /// <summary>待面试：已通知面试人填写面试记录</summary>
        ScheduledInterview = 2
    }

    /// <summary>
    /// 一轮面试的评价（同面试结果 InterViewGrade）
    /// </summary>
    public enum InterViewProcessScore
    {
        UnGood = InterViewGrade.NoPass,
        Excellent = InterViewGrade.Excellent,
        Good = InterViewGrade.Favorable,
        General = InterViewGrade.Generic
    }
}
