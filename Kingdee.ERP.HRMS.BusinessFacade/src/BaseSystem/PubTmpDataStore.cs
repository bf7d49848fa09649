/*
 * Wraps one database row with the columns FID, FType, FSourceID, FName and FValue as an object,
 * plus a typed collection of such objects. An instance is either new, from the parameterless
 * constructor, or bound to an existing row, loaded by FID through PubTmpDataStoreDB or passed in
 * directly. The constructor used sets _isNullInstance, and that flag decides whether saving
 * inserts or updates. Properties only change the cached fields: nothing reaches the database until
 * Save, SaveWithTrans or Delete runs. The collection loads each item separately by the Guid in
 * column 0, so it costs one database query per item.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;
	using System.Data;
	using System.Collections;
	using System.EnterpriseServices;
	
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
    
	public class PubTmpDataStore
	{
		/// <summary>
		/// Row the instance was loaded from or last inserted. DoUpdate writes into it and saves its
		/// whole Table, so it must belong to a table the data layer can save.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True until a row is bound or DoInsert completes, so a second Save after an insert
		/// updates the same record instead of inserting it again.
		/// </summary>
		private bool _isNullInstance;
        #region 暂存变量
        Guid _fid;
        string _ftype = null;
        string _fsourceid;
        string _fname;
        string _fvalue;
        #endregion
        #region
        public PubTmpDataStore()
		{
			_isNullInstance = true;
		}
		public PubTmpDataStore(Guid FID)
		{
			_isNullInstance = false; 
			Initialize(FID);
		}
		
		public PubTmpDataStore(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;	
			Initialize(_valueCache);
		}
		
		private void Initialize(Guid FID)
		{
			// Only the first returned row is used. An empty result throws ArgumentNullException,
			// so an unknown FID fails in the constructor.
			DataTable table = PubTmpDataStoreDB.Instance.GetEntityData(FID.ToString());
			if (table.Rows.Count == 0)
			{
				throw new ArgumentNullException();
			}
			_valueCache = table.Rows[0];
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// The row must contain all five columns. Each value goes through a DbUtils converter
		/// rather than a direct cast.
		/// </summary>
		private void Initialize(DataRow row)
		{
			_fid = DbUtils.GetGuidValue(row["FID"]);
			_ftype = DbUtils.GetStringValue(row["FType"]);
			_fsourceid = DbUtils.GetStringValue(row["FSourceID"]);
			_fname = DbUtils.GetStringValue(row["FName"]);
			_fvalue = DbUtils.GetStringValue(row["FValue"]);
		}
		#endregion
		
		#region
		public Guid FID
		{
			get 
			{ 
				return _fid; 
			}
			set 
			{ 
				_fid = value; 
			}
		}
		
		public string FType
		{
			get 
			{ 
				return _ftype; 
			} 
			set 
			{ 
				_ftype = value; 
			}
		}
		
		public string FSourceID
		{
			get 
			{ 
				return _fsourceid; 
			} 
			set 
			{ 
				_fsourceid = value; 
			}
		}
		
		public string FName
		{
			get 
			{ 
				return _fname; 
			} 
			set 
			{ 
				_fname = value; 
			}
		}
		
		public string FValue
		{
			get 
			{ 
				return _fvalue; 
			} 
			set 
			{                 
				_fvalue = value; 
			}
		} 
		#endregion

		#region
		public void Save()
		{
			if (_isNullInstance)
			{
				DoInsert();
			}
			else
			{
				DoUpdate();
			}
		}
		
		/// <summary>
		/// Makes the same insert-or-update choice as Save, but passes it as a delegate to
		/// RunInTransaction, which is disposed after the run.
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction action = new RunInTransaction();
			RunInTransactionDelegate move;

			if (_isNullInstance)
			{
				move = new RunInTransactionDelegate(DoInsert);
			}
			else
			{
				move = new RunInTransactionDelegate(DoUpdate);
			}

			action.Run(move);
			action.Dispose();
		}
		
		/// <summary>
		/// Deletes by the current FID property, not by the cached row, so changing FID first
		/// targets a different record. _isNullInstance is left unchanged.
		/// </summary>
		public void Delete()
		{
			RunInTransaction action = new RunInTransaction();
			RunInTransactionDelegate move = new RunInTransactionDelegate(DoDelete);
			action.Run(move);
			action.Dispose();
		}

		public static bool Exist(string fieldName, string fieldValue)
		{
			return PubTmpDataStoreDB.Instance.Exist(fieldName, fieldValue);
		}
		
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return PubTmpDataStoreDB.Instance.Exist(fieldNames, fieldValues);
		}
        /// <summary>
        /// These two call static members of PubTmpDataStoreDB rather than going through Instance.
        /// </summary>
        public static bool IsExistByTypeValue(string sourceid,string typevalue)
        {
            return PubTmpDataStoreDB.IsExistByTypeValue(sourceid,typevalue);
        }
        public static DataTable GetValueByType(string sourceid, string typevalue)
        {
            return PubTmpDataStoreDB.GetValueByType(sourceid, typevalue);
        }
		#endregion
		
		#region
		private void DoInsert()
		{
			// EmptyTable supplies the schema for the new row. The cache and flag change only after
			// Save returns, so a failed save leaves the instance new.
			DataTable _table = PubTmpDataStoreDB.Instance.EmptyTable;
			DataRow _row = _table.NewRow();			
			CopyTo(_row);
			_table.Rows.Add(_row);
			
			PubTmpDataStoreDB.Instance.Save(_table);
			_valueCache = _row;
			_isNullInstance = false;
		}

		private void DoUpdate()
		{
			CopyTo(_valueCache);
			PubTmpDataStoreDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			PubTmpDataStoreDB.Instance.Delete(FID.ToString());
		}
		
		/// <summary>
		/// Writes every property, FID included, through DbUtils.GetNullValue.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}			
			
			row["FID"] = DbUtils.GetNullValue(FID);
			row["FType"] = DbUtils.GetNullValue(FType);
			row["FSourceID"] = DbUtils.GetNullValue(FSourceID);
			row["FName"] = DbUtils.GetNullValue(FName);
			row["FValue"] = DbUtils.GetNullValue(FValue);
		}
		#endregion
    }
    
    public class PubTmpDataStoreCollection : ICollection
    {
        private ArrayList _arrayList;
		
		/// <summary>
		/// Loads each item through the PubTmpDataStore(Guid) constructor, which throws for an FID
		/// with no row. The reader is closed after the loop.
		/// </summary>
		public PubTmpDataStoreCollection(IDataReader datareader)
		{
			if(datareader == null)
			{				
				throw new ArgumentNullException("datareader");				
			}		
			
			this._arrayList = new ArrayList();
			
			while(datareader.Read())
			{	
				Guid FD = datareader.GetGuid(0);
                this.Add(new PubTmpDataStore(FD));
			}
			datareader.Close();			
		}
		
		public PubTmpDataStoreCollection()
		{
			this._arrayList = new ArrayList();
		}
		
		public PubTmpDataStoreCollection(DataTable dataTable)
		{
			if(dataTable == null)
			{				
				throw new ArgumentNullException("dataTable");				
			}		
			
			this._arrayList = new ArrayList(dataTable.Rows.Count);
						
			for(int i=0; i<dataTable.Rows.Count; i++)
			{	
				// Column 0 must hold a Guid; DBNull or any other type fails this cast.
				Guid FD = (Guid)dataTable.Rows[i][0];
                this.Add(new PubTmpDataStore(FD));
			}						
		}
	    
		#region ICollection ≥…‘±
		public int Count
		{
			get
			{
				return this._arrayList.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return this._arrayList.IsSynchronized;
			}
		}

		public object SyncRoot
		{
			get
			{
				return this._arrayList.SyncRoot;
			}
		}

		public void CopyTo(Array array, int index)
		{
			this._arrayList.CopyTo(array, index);
		}
		#endregion
		
		#region IEnumerable ≥…‘±
		public IEnumerator GetEnumerator()
		{
			return this._arrayList.GetEnumerator();
		}
		#endregion
		
		public PubTmpDataStore this[int index]
		{	
			get
			{
				return (PubTmpDataStore)_arrayList[index];
			}
		}
		
		public int Add(PubTmpDataStore item)
		{
			return this._arrayList.Add(item);
		}
		
		public void RemoveAt(int index)
		{
			this._arrayList.RemoveAt(index);
		}
		
		/// <summary>
		/// Matches by reference, because PubTmpDataStore does not override Equals. A separately
		/// loaded object for the same FID is not removed.
		/// </summary>
		public void Remove(PubTmpDataStore item)
		{
			this._arrayList.Remove(item);
		}
    }
}
