/*
 * Maps one anti-approval record of a training activity between a data row and typed properties,
 * and saves it through the TrainActivityAntiApproveDB singleton. An instance is loaded by ID,
 * built from an existing row, or created empty. The _isNullInstance flag decides whether Save
 * inserts or updates, and updates write back into the row cached in _valueCache. The collection
 * class builds one entity per ID read from a data reader or table, and each entity loads its own
 * row.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	/// <summary>
	/// TrainActivityAntiApprove 的摘要说明。
	/// </summary>
	public class TrainActivityAntiApprove
	{
		/// <summary>
		/// Holds the row the values were loaded from, or the row created by the first insert.
		/// DoUpdate copies the properties into it and saves its whole table. It stays null for the
		/// parameterless constructor until DoInsert runs.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True for the parameterless constructor until the first insert. Save and SaveWithTrans
		/// use it to choose insert or update.
		/// </summary>
		private bool    _isNullInstance;
		private Guid _id;
		private Guid _antiapproverid;
		private Guid _trainactivityid;
		private string _reason;
		private DateTime _antiapprovedate;

		public TrainActivityAntiApprove()
		{
			_isNullInstance = true;
		}

		/// <summary>
		/// Loads the record with this ID. Initialize throws ArgumentNullException when the lookup
		/// returns no rows, so a missing ID never yields an empty instance.
		/// </summary>
		public TrainActivityAntiApprove(Guid ID)
		{		
			_isNullInstance = false;
			Initialize(ID);
		}
	
		/// <summary>
		/// Uses the caller's row directly instead of querying. Later updates write into that same
		/// row object and save the table it belongs to.
		/// </summary>
		public TrainActivityAntiApprove(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
	
		private void Initialize(Guid ID)
		{
			// The ID is passed in its string form, and only the first returned row is used.
			DataTable table = TrainActivityAntiApproveDB.Instance.GetEntityData(ID.ToString());	
			if(table.Rows.Count == 0) 
			{
				throw new ArgumentNullException();
			}

			_valueCache = table.Rows[0];

			Initialize(_valueCache);
		}
	
		/// <summary>
		/// Reads each column through the DbUtils converters. The row must have all five columns, or
		/// the DataRow indexer throws.
		/// </summary>
		private void Initialize(DataRow row)
		{
			_id=DbUtils.GetGuidValue(row["ID"]);
			_antiapproverid=DbUtils.GetGuidValue(row["AntiApproverID"]);
			_trainactivityid=DbUtils.GetGuidValue(row["TrainActivityID"]);
			_reason=DbUtils.GetStringValue(row["Reason"]);
			_antiapprovedate=DbUtils.GetDateTimeValue(row["AntiApproveDate"]);
		}

		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}
		public Guid AntiApproverID
		{
			get { return _antiapproverid; }
			set { _antiapproverid = value; }
		}
		public Guid TrainActivityID
		{
			get { return _trainactivityid; }
			set { _trainactivityid = value; }
		}
		public string Reason
		{
			get { return _reason; }
			set { _reason = value; }
		}
		public DateTime AntiApproveDate
		{
			get { return _antiapprovedate; }
			set { _antiapprovedate = value; }
		}
		/// <summary>
		/// Runs the chosen insert or update directly, without RunInTransaction. SaveWithTrans runs
		/// the same chosen step inside one.
		/// </summary>
		public void Save()
		{
			if(_isNullInstance)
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
			RunInTransaction runInTransaction = new RunInTransaction();
			
			RunInTransactionDelegate runInTransactionDelegate;
			// The step is chosen before Run is called, from the value the flag has at that moment.
			if(_isNullInstance)
			{
				runInTransactionDelegate = new RunInTransactionDelegate(DoInsert);
			}
			else
			{
				runInTransactionDelegate = new RunInTransactionDelegate(DoUpdate);
			}
			
			
			//在一个事务中执行
			runInTransaction.Run(runInTransactionDelegate);
			
			runInTransaction.Dispose(); 
		}
		
		public void Delete()
		{
			RunInTransaction runInTransaction = new RunInTransaction();
			
			RunInTransactionDelegate runInTransactionDelegate;
			
			runInTransactionDelegate = new RunInTransactionDelegate(DoDelete);
			
			//在一个事务中执行
			runInTransaction.Run(runInTransactionDelegate);
			
			runInTransaction.Dispose(); 
		}
		
		/// <summary>
		/// Both Exist overloads pass their arguments unchanged to the data layer and return its
		/// answer.
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return TrainActivityAntiApproveDB.Instance.Exist(fieldName, fieldValue);		
		}
		
		
		public static bool Exist(string[] fieldNames,string[] fieldValues)
		{
			return TrainActivityAntiApproveDB.Instance.Exist(fieldNames,fieldValues);
		}

		/// <summary>
		/// Builds a new row from the schema-only EmptyTable, fills it from the properties and saves
		/// that one-row table.
		/// </summary>
		private void DoInsert()
		{

			DataTable destTable = TrainActivityAntiApproveDB.Instance.EmptyTable; //目标表(不包含数据)
			DataRow row = destTable.NewRow();
			CopyTo(row);
			destTable.Rows.Add(row);
													  
			TrainActivityAntiApproveDB.Instance.Save(destTable); //保存到DB
			// Caching the inserted row and clearing the flag makes the next Save update this row
			// instead of inserting a second record.
			_valueCache = row;
			_isNullInstance = false;
	
		}
		private void DoUpdate()
		{

			// Current property values overwrite the cached row. If the instance was never loaded
			// or inserted, the cache is null and CopyTo throws ArgumentNullException.
			CopyTo(_valueCache);
													  
			TrainActivityAntiApproveDB.Instance.Save(_valueCache.Table); //保存到DB

		}
		private void DoDelete()
		{
			// Deletes by the current ID property, which the public setter can have changed since
			// loading.
			TrainActivityAntiApproveDB.Instance.Delete(ID.ToString());
		}
		/// <summary>
		/// Writes all five properties, ID included, each passed through DbUtils.GetNullValue before
		/// assignment.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			row["ID"]=DbUtils.GetNullValue(ID);
			row["AntiApproverID"]=DbUtils.GetNullValue(AntiApproverID);
			row["TrainActivityID"]=DbUtils.GetNullValue(TrainActivityID);
			row["Reason"]=DbUtils.GetNullValue(Reason);
			row["AntiApproveDate"]=DbUtils.GetNullValue(AntiApproveDate);
		}	
	
		#region 自定义方法
		/// <summary>
		/// Removes records by activity ID through a static data-layer call. No instance or
		/// RunInTransaction is involved.
		/// </summary>
		public static void DeleteByActivityID(Guid acitivityID)
		{
			TrainActivityAntiApproveDB.DeleteByActivityID(acitivityID);
		}
		#endregion

	}
	
		public class TrainActivityAntiApproveCollection : System.Collections.ICollection
	{
		/// <summary>
		/// Expects the ID in the first column of each row. Every ID is loaded through the ID
		/// constructor, so N rows cost N extra queries, and a missing record throws
		/// ArgumentNullException. The reader is closed after the last row.
		/// </summary>
		public TrainActivityAntiApproveCollection(System.Data.IDataReader datareader)
		{	
			if(datareader == null)
			{
				throw new ArgumentNullException("datareader");
			}
		
			_arrayList = new System.Collections.ArrayList();

			while(datareader.Read())
			{
				Guid id = datareader.GetGuid(0);

				Add(new TrainActivityAntiApprove(id));
			}

			datareader.Close();
		}

		public TrainActivityAntiApproveCollection()
		{
			_arrayList = new System.Collections.ArrayList();
		}

		public TrainActivityAntiApproveCollection(System.Data.DataTable dataTable)
		{	
			if(dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}
			
			// Capacity is preset to the row count. Column 0 is cast directly to Guid, so a DBNull
			// or non-Guid value throws InvalidCastException.
			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);

			Guid id;
			for( int i = 0; i < dataTable.Rows.Count; i++)
			{
				id = (Guid) dataTable.Rows[i][0];
				Add(new TrainActivityAntiApprove(id));
			}
		}
	
		public int Count { get { return _arrayList.Count; } }
		public bool IsSynchronized{ get { return _arrayList.IsSynchronized;}}
		public object SyncRoot { get { return _arrayList.SyncRoot;}}

		public void CopyTo(Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		/// <summary>
		/// The indexer casts the stored object back to the entity type. Add returns the ArrayList
		/// index of the new item.
		/// </summary>
		public TrainActivityAntiApprove this[int index] { get { return (TrainActivityAntiApprove)_arrayList[index]; }}
		public int Add(TrainActivityAntiApprove item)
		{
			return _arrayList.Add(item);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		public void Remove(TrainActivityAntiApprove item)
		{
			_arrayList.Remove(item);
		}

		private System.Collections.ArrayList _arrayList;
	}
}
