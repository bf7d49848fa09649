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
        /// 手机登录（推断：修改密码页面在这种登录下改完密码转到消息页面；没有文件给出其值，取新值）
        /// </summary>
        Mobile,
        /// <summary>
        /// 登录系统的版本（推断：邮件设置页面按它们取当前登录的系统版本，均不是 LoginHR，页面为它们换用另一组样式；没有文件给出其值，取新值）
        /// </summary>
        Class_HR,
        Class_Profession,
        Class_CrossCompany,
        /// <summary>
        /// 从其他产品登录（推断：测试邮件页面对它们换用与邮件设置页面相同的另一组样式；没有文件给出其值，取新值）
        /// </summary>
        KingdeeLogin,
        K3Login,
        /// <summary>
        /// The name part 011's sign-in (LoginInfo) uses for LoginHR.
        /// </summary>
        HRMS = LoginHR
    }
}
