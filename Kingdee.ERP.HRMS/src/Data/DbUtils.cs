/*
 * Static helpers for data access over OleDb. Callers build typed parameters with the Make*InParam
 * methods, which pick types and sizes from the DbServerType setting in HRMSRuntime. They then pass
 * them to RunSelectCommand, RunCommand, RunScalarCommand or RunStoredProcedure. Each of these gets
 * a fresh, already open connection from GetConnection, which first sets the session isolation
 * level, and disposes it before returning, except the IDataReader overloads, where the reader
 * takes ownership. The Get*Value converters turn returned cells back into CLR values, mapping
 * DBNull to DateTime.MinValue, Guid.Empty, zero or empty string, the same markers the builders
 * turn back into NULL. A separate group copies ADODB recordsets into DataTables.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.Data
{
	/// <summary>
	/// Every member is static and reads its settings from HRMSRuntime on each call, so callers use
	/// the type directly; an instance carries no state of its own.
	/// </summary>
	public sealed class DbUtils
	{
        public DbUtils()
        {
        }


        #region ADO调用DB2

        /// <summary>
        /// ADORecordset转换为DataTable
        /// </summary>
        public static DataTable ConvertToDataTable(ADODB.Recordset adoRecordSet)
        {
            // Rewinds before anything is read, so a recordset that was already walked, or left at
            // EOF by an earlier call, is copied from its first record. The column loop below takes
            // each column type from the current record, so the cursor must be on row one first.
            adoRecordSet.MoveFirst();

            DataTable dataTable = new DataTable();

            // Each ADO field becomes one column named after the field. The CLR type of that
            // field's value in the first record fixes the column type, so every later row must
            // hold values that fit that type.
            for (int i = 0; i < adoRecordSet.Fields.Count; i++)
            {
                // Column order follows field order, which is what lets the copy loop below assign
                // by index instead of by name.
                string columnName = adoRecordSet.Fields[i].Name;
                Type columnType = adoRecordSet.Fields[i].Value.GetType();

                dataTable.Columns.Add(columnName , columnType);
            }

            //填充数据
            while (!adoRecordSet.EOF)
            {
                // Copies one record per pass, field i into column i. The loop ends at EOF, so
                // after return the recordset is left positioned at its end, not at its start.
                DataRow row = dataTable.NewRow();
                for (int i = 0; i < adoRecordSet.Fields.Count; i++)
                {
                    row[i] = adoRecordSet.Fields[i].Value;
                }
                // The row is attached only after all its fields are set, so a failing field
                // assignment leaves no half-filled row in the table.
                dataTable.Rows.Add(row);
                // Advancing is what eventually makes EOF true; without this call the loop would
                // add the same record forever.
                adoRecordSet.MoveNext();
            }

            return dataTable;
        }

        /// <summary>
        /// Translates an ADO.NET parameter direction into the matching ADODB enum value, for
        /// building ADO commands out of OleDb parameters. The four known directions map one to one;
        /// any other value yields adParamUnknown instead of throwing.
        /// </summary>
        public static ADODB.ParameterDirectionEnum GetAdoDirection(OleDbParameter pram)
        {
            switch (pram.Direction)
            {
                case ParameterDirection.Input:
                    return ADODB.ParameterDirectionEnum.adParamInput;
                case ParameterDirection.InputOutput:
                    return ADODB.ParameterDirectionEnum.adParamInputOutput;
                case ParameterDirection.Output:
                    return ADODB.ParameterDirectionEnum.adParamOutput;
                case ParameterDirection.ReturnValue:
                    return ADODB.ParameterDirectionEnum.adParamReturnValue;
                default:
                    return ADODB.ParameterDirectionEnum.adParamUnknown;
            }
        }

        /// <summary>
        /// Maps each listed OleDbType to the ADODB DataTypeEnum member of the same meaning, for
        /// example OleDbType.VarWChar to adVarWChar. Types not listed, such as the four unsigned
        /// integer types, reach the default branch and throw.
        /// </summary>
        public static ADODB.DataTypeEnum GetAdoDataType(OleDbParameter pram)
        {
            switch (pram.OleDbType)
            {
                case OleDbType.BigInt:
                    return ADODB.DataTypeEnum.adBigInt;
                case OleDbType.Binary:
                    return ADODB.DataTypeEnum.adBinary;
                case OleDbType.Boolean:
                    return ADODB.DataTypeEnum.adBoolean;
                case OleDbType.BSTR:
                    return ADODB.DataTypeEnum.adBSTR;
                case OleDbType.Char:
                    return ADODB.DataTypeEnum.adChar;
                case OleDbType.Currency:
                    return ADODB.DataTypeEnum.adCurrency;
                case OleDbType.Date:
                    return ADODB.DataTypeEnum.adDate;
                case OleDbType.DBDate:
                    return ADODB.DataTypeEnum.adDBDate;
                case OleDbType.DBTime:
                    return ADODB.DataTypeEnum.adDBTime;
                case OleDbType.DBTimeStamp:
                    return ADODB.DataTypeEnum.adDBTimeStamp;
                case OleDbType.Decimal:
                    return ADODB.DataTypeEnum.adDecimal;
                case OleDbType.Double:
                    return ADODB.DataTypeEnum.adDouble;
                case OleDbType.Empty:
                    return ADODB.DataTypeEnum.adEmpty;
                case OleDbType.Error:
                    return ADODB.DataTypeEnum.adError;
                case OleDbType.Filetime:
                    return ADODB.DataTypeEnum.adFileTime;
                case OleDbType.Guid:
                    return ADODB.DataTypeEnum.adGUID;
                case OleDbType.IDispatch:
                    return ADODB.DataTypeEnum.adIDispatch;
                case OleDbType.Integer:
                    return ADODB.DataTypeEnum.adInteger;
                case OleDbType.IUnknown:
                    return ADODB.DataTypeEnum.adIUnknown;
                case OleDbType.LongVarBinary:
                    return ADODB.DataTypeEnum.adLongVarBinary;
                case OleDbType.LongVarChar:
                    return ADODB.DataTypeEnum.adLongVarChar;
                case OleDbType.LongVarWChar:
                    return ADODB.DataTypeEnum.adLongVarWChar;
                case OleDbType.Numeric:
                    return ADODB.DataTypeEnum.adNumeric;
                case OleDbType.PropVariant:
                    return ADODB.DataTypeEnum.adPropVariant;
                case OleDbType.Single:
                    return ADODB.DataTypeEnum.adSingle;
                case OleDbType.SmallInt:
                    return ADODB.DataTypeEnum.adSmallInt;
                case OleDbType.TinyInt:
                    return ADODB.DataTypeEnum.adTinyInt;
                case OleDbType.VarBinary:
                    return ADODB.DataTypeEnum.adVarBinary;
                case OleDbType.VarChar:
                    return ADODB.DataTypeEnum.adVarChar;
                case OleDbType.Variant:
                    return ADODB.DataTypeEnum.adVariant;
                case OleDbType.VarNumeric:
                    return ADODB.DataTypeEnum.adVarNumeric;
                case OleDbType.VarWChar:
                    return ADODB.DataTypeEnum.adVarWChar;
                case OleDbType.WChar:
                    return ADODB.DataTypeEnum.adWChar;
                default:
                    // Throws a plain Exception with a fixed message; the offending OleDbType is
                    // not included, so callers only learn that some type could not be converted.
                    throw new Exception("Can not convert.");
            }

            
        }

        /// <summary>
        /// ADORecordSet分页转换成DataTable
        /// </summary>
        public static DataTable ConvertToDataTable(ADODB.Recordset adoRecordSet, int pageIndex, int pageSize)
        {
            // Rewinds first because the page offset below is counted from the current record, not
            // from an absolute position.
            adoRecordSet.MoveFirst();

            DataTable dataTable = new DataTable();

            DataRow myDataRow;
            DataColumn myDataColumn;

            int count = adoRecordSet.Fields.Count;
            for (int i = 0; i < count; i++)
            {
                // Columns are typed as object and allow nulls, so any field value, DBNull
                // included, fits without the first-row type inference the other overload relies
                // on.
                myDataColumn = new DataColumn(adoRecordSet.Fields[i].Name, typeof(object));
                myDataColumn.AllowDBNull = true;
                dataTable.Columns.Add(myDataColumn);
            }
            // pageIndex is zero-based: with pageIndex 2 and pageSize 10 the cursor moves 20
            // records forward from the first, so records 21 to 30 are copied. pageIndex 0 moves
            // nowhere and starts at the first record.
            adoRecordSet.Move(pageIndex * pageSize, ADODB.BookmarkEnum.adBookmarkCurrent);
            // Runs pageSize times but adds a row only while records remain, so the last page can
            // be short. With 25 records, pageIndex 2 and pageSize 10, only records 21 to 25 are
            // added, giving five rows.
            for (int j = 0; j < pageSize; j++)
            {
                if (!adoRecordSet.EOF)
                {
                    myDataRow = dataTable.NewRow();

                    for (int i = 0; i < count; i++)
                    {
                        myDataRow[i] = adoRecordSet.Fields[i].Value;
                    }
                    dataTable.Rows.Add(myDataRow);
                    // Moves only inside the EOF check; once EOF is reached the remaining passes of
                    // the loop do nothing.
                    adoRecordSet.MoveNext();
                }
            }
            return dataTable;
        }

        #endregion

        #region Common

        /// <summary>
        /// Builds an OleDbCommand with no connection, so the caller must attach one before
        /// executing. Each parameter is cast to OleDbParameter, so every item must be one, or the
        /// cast throws InvalidCastException. Parameters are added in array order, which matters
        /// because OleDb binds text-command placeholders by position.
        /// </summary>
        public static IDbCommand MakeCommand(string commandString, params IDbDataParameter[] prams)
        {

            OleDbCommand cmd = new OleDbCommand(commandString);

            // A null array adds nothing. Calling with only the command text binds to the
            // single-argument overload instead, and an explicitly empty array also adds nothing.
            if (prams != null)
            {
                OleDbParameter parm;
                foreach (IDbDataParameter prm in prams)
                {
                    parm = (OleDbParameter)prm;
                    cmd.Parameters.Add(parm);
                }
            }

            return cmd;
        }

        /// <summary>
        /// Calls with just a string bind here rather than to the params overload; the result has
        /// neither a connection nor parameters.
        /// </summary>
        public static IDbCommand MakeCommand(string commandString)
        {

            OleDbCommand cmd = new OleDbCommand(commandString);

            return cmd;
            
        }
        
        /// <summary>
        /// Returns null for a null array; otherwise one connectionless command per string, in the
        /// same order. An empty array gives an empty result array.
        /// </summary>
        public static IDbCommand[] MakeCommand(string[] commandStrings)
        {
            if(commandStrings == null)
                return null;
            
            OleDbCommand[] cmds = new OleDbCommand[commandStrings.Length];
            for(int i = 0;i<commandStrings.Length;i++)
            {
                cmds[i] = new OleDbCommand(commandStrings[i]);
            }
            return cmds;
        }


        /// <summary>
        /// Builds one input parameter per row of a metadata table, in row order. FSysName gives the
        /// parameter name, FDataType the type, and FParameterID the key used to fetch the value
        /// from the Hashtable. The result array always has exactly as many entries as the table has
        /// rows.
        /// </summary>
        public static OleDbParameter[] MakeSqlParam(DataTable parameterInfo,Hashtable parameterValue)
        {
            int parametersCount;
            string sysName,paramType,paramID;
            int paramLength = 0;
            object curParamValue;

            OleDbType paramOledbType = OleDbType.VarWChar;

            parametersCount = parameterInfo.Rows.Count;

            OleDbParameter[] sqlParams = new OleDbParameter[parametersCount];

            for(int k = 0;k<parametersCount;k++)
            {
                // Each text cell is trimmed, so stray padding in the metadata does not reach the
                // parameter name, the type match or the Hashtable key.
                sysName = parameterInfo.Rows[k]["FSysName"].ToString().Trim();
                paramType = parameterInfo.Rows[k]["FDataType"].ToString().Trim();
                paramID = parameterInfo.Rows[k]["FParameterID"].ToString().Trim();

                // Only the exact, case-sensitive names int, decimal, datetime and bit get
                // dedicated types. Any other text, an empty cell included, becomes VarWChar with a
                // length parsed from FLength, and Convert.ToInt32 throws FormatException when that
                // cell is not an integer.
                switch (paramType)
                {
                    case "int":
                        paramOledbType = OleDbType.Integer;
                        break;
                    case "decimal":
                        paramOledbType = OleDbType.Decimal;
                        break;
                    case "datetime":
                        paramOledbType = OleDbType.Date;
                        break;
                    case "bit":
                        paramOledbType = OleDbType.Boolean;
                        break;
                    default:
                        paramOledbType = OleDbType.VarWChar;
                        paramLength = Convert.ToInt32(parameterInfo.Rows[k]["FLength"].ToString().Trim());
                        break;
                }
                // A Hashtable indexer returns null for a missing key, so an ID with no entry
                // produces a parameter whose value is null.
                curParamValue = parameterValue[paramID];
                // Goes through MakeSqlInParam, so every parameter built here is Input; a positive
                // length is passed as the size, while zero leaves the size to the provider.
                sqlParams[k] = MakeSqlInParam(sysName, paramOledbType, paramLength, curParamValue);
                
            }

            return sqlParams;

        }

        /// <summary>
        /// 创建一个System.Guid类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.Guid的值</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeGuidInParam(string ParamName, Guid value)
        {
            object objValue;
            // Guid.Empty is the marker for no value and is sent as DBNull. GetGuidValue maps NULL
            // back to Guid.Empty, so the two calls round-trip the absent value.
            if (value != Guid.Empty)
                objValue = value;
            else
                objValue = DBNull.Value;


            // Sixteen is the byte length of a Guid.
            return MakeOleDbParam(ParamName, OleDbType.Guid, 16, ParameterDirection.Input, objValue);
        }

        /// <summary>
        /// 创建一个System.Guid类型的IN参数,供Sql存储过程或Sql文中的管理控制,例：创建一个
        /// 带Guid类型参数的命令,如果给Value赋了null，则创建的参数在Sql文或存储过程中将
        /// 为NULL，如果要当缺省值，则调用另一个同名不同参的方法。
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeGuidInParam(string ParamName)
        {
            // Always sends NULL, for commands that need the Guid parameter declared without a
            // value.
            return MakeOleDbParam(ParamName, OleDbType.Guid, 16, ParameterDirection.Input, DBNull.Value);
        }


        /// <summary>
        /// 创建一个System.DateTime类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.DateTime的值</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeDateTimeInParam(string ParamName, DateTime value)
        {
            // DateTime.MinValue is the marker for no date and is sent as NULL. GetDateTimeValue
            // turns NULL back into MinValue, so a date read and written unchanged stays NULL.
            if (value == DateTime.MinValue)
            {
                return MakeOleDbParam(ParamName, OleDbType.Date, 8, ParameterDirection.Input, DBNull.Value);
            }
            else
            {
                return MakeOleDbParam(ParamName, OleDbType.Date, 8, ParameterDirection.Input, value);
            }
        }
        /// <summary>
        /// Same as MakeDateTimeInParam except that MinValue is replaced by the fixed date parsed
        /// from the literal below instead of NULL, so the receiver always gets a non-null date.
        /// </summary>
        public static IDbDataParameter MakeDateTimeProcedure(string ParamName, DateTime value)
        {
            if (value == DateTime.MinValue)
            {
                return MakeOleDbParam(ParamName, OleDbType.Date, 8, ParameterDirection.Input, DateTime.Parse("1900-01-01"));
            }
            else
            {
                return MakeOleDbParam(ParamName, OleDbType.Date, 8, ParameterDirection.Input, value);
            }
        }

        /// <summary>
        /// 创建一个string类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.String的值</param>
        /// <param name="size">字符的字节大小</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeNVarCharInParam(string ParamName, string value, int size)
        {
            object objValue;
            // Only null becomes DBNull; an empty string is sent as an empty value, unlike
            // MakeTextInParam, which treats both as NULL.
            if (value == null)
                objValue = DBNull.Value;
            else
                objValue = value;
            // The server type is read from the HRMSRuntime settings on each call. Oracle gets
            // twice the requested size, so size 50 becomes 100, and any server type other than
            // SqlServer or Oracle throws.
            switch (DbServerType)
            {
                case DbServerType.SqlServer:

                    return MakeOleDbParam(ParamName, OleDbType.VarWChar, size, ParameterDirection.Input, objValue);
                case DbServerType.Oracle:
                    return MakeOleDbParam(ParamName, OleDbType.VarWChar, size * 2, ParameterDirection.Input, objValue);
                default:
                    throw new Exception(HRMSRuntime.FormatResourceString("DbServerType not supported"));
            }

        }

        /// <summary>
        /// Builds a text parameter with no size: LongVarWChar on SqlServer and BSTR on Oracle. Both
        /// null and the empty string become DBNull.
        /// </summary>
        public static IDbDataParameter MakeTextInParam(string Name, string Value)
        {
            object oValue;
            if ((Value == null) || (Value == string.Empty))
                oValue = DBNull.Value;
            else
                oValue = Value;

            IDbDataParameter p;
            switch (DbServerType)
            {
                case DbServerType.SqlServer:
                    // No size is given to the constructor, so the provider takes the length from
                    // the value itself.
                    p = new OleDbParameter(Name, OleDbType.LongVarWChar);
                    p.Value = oValue;
                    break;
                case DbServerType.Oracle:
                    p = new OleDbParameter(Name, OleDbType.BSTR);
                    p.Value = oValue;
                    break;
                default:
                    throw new Exception(HRMSRuntime.FormatResourceString("DbServerType not supported"));
            }

            // The parameter keeps the constructor's default direction, since no direction is set
            // here.
            return p;
        }

        /// <summary>
        /// 创建一个 System.Byte[] 类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.Byte[] 的值</param>
        public static IDbDataParameter MakeLongVarBinaryInParam(string ParamName, byte[] value)
        {
            OleDbParameter parameter;
            // Null and zero-length arrays both become NULL with no size. Otherwise the size equals
            // the array length, so a 1024-byte array gives size 1024.
            if (value == null || value.Length == 0)
            {
                parameter = new OleDbParameter(ParamName, OleDbType.LongVarBinary);
                parameter.Value = DBNull.Value;
            }
            else
            {
                //采用最准确的二进制长度
                parameter = new OleDbParameter(ParamName, OleDbType.LongVarBinary, value.Length);
                parameter.Value = value;
            }

            // Set after both branches, so NULL and non-NULL parameters are Input alike.
            parameter.Direction = ParameterDirection.Input;

            return parameter;
        }

        /// <summary>
        /// Only null becomes DBNull; an empty string is kept. The length goes to the constructor as
        /// given, with no doubling for Oracle.
        /// </summary>
        public static IDbDataParameter MakeLongVarWCharInParam(string ParamName, string value, int length)
        {
            OleDbParameter parameter;

            object objValue;
            if (value == null)
                objValue = DBNull.Value;
            else
                objValue = value;

            parameter = new OleDbParameter(ParamName, OleDbType.LongVarWChar, length);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = objValue;
            return parameter;
        }

        /// <summary>
        /// Same as the overload with a length, but no size is set, so the provider infers it from
        /// the value.
        /// </summary>
        public static IDbDataParameter MakeLongVarWCharInParam(string ParamName, string value)
        {
            OleDbParameter parameter;

            object objValue;
            if (value == null)
                objValue = DBNull.Value;
            else
                objValue = value;

            parameter = new OleDbParameter(ParamName, OleDbType.LongVarWChar);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = objValue;
            return parameter;
         }

        /// <summary>
        /// 创建一个 System.String 类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.String 的值</param>
        public static IDbDataParameter MakeLongVarCharInParam(string ParamName, string value, int length)
        {
            OleDbParameter parameter;

            object objValue;
            // Builds a LongVarWChar parameter, the same type MakeLongVarWCharInParam uses, but
            // here the empty string becomes NULL as well as null.
            if (value == null || value == string.Empty)
                objValue = DBNull.Value;
            else
                objValue = value;

            parameter = new OleDbParameter(ParamName, OleDbType.LongVarWChar, length);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = objValue;
            return parameter;
        }

        /// <summary>
        /// 创建一个 System.String 类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.String 的值</param>
        public static IDbDataParameter MakeVarCharInParam(string ParamName, string value, int size)
        {
            // VarWChar with the given size on every server type; unlike MakeNVarCharInParam, the
            // size is not doubled for Oracle.
            object objValue;
            if (value == null)
                objValue = DBNull.Value;
            else
                objValue = value;

            return MakeOleDbParam(ParamName, OleDbType.VarWChar, size, ParameterDirection.Input, objValue);
        }

        /// <summary>
        /// 创建一个 System.Byte[] 类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.Byte[]的值</param>
        public static IDbDataParameter MakeBinaryInParam(string ParamName, byte[] value)
        {
            object objValue;
            // A null array and an empty array both become NULL.
            if (value == null || value.Length == 0 )
                objValue = DBNull.Value;
            else
                objValue = value;

            // The size is the array length, and null gives 0, which MakeOleDbParam treats as no
            // size. An empty array also has length 0, so both empty cases produce a NULL Binary
            // parameter without a size.
            return MakeOleDbParam(ParamName, OleDbType.Binary, value == null ? 0 : value.Length, ParameterDirection.Input, objValue);
        }

        
        /// <summary>
        /// Uses the size the caller passes instead of the array length; null and empty arrays
        /// become NULL.
        /// </summary>
        public static IDbDataParameter MakeVarBinaryInParam(string ParamName, byte[] value, int size)
        {
            object objValue;
            if (value == null || value.Length == 0)
                objValue = DBNull.Value;
            else
                objValue = value;

            return MakeOleDbParam(ParamName, OleDbType.VarBinary, size, ParameterDirection.Input, objValue);
        }


        /// <summary>
        /// Fixed-length WChar. As in MakeNVarCharInParam, Oracle gets twice the requested size, so
        /// size 10 becomes 20; other server types throw.
        /// </summary>
        public static IDbDataParameter MakeNCharInParam(string ParamName, string value, int size)
        {
            object objValue;
            if (value == null)
                objValue = DBNull.Value;
            else
                objValue = value;

            switch (DbServerType)
            {
                case DbServerType.SqlServer:
                    return MakeOleDbParam(ParamName, OleDbType.WChar, size, ParameterDirection.Input, objValue);
                case DbServerType.Oracle:
                    return MakeOleDbParam(ParamName, OleDbType.WChar, size * 2, ParameterDirection.Input, objValue);
                default:
                    throw new Exception(HRMSRuntime.FormatResourceString("DbServerType not supported"));
            }
        }
        /// <summary>
        /// WChar with the given size on every server type, with no server-type lookup and no
        /// doubling.
        /// </summary>
        public static IDbDataParameter MakeCharInParam(string ParamName, string value, int size)
        {
            object objValue;
            if (value == null)
                objValue = DBNull.Value;
            else
                objValue = value;

            return MakeOleDbParam(ParamName, OleDbType.WChar, size, ParameterDirection.Input, objValue);
        }


        /// <summary>
        /// 创建一个boolean类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">boolean的值</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeBitInParam(string ParamName, object value)
        {
            // The value may be null, DBNull or a Boolean. Any other type, including the integer 1
            // or the string "1", throws ArgumentException before any parameter is built.
            bool bDatabaseNull = false;
            bool bValue = true;

            bDatabaseNull = false;
            if (value == null || value is DBNull)
            {
                bDatabaseNull = true;
            }
            else if (value is System.Boolean)
            {
                bValue = (bool)value;
            }
            else
            {
                throw new ArgumentException("value");
            }

            IDbDataParameter param;
            switch (DbServerType)
            {
                // SqlServer gets a Boolean parameter of size 1.
                case DbServerType.SqlServer:
                    if (bDatabaseNull)
                    {
                        param = MakeOleDbParam(ParamName, OleDbType.Boolean, 1, ParameterDirection.Input, DBNull.Value);
                    }
                    else
                    {
                        param = MakeOleDbParam(ParamName, OleDbType.Boolean, 1, ParameterDirection.Input, bValue);
                    }
                    break;

                // Oracle gets a one-character Char parameter holding "1" or "0". GetBooleanValue
                // reads these same strings back as true and false.
                case DbServerType.Oracle:
                    if (bDatabaseNull)
                    {
                        param = MakeOleDbParam(ParamName, OleDbType.Char, 1, ParameterDirection.Input, DBNull.Value);
                    }
                    else
                    {
                        param = MakeOleDbParam(ParamName, OleDbType.Char, 1, ParameterDirection.Input, (bValue == true) ? "1" : "0");
                    }
                    break;
                default:
                    throw new Exception(HRMSRuntime.FormatResourceString("DbServerType not supported"));
            }

            return param;
        }

        /// <summary>
        /// 创建一个System.Byte类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.Byte的值</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeByteInParam(string ParamName, byte value)
        {
            // SqlServer gets TinyInt of size 1; Oracle widens to Integer of size 4; any other
            // server type throws.
            switch (DbServerType)
            {
                  
                case DbServerType.SqlServer:
                    return MakeOleDbParam(ParamName, OleDbType.TinyInt, 1, ParameterDirection.Input, value);
                case DbServerType.Oracle:
                    return MakeOleDbParam(ParamName, OleDbType.Integer, 4, ParameterDirection.Input, value);
                default:
                    throw new Exception(HRMSRuntime.FormatResourceString("DbServerType not supported"));
            }
        } 

       


        /// <summary>
        /// 创建一个System.Int16类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.Int16的值</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeInt16InParam(string ParamName, Int16 value)
        {
            // SqlServer gets SmallInt of size 2; Oracle widens to Integer of size 4; any other
            // server type throws.
            switch (DbServerType)
            {
                case DbServerType.SqlServer:
                    return MakeOleDbParam(ParamName, OleDbType.SmallInt, 2, ParameterDirection.Input, value);
                case DbServerType.Oracle:
                    return MakeOleDbParam(ParamName, OleDbType.Integer, 4, ParameterDirection.Input, value);
                default: 
                    throw new Exception(HRMSRuntime.FormatResourceString("DbServerType not supported"));
            }
        }

        /// <summary>
        /// 创建一个System.Int16类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeInt16InParam(string ParamName)
        {
            // Same types as the valued overload, with DBNull as the value.
            switch (DbServerType)
            {
                case DbServerType.SqlServer:
                    return MakeOleDbParam(ParamName, OleDbType.SmallInt, 2, ParameterDirection.Input, DBNull.Value);
                case DbServerType.Oracle:
                    return MakeOleDbParam(ParamName, OleDbType.Integer, 4, ParameterDirection.Input, DBNull.Value);
                default:
                    throw new Exception(HRMSRuntime.FormatResourceString("DbServerType not supported"));
            }
        }


        /// <summary>
        /// 创建一个System.Int32类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.Int32的值</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeInt32InParam(string ParamName, Int32 value)
        {
            // Int32 maps to Integer of size 4 for every server type, so no server-type lookup is
            // needed.
            return MakeOleDbParam(ParamName, OleDbType.Integer, 4, ParameterDirection.Input, value);
        }

        /// <summary>
        /// 创建一个System.Int32类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeInt32InParam(string ParamName)
        {
            // Sends NULL with the same Integer type and size.
            return MakeOleDbParam(ParamName, OleDbType.Integer, 4, ParameterDirection.Input, DBNull.Value);
        }

        /// <summary>
        /// 创建一个System.Int64类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.Int64的值</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeInt64InParam(string ParamName, Int64 value)
        {
            // An Int64 is sent as Decimal with size 8, and the value is converted to decimal
            // first. Decimal holds every long value exactly.
            return MakeOleDbParam(ParamName, OleDbType.Decimal, 8, ParameterDirection.Input, (decimal)value);
        }

        /// <summary>
        /// 创建一个System.Int64类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeInt64InParam(string ParamName)
        {
            return MakeOleDbParam(ParamName, OleDbType.Decimal, 8, ParameterDirection.Input, DBNull.Value);
        }

        /// <summary>
        /// 创建一个System.Decimal类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.Decimal的值</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeDecimalInParam(string ParamName, Decimal value)
        {
            // Decimal parameters use size 9 whether or not a value is given.
            return MakeOleDbParam(ParamName, OleDbType.Decimal, 9, ParameterDirection.Input, value);
        }

        /// <summary>
        /// 创建一个System.Decimal类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeDecimalInParam(string ParamName)
        {
            return MakeOleDbParam(ParamName, OleDbType.Decimal, 9, ParameterDirection.Input, DBNull.Value);
        }

        /// <summary>
        /// 创建一个System.Float类型的IN参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="value">System.Float的值</param>
        /// <returns>返回一个IDbDataParameter类型</returns>
        public static IDbDataParameter MakeFloatInParam(string ParamName, float value)
        {
            // A float is sent under OleDbType.Double with size 9.
            return MakeOleDbParam(ParamName, OleDbType.Double, 9, ParameterDirection.Input, value);
        }

   
        /// <summary>
        /// Private shortcut that fixes the direction to Input and otherwise behaves exactly like
        /// MakeOleDbParam.
        /// </summary>
        private static OleDbParameter MakeOleDbInParam(string ParamName, OleDbType DbType, Int32 Size, Object Value)
        {

            return MakeOleDbParam(ParamName, DbType, Size, ParameterDirection.Input, Value);
        }

        /// <summary>
        /// Central builder used by most helpers above. A positive Size goes to the constructor,
        /// while zero or negative leaves the size unset. Value is assigned in every case except an
        /// Output parameter with a null value, which keeps the provider default until execution
        /// fills it.
        /// </summary>
        public static OleDbParameter MakeOleDbParam(string ParamName, OleDbType DbType, Int32 Size, ParameterDirection Direction, Object Value)
        {
            OleDbParameter oleDbParam;

            if (Size > 0)
                oleDbParam = new OleDbParameter(ParamName, DbType, Size);
            else
                oleDbParam = new OleDbParameter(ParamName, DbType);

            oleDbParam.Direction = Direction;
            // The null check applies only to Output. InputOutput and ReturnValue parameters still
            // receive a null Value when one is passed.
            if (!(Direction == ParameterDirection.Output && Value == null))
                oleDbParam.Value = Value;

            return oleDbParam;
        }

        /// <summary>
        /// Private; the two table-driven MakeSqlParam builders go through it, so their parameters
        /// are always Input.
        /// </summary>
        private static OleDbParameter MakeSqlInParam(string paramName, OleDbType dbType, int size, object value)
        {

            return MakeSqlParam(paramName, dbType, size, ParameterDirection.Input, value);
        }

        /// <summary>
        /// Uses the same rules as MakeOleDbParam: a size only when positive, and no Value
        /// assignment for an Output parameter with a null value.
        /// </summary>
        public static OleDbParameter MakeSqlParam(string paramName, OleDbType dbType, int size, ParameterDirection direction, object value)
        {
            OleDbParameter parameter;

            if (size > 0)
                parameter = new OleDbParameter(paramName, dbType, size);
            else
                parameter = new OleDbParameter(paramName, dbType);

            parameter.Direction = direction;
            if (!(direction == ParameterDirection.Output && value == null))
                parameter.Value = value;

            return parameter;
        }

        // 根据参数信息构造参数
        public static OleDbParameter[] MakeSqlParam(DataTable parameterInfo)
        {
            // Builds parameters from the table alone: each row carries its own value in FValue,
            // and the other columns are read as in the Hashtable overload.
            int parametersCount;
            string sysName, paramType;
            int paramLength = 0;
            object paramValue;

            OleDbType paramOledbType = OleDbType.VarWChar;

            parametersCount = parameterInfo.Rows.Count;

            OleDbParameter[] sqlParams = new OleDbParameter[parametersCount];

            for (int k = 0; k < parametersCount; k++)
            {
                sysName = parameterInfo.Rows[k]["FSysName"].ToString().Trim();
                paramType = parameterInfo.Rows[k]["FDataType"].ToString().Trim();
                string sParamID = parameterInfo.Rows[k]["FParameterID"].ToString().Trim();

                // The cell is taken as stored, so an empty cell arrives as DBNull.Value rather
                // than null.
                paramValue = parameterInfo.Rows[k]["FValue"];

                // Uses the same exact, case-sensitive type names as the Hashtable overload; any
                // other type needs a numeric FLength.
                switch (paramType)
                {
                    case "int":
                        paramOledbType = OleDbType.Integer;
                        break;
                    case "decimal":
                        paramOledbType = OleDbType.Decimal;
                        break;
                    case "datetime":
                        paramOledbType = OleDbType.Date;
                        break;
                    case "bit":
                        paramOledbType = OleDbType.Boolean;
                        break;
                    default:
                        paramOledbType = OleDbType.VarWChar;
                        paramLength = Convert.ToInt32(parameterInfo.Rows[k]["FLength"].ToString().Trim());
                        break;
                }

                // Parameters are Input and keep row order, so the rows must be in the order the
                // command expects its placeholders.
                sqlParams[k] = MakeSqlInParam(sysName, paramOledbType, paramLength, paramValue);

            }

            return sqlParams;
        }


 



        #endregion


        #region Standard Value Get Functions

        /// <summary>
        /// Converts the empty markers used throughout this class into DBNull: null,
        /// DateTime.MinValue, Guid.Empty and the empty string. All other values pass through
        /// unchanged, including 0 and false.
        /// </summary>
        public static object GetNullValue(object obj)
        {
            if (obj == null)
                return DBNull.Value;

            if (obj is System.DateTime)
            {
                System.DateTime dt = (System.DateTime)obj;
                if (dt == DateTime.MinValue)
                    return DBNull.Value;
                else
                    return obj;
            }
            else if (obj is System.Guid)
            {
                // Rebuilds the Guid from its string form before comparing with Guid.Empty; the
                // result is the same as comparing the boxed Guid directly.
                if (new Guid(obj.ToString()) == Guid.Empty)
                    return DBNull.Value;
                else
                    return obj;
            }
            else if (obj is System.String)
            {
                if (obj.ToString() == string.Empty)
                    return DBNull.Value;
                else
                    return obj;
            }
            else
                return obj;
        }


        /// <summary>
        /// Only DBNull is turned into null; a null input also comes back as null.
        /// </summary>
        public static object GetValue(object inValue)
        {
            if (Convert.IsDBNull(inValue))
                return null;
            else
                return inValue;
        }

        /// <summary>
        /// Both DBNull and null give an empty string. Other values use their own ToString, so
        /// numbers and dates follow the current culture.
        /// </summary>
        public static string GetStringValue(object inValue)
        {
            if (Convert.IsDBNull(inValue) || (inValue == null))
                return string.Empty;
            else
                return inValue.ToString();
        }

        /// <summary>
        /// Same as the single-argument overload, but returns the caller's default for DBNull or
        /// null.
        /// </summary>
        public static string GetStringValue(object inValue, string defalutValue)
        {
            if (Convert.IsDBNull(inValue) || (inValue == null))
                return defalutValue;
            else
                return inValue.ToString();
        }


        /// <summary>
        /// DBNull gives null, and a null input also gives null. Any other value is cast to byte[],
        /// so a non-array value throws InvalidCastException.
        /// </summary>
        public static byte[] GetBinaryValue(object inValue)
        {
            if (Convert.IsDBNull(inValue))
                return null;
            else
                return (byte[])inValue;
        }


        /// <summary>
        /// Uses the overload without a default, so a DBNull input throws instead of yielding false.
        /// </summary>
        public static void GetValue(object inValue, out bool outValue)
        {
            outValue = GetBooleanValue(inValue);
        }

        /// <summary>
        /// Only DBNull is replaced by defaultValue; a null input is returned as null.
        /// </summary>
        public static object GetValue(object inValue, object defaultValue)
        {
            if (Convert.IsDBNull(inValue))
                return defaultValue;
            else
                return inValue;
        }

        /// <summary>
        /// Accepts long, decimal, int, short and string; anything else, DBNull included, throws.
        /// Decimals round to the nearest integer with halves to even, so 2.5 gives 2 and 3.5 gives
        /// 4. Strings are parsed with the current culture.
        /// </summary>
        public static Int64 GetInt64Value(object inValue)
        {
            if (inValue is System.Int64)
                return (Int64)inValue;
            else if (inValue is System.Decimal)
                return Convert.ToInt64((decimal)inValue);
            else if (inValue is System.Int32)
                return Convert.ToInt64((Int32)inValue);
            else if (inValue is System.Int16)
                return Convert.ToInt64((Int16)inValue);
            else if (inValue is System.String)
                return Convert.ToInt64(inValue.ToString());
            else
                throw new Exception("Can not Convert." + inValue.GetType().FullName + " long");
        }

        public static Int64 GetInt64Value(object inValue, long defaultValue)
        {
            // DBNull gives the caller's default; otherwise the same conversions as the
            // single-argument overload apply.
            if (Convert.IsDBNull(inValue))
                return defaultValue;
            else if (inValue is System.Int64)
                return (Int64)inValue;
            else if (inValue is System.Decimal)
                return Convert.ToInt64((decimal)inValue);
            else if (inValue is System.Int32)
                return Convert.ToInt64((Int32)inValue);
            else if (inValue is System.Int16)
                return Convert.ToInt64((Int16)inValue);
            else if (inValue is System.String)
                return Convert.ToInt64(inValue.ToString());
            else
                throw new Exception("Can not Convert." + inValue.GetType().FullName + " long");
        }

        /// <summary>
        /// 获取数值Int32的值对象
        /// </summary>
        /// <param name="inValue">数据库中对应的字段值</param>
        /// <returns>返回的Int32值</returns>
        public static Int32 GetInt32Value(object inValue)
        {
            // Tries int, then short, then string, then decimal, then DBNull, which yields 0, so
            // callers cannot tell NULL from a stored 0. Strings go through Int32.Parse, so "12.0"
            // throws FormatException. Decimals round halves to even: 7.5 gives 8 and 6.5 gives 6.
            if (inValue is System.Int32)
                return (Int32)inValue;
            else if (inValue is System.Int16)
                return Convert.ToInt32((Int16)inValue);
            else if (inValue is System.String)
            {
                return (Int32.Parse((string)inValue));          
            }
            else if (inValue is System.Decimal)
                return Convert.ToInt32(inValue);
            else if (inValue is System.DBNull)
                return 0;

            throw new Exception("Can not Convert." + inValue.GetType().FullName + " int");
        }

        public static int GetInt32Value(object inValue, int defaultValue)
        {
            // Both DBNull and null give defaultValue; other inputs convert as in the
            // single-argument overload.
            if (Convert.IsDBNull(inValue))
                return defaultValue;
            else if (inValue == null)
                return defaultValue;
            else if (inValue is System.Int32)
                return (Int32)inValue;
            else if (inValue is System.Int16)
                return Convert.ToInt32((Int16)inValue);
            else if (inValue is System.Decimal)
                return Convert.ToInt32(inValue);
            else if (inValue is System.String)
                return Int32.Parse((string)inValue);
            else
                throw new Exception("Can not Convert." + inValue.GetType().FullName + " int");
        }

        public static decimal GetDecimalValue(object inValue, decimal defaultValue)
        {
            // Accepts decimal, short, int and string; long or double values throw. Strings are
            // parsed with decimal.Parse under the current culture.
            if ((inValue == null) || Convert.IsDBNull(inValue))
                return defaultValue;
            else if (inValue is decimal)
                return (decimal)inValue;
            else if (inValue is short)
                return (decimal)(short)inValue;
            else if (inValue is int)
                return (decimal)(int)inValue;
            else if (inValue is string)
                return decimal.Parse((string)inValue);
            else
                throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }


        public static decimal GetDecimalValue(object inValue)
        {
            // Null and DBNull give 0; other inputs convert as in the overload with a default.
            if ((inValue == null) || Convert.IsDBNull(inValue))
                return 0;
            else if (inValue is decimal)
                return (decimal)inValue;
            else if (inValue is short)
                return (decimal)(short)inValue;
            else if (inValue is int)
                return (decimal)(int)inValue;
            else if (inValue is string)
                return decimal.Parse((string)inValue);
            else
                throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        public static float GetFloatValue(object inValue, float defaultValue)
        {
            // Null and DBNull give defaultValue; every other input is passed on to the
            // single-argument overload.
            if ((inValue == null) || Convert.IsDBNull(inValue))
                return defaultValue;
            else
                return GetFloatValue(inValue);
        }

        public static float GetFloatValue(object inValue)
        {
            // Accepts float, short, int, decimal and string; a double throws. A decimal is
            // narrowed to float, which keeps about seven significant digits, so 123456789m becomes
            // 123456792.
            if ((inValue == null) || Convert.IsDBNull(inValue))
                return 0;
            else if (inValue is float)
                return (float)inValue;
            else if (inValue is short)
                return (float)(short)inValue;
            else if (inValue is int)
                return (float)(int)inValue;
            else if (inValue is decimal)
                return (float)(decimal)inValue;
            else if (inValue is string)
                return float.Parse((string)inValue);
            else
                throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        public static byte GetByteValue(object inValue)
        {
            // Accepts byte, short, int and string. DBNull throws here; use the overload with a
            // default for nullable columns.
            if (inValue is byte)
                return (byte)inValue;
            else if (inValue is short)
                return (byte)(short)inValue;
            else if (inValue is int)
                return (byte)(int)inValue;
            else if (inValue is string)
                return byte.Parse((string)inValue);
            else
                throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        public static byte GetByteValue(object inValue, byte defaultValue)
        {
            // Null and DBNull give defaultValue; other inputs convert as in the single-argument
            // overload.
            if (inValue == null || Convert.IsDBNull(inValue))
                return defaultValue;
            else if (inValue is byte)
                return (byte)inValue;
            else if (inValue is short)
                return (byte)(short)inValue;
            else if (inValue is int)
                return (byte)(int)inValue;
            else if (inValue is string)
                return byte.Parse((string)inValue);
            else
                throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        public static Int16 GetInt16Value(object inValue)
        {
            // Accepts short, int and string; long, decimal and DBNull throw.
            if (inValue is System.Int16)
                return (short)inValue;
            else if (inValue is System.Int32)
                return (short)((int)inValue);
            else if (inValue is System.String)
                return short.Parse((string)inValue);
            else
                throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }
        public static Int16 GetInt16Value(object inValue, Int16 defaultValue)
        {
            // DBNull gives defaultValue; other inputs convert as in the single-argument overload.
            if (Convert.IsDBNull(inValue))
                return defaultValue;
            else if (inValue is System.Int16)
                return (short)inValue;
            else if (inValue is System.Int32)
                return (short)((int)inValue);
            else if (inValue is System.String)
                return short.Parse((string)inValue);
            else
                throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        public static void GetValue(DataRow dataRow, string columnName, out Guid outValue)
        {
            // The DataRow overloads look up the column by name, so a missing column throws
            // ArgumentException from the DataRow indexer. The cell then goes to the matching
            // Get*Value converter.
            outValue = GetGuidValue(dataRow[columnName]);
        }
        public static void GetValue(DataRow dataRow, string columnName, out string outValue)
        {
            outValue = GetStringValue(dataRow[columnName]);
        }
        public static void GetValue(DataRow dataRow, string columnName, out bool outValue)
        {
            // Has no default, so a NULL cell reaches GetBooleanValue and throws; nullable bit
            // columns need the overload that takes a default.
            outValue = GetBooleanValue(dataRow[columnName]);
        }
        public static void GetValue(DataRow dataRow, string columnName, out bool outValue, bool defaultValue)
        {
            outValue = GetBooleanValue(dataRow[columnName], defaultValue);
        }


        public static void GetValue(DataRow dataRow, string columnName, out DateTime outValue)
        {
            // A NULL cell becomes DateTime.MinValue.
            outValue = GetDateTimeValue(dataRow[columnName]);
        }


        public static void GetValue(DataRow dataRow, string columnName, out int outValue)
        {
            // A NULL cell becomes 0, because GetInt32Value maps DBNull to 0.
            outValue = GetInt32Value(dataRow[columnName]);
        }
        public static void GetValue(DataRow dataRow, string columnName, out decimal outValue)
        {
            // A NULL cell becomes 0.
            outValue = GetDecimalValue(dataRow[columnName]);
        }
        public static void GetValue(DataRow dataRow, string columnName, out float outValue)
        {
            // A NULL cell becomes 0.
            outValue = GetFloatValue(dataRow[columnName]);
        }

        public static void GetValue(DataRow dataRow, string columnName, out int outValue, int defaultValue)
        {
            // A NULL cell becomes defaultValue.
            outValue = GetInt32Value(dataRow[columnName], defaultValue);
        }

        public static Guid GetGuidValue(object inValue)
        {
            // DBNull and null give Guid.Empty. Strings are parsed by the Guid constructor, which
            // throws FormatException on malformed text. A byte array must be exactly 16 bytes, or
            // the Guid constructor throws ArgumentException.
            if (Convert.IsDBNull(inValue))
                return Guid.Empty;
            else if (inValue == null)
                return Guid.Empty;
            else if (inValue is System.Guid)
                return (Guid)inValue;
            else if (inValue is System.String)
                return new Guid((string)inValue);
            else if (inValue is System.Byte[])
                return new Guid((System.Byte[])inValue);
            else
                throw new Exception("Can not convert to Guid");
        }

        public static DateTime GetDateTimeValue(object inValue)
        {
            // DBNull gives DateTime.MinValue, the marker MakeDateTimeInParam turns back into NULL.
            // Strings are not parsed, and any non-DateTime value throws.
            if (Convert.IsDBNull(inValue))
                return DateTime.MinValue;
            else if (inValue is DateTime)
                return (DateTime)inValue;
            else
                throw new Exception("Can not Convert to DateTime");
        }

        public static DateTime GetDateTimeValue(object inValue, DateTime defaultValue)
        {
            // DBNull gives defaultValue; any non-DateTime value throws.
            if (Convert.IsDBNull(inValue))
                return defaultValue;
            else if (inValue is DateTime)
                return (DateTime)inValue;
            else
                throw new Exception("Can not Convert to DateTime");
        }

        public static bool GetBooleanValue(object inValue)
        {
            // Accepts bool, string, short and int. "0" and "1" are checked before bool.Parse,
            // which accepts "true" or "false" in any letter case. For short and int only 1 is
            // true, so 2 and -1 both give false. DBNull throws here.
            if (inValue is System.Boolean)
                return (bool)inValue;
            else if (inValue is System.String)
            {
                if ((string)inValue == "0")
                    return false;
                else if ((string)inValue == "1")
                    return true;
                else
                    return bool.Parse((string)inValue);
            }
            else if (inValue is System.Int16)
                return (bool)(((short)inValue == 1) ? true : false);
            else if (inValue is System.Int32)
                return (bool)(((int)inValue == 1) ? true : false);
            else
                throw new Exception("Can not convert to Boolean," + inValue.GetType().ToString());
        }

        public static bool GetBooleanValue(object inValue, bool defaultValue)
        {
            // DBNull and null give defaultValue. The type checks run in a different order than in
            // the single-argument overload, but each type converts the same way.
            if (Convert.IsDBNull(inValue))
                return defaultValue;
            else if (inValue == null)
                return defaultValue;
            else if (inValue is System.Boolean)
                return (bool)inValue;
            else if (inValue is System.Int16)
                return (bool)(((short)inValue == 1) ? true : false);
            else if (inValue is System.Int32)
                return (bool)(((int)inValue == 1) ? true : false);
            else if (inValue is System.String)
            {
                if ((string)inValue == "0")
                    return false;
                else if ((string)inValue == "1")
                    return true;
                else
                    return bool.Parse((string)inValue);
            }
            else
                throw new Exception("Can not convert to Boolean," + inValue.GetType().ToString());
        }

        public static string FormatToString(DateTime value)
        {
            // MinValue gives an empty string. Other values use the invariant culture's general
            // pattern, month/day/year followed by 24-hour time, so the text does not depend on the
            // machine's culture.
            if (value == DateTime.MinValue)
                return string.Empty;
            else
                return value.ToString(System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        public static string FormatToString(Guid value)
        {
            // Guid.Empty gives an empty string. Other values use the default hyphenated form of 32
            // hex digits.
            if (value == Guid.Empty)
                return string.Empty;
            else
                return value.ToString();
        }

        public static string FormatToString(object value)
        {
            // DBNull and null give an empty string. DateTime and Guid go through the typed
            // overloads, so their markers also become empty. Int, short, long and decimal use
            // invariant formatting, so 1234.5m gives "1234.5" on any machine. Other types, such as
            // double, fall back to their own culture-dependent ToString.
            if (Convert.IsDBNull(value))
                return string.Empty;
            else if (value == null)
                return string.Empty;
            else if (value is DateTime)
                return FormatToString((DateTime)value);
            else if (value is int)
                return ((int)value).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            else if (value is short)
                return ((short)value).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            else if (value is long)
                return ((long)value).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            else if (value is decimal)
                return ((decimal)value).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            else if (value is string)
                return ((string)value).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
            else if (value is Guid)
                return FormatToString((Guid)value);

            return value.ToString();
        }

        #endregion

        #region Listing and Paging

        /// <summary>
        /// Opens a fresh read-committed connection through GetConnection and returns a reader
        /// created with CommandBehavior.CloseConnection. Closing the reader then closes the
        /// connection, so the caller must close or dispose the reader. On any failure the
        /// connection is disposed and the original exception rethrown.
        /// </summary>
        public static void RunSelectCommand(string commandString, out IDataReader datareader)
        {
            OleDbConnection oleDbConn = GetConnection();

            OleDbCommand oleDbComm;
            try
            {
                oleDbComm = new OleDbCommand(commandString, oleDbConn);
                // Zero means no time limit, so long queries are never cut off by the provider.
                oleDbComm.CommandTimeout = 0;
                // GetConnection already returns an open connection, so this check normally finds
                // it open and skips Open.
                if (oleDbComm.Connection.State != ConnectionState.Open)
                    oleDbComm.Connection.Open();
                datareader = oleDbComm.ExecuteReader(CommandBehavior.CloseConnection);
                // Only the command is disposed; the connection stays open for the reader and
                // closes when the reader does.
                oleDbComm.Dispose();
            }
            catch
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
                throw;
            }


        }


        /// <summary>
        /// Same as the read-committed overload, except the isolation level comes from
        /// GetConnection(isolation).
        /// </summary>
        public static void RunSelectCommand(string commandString, Isolation isolation, out IDataReader datareader)
        {
            OleDbConnection oleDbConn = GetConnection(isolation);

            OleDbCommand oleDbComm;
            try
            {
                oleDbComm = new OleDbCommand(commandString, oleDbConn);
                oleDbComm.CommandTimeout = 0;
                if (oleDbComm.Connection.State != ConnectionState.Open)
                    oleDbComm.Connection.Open();
                datareader = oleDbComm.ExecuteReader(CommandBehavior.CloseConnection);
                oleDbComm.Dispose();
            }
            catch
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Parameters are added in array order, and a null array adds none; otherwise this behaves
        /// like the parameterless reader overload.
        /// </summary>
        public static void RunSelectCommand(string commandString, out IDataReader datareader, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection();

            OleDbCommand oleDbComm;
            try
            {
                oleDbComm = new OleDbCommand(commandString, oleDbConn);
                oleDbComm.CommandTimeout = 0;
                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbComm.Parameters.Add(p);

                if (oleDbComm.Connection.State != ConnectionState.Open)
                    oleDbComm.Connection.Open();
                datareader = oleDbComm.ExecuteReader(CommandBehavior.CloseConnection);

                oleDbComm.Dispose();
            }
            catch
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
                throw;
            }


        }

        /// <summary>
        /// Combines the chosen isolation level with parameters added in array order.
        /// </summary>
        public static void RunSelectCommand(string commandString, Isolation isolation, out IDataReader datareader, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection(isolation);

            OleDbCommand oleDbComm;
            try
            {
                oleDbComm = new OleDbCommand(commandString, oleDbConn);
                oleDbComm.CommandTimeout = 0;
                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbComm.Parameters.Add(p);

                if (oleDbComm.Connection.State != ConnectionState.Open)
                    oleDbComm.Connection.Open();
                datareader = oleDbComm.ExecuteReader(CommandBehavior.CloseConnection);

                oleDbComm.Dispose();
            }
            catch
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
                throw;
            }
        }



        /// <summary>
        /// Fill loads every row into a new DataSet on a fresh read-committed connection, and only
        /// the first table is returned. Fill errors are rethrown as an Exception whose message is
        /// the command text and whose inner exception is the original. The finally block disposes
        /// the connection on success and on failure.
        /// </summary>
        public static void RunSelectCommand(string commandString, out DataTable dataTable, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection();

            OleDbDataAdapter oleDbAdapter;
            DataSet dataSet;
            try
            {
                oleDbAdapter = new OleDbDataAdapter(commandString, oleDbConn);

                oleDbAdapter.SelectCommand.CommandTimeout = 0;

                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbAdapter.SelectCommand.Parameters.Add(p);

                dataSet = new DataSet();
                try
                {
                    // Fill leaves an already open connection open, which is why the finally block
                    // below must dispose it.
                    oleDbAdapter.Fill(dataSet);
                    dataTable = dataSet.Tables[0];
                }
                catch (Exception appEx)
                {
                    throw new Exception(commandString, appEx);
                }
            }
            finally
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
            }

        }

        /// <summary>
        /// Same as the DataTable overload, with the isolation level passed to GetConnection.
        /// </summary>
        public static void RunSelectCommand(string commandString, Isolation isolation, out DataTable dataTable, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection(isolation);

            OleDbDataAdapter oleDbAdapter;
            DataSet dataSet;
            try
            {
                oleDbAdapter = new OleDbDataAdapter(commandString, oleDbConn);

                oleDbAdapter.SelectCommand.CommandTimeout = 0;

                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbAdapter.SelectCommand.Parameters.Add(p);

                dataSet = new DataSet();
                try
                {
                    oleDbAdapter.Fill(dataSet);
                    dataTable = dataSet.Tables[0];
                }
                catch (Exception appEx)
                {
                    throw new Exception(commandString, appEx);
                }
            }
            finally
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
            }
        }

        /// <summary>
        /// Uses the caller's connection string instead of the HRMSRuntime setting; the session is
        /// still set to read committed.
        /// </summary>
        public static void RunSelectCommand(string commandString, string connectionString, out DataTable dataTable, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection(connectionString);

            OleDbDataAdapter oleDbAdapter;
            DataSet dataSet;
            try
            {
                oleDbAdapter = new OleDbDataAdapter(commandString, oleDbConn);

                oleDbAdapter.SelectCommand.CommandTimeout = 0;

                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbAdapter.SelectCommand.Parameters.Add(p);

                dataSet = new DataSet();
                try
                {
                    oleDbAdapter.Fill(dataSet);
                    dataTable = dataSet.Tables[0];
                }
                catch (Exception appEx)
                {
                    throw new Exception(commandString, appEx);
                }
            }
            finally
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
            }
        }

        /// <summary>
        /// Uses both the caller's connection string and the chosen isolation level.
        /// </summary>
        public static void RunSelectCommand(string commandString, Isolation isolation, string connectionString, out DataTable dataTable, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection(connectionString, isolation);

            OleDbDataAdapter oleDbAdapter;
            DataSet dataSet;
            try
            {
                oleDbAdapter = new OleDbDataAdapter(commandString, oleDbConn);

                oleDbAdapter.SelectCommand.CommandTimeout = 0;

                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbAdapter.SelectCommand.Parameters.Add(p);

                dataSet = new DataSet();
                try
                {
                    oleDbAdapter.Fill(dataSet);
                    dataTable = dataSet.Tables[0];
                }
                catch (Exception appEx)
                {
                    throw new Exception(commandString, appEx);
                }
            }
            finally
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
            }
        }

        #endregion

        #region Manipulating

        /// <summary>
        /// Runs the command through the counting overload and discards the count.
        /// </summary>
        public static void RunCommand(string commandString, params IDbDataParameter[] prams)
        {
            int affactedCount;
            RunCommand(commandString, out affactedCount, prams);
        }

        //传出参数affactedCount 返回受影响的数据条数
        public static void RunCommand(string commandString, out int affactedCount, params IDbDataParameter[] prams)
        {
            // Executes a non-query on a fresh read-committed connection. Exceptions propagate
            // unwrapped, and the finally block disposes the connection in every case.
            OleDbConnection oleDbConn = GetConnection();

            OleDbCommand oleDbComm;
            try
            {
                oleDbComm = new OleDbCommand(commandString, oleDbConn);
                oleDbComm.CommandTimeout = 0;
                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbComm.Parameters.Add(p);

                if (oleDbComm.Connection.State != ConnectionState.Open)
                    oleDbComm.Connection.Open();

                // ExecuteNonQuery returns the rows changed by INSERT, UPDATE or DELETE, and -1 for
                // other statements.
                affactedCount = oleDbComm.ExecuteNonQuery();


                // Closes explicitly on success; the Dispose in the finally block also covers the
                // failure path.
                oleDbComm.Connection.Close();

                oleDbComm.Dispose();
            }
            finally
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
            }




        }

        /// <summary>
        /// Uses the caller's connection string; no row count is returned.
        /// </summary>
        public static void RunCommand(string commandString, string connectionString, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection(connectionString);

            OleDbCommand oleDbComm;
            try
            {
                oleDbComm = new OleDbCommand(commandString, oleDbConn);
                oleDbComm.CommandTimeout = 0;
                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbComm.Parameters.Add(p);

                if (oleDbComm.Connection.State != ConnectionState.Open)
                    oleDbComm.Connection.Open();
                oleDbComm.ExecuteNonQuery();

                oleDbComm.Dispose();
            }
            finally
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
            }
        }

        /// <summary>
        /// Returns the first column of the first row, null when there are no rows, and DBNull when
        /// that cell is NULL. The return value is taken before the finally block disposes the
        /// connection.
        /// </summary>
        public static object RunScalarCommand(string commandString, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection();

            OleDbCommand oleDbComm;
            try
            {
                oleDbComm = new OleDbCommand(commandString, oleDbConn);
                oleDbComm.CommandTimeout = 0;
                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbComm.Parameters.Add(p);

                if (oleDbComm.Connection.State != ConnectionState.Open)
                    oleDbComm.Connection.Open();
                return oleDbComm.ExecuteScalar();


            }
            finally
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
            }
        }

        /// <summary>
        /// Same as the default scalar overload, with the chosen isolation level.
        /// </summary>
        public static object RunScalarCommand(string commandString, Isolation isolation, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection(isolation);

            OleDbCommand oleDbComm;
            try
            {
                oleDbComm = new OleDbCommand(commandString, oleDbConn);
                oleDbComm.CommandTimeout = 0;
                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbComm.Parameters.Add(p);

                if (oleDbComm.Connection.State != ConnectionState.Open)
                    oleDbComm.Connection.Open();
                return oleDbComm.ExecuteScalar();


            }
            finally
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
            }
        }

        /// <summary>
        /// Same as the default scalar overload, on the caller's connection string with read
        /// committed.
        /// </summary>
        public static object RunScalarCommand(string commandString, string connectionString, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection(connectionString);

            OleDbCommand oleDbComm;
            try
            {
                oleDbComm = new OleDbCommand(commandString, oleDbConn);
                oleDbComm.CommandTimeout = 0;
                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbComm.Parameters.Add(p);

                if (oleDbComm.Connection.State != ConnectionState.Open)
                    oleDbComm.Connection.Open();
                return oleDbComm.ExecuteScalar();


            }
            finally
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
            }
        }

        /// <summary>
        /// Same as the default scalar overload, on the caller's connection string with the chosen
        /// isolation level.
        /// </summary>
        public static object RunScalarCommand(string commandString, Isolation isolation, string connectionString, params IDbDataParameter[] prams)
        {
            OleDbConnection oleDbConn = GetConnection(connectionString, isolation);

            OleDbCommand oleDbComm;
            try
            {
                oleDbComm = new OleDbCommand(commandString, oleDbConn);
                oleDbComm.CommandTimeout = 0;
                if (prams != null)
                    foreach (IDbDataParameter p in prams)
                        oleDbComm.Parameters.Add(p);

                if (oleDbComm.Connection.State != ConnectionState.Open)
                    oleDbComm.Connection.Open();
                return oleDbComm.ExecuteScalar();


            }
            finally
            {
                if (oleDbConn != null)
                    oleDbConn.Dispose();
            }
        }

        #endregion

        #region connection
        /// <summary>
        /// GetConnection runs one of these statements on every new connection. They are public
        /// static fields read on each call, so assigning them changes what later connections run.
        /// </summary>
        public static string SET_ISOLATION_SQL = "SET TRANSACTION ISOLATION LEVEL READ COMMITTED";
        public static string SET_ISOLATION_SQL_UNCOMMITTED = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED";
        /// <summary>
        /// Returns an open connection built from the HRMSRuntime connection string, with the
        /// session already set to read committed. The caller owns it and must dispose it.
        /// </summary>
        public static OleDbConnection GetConnection()
        {
            OleDbConnection oleDbConn = new OleDbConnection(ConnectionString);
            


            // The helper command shares the connection, so opening it through command.Connection
            // opens oleDbConn itself.
            IDbCommand command = new OleDbCommand(SET_ISOLATION_SQL, oleDbConn);
            command.CommandTimeout = 0;
            command.Connection.Open();
            command.ExecuteNonQuery();

            return oleDbConn;
        }

        /// <summary>
        /// Isolation.READUNCOMMITTED selects the uncommitted statement; every other Isolation value
        /// falls back to read committed.
        /// </summary>
        public static OleDbConnection GetConnection(Isolation isolation)
        {
            OleDbConnection oleDbConn = new OleDbConnection(ConnectionString);

            IDbCommand command; 

            switch(isolation)
            {
                case Isolation.READUNCOMMITTED: command = new OleDbCommand(SET_ISOLATION_SQL_UNCOMMITTED, oleDbConn);break;
                default : command = new OleDbCommand(SET_ISOLATION_SQL, oleDbConn);break;
            }
            command.CommandTimeout = 0;
            command.Connection.Open();
            command.ExecuteNonQuery();

            return oleDbConn;
        }

        /// <summary>
        /// Same choice of isolation statement as the overload above, on a connection built from the
        /// caller's string.
        /// </summary>
        public static OleDbConnection GetConnection(string connectionString, Isolation isolation)
        {
            OleDbConnection oleDbConn = new OleDbConnection(connectionString);
            
            IDbCommand command;

            switch (isolation)
            {
                case Isolation.READUNCOMMITTED: command = new OleDbCommand(SET_ISOLATION_SQL_UNCOMMITTED, oleDbConn); break;
                default: command = new OleDbCommand(SET_ISOLATION_SQL, oleDbConn); break;
            }
            command.CommandTimeout = 0;
            command.Connection.Open();
            command.ExecuteNonQuery();

            return oleDbConn;
        }



        /// <summary>
        /// Read committed on a connection built from the caller's string.
        /// </summary>
        public static OleDbConnection GetConnection(string connectionString)
        {
            OleDbConnection oleDbConn = new OleDbConnection(connectionString);

            IDbCommand command = new OleDbCommand(SET_ISOLATION_SQL, oleDbConn);
            command.CommandTimeout = 0;
            command.Connection.Open();
            command.ExecuteNonQuery();

            return oleDbConn;
        }



        #endregion

        /// <summary>
        /// Read from HRMSRuntime.DbSetting on every access and not cached here, so a settings
        /// change applies to the next connection.
        /// </summary>
        public static string ConnectionString
        {
            get { return HRMSRuntime.DbSetting.ConnectionString; }
        }

        /// <summary>
        /// Read on each call by the type-dependent parameter builders, which handle only SqlServer
        /// and Oracle.
        /// </summary>
        public static DbServerType DbServerType
        {
            get { return HRMSRuntime.DbSetting.DbServerType; }
        }

        #region 执行本地存储过程
        /// <summary>
        /// Runs a parameterless stored procedure on a fresh read-committed connection. The Dispose
        /// in the finally block and the one from using both run, and a second Dispose has no
        /// further effect.
        /// </summary>
        public static void RunStoredProcedure(string procName)
        {
            using (OleDbConnection conn = GetConnection())
            {
                try
                {
                    IDbCommand storedProcedure = conn.CreateCommand();
                    storedProcedure.CommandText = procName;
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    storedProcedure.CommandTimeout = 0;
                    storedProcedure.ExecuteNonQuery();
                    storedProcedure.Dispose();
                }
                catch (Exception e)
                {
                    // The new exception's message is the procedure name, a colon and the original
                    // message. The original is not attached as an inner exception.
                    throw new Exception(procName + ":" + e.Message);
                }
                finally
                {
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Same as the parameterless overload, on the caller's connection string.
        /// </summary>
        public static void RunStoredProcedure(string procName, string connString)
        {
            using (OleDbConnection conn = GetConnection(connString))
            {
                try
                {
                    IDbCommand storedProcedure = conn.CreateCommand();
                    storedProcedure.CommandText = procName;
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    storedProcedure.CommandTimeout = 0;
                    storedProcedure.ExecuteNonQuery();
                    storedProcedure.Dispose();
                }
                catch (Exception e)
                {
                    throw new Exception(procName + ":" + e.Message);
                }
                finally
                {
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Parameters are added in array order; OleDb binds stored procedure parameters by
        /// position, so that order must match the procedure's declaration.
        /// </summary>
        public static void RunStoredProcedure(string procName, params IDbDataParameter[] paramsArray)
        {
            using (OleDbConnection conn = GetConnection())
            {
                try
                {
                    IDbCommand storedProcedure = conn.CreateCommand();
                    storedProcedure.CommandText = procName;
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    storedProcedure.CommandTimeout = 0;
                    foreach (IDataParameter p in paramsArray)
                    {
                        storedProcedure.Parameters.Add(p);
                    }
                    storedProcedure.ExecuteNonQuery();
                    storedProcedure.Dispose();
                }
                catch (Exception e)
                {
                    throw new Exception(procName + ":" + e.Message);
                }
                finally
                {
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Same as the parameter overload, on the caller's connection string.
        /// </summary>
        public static void RunStoredProcedure(string procName, string connString, params IDbDataParameter[] paramsArray)
        {
            using (OleDbConnection conn = GetConnection(connString))
            {
                try
                {
                    IDbCommand storedProcedure = conn.CreateCommand();
                    storedProcedure.CommandText = procName;
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    storedProcedure.CommandTimeout = 0;
                    foreach (IDataParameter p in paramsArray)
                    {
                        storedProcedure.Parameters.Add(p);
                    }
                    storedProcedure.ExecuteNonQuery();
                    storedProcedure.Dispose();
                }
                catch (Exception e)
                {
                    throw new Exception(procName + ":" + e.Message);
                }
                finally
                {
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs the procedure and returns its first result set as a DataTable; errors are rethrown
        /// with the procedure name prefixed.
        /// </summary>
        public static void RunStoredProcedure(string procName, out DataTable dataTable)
        {
            OleDbDataAdapter oleDapt;
            DataSet dataSet;

            using (OleDbConnection conn = GetConnection())
            {
                try
                {
                    dataSet = new DataSet();

                    IDbCommand storedProcedure = conn.CreateCommand();
                    storedProcedure.CommandText = procName;
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    storedProcedure.CommandTimeout = 0;
                    // The adapter uses the procedure command as its SelectCommand, and Fill runs
                    // it on the already open connection.
                    oleDapt = new OleDbDataAdapter((OleDbCommand)storedProcedure);
                    oleDapt.Fill(dataSet);
                    oleDapt.Dispose();
                    storedProcedure.Dispose();
                    // Only the first table is returned; any further result sets are loaded into
                    // the DataSet and then dropped.
                    dataTable = dataSet.Tables[0];
                }
                catch (Exception e)
                {
                    throw new Exception(procName + ":" + e.Message);
                }
                finally
                {
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Same as the overload above, on the caller's connection string.
        /// </summary>
        public static void RunStoredProcedure(string procName, string connString, out DataTable dataTable)
        {
            OleDbDataAdapter oleDapt;
            DataSet dataSet;

            using (OleDbConnection conn = GetConnection(connString))
            {
                try
                {
                    dataSet = new DataSet();

                    IDbCommand storedProcedure = conn.CreateCommand();
                    storedProcedure.CommandText = procName;
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    storedProcedure.CommandTimeout = 0;
                    oleDapt = new OleDbDataAdapter((OleDbCommand)storedProcedure);
                    oleDapt.Fill(dataSet);
                    oleDapt.Dispose();
                    storedProcedure.Dispose();
                    dataTable = dataSet.Tables[0];
                }
                catch (Exception e)
                {
                    throw new Exception(procName + ":" + e.Message);
                }
                finally
                {
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Fills a DataTable from a procedure whose parameters are added in array order.
        /// </summary>
        public static void RunStoredProcedure(string procName, out DataTable dataTable, params IDbDataParameter[] paramsArray)
        {
            OleDbDataAdapter oleDapt;
            DataSet dataSet;
            using (OleDbConnection conn = GetConnection())
            {
                try
                {
                    dataSet = new DataSet();

                    IDbCommand storedProcedure = conn.CreateCommand();
                    storedProcedure.CommandText = procName;
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    storedProcedure.CommandTimeout = 0;
                    foreach (IDataParameter p in paramsArray)
                    {

                        storedProcedure.Parameters.Add(p);
                    }
                    oleDapt = new OleDbDataAdapter((OleDbCommand)storedProcedure);
                    oleDapt.Fill(dataSet);
                    oleDapt.Dispose();
                    storedProcedure.Dispose();
                    dataTable = dataSet.Tables[0];
                }
                catch (Exception e)
                {
                    throw new Exception(procName + ":" + e.Message);
                }
                finally
                {
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Same as the overload above, with the chosen isolation level.
        /// </summary>
        public static void RunStoredProcedure(string procName, Isolation isolation, out DataTable dataTable, params IDbDataParameter[] paramsArray)
        {
            OleDbDataAdapter oleDapt;
            DataSet dataSet;
            using (OleDbConnection conn = GetConnection(isolation))
            {
                try
                {
                    dataSet = new DataSet();

                    IDbCommand storedProcedure = conn.CreateCommand();
                    storedProcedure.CommandText = procName;
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    storedProcedure.CommandTimeout = 0;
                    foreach (IDataParameter p in paramsArray)
                    {

                        storedProcedure.Parameters.Add(p);
                    }
                    oleDapt = new OleDbDataAdapter((OleDbCommand)storedProcedure);
                    oleDapt.Fill(dataSet);
                    oleDapt.Dispose();
                    storedProcedure.Dispose();
                    dataTable = dataSet.Tables[0];
                }
                catch (Exception e)
                {
                    throw new Exception(procName + ":" + e.Message);
                }
                finally
                {
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Same as the parameter overload, on the caller's connection string.
        /// </summary>
        public static void RunStoredProcedure(string procName, string connString, out DataTable dataTable, params IDbDataParameter[] paramsArray)
        {
            OleDbDataAdapter oleDapt;
            DataSet dataSet;
            using (OleDbConnection conn = GetConnection(connString))
            {
                try
                {
                    dataSet = new DataSet();

                    IDbCommand storedProcedure = conn.CreateCommand();
                    storedProcedure.CommandText = procName;
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    storedProcedure.CommandTimeout = 0;
                    foreach (IDataParameter p in paramsArray)
                    {

                        storedProcedure.Parameters.Add(p);
                    }
                    oleDapt = new OleDbDataAdapter((OleDbCommand)storedProcedure);
                    oleDapt.Fill(dataSet);
                    oleDapt.Dispose();
                    storedProcedure.Dispose();
                    dataTable = dataSet.Tables[0];
                }
                catch (Exception e)
                {
                    throw new Exception(procName + ":" + e.Message);
                }
                finally
                {
                    conn.Dispose();
                }
            }
        }


        #endregion


        /// <summary>
        /// Accepts only an OleDbCommand; any other IDbCommand, or null, makes the as-cast yield
        /// null and throws ArgumentException.
        /// </summary>
        public static DbDataAdapter GetDataAdapter(IDbCommand selectCommand)
        {
            OleDbCommand cmd = selectCommand as OleDbCommand;
            if (cmd == null)
                throw new ArgumentException();
            return new OleDbDataAdapter(cmd);
        }

        /// <summary>
        /// Wraps the given adapter in the command builder type from Common.CommandBuilder.
        /// </summary>
        public static Common.CommandBuilder.ICommandBuilder GetCommandBuilder(DbDataAdapter adapter)
        {
            return new Common.CommandBuilder.OleDbCommandBuilder(adapter);
        }

        /// <summary>
        /// 根据编码表，将一个字符串转成UTF8编码
        /// </summary>
        public static string ConverToUTF8(string s)
        {
            // Characters up to 255 are copied as they are; every higher character is replaced by
            // its UTF-8 bytes, each written as a percent sign and hex digits.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                // Characters 128 to 255 and characters such as '%' or space are also copied
                // without escaping.
                if (c >= 0 && c <= 255)
                {
                    sb.Append(c);
                }
                else
                {
                    byte[] b;
                    // For example, the character U+4E2D encodes to the three bytes E4, B8 and AD
                    // and is appended as "%E4%B8%AD".
                    b = System.Text.Encoding.UTF8.GetBytes(c.ToString());
                    for (int j = 0; j < b.Length; j++)
                    {
                        int k = b[j];
                        if (k < 0)
                            k += 256;
                        // "X" gives upper-case hex without padding. Every byte here is at least
                        // 0x80, so each one is written as exactly two digits.
                        sb.Append("%" + k.ToString("X"));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 根据精度重写value值
        /// </summary>
        /// <remarks>为了解决银行本位币舍入问题在分录重新计算金额时，需要重写下value值。</remarks>
        public static decimal KDRound(decimal oldValue, int index)
        {
            // For example, 2.345 with index 2 has three decimal places, so it becomes 2.3451 and
            // rounds to 2.35; Math.Round alone would round that half to even and give 2.34.
            try
            {
                // ToString uses the current culture, so the padded path is taken only when the
                // decimal separator shows as '.'. Otherwise, and when the padded string fails to
                // parse, the value goes to Math.Round alone, with halves rounding to even.
                // 小数位数不多于 index 时不补 1：补上的 1 会留在结果里（2.3 取两位会得 2.31）。
                string strValue = oldValue.ToString();
                // The decimal count is the length after the dot: for "2.345" it is 5 minus 1 minus
                // 1, which gives 3.
                if (strValue.IndexOf(".") >= 0 && strValue.Length - strValue.IndexOf(".") - 1 > index)
                {
                    // decimal.Parse also uses the current culture, so it reads the padded string
                    // the same way ToString wrote it.
                    decimal newValue = decimal.Parse(strValue + "1");
                    return Math.Round(newValue, index);
                }
                else
                {
                    return Math.Round(oldValue, index);
                }
            }
            catch
            {
                // Math.Round accepts index only from 0 to 28. Outside that range the call in the
                // try throws, and this same call throws again, so the error reaches the caller.
                return Math.Round(oldValue, index);
            }
        }
	}
}
