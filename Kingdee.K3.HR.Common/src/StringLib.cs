using System;

namespace Kingdee.K3.HR.Common
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public static class StringLib
    {
        /// <summary>
        /// 从"键=值{分隔符}键=值"形式的串中取一个键的值(键不分大小写)；没有时返回 null
        /// </summary>
        public static string GetStringEx(string source, string key, string separator)
        {
            foreach (string item in source.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index = item.IndexOf('=');
                if (index > 0 && string.Equals(item.Substring(0, index).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return item.Substring(index + 1).Trim();
            }
            return null;
        }
    }
}
