/*
 * Wraps one row with columns FHisFieldID, FID, FRelationID, FBusiFieldID and FRemark, and loads,
 * saves and deletes it through HistoryRelationDetailDB. Loading reads a row into private fields.
 * The row comes by primary key or from the caller, and DBNull becomes Guid.Empty or an empty
 * string. Saving writes the fields back through CopyTo, which turns those same empty values into
 * DBNull, so an empty field round-trips as a database null. Save chooses insert or update from
 * _isNullInstance, which the chosen constructor sets and the first insert clears. The static
 * helpers convert raw column values to typed values and back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.K3.HR.DataAccess;
using System.Collections;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class HistoryRelationDetail
    {
        /// <summary>
        /// Holds the row this instance was loaded from or last inserted. DoUpdate writes the fields
        /// into it and saves the table that owns it. It stays null for a parameterless-constructor
        /// instance until its first Save.
        /// </summary>
        private System.Data.DataRow _valueCache;
        /// <summary>
        /// True only for instances from the parameterless constructor that have not been saved yet.
        /// </summary>
        private bool _isNullInstance;

        private System.Guid _hisFieldID;
        private System.Guid _id;
        private System.Guid _relationID;
        private System.Guid _busiFieldID;
        private System.String _remark;

        /// <summary>
        /// Null Constructor.
        /// </summary>
        public HistoryRelationDetail()
        {
            _isNullInstance = true;
        }

        /// <summary>
        /// Primary Key Constructor.
        /// </summary>
        public HistoryRelationDetail(System.Guid id)
        {
            _isNullInstance = false;
            // A key with no matching row throws, so a constructed instance always has a cached
            // row.
            this.Initialize(id);
        }

        /// <summary>
        /// Database Row Constructor.
        /// </summary>
        public HistoryRelationDetail(System.Data.DataRow row)
        {
            _isNullInstance = false;
            // The caller's row object itself is kept, so later saves write into that row and its
            // table.
            _valueCache = row;
            Initialize(_valueCache);
        }

        private void Initialize(System.Guid id)
        {
            System.Data.DataTable aTable = HistoryRelationDetailDB.Instance.GetEntity(id);
            // An unknown key throws ArgumentNullException rather than giving an empty instance. If
            // several rows come back, only the first is used.
            if (aTable.Rows.Count == 0)
            {
                throw new System.ArgumentNullException();
            }
            _valueCache = aTable.Rows[0];
            Initialize(_valueCache);
        }

        private void Initialize(System.Data.DataRow row)
        {
            // Each column goes through GetGuidValue or GetStringValue, so DBNull becomes
            // Guid.Empty or an empty string. A column missing from the row makes the DataRow
            // indexer throw ArgumentException.
            _hisFieldID = HistoryRelationDetail.GetGuidValue(row["FHisFieldID"]);

            _id = HistoryRelationDetail.GetGuidValue(row["FID"]);

            _relationID = HistoryRelationDetail.GetGuidValue(row["FRelationID"]);

            _busiFieldID = HistoryRelationDetail.GetGuidValue(row["FBusiFieldID"]);


            _remark = HistoryRelationDetail.GetStringValue(row["FRemark"]);

        }

        /// <summary>
        /// 历史字段主ID
        /// </summary>
        public System.Guid HisFieldID
        {
            get { return _hisFieldID; }
            set { _hisFieldID = value; }

        }

        /// <summary>
        /// 单据分录内码
        /// </summary>
        public System.Guid ID
        {
            get { return _id; }
            set { _id = value; }

        }

        /// <summary>
        /// 关联业务主数据ID
        /// </summary>
        public System.Guid RelationID
        {
            get { return _relationID; }
            set { _relationID = value; }

        }

        /// <summary>
        /// 业务字段
        /// </summary>
        public System.Guid BusiFieldID
        {
            get { return _busiFieldID; }
            set { _busiFieldID = value; }

        }

        /// <summary>
        /// 备注
        /// </summary>
        public System.String Remark
        {
            get { return _remark; }
            set { _remark = value; }

        }

        /// <summary>
        /// Instances from the parameterless constructor insert on their first save; loaded,
        /// row-built or already inserted instances update the cached row.
        /// </summary>
        public void Save()
        {
            if (_isNullInstance)
            {
                this.DoInsert();
            }
            else
            {
                this.DoUpdate();
            }
        }

        /// <summary>
        /// Deletes by the current ID property, which the setter may have changed since loading. The
        /// instance keeps its fields and its flag, so a later Save runs DoUpdate against the cached
        /// row.
        /// </summary>
        public void Delete()
        {
            this.DoDelete();
        }

        public static bool Exist(string fieldName, string fieldValue)
        {
            // Needs no instance; the column name and value go to CheckExists unchanged.
            return HistoryRelationDetailDB.Instance.CheckExists(fieldName, fieldValue);
        }

        private void DoInsert()
        {
            // The new row comes from the data layer's empty table so it has that schema. CopyTo
            // fills it, and the table holding only this added row is saved.
            System.Data.DataTable aTable = HistoryRelationDetailDB.Instance.EmptyTable;
            System.Data.DataRow row = aTable.NewRow();
            this.CopyTo(row);
            aTable.Rows.Add(row);
            HistoryRelationDetailDB.Instance.Save(aTable);
            // Caching the inserted row and clearing the flag makes every later Save on this
            // instance an update of that row.
            _valueCache = row;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // Writes the current property values into the cached row, then saves the whole table
            // that owns the row. For an instance built from a caller's row, that is the caller's
            // table.
            this.CopyTo(_valueCache);
            HistoryRelationDetailDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            HistoryRelationDetailDB.Instance.Delete(ID);
        }

        private void CopyTo(System.Data.DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // GetNullValue maps Guid.Empty and empty strings to DBNull, the reverse of Initialize.
            // For example, a Remark of "" is stored as null and reads back as "".
            row["FHisFieldID"] = HistoryRelationDetail.GetNullValue(this.HisFieldID);

            row["FID"] = HistoryRelationDetail.GetNullValue(this.ID);

            row["FRelationID"] = HistoryRelationDetail.GetNullValue(this.RelationID);

            row["FBusiFieldID"] = HistoryRelationDetail.GetNullValue(this.BusiFieldID);

            row["FRemark"] = HistoryRelationDetail.GetNullValue(this.Remark);

        }

        /// <summary>
        /// 获取Relation分录的信息
        /// </summary>
        public static IList<HistoryRelationDetail> GetBusinessRelationDetail(Guid id)
        {
            // The first column of each result row must hold a Guid key. Each key is loaded again
            // through the primary key constructor, so n rows cost n more GetEntity calls, and a
            // key with no entity throws ArgumentNullException.
            DataTable dt = HistoryRelationDetailDB.GetBusinessRelationDetail(id);
            if (dt == null)
            {
                // A null table throws with "GetBusinessRelationDetail" as the parameter name. An
                // empty table gives an empty list.
                throw new ArgumentNullException("GetBusinessRelationDetail");
            }
            IList<HistoryRelationDetail> objLs = new List<HistoryRelationDetail>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The parameter is reused for each row's key. The cast throws InvalidCastException
                // when the column holds DBNull or is not a Guid.
                id = (Guid)dt.Rows[i][0];
                objLs.Add(new HistoryRelationDetail(id));
            }
            return objLs;
        }

        /// <summary>
        /// 通过RelID获取详细信息
        /// </summary>
        public static DataTable GetRelationDetailByRelationID(Guid id)
        {
            // Runs the same query as GetBusinessRelationDetail but returns the raw table, without
            // loading entities or checking for null.
            return HistoryRelationDetailDB.GetBusinessRelationDetail(id);
        }

        /// <summary>
        /// 获取关联类型的所有字段信息
        /// </summary>
        public static DataTable GetFieldsByRelation(Guid id, string fieldType)
        {
            return HistoryRelationDetailDB.GetFieldsByRelation(id, fieldType);
        }

        #region Static GetNullValue
        /// <summary>
        /// Prepares a value for writing: null, DateTime.MinValue, Guid.Empty and the empty string
        /// become DBNull.Value. Any other value, including whitespace strings and zero numbers, is
        /// returned unchanged.
        /// </summary>
        public static object GetNullValue(object obj)
        {
            if (obj == null)
            {
                return System.DBNull.Value;
            }
            if (obj is System.DateTime)
            {
                System.DateTime aDateTime = (System.DateTime)obj;
                if (aDateTime == System.DateTime.MinValue)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return obj;
                }
            }
            else if (obj is System.Guid)
            {
                // The boxed Guid is compared by reparsing its string form; the text of Guid.Empty
                // parses back to Guid.Empty.
                if (new Guid(obj.ToString()) == Guid.Empty)
                {
                    return System.DBNull.Value;
                }
                return obj;
            }
            else if (obj is String)
            {
                if (obj.ToString() == string.Empty)
                {
                    return System.DBNull.Value;
                }
                return obj;
            }
            return obj;
        }


        #endregion

        #region static GetValue

        /// <summary>
        /// DBNull becomes null; anything else, including null, passes through.
        /// </summary>
        public static object GetValue(object inValue)
        {
            if (System.Convert.IsDBNull(inValue))
            {
                return null;
            }
            return inValue;

        }

        /// <summary>
        /// DBNull and null both become an empty string, so the two cannot be told apart; other
        /// values use ToString.
        /// </summary>
        public static string GetStringValue(object inValue)
        {
            if (System.Convert.IsDBNull(inValue) || inValue == null)
            {
                return string.Empty;
            }
            return inValue.ToString();
        }
        public static string GetStringValue(object inValue, string defalutValue)
        {
            if (System.Convert.IsDBNull(inValue) || inValue == null)
            {
                return defalutValue;
            }
            return inValue.ToString();
        }

        /// <summary>
        /// DBNull gives null, and null passes through the cast as null. Any other non-byte[] value
        /// fails the cast with InvalidCastException.
        /// </summary>
        public static byte[] GetBinaryValue(object inValue)
        {
            if (System.Convert.IsDBNull(inValue))
            {
                return null;
            }
            return (byte[])inValue;
        }

        /// <summary>
        /// Has no default, so DBNull or null reaches the throw in GetBooleanValue.
        /// </summary>
        public static void GetValue(object inValue, out bool outValue)
        {
            outValue = HistoryRelationDetail.GetBooleanValue(inValue);
        }

        public static object GetValue(object inValue, object defaultValue)
        {
            if (System.Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            return inValue;
        }

        /// <summary>
        /// Accepts Int64, decimal, Int32, Int16 or a numeric string. Decimal goes through
        /// Convert.ToInt64, which rounds half to even: 2.5m gives 2 and 3.5m gives 4. DBNull
        /// reaches the throw, and a null argument fails inside it when GetType is called.
        /// </summary>
        public static Int64 GetInt64Value(object inValue)
        {
            if (inValue is Int64)
            {
                return (Int64)inValue;
            }
            if (inValue is decimal)
            {
                return System.Convert.ToInt64((decimal)inValue);
            }
            if (inValue is Int32)
            {
                return System.Convert.ToInt64((Int32)inValue);
            }
            if (inValue is Int16)
            {
                return System.Convert.ToInt64((Int16)inValue);
            }
            if (inValue is String)
            {
                return Int64.Parse((string)inValue);
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " long");

        }

        /// <summary>
        /// Only DBNull yields defaultValue; null still falls through to the throw.
        /// </summary>
        public static Int64 GetInt64Value(object inValue, Int64 defaultValue)
        {
            if (System.Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            if (inValue is Int64)
            {
                return (Int64)inValue;
            }
            if (inValue is decimal)
            {
                return System.Convert.ToInt64((decimal)inValue);
            }
            if (inValue is Int32)
            {
                return System.Convert.ToInt64((Int32)inValue);
            }
            if (inValue is Int16)
            {
                return System.Convert.ToInt64((Int16)inValue);
            }

            if (inValue is String)
            {
                return Int64.Parse((string)inValue);
            }

            throw new Exception("Can not Convert." + inValue.GetType().FullName + " long");
        }

        /// <summary>
        /// DBNull gives 0, tested after the numeric cases, while null reaches the throw. Decimal
        /// rounds half to even through Convert.ToInt32: 7.5m gives 8 and 6.5m gives 6.
        /// </summary>
        public static int GetInt32Value(object inValue)
        {
            if (inValue is int)
            {
                return (int)inValue;
            }
            if (inValue is Int16)
            {
                return System.Convert.ToInt32((Int16)inValue);
            }
            if (inValue is String)
            {
                return Int32.Parse((string)inValue);
            }
            if (inValue is decimal)
            {
                return System.Convert.ToInt32(inValue);
            }
            if (inValue is DBNull)
            {
                return 0;
            }
            throw new Exception("Can not Convert." + inValue.GetType().FullName + " int");
        }

        /// <summary>
        /// Both DBNull and null yield defaultValue; types other than int, Int16, decimal and string
        /// throw.
        /// </summary>
        public static int GetInt32Value(object inValue, int defaultValue)
        {
            if (System.Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            if (inValue == null)
            {
                return defaultValue;
            }
            if (inValue is int)
            {
                return (int)inValue;
            }
            if (inValue is Int16)
            {
                return System.Convert.ToInt32((Int16)inValue);
            }
            if (inValue is decimal)
            {
                return System.Convert.ToInt32(inValue);
            }

            if (inValue is String)
            {
                return Int32.Parse((string)inValue);
            }

            throw new Exception("Can not Convert." + inValue.GetType().FullName + " int");
        }

        /// <summary>
        /// Null and DBNull give defaultValue. Strings are parsed by decimal.Parse with the current
        /// culture, so "1,5" reads differently under different cultures.
        /// </summary>
        public static decimal GetDecimalValue(object inValue, decimal defaultValue)
        {
            if (inValue == null || System.Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            if (inValue is decimal)
            {
                return (decimal)inValue;
            }
            if (inValue is Int16)
            {
                return (decimal)((Int16)inValue);
            }
            if (inValue is int)
            {
                return (decimal)((int)inValue);
            }
            if (inValue is String)
            {
                return decimal.Parse((string)inValue);
            }

            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        /// <summary>
        /// Same conversions as the overload above, with 0 in place of a default.
        /// </summary>
        public static decimal GetDecimalValue(object inValue)
        {
            if (inValue == null || System.Convert.IsDBNull(inValue))
            {
                return 0m;
            }
            if (inValue is decimal)
            {
                return (decimal)inValue;
            }
            if (inValue is Int16)
            {
                return (decimal)((Int16)inValue);
            }
            if (inValue is int)
            {
                return (decimal)((int)inValue);
            }
            if (inValue is String)
            {
                return decimal.Parse((string)inValue);
            }

            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }


        /// <summary>
        /// Handles null and DBNull itself, then defers to GetFloatValue(object) for every other
        /// type.
        /// </summary>
        public static float GetFloatValue(object inValue, float defaultValue)
        {
            if (inValue == null || System.Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            return HistoryRelationDetail.GetFloatValue(inValue);
        }

        /// <summary>
        /// Accepts float, Int16, int, decimal or a string; a boxed double reaches the throw.
        /// Decimal to float keeps only float precision, so 0.1m becomes the nearest float.
        /// </summary>
        public static float GetFloatValue(object inValue)
        {
            if (inValue == null || System.Convert.IsDBNull(inValue))
            {
                return 0;
            }
            if (inValue is float)
            {
                return (float)inValue;
            }
            if (inValue is Int16)
            {
                return (float)((Int16)inValue);
            }
            if (inValue is int)
            {
                return (float)((int)inValue);
            }
            if (inValue is decimal)
            {
                return (float)((decimal)inValue);
            }
            if (inValue is String)
            {
                return float.Parse((string)inValue);
            }

            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }


        /// <summary>
        /// Int16 and int are cast with no range check, so in an unchecked context 300 becomes 44
        /// and -1 becomes 255. Strings outside 0–255 make byte.Parse throw OverflowException.
        /// DBNull is not handled.
        /// </summary>
        public static byte GetByteValue(object inValue)
        {
            if (inValue is byte)
            {
                return (byte)inValue;
            }
            if (inValue is Int16)
            {
                return (byte)((Int16)inValue);
            }
            if (inValue is int)
            {
                return (byte)((int)inValue);
            }
            if (inValue is String)
            {
                return byte.Parse((string)inValue);
            }

            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        /// <summary>
        /// Same as the overload above, but null and DBNull yield defaultValue first.
        /// </summary>
        public static byte GetByteValue(object inValue, byte defaultValue)
        {
            if (inValue == null || System.Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            if (inValue is byte)
            {
                return (byte)inValue;
            }
            if (inValue is Int16)
            {
                return (byte)((Int16)inValue);
            }
            if (inValue is int)
            {
                return (byte)((int)inValue);
            }
            if (inValue is String)
            {
                return byte.Parse((string)inValue);
            }

            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        /// <summary>
        /// An int narrows by cast, so 40000 becomes -25536 in an unchecked context. Decimal, Int64
        /// and DBNull reach the throw.
        /// </summary>
        public static Int16 GetInt16Value(object inValue)
        {
            if (inValue is Int16)
            {
                return (short)inValue;
            }
            if (inValue is int)
            {
                return (short)(int)inValue;
            }
            if (inValue is String)
            {
                return short.Parse((string)inValue);
            }

            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }


        /// <summary>
        /// Only DBNull yields defaultValue; null reaches the throw.
        /// </summary>
        public static Int16 GetInt16Value(object inValue, Int16 defaultValue)
        {
            if (System.Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            if (inValue is Int16)
            {
                return (short)inValue;
            }
            if (inValue is int)
            {
                return (short)(int)inValue;
            }
            if (inValue is String)
            {
                return short.Parse((string)inValue);
            }

            throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
        }

        /// <summary>
        /// DBNull and null give Guid.Empty, which GetNullValue turns back into DBNull on save.
        /// Strings go through the Guid(string) constructor, which throws FormatException on bad
        /// text. Byte arrays must be exactly 16 bytes long.
        /// </summary>
        public static System.Guid GetGuidValue(object inValue)
        {
            if (System.Convert.IsDBNull(inValue))
            {
                return System.Guid.Empty;
            }
            if (inValue == null)
            {
                return System.Guid.Empty;
            }
            if (inValue is Guid)
            {
                return (Guid)inValue;
            }
            if (inValue is string)
            {
                return new Guid((string)inValue);
            }
            if (inValue is byte[])
            {
                return new Guid((byte[])inValue);
            }
            throw new Exception("Can not convert to Guid");
        }

        /// <summary>
        /// DBNull maps to DateTime.MinValue, the value GetNullValue turns back into DBNull. Strings
        /// and null are not accepted.
        /// </summary>
        public static System.DateTime GetDateTimeValue(object inValue)
        {
            if (System.Convert.IsDBNull(inValue))
            {
                return System.DateTime.MinValue;
            }
            if (inValue is DateTime)
            {
                return (DateTime)inValue;
            }
            throw new Exception("Can not Convert to DateTime");
        }

        /// <summary>
        /// "0" and "1" are checked before Boolean.Parse, which accepts "true"/"false" in any case
        /// and throws on other text such as "yes". For Int16 and Int32 only 1 is true, so 2 and -1
        /// give false. DBNull and null are not handled.
        /// </summary>
        public static System.Boolean GetBooleanValue(object inValue)
        {
            if (inValue is System.Boolean)
            {
                return (bool)inValue;
            }
            if (inValue is String)
            {
                if ((string)inValue == "0")
                {
                    return false;
                }
                if ((string)inValue == "1")
                {
                    return true;
                }
                return Boolean.Parse((string)inValue);
            }

            if (inValue is Int16)
            {
                if ((Int16)inValue == 1)
                {
                    return true;
                }
                return false;
            }
            if (inValue is Int32)
            {
                if ((Int32)inValue == 1)
                {
                    return true;
                }
                return false;
            }

            throw new Exception("Can not convert to Boolean," + inValue.GetType().ToString());

        }

        /// <summary>
        /// Like the overload above, except that null and DBNull give defaultValue.
        /// </summary>
        public static System.Boolean GetBooleanValue(object inValue, bool defaultValue)
        {
            if (System.Convert.IsDBNull(inValue))
            {
                return defaultValue;
            }
            if (inValue == null)
            {
                return defaultValue;
            }
            if (inValue is System.Boolean)
            {
                return (bool)inValue;
            }
            if (inValue is Int16)
            {
                if ((Int16)inValue == 1)
                {
                    return true;
                }
                return false;
            }
            if (inValue is Int32)
            {
                if ((Int32)inValue == 1)
                {
                    return true;
                }
                return false;
            }
            if (inValue is String)
            {
                if ((string)inValue == "0")
                {
                    return false;
                }
                if ((string)inValue == "1")
                {
                    return true;
                }
                return Boolean.Parse((string)inValue);
            }

            throw new Exception("Can not convert to Boolean," + inValue.GetType().ToString());
        }

        #endregion
    }
}
