using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Data.Specialized;
using DataAccess = Kingdee.ERP.HRMS.DataAccess.HistoryDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
	#region class HistoryRelationDetail
	/// <summary>
	/// Business Entity for History.HistoryRelationDetail.
	/// </summary>
	public class HistoryRelationDetail 
	{
		#region member fields
		private DataRow _valueCache;
		/// <summary>
		/// True for an instance built with the parameterless constructor until it is first
		/// inserted; Save and SaveWithTrans use it to choose between insert and update.
		/// </summary>
		private bool    _isNullInstance;
		private Guid    _hisFieldID;
		private Guid    _id;
		private Guid    _relationID;
		private Guid    _busiFieldID;
		private String  _remark;
		#endregion
		
		#region independent implement
		public HistoryRelationDetail()
		{
			_isNullInstance =true;
		}

		/// <summary>
		/// Constructor used by Select SQL Operation.
		/// Idea from PetShop.
		/// </summary>
		public HistoryRelationDetail(Guid id)
		{
		    // Throws ArgumentNullException when no row has this id, so a missing id never yields
		    // an empty instance.
		    _isNullInstance =false;
			Initialize(id);
		}
			

		/// <summary>
		/// Constructor used by select sql.
		/// </summary>
		public HistoryRelationDetail(DataRow row)
		{    
		    _isNullInstance =false;
			// The row is kept so DoUpdate can write changes back through its table; it must belong
			// to a table that the data layer can save.
			_valueCache = row;
			Initialize(_valueCache);
		}
        
		private void Initialize(Guid id)
		{
            DataTable dt = DataAccess.HistoryRelationDetailDB.Instance.GetEntityData(id.ToString());
			// ArgumentNullException here means the record was not found, not that an argument was
			// null.
			if (dt.Rows.Count==0) //no record
			{
				throw new ArgumentNullException();
			}
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}
		/// <summary>
		/// Initialize current object from datarow.
		/// </summary>
		/// <param name="row"></param>
		private void Initialize(DataRow row)
		{
			_hisFieldID =DbUtils.GetGuidValue(		row["FHisFieldID"	]);
			_id =DbUtils.GetGuidValue(		row["FID"	]);
			_relationID =DbUtils.GetGuidValue(		row["FRelationID"	]);
			_busiFieldID =DbUtils.GetGuidValue(		row["FBusiFieldID"	]);
			_remark =DbUtils.GetStringValue(		row["FRemark"	]);
		}

		/// <summary>
		/// Get or Set HisFieldID.
		/// </summary>
		public Guid HisFieldID
		{
			get
			{ 
				return _hisFieldID; 
			}
			set 
			{
				_hisFieldID =value;
			}
		}
		/// <summary>
		/// Get or Set ID.
		/// </summary>
		public Guid ID
		{
			get
			{ 
				return _id; 
			}
			set 
			{
				_id =value;
			}
		}
		/// <summary>
		/// Get or Set RelationID.
		/// </summary>
		public Guid RelationID
		{
			get
			{ 
				return _relationID; 
			}
			set 
			{
				_relationID =value;
			}
		}
		/// <summary>
		/// Get or Set BusiFieldID.
		/// </summary>
		public Guid BusiFieldID
		{
			get
			{ 
				return _busiFieldID; 
			}
			set 
			{
				_busiFieldID =value;
			}
		}
		/// <summary>
		/// Get or Set Remark.
		/// </summary>
		public String Remark
		{
			get
			{ 
				return _remark; 
			}
			set 
			{
				_remark =value;
			}
		}
		
		/// <summary>
		/// Save HistoryRelationDetail object. 
		/// Insert record to database if given object is a null instance.
		/// Or update record. Also some business functions may be applied.
		/// </summary>
		public void Save()
		{          
			
			// A new instance inserts on its first Save; later calls update the inserted row.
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
		/// 在事务中进行更改操作
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction tran = new RunInTransaction();
			RunInTransactionDelegate dele = null;
			
			if (_isNullInstance)
			{
				dele = new RunInTransactionDelegate(DoInsert);
			}
			else 
			{
				dele = new RunInTransactionDelegate(DoUpdate);
			}

			tran.Run(dele);
			// If Run throws, Dispose is never reached here.
			tran.Dispose();
		}


		/// <summary>
		/// 在事务中进行删除操作
		/// </summary>
		public void Delete()
		{
			RunInTransaction tran = new RunInTransaction();
			RunInTransactionDelegate dele = new RunInTransactionDelegate(DoDelete);
			tran.Run(dele);
			tran.Dispose();
		}
		
		public static bool Exist(string fieldName, string fieldValue)
		{
            return DataAccess.HistoryRelationDetailDB.Instance.Exist(fieldName, fieldValue);
		}
		
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
            return DataAccess.HistoryRelationDetailDB.Instance.Exist(fieldNames, fieldValues);
		}
		#endregion
		
		#region infrastructure implementation
		/// <summary>
		/// Insert self to database.
		/// </summary>
		private void DoInsert()
		{
            
			// ID is copied as set; a new instance whose ID was never set writes Guid.Empty through
			// GetNullValue.
			DataTable dt = DataAccess.HistoryRelationDetailDB.Instance.EmptyTable;
			DataRow dr = dt.NewRow();
			CopyTo(dr);
			dt.Rows.Add(dr);			
			DataAccess.HistoryRelationDetailDB.Instance.Save(dt);
			_valueCache = dr;
			_isNullInstance = false;
		}

		/// <summary>
		/// Update self to database.
		/// </summary>
		private void DoUpdate()
		{
			//copy object to cache
			CopyTo(_valueCache);
			// Saves the whole table holding the cached row, so other changed rows in that table
			// are written as well.
			DataAccess.HistoryRelationDetailDB.Instance.Save(_valueCache.Table);						
		}
		
		/// <summary>
		/// Delete self.
		/// </summary>
		private void DoDelete()
		{
            // Deletes by ID only; the in-memory object and its cached row stay as they were.
            DataAccess.HistoryRelationDetailDB.Instance.Delete(this.ID.ToString());		
		}
			
		/// <summary>
		/// Copy self properties to a new or existed DataRow according
		/// to the null value mask.
		/// </summary>
		/// <param name="row">given datarow.</param>
		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
			   throw new ArgumentNullException();
			}
			row["FHisFieldID"] =DbUtils.GetNullValue(HisFieldID);
			row["FID"] =DbUtils.GetNullValue(ID);
			row["FRelationID"] =DbUtils.GetNullValue(RelationID);
			row["FBusiFieldID"] =DbUtils.GetNullValue(BusiFieldID);
			row["FRemark"] =DbUtils.GetNullValue(Remark);
		}	
		#endregion

		#region extend implement
		public static HistoryRelationDetailCollection GetBusinessRelationDetail(Guid id)
		{
			DataTable dt= DataAccess.HistoryRelationDetailDB.GetBusinessRelationDetail(id);
			return new HistoryRelationDetailCollection(dt);
		}
		/// <summary>
		/// 与GetBusinessRelationDetail相同
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static DataTable GetRelationDetailByRelationID(Guid id)
		{
			return DataAccess.HistoryRelationDetailDB.GetBusinessRelationDetail(id);
		}

		public static DataTable GetFieldsByRelation(Guid id, string fieldType)
		{
			return DataAccess.HistoryRelationDetailDB.GetFieldsByRelation(id, fieldType);
		}	
		#endregion
	}
	#endregion	
	#region HistoryRelationDetailCollection
    public class HistoryRelationDetailCollection : System.Collections.ICollection, System.Collections.IEnumerable
	{
		private System.Collections.ArrayList _arrayList;

		#region interface implementation
		public int Count
		{
			get{ return _arrayList.Count;}
		}
		public bool IsSynchronized
		{
			get{	return _arrayList.IsSynchronized;}
		}
		
		public object SyncRoot
		{
			get{  return _arrayList.SyncRoot;}
		}
		public void CopyTo(Array array,int index)
		{
			_arrayList.CopyTo(array,index);
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}		
		
		public HistoryRelationDetail this[int index]
		{
			get
			{
				return (HistoryRelationDetail) _arrayList[index];
			}

		}
		#endregion
		#region constructors
        public HistoryRelationDetailCollection(IDataReader datareader)
		{
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            _arrayList =new System.Collections.ArrayList();
            // Each row triggers a separate query for its detail; the reader is closed only once
            // the loop ends without error.
            while (datareader.Read())
            {
                Guid id =datareader.GetGuid(0);
                Add(new HistoryRelationDetail(id));
            }
			datareader.Close();
		}

		public HistoryRelationDetailCollection()
		{   
			_arrayList=new System.Collections.ArrayList();
		}
		/// <summary>
		/// Constructor used by widegt ui.
		/// </summary>
		/// <param name="dataTable"></param>
		public HistoryRelationDetailCollection(System.Data.DataTable dataTable)
		{
			if (dataTable==null)
			{
				throw new ArgumentNullException("dataTable");
			}
            _arrayList =new System.Collections.ArrayList(dataTable.Rows.Count);
            
			for(int i=0;i<dataTable.Rows.Count;i++)
			{
				// The first column must hold a Guid, or this cast throws; each id is then loaded
				// one by one from the database.
				Guid id =(Guid)dataTable.Rows[i][0];
				Add(new HistoryRelationDetail(id));
			}		
		}

		#endregion
		
		#region public members
		public int Add(HistoryRelationDetail item)
		{
			return _arrayList.Add(item);
		}
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}
		public void Remove(HistoryRelationDetail item)
		{
			_arrayList.Remove(item);
		}
		#endregion
	}
	#endregion
}
