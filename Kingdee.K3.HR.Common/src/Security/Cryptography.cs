using System;
using System.Security.Cryptography;
using System.Text;

namespace Kingdee.K3.HR.Common.Security
{
    /// <summary>
    /// 密码的摘要与编码
    /// </summary>
    public static class Cryptography
    {
        /// <summary>
        /// 口令的MD5摘要(按Unicode编码)
        /// </summary>
        public static byte[] GetMD5HashValueByByte(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.Unicode.GetBytes(value ?? ""));
            }
        }

        /// <summary>
        /// 口令的MD5摘要，Base64文本
        /// </summary>
        public static string GetMD5HashValue(string value)
        {
            return Convert.ToBase64String(GetMD5HashValueByByte(value));
        }

        /// <summary>
        /// 保存K3口令的可逆编码(Base64)
        /// </summary>
        public static string Encode(string value)
        {
            return Convert.ToBase64String(Encoding.Unicode.GetBytes(value ?? ""));
        }

        /// <summary>
        /// Encode的逆
        /// </summary>
        public static string Decode(string value)
        {
            return Encoding.Unicode.GetString(Convert.FromBase64String(value ?? ""));
        }
    }
}
