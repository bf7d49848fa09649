/*
 * Represents one record that maps a business table to a history table, together with the where
 * clauses, an operation type and a used flag for each side. An instance is loaded either by ID
 * through HistoryRelationDB or from a DataRow the caller already holds. In both cases the source
 * row is kept in _valueCache, so Update writes the properties back into that same row and saves
 * its owning table. Insert instead starts from HistoryRelationDB's EmptyTable schema and adds a
 * new row. The static helpers form a pair of conversions: GetNullValue turns empty or default
 * values into DBNull when writing, and the Get…Value methods turn DBNull back into defaults when
 * reading, so values round-trip through the columns.
 */
using System;
using System.Collections.Generic;
using Kingdee.K3.HR.DataAccess;
using System.Data;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class HistoryRelation
    {
        /// 缓存加载数据的内容
        private DataRow _valueCache;
 
        /// 历史表ID
        private Guid _hisTableID;
        /// 业务表ID
        private Guid _busiTableID;
        /// <summary>
        /// Holds the record's own key; CopyTo writes it to FID and Delete uses it to remove the
        /// record.
        /// </summary>
        private Guid _id;
        /// 历史表类ID
        private Guid _hisTypeID;
        /// 业务表类ID
        private Guid _busiTypeID;
        /// 历史表条件
        private string _hisWhere;
        /// 业务表条件
        private string _busiWhere;
        /// 对应BASE_Lanuage表中的Item，目前已过时
        private string _remark;
        /// 操作类型，0为新增，1为修改
        private int _operType;
        /// 是否可用，0为可用，1为删除
        private int _isUsed;
        /// <summary>
        /// Loads the record from the database; throws ArgumentNullException when no row has this
        /// ID.
        /// </summary>
        public HistoryRelation(Guid id)
        {            
            Initialize(id);           
        }

        /// <summary>
        /// Keeps the caller's row as the cache, so a later Update modifies that row and saves the
        /// table it belongs to. The row must contain all ten columns that Initialize reads.
        /// </summary>
        public HistoryRelation(DataRow row)
        {
            _valueCache = row;
           
            Initialize(_valueCache);
        }

        #region private function

        private void Initialize(Guid id)
        {
            DataTable dataTable = HistoryRelationDB.Instance.GetEntity(id);

            // A missing record is reported as ArgumentNullException, not as a null result.
            if (dataTable.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }

            // Only the first returned row is used.
            _valueCache = dataTable.Rows[0];

            Initialize(_valueCache);
        }

        /// <summary>
        /// Missing values become defaults: DBNull Guids become Guid.Empty, strings become empty and
        /// ints become 0. CopyTo later maps the empty Guid and empty string values back to DBNull.
        /// </summary>
        private void Initialize(DataRow row)
        {			
			_hisTableID = GetGuidValue(row["FHisTableID"]);
			_busiTableID = GetGuidValue(row["FBusiTableID"]);
			_id = GetGuidValue(row["FID"]);
			_hisTypeID = GetGuidValue(row["FHisTypeID"]);
			_busiTypeID = GetGuidValue(row["FBusiTypeID"]);
			_hisWhere = GetStringValue(row["FHisWhere"]);
			_busiWhere = GetStringValue(row["FBusiWhere"]);
			_remark = GetStringValue(row["FRemark"]);
			_operType = GetInt32Value(row["FOperType"]);			
			_isUsed = GetInt32Value(row["FIsUsed"]);					
        }

        #endregion

        #region public property

        public Guid HisTableID
        {
            get{ return _hisTableID;}
            set{ _hisTableID = value;}
        }        
            
        public Guid BusiTableID
        {
            get{ return _busiTableID;}
            set{ _busiTableID = value;}
        }        
        public Guid ID
        {
            get{ return _id;}
            set{ _id = value;}
        }        
        public Guid HisTypeID
        {
            get{ return _hisTypeID;}
            set{ _hisTypeID = value;}
        }        
        public Guid BusiTypeID
        {
            get{ return _busiTypeID;}
            set{ _busiTypeID = value;}
        }        
        public string HisWhere
        {
            get{ return _hisWhere;}
            set{ _hisWhere = value;}
        }        
        public string BusiWhere
        {
            get{ return _busiWhere;}
            set{ _busiWhere = value;}
        }        
        public string Remark
        {
            get{ return _remark;}
            set{ _remark = value;}
        }        
        /// <summary>
        /// ParseRule.BuildSQL treats 0 as insert and every other value as update.
        /// </summary>
        public int OperType
        {
            get{ return _operType;}
            set{ _operType = value;}
        }        
        public int IsUsed
        {
            get{ return _isUsed;}
            set{ _isUsed = value;}
        }        
        #endregion

        #region static function

        /// <summary>
        /// 检查数据库中是否存在指定字段值的记录
        /// </summary>
        public static bool Exist( string fieldName, string fieldValue )
        {
            // Delegates the lookup on any column name and value to HistoryRelationDB.
            return HistoryRelationDB.Instance.CheckExists( fieldName, fieldValue );
        }

        #endregion

        #region public function

        /// <summary>
        /// 插入当前实体到数据库中
        /// </summary>
        public void Insert()
        {
            // The empty table only supplies the schema for the new row.
            DataTable dataTable = HistoryRelationDB.Instance.EmptyTable;

            DataRow row = dataTable.NewRow();

            // The row is filled before it is added, so it enters the table with all of its values
            // set.
            CopyTo( row );

            dataTable.Rows.Add( row );

            // Saves a table holding just the one new row.
            HistoryRelationDB.Instance.Save( dataTable );			
        }

        /// <summary>
        /// 更新当前实体到数据库中
        /// </summary>
        public void Update()
        {
            // Works for both constructors, since each sets _valueCache. The whole table that owns
            // the cached row is saved, not only this row.
            CopyTo( _valueCache );

            HistoryRelationDB.Instance.Save( _valueCache.Table );
        }

        /// <summary>
        /// 从数据库中删除本实体
        /// 因性能影响，此方法改为PRIVATE
        /// </summary>
        private void Delete()
        {
            HistoryRelationDB.Instance.Delete( ID );
        }

        /// <summary>
        /// 复制自定义类型到DataRow中
        /// </summary>
        /// <param name="row"></param>
        private void CopyTo( DataRow row )
        {
            // CopyTo needs a target row; a null row is rejected.
            if ( row == null )
            {
                throw new ArgumentNullException();
            }
			
			// Guid.Empty and empty strings are stored as DBNull, while ints are stored as they
			// are. For example, an ID of Guid.Empty writes DBNull to FID, and an OperType of 0
			// stays 0.
			row["FHisTableID"] = HistoryRelation.GetNullValue( this.HisTableID );          
			row["FBusiTableID"] = HistoryRelation.GetNullValue( this.BusiTableID );          
			row["FID"] = HistoryRelation.GetNullValue( this.ID );          
			row["FHisTypeID"] = HistoryRelation.GetNullValue( this.HisTypeID );          
			row["FBusiTypeID"] = HistoryRelation.GetNullValue( this.BusiTypeID );          
			row["FHisWhere"] = HistoryRelation.GetNullValue( this.HisWhere );          
			row["FBusiWhere"] = HistoryRelation.GetNullValue( this.BusiWhere );          
			row["FRemark"] = HistoryRelation.GetNullValue( this.Remark );          
			row["FOperType"] = HistoryRelation.GetNullValue( this.OperType );          
			row["FIsUsed"] = HistoryRelation.GetNullValue( this.IsUsed );
        }
        #endregion

        #region 获取业务类型与历史方案对应关系

        /// <summary>
        /// Reads the first column of every returned row as an ID and loads a full HistoryRelation
        /// for each one, which costs one more query per row. The id parameter is reused as the loop
        /// variable.
        /// </summary>
        public static IList<HistoryRelation> GetBusinessRelation(Guid id)
        {
            DataTable dataTable =HistoryRelationDB.GetBusinessRelation(id);

            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            IList<HistoryRelation> collection = new List<HistoryRelation>();

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // The cast requires column 0 to hold a Guid; a DBNull there throws
                // InvalidCastException.
                id=(Guid)dataTable.Rows[i][0];
                collection.Add(new HistoryRelation(id));
            }

            return collection;
        }
        #endregion
        #region 获取所有的历史设置
        public static DataTable GetHistoryRelation()
        {
            DataTable dataTable = HistoryRelationDB.GetHistoryRelation();

            return dataTable;
        }
        #endregion
    #region HistoryRelation static function

    /// <summary>
    /// Converts a property value into something a column can store. It returns DBNull for null,
    /// DateTime.MinValue, Guid.Empty and empty strings, and returns every other value unchanged.
    /// </summary>
    public static object GetNullValue(object obj)
    {
        if (obj == null)
        {
            return DBNull.Value;
        }
        else if (obj is DateTime)
        {
            DateTime zeroTime = (DateTime)obj;
            if (zeroTime == DateTime.MinValue)
            {
                return DBNull.Value;
            }
            return obj;
        }
        else if (obj is Guid)
        {
            // The Guid is compared after a ToString round-trip through the Guid constructor.
            if (new Guid(obj.ToString()) == Guid.Empty)
            {
                return DBNull.Value;
            }
            return obj;
        }
        else if (obj is string)
        {
            if (obj.ToString() == string.Empty)
            {
                return DBNull.Value;
            }
            return obj;
        }
        else
        {
            return obj;
        }
    }

    /// <summary>
    /// Maps DBNull to null and passes every other value through.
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
    /// Both null and DBNull give an empty string; any other value gives its ToString result.
    /// </summary>
    public static string GetStringValue(object inValue)
    {
        if (Convert.IsDBNull(inValue) || inValue == null)
        {
            return string.Empty;
        }

        return inValue.ToString();
    }

    public static string GetStringValue(object inValue, string defalutValue)
    {
        if (Convert.IsDBNull(inValue) || inValue == null)
        {
            return defalutValue;
        }

        return inValue.ToString();
    }

    /// <summary>
    /// DBNull gives null, and a null input also casts to null. Any value that is not a byte array
    /// throws InvalidCastException.
    /// </summary>
    public static byte[] GetBinaryValue(object inValue)
    {
        if (Convert.IsDBNull(inValue))
        {
            return null;
        }
        return (byte[])inValue;
    }


    public static void GetValue(object inValue, out bool outValue)
    {
        outValue = HistoryRelation.GetBooleanValue(inValue);
    }

    /// <summary>
    /// Only DBNull is replaced by defaultValue; a null input is returned as null.
    /// </summary>
    public static object GetValue(object inValue, object defaultValue)
    {
        if (Convert.IsDBNull(inValue))
        {
            return defaultValue;
        }
        else
        {
            return inValue;
        }
    }

    /// <summary>
    /// Accepts long, decimal, int, short and numeric strings. Convert.ToInt64 rounds a decimal to
    /// the nearest even integer, so 2.5m becomes 2 and 3.5m becomes 4. DBNull, other types, and
    /// strings that are not numbers throw.
    /// </summary>
    public static long GetInt64Value(object inValue)
    {

        if (inValue is long)
        {
            return (long)inValue;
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

        throw new Exception("Can not Convert." + inValue.GetType().FullName + " long");

    }

    /// <summary>
    /// Same conversions as the single-argument version, except that DBNull returns defaultValue.
    /// </summary>
    public static long GetInt64Value(object inValue, long defaultValue)
    {
        if (Convert.IsDBNull(inValue))
        {
            return defaultValue;
        }
        else if (inValue is long)
        {
            return (long)inValue;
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

        throw new Exception("Can not Convert." + inValue.GetType().FullName + " long");

    }

    /// <summary>
    /// DBNull gives 0 here, unlike the Int64 variant. A decimal is rounded to the nearest even
    /// integer, and a value outside the int range throws OverflowException. A null input reaches
    /// inValue.GetType() and throws NullReferenceException.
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
        else   if (inValue is decimal)
        {
            return Convert.ToInt32(inValue);
        }
        else if (inValue is DBNull)
        {
            return 0;
        }

        throw new Exception("Can not Convert." + inValue.GetType().FullName + " int");
    }

    /// <summary>
    /// Both DBNull and null return defaultValue before any type test is made.
    /// </summary>
    public static int GetInt32Value(object inValue, int defaultValue)
    {
        if (Convert.IsDBNull(inValue))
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
    /// Null and DBNull give defaultValue. Decimal, short, int and numeric strings are converted;
    /// every other type throws.
    /// </summary>
    public static decimal GetDecimalValue(object inValue, decimal defaultValue)
    {
        if (inValue == null || Convert.IsDBNull(inValue))
        {
            return defaultValue;
        }

        if (inValue is decimal)
        {
            return (decimal)inValue;
        }
        if (inValue is short)
        {
            return (decimal)((short)inValue);
        }
        if (inValue is int)
        {
            return (decimal)((int)inValue);
        }
        if (inValue is string)
        {
            return decimal.Parse((string)inValue);
        }

        throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
    }

    /// <summary>
    /// Null and DBNull give decimal.Zero; otherwise this works like the overload that takes a
    /// default.
    /// </summary>
    public static decimal GetDecimalValue(object inValue)
    {
        if (inValue == null || Convert.IsDBNull(inValue))
        {
            return decimal.Zero;
        }

        if (inValue is decimal)
        {
            return (decimal)inValue;
        }
        if (inValue is short)
        {
            return (decimal)((short)inValue);
        }
        if (inValue is int)
        {
            return (decimal)((int)inValue);
        }
        if (inValue is string)
        {
            return decimal.Parse((string)inValue);
        }

        throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
    }

    /// <summary>
    /// Substitutes the default only for null or DBNull, then delegates to the single-argument
    /// conversion.
    /// </summary>
    public static float GetFloatValue(object inValue, float defaultValue)
    {
        if (inValue == null || Convert.IsDBNull(inValue))
        {
            return defaultValue;
        }

        return GetFloatValue(inValue);
    }

    /// <summary>
    /// Accepts float, short, int, decimal and strings. A double or long is not among these types
    /// and throws.
    /// </summary>
    public static float GetFloatValue(object inValue)
    {
        if (inValue == null || Convert.IsDBNull(inValue))
        {
            return 0.0f;
        }

        if (inValue is float)
        {
            return (float)inValue;
        }
        if (inValue is short)
        {
            return (float)((short)inValue);
        }
        if (inValue is int)
        {
            return (float)((int)inValue);
        }
        if (inValue is decimal)
        {
            return (float)((decimal)inValue);
        }
        if (inValue is string)
        {
            return float.Parse((string)inValue);
        }

        throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
    }

    /// <summary>
    /// Casting from short or int drops the high bits in an unchecked context, so an int of 300
    /// becomes 44. DBNull throws.
    /// </summary>
    public static byte GetByteValue(object inValue)
    {
        if (inValue is byte)
        {
            return (byte)inValue;
        }
        if (inValue is short)
        {
            return (byte)((short)inValue);
        }
        if (inValue is int)
        {
            return (byte)((int)inValue);
        }
        if (inValue is string)
        {
            return byte.Parse((string)inValue);
        }

        throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
    }

    /// <summary>
    /// Null and DBNull give defaultValue; the other conversions match GetByteValue(object).
    /// </summary>
    public static byte GetByteValue(object inValue, byte defaultValue)
    {
        if (inValue == null || Convert.IsDBNull(inValue))
        {
            return defaultValue;
        }

        if (inValue is byte)
        {
            return (byte)inValue;
        }
        if (inValue is short)
        {
            return (byte)((short)inValue);
        }
        if (inValue is int)
        {
            return (byte)((int)inValue);
        }
        if (inValue is string)
        {
            return byte.Parse((string)inValue);
        }

        throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
    }

    /// <summary>
    /// Casting from int drops the high bits in an unchecked context, so 70000 becomes 4464. DBNull
    /// throws.
    /// </summary>
    public static Int16 GetInt16Value(object inValue)
    {
        if (inValue is short)
        {
            return (short)inValue;
        }
        if (inValue is int)
        {
            return (short)(int)inValue;
        }
        if (inValue is string)
        {
            return short.Parse((string)inValue);
        }

        throw new Exception("Can not Convert." + inValue.GetType().FullName + " short");
    }

    /// <summary>
    /// Only DBNull returns defaultValue.
    /// </summary>
    public static Int16 GetInt16Value(object inValue, Int16 defaultValue)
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
    /// DBNull and null give Guid.Empty. A string must have a format that Guid accepts, and a byte
    /// array must be exactly 16 bytes long.
    /// </summary>
    public static Guid GetGuidValue(object inValue)
    {
        if (Convert.IsDBNull(inValue))
        {
            return Guid.Empty;
        }
        else if (inValue == null)
        {
            return Guid.Empty;
        }
        else if (inValue is Guid)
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

        throw new Exception("Can not convert to Guid");
    }

    /// <summary>
    /// DBNull maps to DateTime.MinValue, which GetNullValue turns back into DBNull, so an empty
    /// date column survives a load and save. Every type other than DateTime throws.
    /// </summary>
    public static DateTime GetDateTimeValue(object inValue)
    {
        if (Convert.IsDBNull(inValue))
        {
            return DateTime.MinValue;
        }
        else if (inValue is DateTime)
        {
            return (DateTime)inValue;
        }

        throw new Exception("Can not Convert to DateTime");
    }

    /// <summary>
    /// The strings "0" and "1" are accepted, and any other string goes through bool.Parse, which
    /// takes "true" or "false" in any case. For short and int, only 1 is true, so 2 gives false.
    /// DBNull throws.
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
            {
                return false;
            }
            else if ((string)inValue == "1")
            {
                return true;
            }
            else
            {
                return bool.Parse((string)inValue);
            }
        }
        else if (inValue is short)
        {
            if ((short)inValue == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (inValue is int)
        {
            if ((int)inValue == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        throw new Exception("Can not convert to Boolean," + inValue.GetType().ToString());
    }

    /// <summary>
    /// DBNull and null return defaultValue; all other inputs follow the same rules as
    /// GetBooleanValue(object).
    /// </summary>
    public static bool GetBooleanValue(object inValue, bool defaultValue)
    {
        if (Convert.IsDBNull(inValue))
        {
            return defaultValue;
        }
        if (inValue == null)
        {
            return defaultValue;
        }
        if (inValue is bool)
        {
            return (bool)inValue;
        }
        else if (inValue is short)
        {
            if ((short)inValue == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (inValue is int)
        {
            if ((int)inValue == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (inValue is string)
        {
            if ((string)inValue == "0")
            {
                return false;
            }
            else if ((string)inValue == "1")
            {
                return true;
            }
            else
            {
                return bool.Parse((string)inValue);
            }
        }


        throw new Exception("Can not convert to Boolean," + inValue.GetType().ToString());
    }


    #endregion
    }
}
