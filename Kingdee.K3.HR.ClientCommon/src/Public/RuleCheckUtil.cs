using System.Text.RegularExpressions;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 输入格式的校验
    /// </summary>
    public static class RuleCheckUtil
    {
        /// <summary>
        /// 电子邮箱格式：名称@域名（推断：域名至少两段）
        /// </summary>
        public static bool CheckEmail(string email)
        {
            return email != null && Regex.IsMatch(email, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }
    }
}
