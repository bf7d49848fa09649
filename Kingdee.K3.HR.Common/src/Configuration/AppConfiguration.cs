using System;
using System.Configuration;

namespace Kingdee.K3.HR.Common.Configuration
{
    /// <summary>
    /// 应用程序设置：appSettings 中的值，没有时取同名环境变量
    /// </summary>
    public static class AppConfiguration
    {
        /// <summary>
        /// 没有设置时返回 null
        /// </summary>
        public static string GetAppSettingValue(string key)
        {
            string value = System.Configuration.ConfigurationManager.AppSettings[key];
            if (value == null)
            {
                value = System.Environment.GetEnvironmentVariable(key);
            }
            return value;
        }
    }
}
