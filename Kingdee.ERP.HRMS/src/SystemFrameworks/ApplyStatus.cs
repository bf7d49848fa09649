namespace Kingdee.ERP.HRMS.SystemFrameworks
{
    /// <summary>
    /// 面试确认页面给应聘记录（REC_InterView.Status）的状态，取值为 REC_Code_InterviewStatus 的代码（推断）。
    /// </summary>
    public static class ApplyStatus
    {
        /// <summary>面试中：面试已安排（面试安排第一步见到此状态即报“面试已安排”）</summary>
        public const int ArrangementInterview = 6;
        /// <summary>不参加面试</summary>
        public const int Refused = 4;
    }
}
