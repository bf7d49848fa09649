/*
 * Holds one target category row together with its links to parameter bind schemas. Edits to the
 * fields and to the links stay in memory until Save or SaveWithTrans writes them. A new object
 * (_isNullInstance true) is inserted and a loaded one is updated. After the row is written,
 * CiteAndUnCiteSchema applies the queued link additions and removals and mirrors them into the
 * cached list of linked schema ids. Static helpers list categories, check for existing values, and
 * delete a category with its links and user grants inside a transaction. TargetCategoryCollection
 * builds a list of categories by loading each id one at a time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;
using System.EnterpriseServices;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget 
{
	public class TargetCategory
	{
		#region private fields
		/// <summary>
		/// The DataRow this object was loaded from or inserted as; DoUpdate writes back into it, so
		/// it must be set before an update.
		/// </summary>
		private DataRow  _valueCache;
		/// <summary>
		/// True only for an object built by the parameterless constructor and not yet inserted; it
		/// picks insert or update and stops the cited-schema list from being queried.
		/// </summary>
		private bool _isNullInstance;
		private Guid _category_id;
		private string _categoryname;
		private string _serialcode;
		private DateTime _createtime;
		private int _releasestatus;
		/// <summary>
		/// 缓存添加的绑定方案ID
		/// </summary>
		ArrayList _arrAddedSchema;
		/// <summary>
		/// 缓存删除的绑定方案ID
		/// </summary>
		ArrayList _arrDeletedSchema;
		/// <summary>
		/// 缓存已引用的绑定方案ID
		/// </summary>
		ArrayList _arrBindSchemaID;
		#endregion


		#region construsors
		// Empty NullInstance object constructor for create new instance	
		public TargetCategory()
		{
			// A new category gets a fresh id, the current time as CreateTime, and status 0 (not
			// released).
			_category_id	 = Guid.NewGuid();
			_createtime = DateTime.Now;
            _releasestatus = 0;
			_arrAddedSchema = null;
			_arrDeletedSchema = null;
			_arrBindSchemaID = null;
			_isNullInstance = true;
		}
        // Key constructor
		public TargetCategory(Guid Category_ID)
		{
			_arrAddedSchema = null;
			_arrDeletedSchema = null;
			_arrBindSchemaID = null;
			_isNullInstance = false;
			Initialize(Category_ID);
		}
		public TargetCategory(System.Data.DataRow row)
		{
			_arrAddedSchema = null;
			_arrDeletedSchema = null;
			_arrBindSchemaID = null;
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		#endregion



		#region initialize
		private void Initialize(Guid Category_ID)
		{
			// A missing row raises ArgumentNullException rather than leaving the object with empty
			// fields.
			DataTable table = TargetCategoryDB.Instance.GetEntityData(Category_ID.ToString());
			if (table.Rows.Count == 0)
				throw new ArgumentNullException();
			
			_valueCache = table.Rows[0];
			Initialize(_valueCache);
		}

		private void Initialize(DataRow row)
		{
			// Field values come from the row's columns; CopyTo writes the same five columns back.
			_category_id	 = DbUtils.GetGuidValue(row["Category_ID"]);
			_categoryname	 = DbUtils.GetStringValue(row["CategoryName"]);
			_serialcode	 = DbUtils.GetStringValue(row["SerialCode"]);
			_createtime	 = DbUtils.GetDateTimeValue(row["CreateTime"]);
			_releasestatus	 = DbUtils.GetInt32Value(row["ReleaseStatus"]);
		}
		#endregion

		#region persistent methods
		public Guid Category_ID
		{
			get {return _category_id;}
		}
		public string CategoryName
		{
			get {return _categoryname;}
			set {_categoryname = value;}
		}
		public string SerialCode
		{
			get {return _serialcode;}
			set {_serialcode = value;}
		}
		public DateTime CreateTime
		{
			get {return _createtime;}
		}
		public int ReleaseStatus
		{
			get {return _releasestatus;}
		}
		/// <summary>
		/// Loaded lazily: a new object gets an empty list with no query, and a stored object reads
		/// its link rows once and then reuses the cached list.
		/// </summary>
		private ArrayList CitedBindSchemaID
		{
			get 
			{
				if(_isNullInstance)
				{
					if(_arrBindSchemaID == null)
						_arrBindSchemaID = new ArrayList();
					return _arrBindSchemaID;
				}
				else
				{
					if(_arrBindSchemaID == null)
					{
                        
						string sql = "select BindSchema_ID from HR_TS_CatyBindSchemaAssociate where Category_ID = ?";
						System.Data.IDbDataParameter[] parameterArray = new System.Data.IDbDataParameter[]  {
																												DbUtils.MakeGuidInParam("Category_ID", this._category_id)};
						DataTable table;
						DbUtils.RunSelectCommand(sql, out table, parameterArray);
						_arrBindSchemaID = new ArrayList();
						for(int i=0; i<table.Rows.Count; i++)
						{
							_arrBindSchemaID.Add(table.Rows[i][0]);
						}
						return _arrBindSchemaID;
					}
					else
						return _arrBindSchemaID;
				}
			}
		}
		/// <summary>
		/// Insert or update depends on whether the instance has been stored yet. After an insert
		/// the instance is treated as loaded, so a second Save on the same object updates it.
		/// </summary>
		public void Save()
		{
			// Save opens no transaction of its own; SaveWithTrans runs the same insert or update
			// inside one.
			if(this._isNullInstance)
				this.DoInsert();
			else
				this.DoUpdate();
		}
		public void SaveWithTrans()
		{
			RunInTransaction trans = new RunInTransaction();
		
			RunInTransactionDelegate saveDel;
			if(this._isNullInstance)
				saveDel = new RunInTransactionDelegate(this.DoInsert);
			else
				saveDel = new RunInTransactionDelegate(this.DoUpdate);
			
			trans.Run(saveDel);
			trans.Dispose();
		}
		public void Delete()
		{
			
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate deleteDel = new RunInTransactionDelegate(this.DoDelete);
			trans.Run(deleteDel);
			trans.Dispose();
		}
		public static bool Exist(string fieldName, string fieldValue)
		{
			return TargetCategoryDB.Instance.Exist(fieldName, fieldValue);
		}
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{			
			return TargetCategoryDB.Instance.Exist(fieldNames, fieldValues);
		}

		
		// commit ChangeSet to the database
		private void DoInsert()
		{
			// The new row is built in the data layer's empty table so it has that table's columns
			// before CopyTo fills it.
			DataTable table = TargetCategoryDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			this.CopyTo(row);
			table.Rows.Add(row);
			TargetCategoryDB.Instance.Save(table);
			
			// _isNullInstance is still true here, so CitedBindSchemaID gives the in-memory list
			// instead of querying rows just written.
			this.CiteAndUnCiteSchema();
			_valueCache = row;
			_isNullInstance = false;
		}



		/// <summary>
		/// 引用和取消引用绑定方案
		/// </summary>
		private void CiteAndUnCiteSchema()
		{
			// Database calls come first, additions before removals; only then does the cached list
			// change, so an exception leaves the cache as it was.
			if(_arrAddedSchema != null)
			{
				for(int i=0; i<_arrAddedSchema.Count; i++)
				{
					Guid schameID = (Guid)_arrAddedSchema[i];
					TargetCategoryDB.Instance.CiteBindSchema(this._category_id, schameID);
				}
			}
			if(_arrDeletedSchema != null)
			{
				for(int i=0; i<_arrDeletedSchema.Count; i++)
				{
					Guid schemaID = (Guid)_arrDeletedSchema[i];
					TargetCategoryDB.Instance.UnCiteBindSchema(this._category_id, schemaID);
				}
			}
			if(_arrAddedSchema != null)
			{
				for(int i=0; i<_arrAddedSchema.Count; i++)
				{
					CitedBindSchemaID.Add(_arrAddedSchema[i]);
				}
			}

			if(_arrDeletedSchema != null)
			{
				for(int i=0; i<_arrDeletedSchema.Count; i++)
				{
					CitedBindSchemaID.Remove(_arrDeletedSchema[i]);
				}
			}
			// Clearing the queues stops a later Save from repeating the same link changes.
			if(_arrAddedSchema != null)
				_arrAddedSchema.Clear();
			if(_arrDeletedSchema != null)
				_arrDeletedSchema.Clear();
		}

		// commit ChangeSet to the database
		private void DoUpdate()
		{
			// The whole table owning the cached row is saved, not only this row.
			this.CopyTo(_valueCache);
			TargetCategoryDB.Instance.Save(_valueCache.Table);

			this.CiteAndUnCiteSchema();
		}
		// commit ChangeSet to the database
		private void DoDelete()
		{
			// This deletes the category row first, then its links, then the user grants, while
			// doDeleteCategory goes in the opposite order.
			TargetCategoryDB.Instance.Delete(Category_ID.ToString());
			TargetCategoryDB.Instance.UnCiteBindSchemaByCategory(this._category_id);
			UserGrantManager.DeleteBindSchemaByCategory(this._category_id);
		}
		private void CopyTo(System.Data.DataRow row)
		{
			if(row == null)
				throw new ArgumentNullException();
            
			row["Category_ID"] = DbUtils.GetNullValue(this.Category_ID);
			row["CategoryName"] = DbUtils.GetNullValue(this.CategoryName);
			row["SerialCode"] = DbUtils.GetNullValue(this.SerialCode);
			row["CreateTime"] = DbUtils.GetNullValue(this.CreateTime);
			row["ReleaseStatus"] = DbUtils.GetNullValue(this.ReleaseStatus);
		}
		#endregion

		#region TargetCategory persistent methods
		/// <summary>
		/// 删除目标类别，须同时删除目标类别对应的绑定方案引用，
		/// 以及删除绑定方案的用户授权管理信息
		/// </summary>
		/// <param name="categoryID"></param>
		public static void DeleteCategory(Guid categoryID)
		{
			// An empty id does nothing and opens no transaction.
			if(categoryID.Equals(Guid.Empty))
				return;

			RunInTransaction trans = new RunInTransaction();
			RunInTransactionWithParamsDelegate del = new RunInTransactionWithParamsDelegate(doDeleteCategory);
			trans.Run(del, new object[]{categoryID});
			trans.Dispose();
		}
        
		private static void doDeleteCategory(params object[] list)
		{
			Guid categoryID = (Guid)list[0];
			// Grants are removed first, then the links, then the category row itself.
			UserGrantManager.DeleteBindSchemaByCategory(categoryID);
			TargetCategoryDB.Instance.UnCiteBindSchemaByCategory(categoryID);
			TargetCategoryDB.Instance.Delete(categoryID.ToString());
		}

		public static ArrayList GetAllCategory()
		{
			// Returns null, not an empty list, when there are no categories; otherwise the list is
			// sorted by SerialCode.
			string sql = "select * from HR_TS_TargetCategorySchema order by SerialCode asc";
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table);
			if(table.Rows.Count <= 0)
				return null;
			else
			{
				ArrayList arrList = new ArrayList();
				for(int i=0; i<table.Rows.Count; i++)
				{	
					TargetCategory objCategory = new TargetCategory(table.Rows[i]);
					arrList.Add(objCategory);
				}
				return arrList;
			}
		}

		public static ArrayList GetAllReleasedCategory()
		{
			// Like GetAllCategory, an empty result gives null; here only status 1 rows are read
			// and no order is requested.
			string sql = "select * from HR_TS_TargetCategorySchema where ReleaseStatus = 1";
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table);
			if(table.Rows.Count <= 0)
				return null;
			else
			{
				ArrayList arrList = new ArrayList();
				for(int i=0; i<table.Rows.Count; i++)
				{	
					TargetCategory objCategory = new TargetCategory(table.Rows[i]);
					arrList.Add(objCategory);
				}
				return arrList;
			}
		}
		#endregion //end TargetCategory


		#region additional persistent methods
		public void Release()
		{
			// Only the in-memory status changes; Save must be called to store it.
			this._releasestatus = 1;
		}
		public void UnRelease()
		{
			this._releasestatus = 0;

		}

		/// <summary>
		/// 引用绑定方案
		/// </summary>
		/// <param name="schemaID"></param>
		public void CiteBindSchema(Guid schemaID)
		{
			if(schemaID.Equals(Guid.Empty))
				return;
            
			// Citing a schema cancels every queued removal of it, including duplicates.
			if(_arrDeletedSchema != null)
				while(_arrDeletedSchema.Contains(schemaID))
					_arrDeletedSchema.Remove(schemaID);
			//如果已经引用，则返回
			if(CitedBindSchemaID.IndexOf(schemaID) != -1)
				return;

			if(_arrAddedSchema == null)
				_arrAddedSchema = new ArrayList();
			//如果已经加入列表，则返回
			if(_arrAddedSchema.IndexOf(schemaID) != -1)
				return;
			_arrAddedSchema.Add(schemaID);
		}

		/// <summary>
		/// 取消引用绑定方案
		/// </summary>
		/// <param name="schemaID"></param>
		public void UnCiteBindSchema(Guid schemaID)
		{
			// Unlike CiteBindSchema, nothing checks whether the schema is linked or already
			// queued, so the same id can be queued for removal more than once.
			if(schemaID.Equals(Guid.Empty))
				return;
            
			if(_arrDeletedSchema == null)
				_arrDeletedSchema = new ArrayList();
            
			//如果已经加入添加list，则从添加list中移除
			if(_arrAddedSchema != null)
			{
				int index = _arrAddedSchema.IndexOf(schemaID);
				if(index != -1)
				{
					_arrAddedSchema.RemoveAt(index);
				}
			}
            
			_arrDeletedSchema.Add(schemaID);
		}
		/// <summary>
		/// 删除类别与方案的引用关系
		/// </summary>
		/// <param name="schemaID"></param>
		public static void UnCiteBindSchemForAllCategory(Guid schemaID)
		{
			// An empty id returns at once; otherwise the links from every category to this schema
			// are removed in one transaction.
			if(schemaID.Equals(Guid.Empty))
				return;
            
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionWithParamsDelegate del = new RunInTransactionWithParamsDelegate(doUnCiteBindSchemForAllCategory);
			trans.Run(del, new object[]{schemaID});
			trans.Dispose();
		}
		private static void doUnCiteBindSchemForAllCategory(params object[] list)
		{
			Guid schemaID = (Guid)list[0];
			TargetCategoryDB.Instance.UnCiteBindSchemForAllCategory(schemaID);

		}
		public ArrayList GetAllUnCitedBindSchema(Guid targetID)
		{
			// Selects the target's schemas with no link row to this category; it reads stored
			// links only, so changes queued since the last Save are not counted.
			string sql =
				@"select x.* from 
							(select * from HR_TS_ParameterBindSchema pb where pb.Target_ID = ?) x 
					where not exists
					(select * from HR_TS_CatyBindSchemaAssociate ca
					where ca.Category_ID = ? and ca.BindSchema_ID = x.Schema_ID)";

			
			DataTable table;
			System.Data.IDbDataParameter[] parameterArray = new System.Data.IDbDataParameter[]  {
				DbUtils.MakeGuidInParam("Target_ID", targetID),
				DbUtils.MakeGuidInParam("Category_ID", this._category_id)};
			DbUtils.RunSelectCommand(sql, out table, parameterArray);
			// This method returns an empty list when nothing matches, while GetAllCitedBindSchema
			// returns null in that case.
			ArrayList arrList = new ArrayList();
			for(int i=0; i<table.Rows.Count; i++)
			{
                
				ParameterBindSchema objSchema = new ParameterBindSchema(table.Rows[i]);
				arrList.Add(objSchema);
			}
			return arrList;
		}
		public ArrayList GetAllCitedBindSchema()
		{
			// Joins stored link rows to their schemas for this category; queued changes not yet
			// saved do not appear.
			string sql = 
				@"select s.* from HR_TS_CatyBindSchemaAssociate c
					inner join HR_TS_ParameterBindSchema s on c.BindSchema_ID = s.Schema_ID
					where Category_ID = ?";
			DataTable table;
			System.Data.IDbDataParameter[] parameterArray = new System.Data.IDbDataParameter[]  {
				DbUtils.MakeGuidInParam("Category_ID", this._category_id)};
			DbUtils.RunSelectCommand(sql, out table, parameterArray);

			if(table.Rows.Count <= 0)
				return null;
			else
			{
				ArrayList arrList = new ArrayList();
				for(int i=0; i< table.Rows.Count; i++)
				{	
					ParameterBindSchema objSchema = new ParameterBindSchema(table.Rows[i]);
					arrList.Add(objSchema);
				}
				return arrList;
			}
		}
		#endregion
	}
	/// <summary>
	/// A typed wrapper around an ArrayList; Count, IsSynchronized, SyncRoot, CopyTo and enumeration
	/// all pass through to that list.
	/// </summary>
	public class TargetCategoryCollection : System.Collections.ICollection
	{
		//  ICollection
		public TargetCategoryCollection(System.Data.IDataReader datareader)
		{
			if(datareader == null)
				throw new ArgumentNullException("datareader");
			_arrayList = new ArrayList();
			// Column 0 of each record must be a Guid; each id causes its own database lookup
			// through the key constructor, which throws if the category is missing.
			while(datareader.Read())
			{
				Guid category_id = datareader.GetGuid(0);
				this.Add(new TargetCategory(category_id));
			}
			// The reader is closed after a full read, but if a lookup throws partway it is left
			// open.
			datareader.Close();
		}
		public TargetCategoryCollection()
		{
			_arrayList = new ArrayList();
		}
		public TargetCategoryCollection(System.Data.DataTable dataTable)
		{
			if(dataTable == null)
				throw new ArgumentNullException("dataTable");
			// Capacity is set to the row count; column 0 of each row is cast directly to Guid, so
			// it must hold a Guid and not DBNull.
			_arrayList = new ArrayList(dataTable.Rows.Count);
			for(int i=0; i<dataTable.Rows.Count; i++)
			{
				Guid category_id;
				category_id = (Guid)dataTable.Rows[i][0];
				this.Add(new TargetCategory( category_id));
			}
		}
		public int Count
		{
			get{return _arrayList.Count; }
		}
		public bool IsSynchronized
		{
			get{return _arrayList.IsSynchronized;}
		}
		public object SyncRoot
		{
			get{return _arrayList.SyncRoot;}
		}
		public void CopyTo(System.Array array, int index)
		{
			_arrayList.CopyTo(array,index);
		}
		public IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}
		
		public TargetCategory this[int index]
		{
			get {return (TargetCategory) _arrayList[index];}
		}
		public int Add(TargetCategory item)
		{
			return _arrayList.Add(item);
		}
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}
		public void Remove(TargetCategory item)
		{
			_arrayList.Remove(item);
		}
		
		private ArrayList _arrayList;
	}
}
