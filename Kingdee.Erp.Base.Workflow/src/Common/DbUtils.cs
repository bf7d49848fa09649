/*
 * Wraps OLE DB access for the workflow code in static helpers. Factory methods build typed input
 * parameters, converters turn column values read back into CLR types, and runner methods execute
 * SQL with those parameters. On the way in, null-like inputs become DBNull: Guid.Empty,
 * DateTime.MinValue, null strings and empty byte arrays. On the way out, DBNull becomes
 * Guid.Empty, DateTime.MinValue, an empty string or a caller default. Every runner first passes
 * its SQL through SqlUtils.ConvertSql with the configured server type; transactional overloads use
 * the caller's transaction connection and fall back to a fresh connection when the transaction is
 * null.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Globalization;

namespace Kingdee.Erp.Base.Workflow.Common
{
    /// <summary>
    /// All members are static and read the server type from configuration at call time, so
    /// factories that switch on it throw for an unrecognised server type only when they are called.
    /// </summary>
    public sealed class DbUtils
    {
        #region Make Parameter Function
        /// <summary>
        /// Guid.Empty is treated as "no value" and sent as DBNull, and GetGuidValue maps DBNull
        /// back to Guid.Empty, so the pair round-trips. Size 16 is the byte length of a Guid.
        /// </summary>
        public static IDbDataParameter MakeGuidInParam(string pramName, Guid value)
        {
            object newValue = null;
            if (value != Guid.Empty)
            {
                newValue = value;
            }
            else
            {
                newValue = DBNull.Value;
            }
            return MakeOleDbParam(pramName, OleDbType.Guid, 16, ParameterDirection.Input, newValue);
        }
        /// <summary>
        /// Builds a Guid parameter whose value is always DBNull, for passing an explicit null.
        /// </summary>
        public static IDbDataParameter MakeGuidInParam(string pramName)
        {
            return MakeOleDbParam(pramName, OleDbType.Guid, 16, ParameterDirection.Input, DBNull.Value);
        }
        /// <summary>
        /// DateTime.MinValue stands for "no date" and becomes DBNull. This mirrors
        /// GetDateTimeValue, which returns DateTime.MinValue for DBNull.
        /// </summary>
        public static IDbDataParameter MakeDateTimeInParam(string pramName, DateTime value)
        {
            if (value == DateTime.MinValue)
            {
                return MakeOleDbParam(pramName, OleDbType.Date, 8, ParameterDirection.Input, DBNull.Value);
            }
            else
	        {
                return MakeOleDbParam(pramName, OleDbType.Date, 8, ParameterDirection.Input, value);
	        }
            
        }

        /// <summary>
        /// A null string becomes DBNull, while an empty string is sent as an empty value, unlike
        /// MakeLongVarCharInParam. A size of zero or less leaves the parameter size unset in
        /// MakeOleDbParam.
        /// </summary>
        public static IDbDataParameter MakeNVarCharInParam(string pramName, string value, int size)
        {
            object newValue = null;
            if (value == null)
            {
                newValue = DBNull.Value;
            }
            else
            {
                newValue = value;
            }
            // All four recognised server types map to VarWChar. Any other DbServerType value falls
            // out of the switch to the exception below, so a new server type needs its own case
            // here.
            switch (DbUtils.DbServerType)
            {
                case DbServerType.SqlServer:
                    return MakeOleDbParam(pramName, OleDbType.VarWChar, size, ParameterDirection.Input, newValue);
                case DbServerType.DB2:
                    return MakeOleDbParam(pramName, OleDbType.VarWChar, size, ParameterDirection.Input, newValue);
                case DbServerType.Sybase:
                    return MakeOleDbParam(pramName, OleDbType.VarWChar, size, ParameterDirection.Input, newValue);
                case DbServerType.Oracle:
                    return MakeOleDbParam(pramName, OleDbType.VarWChar, size, ParameterDirection.Input, newValue);
            }
            throw new System.Exception("DbServerType not supported");
        }
        /// <summary>
        /// Builds the parameter directly rather than through MakeOleDbParam. A null or empty array
        /// is sent as DBNull with no size; otherwise the size equals the array length, e.g. a
        /// 1024-byte array gives Size 1024.
        /// </summary>
        public static IDbDataParameter MakeLongVarBinaryInParam(string pramName, byte[] value)
        {
            OleDbParameter pram;
            if (value == null || value.Length == 0)
            {
                pram = new OleDbParameter(pramName, OleDbType.LongVarBinary);
                pram.Value = DBNull.Value;
            }
            else
            {
                pram = new OleDbParameter(pramName, OleDbType.LongVarBinary, value.Length);
                pram.Value = value;
            }
            pram.Direction = ParameterDirection.Input;
            return pram;
        }

        /// <summary>
        /// Null becomes DBNull and an empty string is kept as is. The given length is applied as
        /// the parameter size.
        /// </summary>
        public static IDbDataParameter MakeLongVarWCharInParam(string pramName, string value, int length)
        {
            OleDbParameter pram;
            object newValue;
            if (value == null)
            {
                newValue = DBNull.Value;
            }
            else
            {
                newValue = value;
            }
            pram = new OleDbParameter(pramName, OleDbType.LongVarWChar, length);
            pram.Direction = ParameterDirection.Input;
            pram.Value = newValue;
            return pram;
        }
        /// <summary>
        /// Same as the overload above but with no explicit size, so the provider infers it from the
        /// value.
        /// </summary>
        public static IDbDataParameter MakeLongVarWCharInParam(string pramName, string value)
        {
            OleDbParameter pram;
            object newValue;
            if (value == null)
            {
                newValue = DBNull.Value;
            }
            else
            {
                newValue = value;
            }
            pram = new OleDbParameter(pramName, OleDbType.LongVarWChar);
            pram.Direction = ParameterDirection.Input;
            pram.Value = newValue;
            return pram;
        }
        /// <summary>
        /// Unlike the other string factories, both null and an empty string become DBNull, so an
        /// empty string can't be stored through this method.
        /// </summary>
        public static IDbDataParameter MakeLongVarCharInParam(string pramName, string value, int length)
        {
            OleDbParameter pram;
            object newValue;
            if (value == null || value == String.Empty)
            {
                newValue = DBNull.Value;
            }
            else
            {
                newValue = value;
            }
            pram = new OleDbParameter(pramName, OleDbType.LongVarChar, length);
            pram.Direction = ParameterDirection.Input;
            pram.Value = newValue;
            return pram;
        }

        /// <summary>
        /// Uses the non-Unicode VarChar type for every server type, with no server switch; null
        /// becomes DBNull.
        /// </summary>
        public static IDbDataParameter MakeVarCharInParam(string pramName, string value, int size)
        {
            object newValue = null;
            if (value == null)
            {
                newValue = DBNull.Value;
            }
            else
            {
                newValue = value;
            }
            return MakeOleDbParam(pramName, OleDbType.VarChar, size, ParameterDirection.Input, newValue);
        }
        /// <summary>
        /// A null or empty array becomes DBNull. The size is the array length, so both null and an
        /// empty array give 0, and MakeOleDbParam then builds the parameter without a size.
        /// </summary>
        public static IDbDataParameter MakeBinaryInParam(string pramName, byte[] value)
        {
            object newValue = null;
            if (value == null || value.Length == 0)
            {
                newValue = DBNull.Value;
            }
            else
            {
                newValue = value;
            }
            return MakeOleDbParam(pramName, OleDbType.Binary, value == null ? 0 : value.Length, ParameterDirection.Input, newValue);
        }
        /// <summary>
        /// A null or empty array becomes DBNull, and the caller's size is applied unchanged.
        /// </summary>
        public static IDbDataParameter MakeVarBinaryInParam(string pramName, byte[] value, int size)
        {
            object newValue = null;
            if (value == null || value.Length == 0)
            {
                newValue = DBNull.Value;
            }
            else
            {
                newValue = value;
            }
            return MakeOleDbParam(pramName, OleDbType.VarBinary, size, ParameterDirection.Input, newValue);
        }
        /// <summary>
        /// SqlServer, Sybase and DB2 share one case and Oracle has its own, but all four produce
        /// fixed-length WChar. Any other server type reaches the default and throws.
        /// </summary>
        public static IDbDataParameter MakeNCharInParam(string pramName, string value, int size)
        {
            object newValue = null;
            if (value == null)
            {
                newValue = DBNull.Value;
            }
            else
            {
                newValue = value;
            }
            switch (DbUtils.DbServerType)
            {
                case DbServerType.SqlServer:
                case DbServerType.Sybase:
                case DbServerType.DB2:
                    return MakeOleDbParam(pramName, OleDbType.WChar, size, ParameterDirection.Input, newValue);
                case DbServerType.Oracle:
                    return MakeOleDbParam(pramName, OleDbType.WChar, size, ParameterDirection.Input, newValue);
                default:
                    throw new Exception("DbServerType not supported");
            }
        }
        /// <summary>
        /// Fixed-length non-Unicode Char for every server type; null becomes DBNull.
        /// </summary>
        public static IDbDataParameter MakeCharInParam(string pramName, string value, int size)
        {
            object newValue = null;
            if (value == null)
            {
                newValue = DBNull.Value;
            }
            else
            {
                newValue = value;
            }
            return MakeOleDbParam(pramName, OleDbType.Char, size, ParameterDirection.Input, newValue);
        }
  
        /// <summary>
        /// Accepts null, DBNull or a bool; any other type, even an int 1, throws ArgumentException
        /// before the server switch. SQL Server receives an OLE DB Boolean. Oracle receives a
        /// one-character Char, so true is sent as "1" and false as "0". DB2 and Sybase are not
        /// handled here and throw.
        /// </summary>
        public static IDbDataParameter MakeBitInParam(string pramName, object value)
        {
            bool isDBNull = false;
            bool isBitValue = true;
            isDBNull = false;
            if (value == null || value is System.DBNull)
            {
                isDBNull = true;
            }
            else if (value is System.Boolean)
            {
                isBitValue = (bool)value;
            }
            else
            {
                throw new ArgumentException("value");
            }

            switch (DbUtils.DbServerType)
            {
                case DbServerType.SqlServer:
                    if (isDBNull)
                    {
                        return MakeOleDbParam(pramName, OleDbType.Boolean, 1, ParameterDirection.Input, DBNull.Value);
                    }
                    return MakeOleDbParam(pramName, OleDbType.Boolean, 1, ParameterDirection.Input, isBitValue);
                case DbServerType.Oracle:
                    if (isDBNull)
                    {
                        return MakeOleDbParam(pramName, OleDbType.Char, 1, ParameterDirection.Input, DBNull.Value);
                    }
                    // The "1"/"0" text matches what GetBooleanValue checks first when reading a
                    // string back.
                    return MakeOleDbParam(pramName, OleDbType.Char, 1, ParameterDirection.Input, isBitValue ? "1" : "0");
                default:
                    throw new Exception("DbServerType not supported");
            }
        }

        /// <summary>
        /// SQL Server uses TinyInt. On Oracle the byte is sent as a 4-byte Integer parameter. Other
        /// server types throw.
        /// </summary>
        public static IDbDataParameter MakeByteInParam(string pramName, byte value)
        {
            switch (DbUtils.DbServerType)
            {
                case DbServerType.SqlServer:
                        return MakeOleDbParam(pramName, OleDbType.TinyInt, 1, ParameterDirection.Input, (byte)value);
                case DbServerType.Oracle:
                        return MakeOleDbParam(pramName, OleDbType.Integer, 4, ParameterDirection.Input, (byte)value);
                default:
                    throw new Exception("DbServerType not supported");
            }
        }
        /// <summary>
        /// SmallInt on SQL Server and a 4-byte Integer on Oracle. DB2 and Sybase throw here, even
        /// though the string factories accept them.
        /// </summary>
        public static IDbDataParameter MakeInt16InParam(string pramName, short value)
        {
            switch (DbUtils.DbServerType)
            {
                case DbServerType.SqlServer:
                    return MakeOleDbParam(pramName, OleDbType.SmallInt, 2, ParameterDirection.Input, (Int16)value);
                case DbServerType.Oracle:
                    return MakeOleDbParam(pramName, OleDbType.Integer, 4, ParameterDirection.Input, (Int16)value);
                default:
                    throw new Exception("DbServerType not supported");
            }
        }
        /// <summary>
        /// Null Int16 parameter, with the same per-server type mapping as the overload above.
        /// </summary>
        public static IDbDataParameter MakeInt16InParam(string pramName)
        {
            switch (DbUtils.DbServerType)
            {
                case DbServerType.SqlServer:
                    return MakeOleDbParam(pramName, OleDbType.SmallInt, 2, ParameterDirection.Input, DBNull.Value);
                case DbServerType.Oracle:
                    return MakeOleDbParam(pramName, OleDbType.Integer, 4, ParameterDirection.Input, DBNull.Value);
                default:
                    throw new Exception("DbServerType not supported");
            }
        }
        /// <summary>
        /// Integer with size 4 for every server type, with no server switch.
        /// </summary>
        public static IDbDataParameter MakeInt32InParam(string pramName, int value)
        {
            return MakeOleDbParam(pramName, OleDbType.Integer, 4, ParameterDirection.Input, value);
        }
        public static IDbDataParameter MakeInt32InParam(string pramName)
        {
            return MakeOleDbParam(pramName, OleDbType.Integer, 4, ParameterDirection.Input, DBNull.Value);
        }

        /// <summary>
        /// Int64 values are sent as OLE DB Decimal. Every long fits exactly in a decimal, so the
        /// cast loses nothing, e.g. 9007199254740993 stays exact.
        /// </summary>
        public static IDbDataParameter MakeInt64InParam(string pramName, Int64 value)
        {
            return MakeOleDbParam(pramName, OleDbType.Decimal, 8, ParameterDirection.Input, (decimal)value);
        }
        public static IDbDataParameter MakeInt64InParam(string pramName)
        {
            return MakeOleDbParam(pramName, OleDbType.Decimal, 8, ParameterDirection.Input, DBNull.Value);
        }

        /// <summary>
        /// Decimal parameter with size 9; no precision or scale is set here.
        /// </summary>
        public static IDbDataParameter MakeDecimalInParam(string pramName, decimal value)
        {
            return MakeOleDbParam(pramName, OleDbType.Decimal, 9, ParameterDirection.Input, value);
        }
        public static IDbDataParameter MakeDecimalInParam(string pramName)
        {
            return MakeOleDbParam(pramName, OleDbType.Decimal, 9, ParameterDirection.Input, DBNull.Value);
        }
        /// <summary>
        /// The float is boxed as a float but the parameter type is Double. Float-to-double widening
        /// is exact, so 0.1f arrives as its float approximation 0.100000001490116..., not as 0.1.
        /// </summary>
        public static IDbDataParameter MakeFloatInParam(string pramName, float value)
        {
            return MakeOleDbParam(pramName, OleDbType.Double, 9, ParameterDirection.Input, value);
        }

        /// <summary>
        /// Shorthand for MakeOleDbParam with the direction fixed to Input.
        /// </summary>
        private static OleDbParameter MakeOleDbInParam(string pramName, OleDbType dbType, int size, object value)
        {
            OleDbParameter pram = null;
            pram = MakeOleDbParam(pramName, dbType, size, ParameterDirection.Input, value);
            return pram;
        }

        /// <summary>
        /// Central constructor used by most factories. A size above zero is set on the parameter;
        /// zero or a negative size uses the constructor without a size. The value is left
        /// unassigned only for an Output parameter whose value is null; Input parameters always get
        /// the value, including DBNull.
        /// </summary>
        private static OleDbParameter MakeOleDbParam(string pramName, OleDbType dbType, int size, ParameterDirection direction, object value)
        {
            OleDbParameter pram = null;

            if (size > 0)
            {
                pram = new OleDbParameter(pramName, dbType, size);
            }
            else
            {
                pram = new OleDbParameter(pramName, dbType);
            }

            pram.Direction = direction;
            // 当输出参数有返回值的时候才可以为pram.Value赋值，否则会出错，为Null的时候只是让其有一个默认值而已
            if (!(direction == ParameterDirection.Output && value == null))
            {
                pram.Value = value;
            }

            return pram;
        }

        #endregion

        #region Get Value Function
        /// <summary>
        /// Maps DBNull to null and returns any other value unchanged, including null itself.
        /// </summary>
        public static object GetValue(object inValue)
        {
            if (Convert.IsDBNull(inValue))
            {
                return null;
            }
            return inValue;
        }

        /// <summary>
        /// Both DBNull and null give an empty string, so callers can't tell a NULL column from an
        /// empty one. Other values use their own ToString, which for numbers and dates follows the
        /// current culture.
        /// </summary>
        public static string GetStringValue(object inValue)
        {
            if (Convert.IsDBNull(inValue) || inValue == null)
            {
                return String.Empty;
            }
            return inValue.ToString();
        }
        /// <summary>
        /// Same as above, but the caller's fallback replaces null and DBNull, e.g.
        /// GetStringValue(DBNull.Value, "n/a") returns "n/a".
        /// </summary>
        public static string GetStringValue(object inValue, string defalutValue)
        {
            if (Convert.IsDBNull(inValue) || inValue == null)
            {
                return defalutValue;
            }
            return inValue.ToString();
        }
        /// <summary>
        /// DBNull becomes null, and a null input also passes through the cast as null. Any other
        /// value that isn't a byte[] throws InvalidCastException.
        /// </summary>
        public static byte[] GetBinaryValue(object inValue)
        {
            if (Convert.IsDBNull(inValue))
            {
                return null;
            }
            return (byte[])inValue;
        }
        /// <summary>
        /// Delegates to the GetBooleanValue overload without a default, so DBNull is not accepted
        /// and ends in that method's exception.
        /// </summary>
        public static void GetValue(object inValue, out bool outValue)
        {
            outValue = GetBooleanValue(inValue);
                 
        }
        /// <summary>
        /// Only DBNull is replaced by the default; a null input is returned as null.
        /// </summary>
        public static object GetValue(object inValue, object defaultValue)
        {
            if (Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            return inValue;
        }
        /// <summary>
        /// Accepts Int64, decimal, int, short or a numeric string. Decimals go through
        /// Convert.ToInt64, which rounds half to even, so 2.5m gives 2 and 3.5m gives 4. Strings
        /// are parsed with Int64.Parse under the current culture. DBNull reaches the exception
        /// below, and null throws NullReferenceException at the GetType call.
        /// </summary>
        public static Int64 GetInt64Value(object inValue)
        {
            if (inValue is Int64)
            {
                return (Int64)inValue;
            }
            else if (inValue is decimal)
            {
                return Convert.ToInt64((decimal)inValue);
            }
            else if (inValue is int)
            {
                return Convert.ToInt64((int)inValue);
            }
            else if (inValue is short)
            {
                return Convert.ToInt64((short)inValue);
            }
            else if (inValue is string)
            {
                return Int64.Parse((string)inValue);
            }
            throw new Exception("Can not Convert."+inValue.GetType().FullName+" long");
        }
        public static Int64 GetInt64Value(object inValue, Int64 defaultValue)
        {
            // DBNull gives the default. Beyond that, only Int64, decimal, int, short and string are
            // converted, and null throws NullReferenceException.
            if (Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            else if (inValue is Int64)
            {
                return (Int64)inValue;
            }
            else if (inValue is decimal)
            {
                // Values outside the Int64 range throw OverflowException here instead of wrapping.
                return Convert.ToInt64((decimal)inValue);
            } 
            else if (inValue is int)
            {
                return Convert.ToInt64((int)inValue);
            }
            else if (inValue is short)
            {
                return Convert.ToInt64((short)inValue);
            }
            else if (inValue is string)
            {
                return Int64.Parse((string)inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " long");
        }

        /// <summary>
        /// Handles int, short, string and decimal; an Int64 value is not among them and throws.
        /// Decimal goes through Convert.ToInt32 with half-to-even rounding, e.g. 1.5m gives 2 and
        /// 2.5m gives 2. DBNull throws, and null fails with NullReferenceException at GetType.
        /// </summary>
        public static int GetInt32Value(object inValue)
        {
            if (inValue is int)
            {
                return (int)inValue;
            }
            else if (inValue is short)
            {
                return Convert.ToInt32((short)inValue);
            }
            else if (inValue is string)
            {
                return int.Parse((string)inValue);
            }
            else if (inValue is decimal)
            {
                return Convert.ToInt32(inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " int");
        }
        /// <summary>
        /// DBNull yields the default, but null is not treated like DBNull. It falls through to the
        /// throw and fails with NullReferenceException at GetType.
        /// </summary>
        public static int GetInt32Value(object inValue, int defaultValue)
        {
            if (Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            else if (inValue is int)
            {
                return (int)inValue;
            }
            else if (inValue is short)
            {
                return Convert.ToInt32((short)inValue);
            }
            else if (inValue is decimal)
            {
                return Convert.ToInt32(inValue);
            }
            else if (inValue is string)
            {
                return int.Parse((string)inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " int");
        }
        /// <summary>
        /// Treats both null and DBNull as missing and returns the default. Only decimal, short, int
        /// and string are converted, so an Int64 or double value throws.
        /// </summary>
        public static decimal GetDecimalValue(object inValue, decimal defaultValue)
        {
            if (inValue == null ||Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            else if (inValue is decimal)
            {
                return (decimal)inValue;
            }
            else if (inValue is short)
            {
                return (decimal)(short)inValue;
            }
            else if (inValue is int)
            {
                return (decimal)(int)inValue;
            }
            else if (inValue is string)
            {
                // decimal.Parse uses the current culture, so the decimal separator in the string
                // must match it.
                return decimal.Parse((string)inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");

        }
        /// <summary>
        /// Without a default, DBNull reaches the exception, and null throws NullReferenceException
        /// at GetType.
        /// </summary>
        public static decimal GetDecimalValue(object inValue)
        {
            if (inValue is decimal)
            {
                return (decimal)inValue;
            }
            else if (inValue is short)
            {
                return (decimal)(short)inValue;
            }
            else if (inValue is int)
            {
                return (decimal)(int)inValue;
            }
            else if (inValue is string)
            {
                return decimal.Parse((string)inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");

        }

        /// <summary>
        /// Only DBNull gives the default. Everything else, including null, goes to the one-argument
        /// overload and follows its rules.
        /// </summary>
        public static float GetFloatValue(object inValue, float defaultValue)
        {
            if (Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            else
            {
                return GetFloatValue(inValue);
            }
        }
        /// <summary>
        /// Accepts float, short, int, decimal and string; a double is not among them and throws.
        /// The decimal branch narrows to float, keeping about seven significant digits, e.g.
        /// 123456789.123m becomes 123456792.
        /// </summary>
        public static float GetFloatValue(object inValue)
        {
            if (inValue is float)
            {
                return (float)inValue;
            }
            else if (inValue is short)
            {
                return (float)(short)inValue;
            }
            else if (inValue is int)
            {
                return (float)(int)inValue;
            }
            else if (inValue is decimal)
            {
                return (float)(decimal)inValue;
            }
            else if (inValue is string)
            {
                return float.Parse((string)inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        /// <summary>
        /// In the default unchecked context, casts from short and int keep only the low 8 bits,
        /// e.g. 300 becomes 44 and -1 becomes 255. byte.Parse instead throws OverflowException for
        /// out-of-range text such as "300".
        /// </summary>
        public static byte GetByteValue(object inValue)
        {
            if (inValue is byte)
            {
                return (byte)inValue;
            }
            else if (inValue is short)
            {
                return (byte)(short)inValue;
            }
            else if (inValue is int)
            {
                return (byte)(int)inValue;
            }
            else if (inValue is string)
            {
                return byte.Parse((string)inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }
        /// <summary>
        /// Null and DBNull give the default; the remaining branches match the one-argument
        /// overload.
        /// </summary>
        public static byte GetByteValue(object inValue, byte defaultValue)
        {
            if (inValue == null || Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            else if (inValue is byte)
            {
                return (byte)inValue;
            }
            else if (inValue is short)
            {
                return (byte)(short)inValue;
            }
            else if (inValue is int)
            {
                return (byte)(int)inValue;
            }
            else if (inValue is string)
            {
                return byte.Parse((string)inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        /// <summary>
        /// Int32 values are narrowed by cast, so in the default unchecked context 40000 becomes
        /// -25536, while short.Parse throws OverflowException for the same text. Decimal, Int64,
        /// DBNull and null are not handled and throw.
        /// </summary>
        public static short GetInt16Value(object inValue)
        {
            if (inValue is short)
            {
                return (short)inValue;
            }
            else if (inValue is int)
            {
                return (short)(int)inValue;
            }
            else if (inValue is string)
            {
                return short.Parse((string)inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }
        /// <summary>
        /// DBNull gives the default, but null still throws NullReferenceException at GetType.
        /// </summary>
        public static short GetInt16Value(object inValue, short defaultValue)
        {
            if (Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            else if (inValue is short)
            {
                return (short)inValue;
            }
            else if (inValue is int)
            {
                return (short)(int)inValue;
            }
            else if (inValue is string)
            {
                return short.Parse((string)inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        /// <summary>
        /// Indexing the row by name throws ArgumentException when the column doesn't exist. The
        /// value is then converted by GetGuidValue, so DBNull yields Guid.Empty.
        /// </summary>
        public static void GetValue(DataRow dataRow, string columnName,
                                    out Guid outValue)
        {
            outValue = DbUtils.GetGuidValue(dataRow[columnName]);
        }
        /// <summary>
        /// DBNull in the column becomes an empty string.
        /// </summary>
        public static void GetValue(DataRow dataRow, string columnName,
                                    out string outValue)
        {
            outValue = DbUtils.GetStringValue(dataRow[columnName]);
        }
        /// <summary>
        /// Uses the overload without a default, so a DBNull column throws; the next overload
        /// handles nullable columns.
        /// </summary>
        public static void GetValue(DataRow dataRow, string columnName,
                                    out bool outValue)
        {
            outValue = DbUtils.GetBooleanValue(dataRow[columnName]);

        }
        public static void GetValue(DataRow dataRow, string columnName,
                                    out bool outValue, bool defaultValue)
        {
            outValue = DbUtils.GetBooleanValue(dataRow[columnName], defaultValue);
        }
        /// <summary>
        /// DBNull in the column becomes DateTime.MinValue.
        /// </summary>
        public static void GetValue(DataRow dataRow, string columnName,
                                    out DateTime outValue)
        {
            outValue = DbUtils.GetDateTimeValue(dataRow[columnName]);
        }
        /// <summary>
        /// No default here, so DBNull in the column throws; the overload taking defaultValue
        /// handles nullable columns.
        /// </summary>
        public static void GetValue(DataRow dataRow, string columnName,
                                    out int outValue)
        {
            outValue = DbUtils.GetInt32Value(dataRow[columnName]);
        }
        /// <summary>
        /// DBNull throws here because GetDecimalValue without a default has no DBNull branch.
        /// </summary>
        public static void GetValue(DataRow dataRow, string columnName,
                                    out decimal outValue)
        {
            outValue = DbUtils.GetDecimalValue(dataRow[columnName]);
        }
        /// <summary>
        /// DBNull throws because the one-argument GetFloatValue has no DBNull handling.
        /// </summary>
        public static void GetValue(DataRow dataRow, string columnName,
                                    out float outValue)
        {
            outValue = DbUtils.GetFloatValue(dataRow[columnName]);
        }
        /// <summary>
        /// DBNull in the column yields defaultValue.
        /// </summary>
        public static void GetValue(DataRow dataRow, string columnName,
                                    out int outValue, int defaultValue)
        {
            outValue = DbUtils.GetInt32Value(dataRow[columnName], defaultValue);
        }

        /// <summary>
        /// DBNull and null both give Guid.Empty, mirroring MakeGuidInParam. Strings go through the
        /// Guid constructor, which throws FormatException on unparsable text. Byte arrays must be
        /// exactly 16 bytes, or the constructor throws ArgumentException.
        /// </summary>
        public static Guid GetGuidValue(object inValue)
        {
            if (Convert.IsDBNull(inValue))
            {
                return Guid.Empty;
            }
            if (inValue == null)
            {
                return Guid.Empty;
            }
            if (inValue is Guid)
            {
                return (Guid)inValue;
            }
            else if (inValue is string)
            {
                return new Guid((string)inValue);
            }
            else if (inValue is byte[])
            {
                return new Guid((byte[])inValue);
            }
            else
            {
                throw new Exception("Can not convert to Guid");
            }
        }
        /// <summary>
        /// DBNull maps to DateTime.MinValue, the same sentinel that MakeDateTimeInParam and
        /// FormatToString treat as "no date". No conversion from strings is attempted, and null
        /// reaches the exception.
        /// </summary>
        public static DateTime GetDateTimeValue(object inValue)
        {
            if (Convert.IsDBNull(inValue))
            {
                return DateTime.MinValue;
            }
            if (inValue is DateTime)
            {
                return (DateTime)inValue;
            }
            else
            {
                throw new Exception("Can not Convert to DateTime");
            }
        }
        /// <summary>
        /// Same as above, with the caller's default for DBNull; null still throws.
        /// </summary>
        public static DateTime GetDateTimeValue(object inValue, DateTime defaultValue)
        {
            if (Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            if (inValue is DateTime)
            {
                return (DateTime)inValue;
            }
            else
            {
                throw new Exception("Can not Convert to DateTime");
            }
        }
        /// <summary>
        /// The strings "0" and "1" are checked first. Then bool.Parse accepts "True" or "false" in
        /// any case and throws FormatException otherwise, e.g. for "yes". Short and int count as
        /// true only when exactly 1, so 2 or -1 give false. DBNull and other types throw, and null
        /// throws NullReferenceException while the message is built.
        /// </summary>
        public static bool GetBooleanValue(object inValue)
        {
            if (inValue is bool)
            {
                return (bool)inValue;
            }
            else if (inValue is string)
            {
                if ((string)inValue == "0")
                    return false;
                else if ((string)inValue == "1")
                    return true;
                return bool.Parse((string)inValue);

            }
            else if (inValue is short)
            {
                return ((short)inValue == 1 ? true : false);
            }
            else if (inValue is int)
            {
                return ((int)inValue == 1 ? true : false);
            }
            throw new Exception("Can not convert to Boolean," + inValue.GetType().ToString());
        }
        /// <summary>
        /// Null and DBNull give the default. Unlike the one-argument overload, int is not among the
        /// accepted types, so an Int32 value throws here. Shorts count as true only when equal to
        /// 1.
        /// </summary>
        public static bool GetBooleanValue(object inValue, bool defaultValue)
        {
            if (DBNull.Value.Equals(inValue))
            {
                return defaultValue;
            }
            else if (inValue == null)
            {
                return defaultValue;
            }
            else if (inValue is bool)
            {
                return (bool)inValue;
            }
            else if (inValue is short)
            {
                return ((short)inValue == 1 ? true : false);
            }
            else if (inValue is string)
            {
                if ((string)inValue == "0")
                    return false;
                else if ((string)inValue == "1")
                    return true;
                return bool.Parse((string)inValue);

            }
            throw new Exception("Can not convert to Boolean," + inValue.GetType().ToString());
        }

        #endregion

        #region FormatToString Function
        /// <summary>
        /// DateTime.MinValue gives an empty string, matching its role as the "no date" value
        /// elsewhere. Other dates use the invariant culture's general pattern, so the output
        /// doesn't vary with the machine's culture.
        /// </summary>
        public static string FormatToString(DateTime value)
        {
            if (value == DateTime.MinValue)
            {
                return string.Empty;
            }
            return value.ToString(DateTimeFormatInfo.InvariantInfo);
        }
        /// <summary>
        /// Guid.Empty gives an empty string; other values use the default hyphenated 36-character
        /// form.
        /// </summary>
        public static string FormatToString(Guid value)
        {
            if (value == Guid.Empty)
            {
                return string.Empty;
            }
            return value.ToString();
        }
        /// <summary>
        /// Dispatches on runtime type. DateTime and Guid reuse the overloads above, so their
        /// sentinel values also become empty strings. Integers and decimals use invariant
        /// formatting, e.g. 1234.5m gives "1234.5" in any culture. Unlisted types such as double or
        /// bool fall back to ToString() and follow the current culture.
        /// </summary>
        public static string FormatToString(object value)
        {
            if (Convert.IsDBNull(value))
            {
                return string.Empty;
            }
            if (value == null)
            {
                return string.Empty;
            }
            else if (value is DateTime)
            {
                return FormatToString((DateTime)value);
            }
            else if (value is int)
            {
                return ((int)value).ToString(NumberFormatInfo.InvariantInfo);
            }
            else if (value is short)
            {
                return ((short)value).ToString(NumberFormatInfo.InvariantInfo);
            }
            else if (value is Int64)
            {
                return ((Int64)value).ToString(NumberFormatInfo.InvariantInfo);
            }
            else if (value is decimal)
            {
                return ((decimal)value).ToString(NumberFormatInfo.InvariantInfo);
            }
            else if (value is string)
            {
                // For strings the format provider has no effect, and the string is returned
                // unchanged.
                return ((string)value).ToString(NumberFormatInfo.InvariantInfo);
            }
            else if (value is Guid)
            {
                return FormatToString((Guid)value);
            }
            else
            {
                return value.ToString();
            }
        }
        #endregion

        #region Run Command Function
        /// <summary>
        /// Runs outside any transaction, on the configured connection string.
        /// </summary>
        public static void RunSelectCommand(string commandString, out DataTable dataTable, params IDbDataParameter[] prams)
        {
            RunSelectCommand(commandString, DbUtils.ConnectionString, out dataTable, prams);
        }

        /// <summary>
        /// A null transaction falls back to the non-transactional overload. Otherwise the command
        /// is created on the transaction's connection and enlisted in the transaction, so it sees
        /// the transaction's uncommitted work.
        /// </summary>
        public static void RunSelectCommand(IDbTransaction transaction, string commandString, out DataTable dataTable, params IDbDataParameter[] prams)
        {
            if (transaction == null)
            {
                RunSelectCommand(commandString, out dataTable,prams);
                return;
            }
            IDbCommand dbCommand = transaction.Connection.CreateCommand();
            dbCommand.Transaction = transaction;
            dbCommand.CommandText = SqlUtils.ConvertSql(commandString, DbUtils.DbServerType);
            // A CommandTimeout of 0 means the command waits with no time limit.
            dbCommand.CommandTimeout = 0;          

            DataTable table = new DataTable();

            // A null params array, passed explicitly, is allowed and adds no parameters.
            if (prams != null)
            {
                foreach (IDbDataParameter parameter in prams)
                    dbCommand.Parameters.Add(parameter);
            }

            try
            {
                // The adapter needs a concrete OleDbCommand. If the transaction doesn't come from
                // an OLE DB connection, the cast throws inside the try and takes the rollback path
                // below.
                OleDbDataAdapter adapter = new OleDbDataAdapter((OleDbCommand)dbCommand);
                adapter.Fill(table);
                adapter.Dispose();
            }
            catch
            {
                // Any failure, whether from the cast or from Fill, rolls back the caller's whole
                // transaction before rethrowing. The caller must therefore not commit it
                // afterwards, and still has to close its connection.
                transaction.Rollback();
                throw;
            }
            finally
            {
                dbCommand.Dispose();
            }

            // Assigned only after a successful fill; on failure the exception propagates instead.
            dataTable = table;
        }

        /// <summary>
        /// Fills a DataSet and returns its first table, so only the first result set of a batch
        /// comes back. A statement that returns no result set makes Tables[0] throw.
        /// </summary>
        public static void RunSelectCommand(string commandString, string connectionString, out DataTable dataTable, params IDbDataParameter[] prams)
        {
            //语句转换
            IDbDataAdapter adapter;
            DataSet set = new DataSet();


            //执行查询
            commandString = SqlUtils.ConvertSql(commandString, DbUtils.DbServerType);
            // The using block closes the connection from GetConnection even when Fill throws.
            using (OleDbConnection conn = GetConnection(IsolationLevel.ReadUncommitted, connectionString))
            {
                adapter = new OleDbDataAdapter(commandString, connectionString);
                // A CommandTimeout of 0 removes the time limit for the query.
                adapter.SelectCommand.CommandTimeout = 0;
                if (prams != null)
                {
                    foreach (IDbDataParameter parameter in prams)
                        adapter.SelectCommand.Parameters.Add(parameter);
                }

                adapter.Fill(set);

                dataTable = set.Tables[0];
            }
        }

        /// <summary>
        /// Opens a new connection for each call and runs the statement outside any transaction. It
        /// returns ExecuteNonQuery's affected-row count, which is -1 for statements that don't
        /// report one.
        /// </summary>
        public static int RunCommand(string commandString, params IDbDataParameter[] prams)
        {
            commandString = SqlUtils.ConvertSql(commandString, DbUtils.DbServerType);
            
            IDbCommand dataCommand = new OleDbCommand(commandString, new OleDbConnection(ConnectionString));
            dataCommand.CommandTimeout = 0;
            if (prams != null)
            {
                foreach (IDbDataParameter parameter in prams)
                    dataCommand.Parameters.Add(parameter);
            }

            int count;
            try
            {
                dataCommand.Connection.Open();
                count = dataCommand.ExecuteNonQuery();
            }
            finally
            {
                // Closing in finally releases the connection even when execution throws.
                dataCommand.Connection.Close();
            }

            return count;
        }

        /// <summary>
        /// 在事务中执行命令
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="commandString">命令字符串</param>
        /// <param name="prams">传递的参数</param>
        public static void RunCommand(IDbTransaction transaction, string commandString, params IDbDataParameter[] prams)
        {
            // A null transaction delegates to the connection-string overload, which runs the
            // statement on its own connection outside any transaction.
            if (transaction == null)
            {
                RunCommand(commandString, prams);
                return;
            }

            IDbConnection connection = transaction.Connection;
            IDbCommand command = connection.CreateCommand();
            command.CommandText = SqlUtils.ConvertSql(commandString, DbUtils.DbServerType);
            command.Transaction = transaction;
            command.CommandTimeout = 0;

            if (prams != null)
            {
                foreach (IDbDataParameter parameter in prams)
                    command.Parameters.Add(parameter);
            }

            // Unlike the transactional RunSelectCommand, a failure here doesn't roll back. The
            // exception propagates and the caller decides whether to roll back. The affected-row
            // count is discarded.
            try
            {
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Dispose();
            }
        }

        /// <summary>
        /// Same as RunCommand without a transaction, but it runs against the given connection
        /// string and returns no row count.
        /// </summary>
        public static void RunCommand(string commandString, string connectionString, params IDbDataParameter[] prams)
        {
            commandString = SqlUtils.ConvertSql(commandString, DbUtils.DbServerType);

            IDbCommand dataCommand = new OleDbCommand(commandString, new OleDbConnection(connectionString));
            dataCommand.CommandTimeout = 0;
            if (prams != null)
            {
                foreach (IDbDataParameter parameter in prams)
                    dataCommand.Parameters.Add(parameter);
            }

            try
            {
                dataCommand.Connection.Open();

                dataCommand.ExecuteNonQuery();
            }
            finally
            {
                dataCommand.Connection.Close();
            }
        }

        /// <summary>
        /// Uses the configured connection string.
        /// </summary>
        public static Object RunScalarCommand(string commandString, params IDbDataParameter[] prams)
        {
            return RunScalarCommand(commandString, DbUtils.ConnectionString, prams);
        }

        /// <summary>
        /// Returns the first column of the first row. ExecuteScalar gives null when there are no
        /// rows and DBNull when that cell is NULL, so the result is usually passed to GetValue or a
        /// converter that takes a default.
        /// </summary>
        public static Object RunScalarCommand(string commandString, string connectionString, params IDbDataParameter[] prams)
        {
            commandString = SqlUtils.ConvertSql(commandString, DbUtils.DbServerType);
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                IDbCommand dataCommand = new OleDbCommand(commandString, conn);
                dataCommand.CommandTimeout = 0;
                if (prams != null)
                {
                    foreach (IDbDataParameter parameter in prams)
                        dataCommand.Parameters.Add(parameter);
                }

                dataCommand.Connection.Open();

                // Returning from inside the using block still disposes the connection once the
                // value is read.
                return dataCommand.ExecuteScalar();
            }
        }
        #endregion

        #region Transaction and Connection Function

        /// <summary>
        /// 开始事务处理，使用系统缺省的隔离级别
        /// </summary>
        /// <returns></returns>
        public static IDbTransaction BeginTransaction()
        {
            // Opens a dedicated connection that stays open after returning and is reachable only
            // through the transaction's Connection property. The caller must commit or roll back
            // and then close that connection. No isolation level is passed, so the provider's
            // default applies.
            IDbConnection connection = new OleDbConnection(ConnectionString);
            connection.Open();
            return connection.BeginTransaction();
        }

        /// <summary>
        /// 开始事务处理
        /// </summary>
        /// <param name="isolationLevel">隔离级别</param>
        /// <returns></returns>
        public static IDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            // Same as above, with the given isolation level passed to BeginTransaction.
            IDbConnection connection = new OleDbConnection(ConnectionString);
            connection.Open();
            return connection.BeginTransaction(isolationLevel);
        }

        /// <summary>
        /// Returns an already opened connection with READ UNCOMMITTED set; the caller owns it and
        /// must dispose it.
        /// </summary>
        public static OleDbConnection GetConnection()
        {
            return GetConnection(IsolationLevel.ReadUncommitted, ConnectionString);
        }

        /// <summary>
        /// Statement run on the connection for any isolation level other than ReadUncommitted.
        /// </summary>
        private static readonly string SET_ISOLATION_SQL
            = "SET TRANSACTION ISOLATION LEVEL READ COMMITTED";
        private static readonly string SET_ISOLATION_SQL_UNCOMMITTED
           = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED";

        /// <summary>
        /// Opens the connection and runs a SET TRANSACTION statement on it before returning it
        /// still open. ReadUncommitted gets its own statement; every other level, e.g. Serializable
        /// or RepeatableRead, falls to the default case and sets READ COMMITTED.
        /// </summary>
        public static OleDbConnection GetConnection(IsolationLevel isolation, string connectionstring)
        {
            OleDbConnection conn = new OleDbConnection(connectionstring);
            IDbCommand set;
            switch (isolation)
            {
                case IsolationLevel.ReadUncommitted:
                    set = new OleDbCommand(SET_ISOLATION_SQL_UNCOMMITTED, conn);
                    break;
                default:
                    set = new OleDbCommand(SET_ISOLATION_SQL, conn);
                    break;
            }
            set.CommandTimeout = 0;
            // The command's Connection is conn, so this opens the connection that is returned.
            set.Connection.Open();
            set.ExecuteNonQuery();

            return conn;
        }

        #endregion

        #region Configuration Fuction
        /// <summary>
        /// 从配置文件中取得的数据库连接字符串
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // Read on every access rather than cached here, so each call uses the value
                // WorkflowRuntime.DbSetting holds at that moment.
                return WorkflowRuntime.DbSetting.ConnectionString;
            }
        }

        /// <summary>
        /// 数据库类型，支持SqlServer,Oracle,DB2,Sybase等
        /// </summary>
        public static DbServerType DbServerType
        {
            get
            {
                // Read on every access; each server-type switch in this class evaluates it again
                // per call.
                return WorkflowRuntime.DbSetting.DbServerType;
            }
        }
        #endregion
    }

    /// <summary>
    /// Data holder for one business-object method call: the target object and instance, the method
    /// and its arguments, the kind of call, and the fields to return. It is marked serializable, so
    /// binary serialization also requires every element of MethodParams to be of a serializable
    /// type.
    /// </summary>
    [Serializable()]
    public class InvokedBussinessObjectInfo
    {
        /// <summary>
        /// 对象名称
        /// </summary>
        public string ObjectName;
        /// <summary>
        /// 对象定义Id
        /// </summary>
        public string ObjectDefId;
        /// <summary>
        /// 对象实例Id
        /// </summary>
        public string ObjectInstId;
        /// <summary>
        /// 要调用的业务对象方法名称
        /// </summary>
        public string InvokedMethodName;
        /// <summary>
        /// 调用方法参数
        /// </summary>
        public object[] MethodParams;
        /// <summary>
        /// 调用类型，Update、Query、Delete、Cancel等
        /// </summary>
        public string InvokeType;
        /// <summary>
        /// 所调用Action需要一并提交或返回的字段名称
        /// 在调用对象的Action后，只返回InvokedFieldNames指定的字段
        /// </summary>
        public string[] InvokedFieldNames;
    }
}
