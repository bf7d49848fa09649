/*
 * Formats an array of DataRow as the values of one column joined by commas. It serves as an
 * IFormatProvider for String.Format, where the format text after the colon names the column. For
 * example, '{0:billId}' over rows holding 1, 2 and 3 gives '1,2,3'.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 将DataRow数组中指定字段的值以逗号连接
    /// </summary>
    public class CustomDataRowsFormat : IFormatProvider, ICustomFormatter
    {
        #region ICustomFormatter 成员
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            string result = string.Empty;
            try
            {
                DataRow[] rows = arg as DataRow[];

                // A plain string argument is returned unchanged.
                if (rows == null && arg is string)
                {
                    return arg.ToString();
                }

                // 这里保留读取DataRow字段值的表达形式，如：row["billId"]
                result = string.Empty;
                foreach (DataRow row in rows)
                {
                    result += row[format].ToString() + ",";
                }
                // Removes the trailing comma; an empty array leaves the result empty.
                if (!result.Equals(string.Empty))
                {
                    result = result.Remove(result.Length - 1, 1);
                }
            }
            catch
            {
                // Any failure, such as an argument that is neither a DataRow array nor a string,
                // or an unknown column, yields an empty string.
                result = string.Empty;
            }

            return result;
        }
        #endregion

        #region IFormatProvider 成员
        object IFormatProvider.GetFormat(Type formatType)
        {
            // Returns itself for every requested type, so String.Format receives this object as
            // its ICustomFormatter.
            return this;
        }
        #endregion
    }
}
