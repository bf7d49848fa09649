/*
 * Declares the login edition codes, numbered explicitly 1 to 4, and an internal account-set type.
 */
namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager
{
    /// <summary>
    /// 模式登录版本
    /// </summary>
    public enum LoginVersionEnum
    {
        /// <summary>
        ///正式版
        /// </summary>
        Formal = 1,
        /// <summary>
        ///演示教学版
        /// </summary>
        Demo = 2,
        /// <summary>
        /// 演示版
        /// </summary>
        Teaching = 3,
        /// <summary>
        /// 教学演示版
        /// </summary>
        TeachingDemo = 4
    }

    /// <summary>
    /// 账套类型
    /// </summary>
    internal enum AccountType
    {
        /// <summary>
        /// With no explicit values, SRM is 0 and Others is 1.
        /// </summary>
        SRM,
        Others            //原来的账套类型
    }
}
