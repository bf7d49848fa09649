/*
 * Tests whether a string can be parsed as a given .NET type and throws the parsed value away.
 * CopyGrid's paste uses the result to decide whether a clipboard value may be written into a
 * column of that data type.
 */
using System;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 动态数字转换类型
    /// </summary>
    public class GridValueConvert
    {
        /// <summary>
        /// 字符串类型转换是否可以转换到指定的类型
        /// </summary>
        public static bool ConvertValue(Type type, string value)
        {
            // The type is matched by its full name. Each case parses the text and throws on bad
            // input, which the catch turns into false. For example, Int32 with "12a" gives false
            // and with "12" gives true. Parse uses the current culture, so whether dates and
            // decimals are accepted depends on the machine's settings.
            try
            {
                switch (type.ToString())
                {
                    case "System.Byte":
                        Byte.Parse(value);
                        return true;
                    case "System.Int16":
                        Int16.Parse(value);
                        return true;
                    case "System.Int32":
                        Int32.Parse(value);
                        return true;
                    case "System.Int64":
                        Int64.Parse(value);
                        return true;
                    case "System.UInt16":
                        UInt16.Parse(value);
                        return true;
                    case "System.UInt32":
                        UInt32.Parse(value);
                        return true;
                    case "System.UInt64":
                        UInt64.Parse(value);
                        return true;
                    case "System.Single":
                        Single.Parse(value);
                        return true;
                    case "System.Double":
                        Double.Parse(value);
                        return true;
                    case "System.Decimal":
                        Decimal.Parse(value);
                        return true;
                    case "System.DateTime":
                        DateTime.Parse(value);
                        return true;
                    case "System.Boolean":
                        Boolean.Parse(value);
                        return true;
                    case "System.Char":
                        Char.Parse(value);
                        return true;
                    case "System.Guid":
                        System.Guid gd=new Guid(value);
                        return true;
                    // For DBNull, only the empty string is rejected.
                    case "System.DBNull":
                        return value != "" ? true : false;

                    // Any type not listed, such as System.String, accepts any text, including
                    // null.
                    default:
                        return true;
                }
            }
            catch
            {
                // A null type also ends here as false, as does a null value for any of the parsed
                // types.
                return false;
            }
        }
    }
}
