/*
 * Holds one object-assignment record (its id, business id and type, object id and type) and maps
 * it to and from a data row managed by ObjectAssignDB. An instance is either new, made by the
 * parameterless constructor, or loaded, from an id or from an existing DataRow. Save and
 * SaveWithTrans insert the first kind and update the second. The loaded row is kept in
 * _valueCache, so an update writes the properties back into that same row and saves its table. A
 * successful insert caches the new row and switches the instance to update mode. The static
 * helpers pass existence checks and list queries straight to ObjectAssignDB.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.LibraryDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.Library
{
	/// <summary>
	/// 对象分配 的摘要说明。
	/// </summary>
	public class ObjectAssign
	{
        /// <summary>
        /// 源数据
        /// </summary>
        private DataRow _valueCache;

		/// <summary>
		/// 是否为新建实例
		/// </summary>
		private bool _isNullInstance = false;

		/// <summary>
		/// Record key written to FID; a new instance keeps Guid.Empty until ID is set, since
		/// nothing in this class generates one.
		/// </summary>
		private Guid _id = Guid.Empty;

		/// <summary>
		/// 报表ID
		/// </summary>
		private Guid _businessID = Guid.Empty;

		/// <summary>
		/// 对象ID
		/// </summary>
		private Guid _objectID = Guid.Empty;

		/// <summary>
		/// 业务类型
		/// </summary>
		private int _businessType = 0;

		/// <summary>
		/// 对象类型
		/// </summary>
		private int _objectType = 0;

        #region Constructure

        /// <summary>
        /// 新建实例
        /// </summary>
        public ObjectAssign()
        {
            // Marks the object as unsaved so the first Save inserts; every property starts at
            // Guid.Empty or 0.
            _isNullInstance = true;
        }

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id">主数据的内码</param>
		public ObjectAssign(Guid id)
		{
			_isNullInstance = false;
			// Loads the stored record for this id into the cache and the fields.
			this.Initialize(id);
		}


        /// <summary>
        /// 载入实例的值
        /// </summary>
        /// <param name="row">数据行</param>
        public ObjectAssign(DataRow row)
        {
            _isNullInstance = false;
            // The given row is cached and later updated in place by Save, so it must have the FID,
            // FBusinessID, FObjectID, FBusinessType and FObjectType columns.
            _valueCache = row;
            this.Initialize(_valueCache);
        }

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="id">主数据的内码</param>
		private void Initialize(Guid id)
		{
            // The id is passed in string form, and only the first returned row is used.
            DataTable dt = Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.Instance.GetEntityData(id.ToString());
            // A missing record throws ArgumentNullException, so the Guid constructor never yields
            // an empty instance.
            if (dt.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            _valueCache = dt.Rows[0];
            Initialize(_valueCache);
		}

		/// <summary>
		/// 初始化逻辑过程
		/// </summary>
		private void Initialize(DataRow row)
		{
            // Values are converted through DbUtils helpers into fields, so later property changes
            // leave the cached row untouched until CopyTo writes them back.
            _id = DbUtils.GetGuidValue(row["FID"]);
            _businessID = DbUtils.GetGuidValue(row["FBusinessID"]);
            _objectID = DbUtils.GetGuidValue(row["FObjectID"]);
            _businessType = DbUtils.GetInt32Value(row["FBusinessType"]);
            _objectType = DbUtils.GetInt32Value(row["FObjectType"]);
		}

        #endregion

        #region Public Property

		/// <summary>
		/// Record key; it is written to FID on save and is also the key Delete passes to
		/// ObjectAssignDB.
		/// </summary>
		public Guid ID
		{
			get
			{
				return this._id;
			}
			set
			{
				_id = value;
			}
		}

		/// <summary>
		/// 报表ID
		/// </summary>
		public Guid BusinessID
		{
			get
			{
				return this._businessID;
			}
			set
			{
				_businessID = value;
			}
		}


		/// <summary>
		/// 对象ID
		/// </summary>
		public Guid ObjectID
		{
			get
			{
				return this._objectID;
			}
			set
			{
				_objectID = value;
			}
		}

		/// <summary>
		/// 业务类型
		/// </summary>
		public int BusinessType
		{
			get
			{
				return this._businessType;
			}
			set
			{
				_businessType = value;
			}
		}

		/// <summary>
		/// 对象类型
		/// </summary>
		public int ObjectType
		{
			get
			{
				return this._objectType;
			}
			set
			{
				_objectType = value;
			}
		}



        #endregion

        #region Public Method

        /// <summary>
        /// 保存实例到数据库
        /// </summary>
        public void Save()
        {
            // The flag alone decides insert versus update, and it turns false only once DoInsert
            // has finished.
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
		/// 保存实例到数据库
		/// </summary>
		public void SaveWithTrans()
		{
			// Same choice as Save, but the chosen method is handed as a delegate to
			// RunInTransaction, which runs it and is then disposed.
			RunInTransaction proxy = new RunInTransaction();
            RunInTransactionDelegate runTrans;
            if (this._isNullInstance)
            {
                runTrans = this.DoInsert;
            }
            else
            {
                runTrans = this.DoUpdate;
            }
            proxy.Run(runTrans);
			proxy.Dispose();
		}


        /// <summary>
        /// 删除该实例
        /// </summary>
        public void Delete()
        {
            // Deletion always runs through a transaction proxy and removes the record by the
            // string form of ID; the cached row and the flag are left as they are.
            RunInTransaction proxy = new RunInTransaction();
            RunInTransactionDelegate runTrans = this.DoDelete;
            proxy.Run(runTrans);
            proxy.Dispose();
        }

        #endregion

        #region Public Static Method

        /// <summary>
        /// 判断某一特定的值是否已经存在于数据库
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldValue">字段值</param>
        /// <returns>
		/// 存在返回true, 不存在返回false
        /// </returns>
		public static bool Exist(string fieldName, string fieldValue)
		{
            // Pass-through to ObjectAssignDB that does not touch any instance state.
            return Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.Instance.Exist(fieldName, fieldValue);
		}

        /// <summary>
        /// 判断组合的值是否已经存在于数据库
        /// </summary>
		/// <param name="fieldNames">字段名称</param>
		/// <param name="fieldValues">字段值</param>
        /// <returns>
		/// 存在返回true,不存在返回false
        /// </returns>
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
            // fieldNames and fieldValues are handed over as paired arrays for a combined check.
            return Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.Instance.Exist(fieldNames, fieldValues);
		}

        #endregion

        #region Private Method

        /// <summary>
        /// 执行新增操作
        /// </summary>
        private void DoInsert()
        {
            // Starts from the empty table supplied by ObjectAssignDB, so the new row has the
            // schema that Save expects.
            DataTable table = Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            this.CopyTo(row);
            table.Rows.Add(row);
            Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.Instance.Save(table);
            // Caching the inserted row and clearing the flag makes the next Save update this same
            // row rather than insert a second one.
            this._valueCache = row;
            this._isNullInstance = false;
        }

        /// <summary>
        /// 执行修改操作
        /// </summary>
        private void DoUpdate()
        {
            // Relies on a cached row, present for instances built from an id or a DataRow or
            // already inserted; the whole table owning that row is passed to Save.
            this.CopyTo(_valueCache);
            Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.Instance.Save(_valueCache.Table);
        }

        /// <summary>
        /// 执行删除操作
        /// </summary>
        private void DoDelete()
        {
            Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.Instance.Delete(this.ID.ToString());
        }

        /// <summary>
        /// 填充数据行
        /// </summary>
        /// <param name="row">数据行</param>
        private void CopyTo(DataRow row)
        {
			// Checks the target row before any column is written.
			if (row == null)
			{
				throw new ArgumentNullException();
			}
            // Each property passes through DbUtils.GetNullValue and lands in the same five columns
            // that Initialize reads.
            row["FID"] = DbUtils.GetNullValue(this.ID);
            row["FBusinessID"] = DbUtils.GetNullValue(this.BusinessID);
            row["FObjectID"] = DbUtils.GetNullValue(this.ObjectID);
            row["FBusinessType"] = DbUtils.GetNullValue(this.BusinessType);
            row["FObjectType"] = DbUtils.GetNullValue(this.ObjectType);
        }



        #endregion
        #region Public Static Method

        /// <summary>
        /// 获取类别的列表
        /// </summary>
        /// <param name="schemeId">方案ID</param>
        /// <param name="sqlwhere">Sql条件</param>
        /// <param name="sqlsort">Sql排序</param>
        /// <returns>DataTable</returns>
        public static DataTable GetSLSchemeObjList(Guid schemeId, string sqlwhere, string sqlsort)
        {
            // Static list query; schemeId, the where text and the sort text go to ObjectAssignDB
            // unchanged.
            DataTable table = Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.GetSLSchemeObjList(schemeId, sqlwhere, sqlsort);

            return table;
        }

        /// <summary>
        /// 获取类别的列表
        /// </summary>
        /// <param name="schemeId">方案ID</param>
        /// <param name="sqlwhere">Sql条件</param>
        /// <param name="sqlsort">Sql排序</param>
        /// <param name="unitcodes">组织机构</param>
        /// <returns>DataTable</returns>
        public static DataTable GetSLSchemeObjList(Guid schemeId, string sqlwhere, string sqlsort, string unitcodes)
        {
            // Same query, also handed the unitcodes argument.
            DataTable table = Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.GetSLSchemeObjList(schemeId, sqlwhere, sqlsort, unitcodes);

            return table;
        }

        /// <summary>
        /// 通过业务类型和业务ID获取对象分配列表
        /// </summary>
        /// <param name="businessType">业务类型</param>
        /// <param name="businessID">业务ID</param>
        /// <returns>DataTable</returns>
        public static DataTable GetSchemeObject(int businessType, Guid businessID)
        {
            // Returns the assignment rows for one business type and business id.
            return Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.GetSchemeObject(businessType, businessID);
        }
        /// <summary>
        /// 根据业务类型和业务ID，对象类型和对象ID，判断该记录是否存在
        /// </summary>
        /// <param name="businessType">业务类型</param>
        /// <param name="businessID">业务ID</param>
        /// <param name="objectType">对象类型</param>
        /// <param name="objectID">对象ID</param>
        /// <returns>存在返回true,不存在返回false</returns>
        public static bool CheckObjectExists(int businessType, Guid businessID, int objectType, Guid objectID)
        {
            // Existence check on the four-part combination of business type, business id, object
            // type and object id.
            return Kingdee.ERP.HRMS.DataAccess.LibraryDB.ObjectAssignDB.CheckObjectExists(businessType, businessID, objectType, objectID);
        }
        #endregion

    }

	


}
