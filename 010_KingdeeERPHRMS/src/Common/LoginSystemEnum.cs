namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 登录系统
    /// </summary>
    public enum LoginSystemEnum
    {
        /// <summary>
        /// Identifies which system the login comes from.
        /// </summary>
        LoginHR,
        LoginCRM,
        LoginEBOS,
        LoginESRM,
        /// <summary>
        /// Self-service logins (manager, employee) and the complaint site, as the message list filters them (part 011).
        /// </summary>
        MSS,
        ESS,
        EmployeeComplain,
        /// <summary>
        /// 我的计划（过程管理）的通知，与 HR 系统的消息一同列出（推断：MyPlanManage 按它取未读通知）。
        /// </summary>
        MyPlan,
        /// <summary>
        /// The name part 011's sign-in (LoginInfo) uses for LoginHR.
        /// </summary>
        HRMS = LoginHR
    }
}
