/*
 * Holds one record of the history relation table, copying its ten columns into fields;
 * HistoryRelationCollection holds lists of these objects. An object is either new (parameterless
 * constructor) or loaded, by id through HistoryRelationDB or from a row supplied by the caller.
 * The _isNullInstance flag records which, and decides whether Save inserts or updates. Loaded and
 * saved objects keep their source DataRow in _valueCache, and updates are written back into that
 * row. Delete and SaveWithTrans run the same private steps inside RunInTransaction.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HistoryDB;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
	/// <summary>
	/// HistoryRelation 的摘要说明。
	/// </summary>
	public class HistoryRelation
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public HistoryRelation()
		{
			// With no row behind it, the first Save inserts.
			_isNullInstance = true;
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public HistoryRelation(Guid id)
		{
			_isNullInstance=false;
			// Throws ArgumentNullException when no row has this id.
			Initialize(id);
		}
		public HistoryRelation(DataRow row)
		{
			_isNullInstance=false;
			// The caller's row is kept, not copied, so a later update writes into it and saves the
			// DataTable it belongs to.
			_valueCache = row;
			Initialize (_valueCache);
		}
		#region 全局参数
		/// <summary>
		/// Row that updates are written into; null until the object is loaded or inserted.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only while no database row stands behind this object.
		/// </summary>
		private bool _isNullInstance;
		private Guid _hisTableID;
		private Guid _busiTableID; 
		private Guid _id;  
		private Guid _hisTypeID;
		private Guid _busiTypeID;
		private string _hisWhere;  
		private string _busiWhere;  
		private string _remark; 
		private int _operType;
		private int _isUsed;
		#endregion
		#region 构造函数处理过程
		/// <summary>
		/// 根据给定的ID初始化数据
		/// </summary>
		/// <param name="id"></param>
		private void Initialize(Guid id)
		{
            DataTable table = HistoryRelationDB.Instance.GetEntityData(id.ToString());
			if (table.Rows.Count == 0)
			{
				// An empty result is reported as ArgumentNullException rather than returning an
				// unfilled object.
				throw new ArgumentNullException();
			}
			_valueCache = table.Rows[0];
			Initialize(_valueCache);
		}
		/// <summary>
		/// 根据给定的表的一行初始化数据
		/// </summary>
		/// <param name="row"></param>
		private void Initialize(DataRow row)
		{
			this._hisTableID = DbUtils.GetGuidValue(row["FHisTableID"]);
			this._busiTableID = DbUtils.GetGuidValue(row["FBusiTableID"]);
			this._id = DbUtils.GetGuidValue(row["FID"]);
			this._hisTypeID = DbUtils.GetGuidValue(row["FHisTypeID"]);
			this._busiTypeID = DbUtils.GetGuidValue(row["FBusiTypeID"]);
			this._hisWhere = DbUtils.GetStringValue(row["FHisWhere"]);
			this._busiWhere = DbUtils.GetStringValue(row["FBusiWhere"]);
			this._remark = DbUtils.GetStringValue(row["FRemark"]);
			this._operType = DbUtils.GetInt32Value(row["FOperType"]);
			this._isUsed = DbUtils.GetInt32Value(row["FIsUsed"]);
		}
		#endregion	
		#region 属性
		public Guid HisTableID
		{
			get 
			{
				return _hisTableID;
			}
			set
			{
				_hisTableID = value;
			}
		}
		public Guid BusiTableID
		{
			get 
			{
				return _busiTableID;
			}
			set
			{
				_busiTableID = value;
			}
		}
		public Guid ID
		{
			get 
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		public Guid HisTypeID
		{
			get 
			{
				return _hisTypeID;
			}
			set
			{
				_hisTypeID = value;
			}
		}
		public Guid BusiTypeID
		{
			get 
			{
				return _busiTypeID;
			}
			set
			{
				_busiTypeID = value;
			}
		}
		public string HisWhere
		{
			get 
			{
				return _hisWhere;
			}
			set
			{
				_hisWhere = value;
			}
		}
		public string BusiWhere
		{
			get 
			{
				return _busiWhere;
			}
			set
			{
				_busiWhere = value;
			}
		}
		public string Remark
		{
			get 
			{
				return _remark;
			}
			set
			{
				_remark = value;
			}
		}
		public int OperType
		{
			get 
			{
				return _operType;
			}
			set
			{
				_operType = value;
			}
		}

        public int IsUsed
        {
            get
            {
                return _isUsed;
            }
            set
            {
                _isUsed = value;
            }
        }
		#endregion
		#region Public Method
		public void Save()
		{
			// Runs the insert or update directly, without a transaction.
			if (_isNullInstance)
			{
				DoInsert();
			}
			else
			{
				DoUpdate();
			}
		}

		public void SaveWithTrans()
		{
			RunInTransaction runInTransaction = new  RunInTransaction();
			RunInTransactionDelegate rd;
			// Chooses the delegate by the same flag as Save, then runs it inside RunInTransaction.
			if (this._isNullInstance)
 				rd = new RunInTransactionDelegate(this.DoInsert);
			else
				rd =new RunInTransactionDelegate(this.DoUpdate); 
			runInTransaction.Run(rd);
			runInTransaction.Dispose();
		}
		/// <summary>
		/// 删除
		/// </summary>
		public void Delete()
		{
			RunInTransaction runInTransaction = new  RunInTransaction();
			RunInTransactionDelegate rd = new RunInTransactionDelegate(this.DoDelete);
			runInTransaction.Run(rd);
			runInTransaction.Dispose();
		}
		/// <summary>
		/// 检查表内某字段内的值是否重复
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
            // Delegates to HistoryRelationDB.Instance to check whether the value is already
            // stored.
            return HistoryRelationDB.Instance.Exist(fieldName, fieldValue);
		}
		/// <summary>
		/// 检查表内某字段内的值是否重复
		/// </summary>
		public static bool Exist(string[] fieldNames, string[]fieldValues)
		{
            return HistoryRelationDB.Instance.Exist(fieldNames, fieldValues);
		}

		#endregion
		#region Private Method
		/// <summary>
		/// 执行添加
		/// </summary>
		private void DoInsert()
		{
            // EmptyTable supplies a table with the right columns. A new row is filled from the
            // fields, added, and saved.
            DataTable table = HistoryRelationDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
            HistoryRelationDB.Instance.Save(table);
            // Caching the row and clearing the flag makes any later Save update this row instead
            // of inserting a second one.
            _valueCache = row;
            _isNullInstance = false;
		}

		/// <summary>
		/// 执行修改
		/// </summary>
		private void DoUpdate()
		{
			// Writes the current field values into the cached row, then saves that row's whole
			// Table.
			CopyTo(_valueCache);
            HistoryRelationDB.Instance.Save(_valueCache.Table);
		}

		/// <summary>
		/// 执行删除
		/// </summary>
		private void DoDelete()
		{
            // Deletes by the ID property.
            HistoryRelationDB.Instance.Delete(this.ID.ToString());
		}
		/// <summary>
		/// 将对象数据拷贝到表的行中
		/// </summary>
		private void CopyTo(DataRow row)
		{
			// Guards against DoUpdate running with no cached row.
			if (row == null)
			{
				throw new ArgumentNullException();
			}

			row["FHisTableID"] = DbUtils.GetNullValue((object)HisTableID);
			row["FBusiTableID"] = DbUtils.GetNullValue((object)BusiTableID);
			// FID is taken from the ID property, so the key comes from the object rather than the
			// database.
			row["FID"] = DbUtils.GetNullValue((object)ID);
			row["FHisTypeID"] = DbUtils.GetNullValue((object)HisTypeID);
			row["FBusiTypeID"] = DbUtils.GetNullValue((object)BusiTypeID);
			row["FHisWhere"] = DbUtils.GetNullValue((object)HisWhere);
			row["FBusiWhere"] = DbUtils.GetNullValue((object)BusiWhere);
			row["FRemark"] = DbUtils.GetNullValue((object)Remark);
			row["FOperType"] = DbUtils.GetNullValue((object)OperType);
            row["FIsUsed"] = DbUtils.GetNullValue((object)IsUsed);
		}
		#endregion

		#region 静态方法
		public static HistoryRelationCollection GetBusinessRelation(Guid id)
		{
			// Uses the static HistoryRelationDB method rather than Instance and wraps the
			// resulting id table.
			DataTable table = HistoryRelationDB.GetBusinessRelation(id);
			return new HistoryRelationCollection(table);
		}
		public static DataTable GetHistoryRelation()
		{
			DataTable table = HistoryRelationDB.GetHistoryRelation();
			return table;
		}
		#endregion
	}
	/// <summary>
	/// Typed wrapper over an ArrayList of HistoryRelation. Each constructor that takes data reloads
	/// every relation by its id, which costs one query per row.
	/// </summary>
	public class HistoryRelationCollection : ICollection
	{
		#region 构造函数
		public HistoryRelationCollection(IDataReader datareader)
		{
			if(datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}
			_arrayList = new ArrayList();
			while (datareader.Read())
			{
				// Column 0 must hold a Guid. Each id triggers its own HistoryRelation load query.
				Guid id = datareader.GetGuid(0);
				this.Add(new HistoryRelation(id));
			}
			// The reader is closed here, so the caller cannot reuse it.
			datareader.Close();
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		public HistoryRelationCollection()
		{
			_arrayList = new ArrayList();
		}
		public HistoryRelationCollection(DataTable dataTable)
		{
			if(dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				// Only column 0 is used; the cast throws if it is not a Guid.
				Guid id = (Guid)dataTable.Rows[i][0];
				this.Add(new HistoryRelation(id));
			}
		}
		#endregion
		#region ICollection 成员

		/// <summary>
		/// 集合中包含的元素个数
		/// </summary>
		public int Count
		{
			get { return _arrayList.Count; }
		}

		/// <summary>
		/// 集合中是否包含可供同步访问的成员对象
		/// </summary>
		public bool IsSynchronized
		{
			get { return _arrayList.IsSynchronized; }
		}

		/// <summary>
		/// 与泛型无关的集合的根
		/// </summary>
		public object SyncRoot
		{
			get { return _arrayList.SyncRoot; }
		}

		/// <summary>
		/// 将集合对象复制到一维的数组中
		/// </summary>
		/// <param name="array">数组对象</param>
		/// <param name="index">索引号</param>
		public void CopyTo(Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}

		#endregion

		#region IEnumerable 成员

		/// <summary>
		/// 得到集合的内容对象
		/// </summary>
		/// <returns>对象枚举数</returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		#endregion


		#region 索引

		/// <summary>
		/// 第index个元素对象
		/// </summary>
		public HistoryRelation this[int index]
		{
			// Throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
			get { return (HistoryRelation)_arrayList[index]; }
		}

		#endregion

		#region 全局
		private	ArrayList	_arrayList;
		#endregion
		
		#region 集合方法
		/// <summary>
		/// 从末尾添加对象
		/// </summary>
		/// <param name="item">添加到集合中的对象</param>
		/// <returns>集合中最后的数据对象索引</returns>
		public int Add(HistoryRelation item)
		{
			// Returns the new item's zero-based index as given by ArrayList.Add.
			return _arrayList.Add( item );
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt( index );

		}
		
		public void Remove(HistoryRelation item)
		{
			// HistoryRelation does not override Equals, so this removes only the first entry that
			// is the same object, and does nothing if none is found.
			_arrayList.Remove( item );

		}
		#endregion
    }
}
