using System;

namespace Kingdee.K3.HR.Common
{
    /// <summary>
    /// 日期时间按SQL文字的格式输出
    /// </summary>
    public static class DateTimeUtil
    {
        /// <summary>yyyy-MM-dd</summary>
        public static string ToDateString(DateTime value)
        {
            return value.ToString("yyyy-MM-dd");
        }

        /// <summary>yyyy-MM-dd HH:mm:ss</summary>
        public static string ToDateTimeString(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>HH:mm</summary>
        public static string ToHourMinuteString(DateTime value)
        {
            return value.ToString("HH:mm");
        }

        /// <summary>HH:mm:ss</summary>
        public static string ToTimeString(DateTime value)
        {
            return value.ToString("HH:mm:ss");
        }
    }
}
