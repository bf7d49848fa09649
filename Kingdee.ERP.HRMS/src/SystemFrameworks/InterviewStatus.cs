namespace Kingdee.ERP.HRMS.SystemFrameworks
{
    /// <summary>
    /// 应聘记录（REC_InterView.Status）的状态，取值为 REC_Code_InterviewStatus 的代码（RCSystem.CodeConvert.GetApplicantStatus
    /// 的名称）；应聘列表页面按这些名称改状态（推断：由页面的动作对应到代码）。
    /// </summary>
    public static class InterviewStatus
    {
        /// <summary>初始应聘</summary>
        public const int INITIALIZED = 0;
        /// <summary>部门筛选：提交给用人部门负责人审阅</summary>
        public const int DepartReview = 1;
        /// <summary>候选面试：转为面试，等待安排</summary>
        public const int Arranging = 2;
        /// <summary>后备：转为后备人才，或应聘的职位未发布</summary>
        public const int Outer = 10;
    }
}
