/*
 * Maps one row of an index recipient table to an object with five fields, and pairs it with a
 * typed collection. An object is loaded by ID or from a DataRow, copied into plain fields and
 * edited through properties. Save or SaveWithTrans then copy the fields into the cached row and
 * hand its table to HRIndexRecipientDB. Delete removes the record by the current ID inside a
 * transaction. The collection builds one entity per ID from a reader or table, querying the
 * database again for each row.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.DataAccess.ReportDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	public class HRIndexRecipient
	{
		/// <summary>
		/// The row last loaded or inserted. DoUpdate writes the fields into it and saves its owning
		/// table.
		/// </summary>
		private DataRow _valueCache;	
		/// <summary>
		/// True for the parameterless constructor until the first insert, which makes Save and
		/// SaveWithTrans insert a new row instead of updating.
		/// </summary>
		private bool _isNullInstance ;
		private System.Guid _indexschemeid ;
		private System.Guid _id ;
		private System.Guid _mailsettingid ;
		private System.Guid _recipientid ;
		private string _title ;

		/// <summary>
		/// All Guid fields start at Guid.Empty and Title at null until set. The first save inserts.
		/// </summary>
		public HRIndexRecipient()
		{
		    _isNullInstance = true;
		}


		public HRIndexRecipient(System.Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}			
		
		/// <summary>
		/// The given row becomes the cache, so a later Save writes back into this same row and its
		/// table.
		/// </summary>
		public HRIndexRecipient(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}


		/// <summary>
		/// Only the first returned row is used. No row throws ArgumentNullException, so a missing
		/// record never yields an empty entity.
		/// </summary>
		private void Initialize(System.Guid ID)
		{
			DataTable table = HRIndexRecipientDB.Instance.GetEntityData(ID.ToString());
			if(table.Rows.Count == 0)
			    throw new System.ArgumentNullException();
			_valueCache= table.Rows[0];
			Initialize(_valueCache);
		}
		
		private void Initialize(DataRow row)
		{
			// These column names must match the ones written in CopyTo, or a load and save round
			// trip drops a field.
			_indexschemeid = DbUtils.GetGuidValue(row["IndexSchemeID"]);
			_id = DbUtils.GetGuidValue(row["ID"]);
			_mailsettingid = DbUtils.GetGuidValue(row["MailSettingID"]);
			_recipientid = DbUtils.GetGuidValue(row["RecipientID"]);
			_title = DbUtils.GetStringValue(row["title"]);
		}
				
		public System.Guid IndexSchemeID
		{
			get { return _indexschemeid; }
			set { _indexschemeid = value; }
		}
		
		public System.Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}
		
		public System.Guid MailSettingID
		{
			get { return _mailsettingid; }
			set { _mailsettingid = value; }
		}
		
		public System.Guid RecipientID
		{
			get { return _recipientid; }
			set { _recipientid = value; }
		}
		
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		
		public void Save()
		{
			if(_isNullInstance)
				DoInsert();
			else
				DoUpdate();
		}
		
		public void SaveWithTrans()
		{	
			RunInTransaction trans = new RunInTransaction();			
			RunInTransactionDelegate d;
			// The choice is made before the transaction runs. DoInsert clears _isNullInstance, so
			// a second call on the same object updates instead of inserting again.
			if (_isNullInstance)
			    d = new RunInTransactionDelegate(DoInsert);
			else
			    d = new RunInTransactionDelegate(DoUpdate);
			
			trans.Run(d); 
			trans.Dispose();
		}

		public void Delete()
		{
			// The delete runs inside its own transaction, separately from any save.
			RunInTransaction trans = new RunInTransaction();			
			RunInTransactionDelegate d = new RunInTransactionDelegate(DoDelete);			
			trans.Run(d);
			trans.Dispose();
		}

		public static bool Exist(string fieldName, string fieldValue) 
		{ 
		    return HRIndexRecipientDB.Instance.Exist(fieldName, fieldValue); 
		}
		
		public static bool Exist(string[] fieldNames, string[] fieldValues) 
		{ 
		    return HRIndexRecipientDB.Instance.Exist(fieldNames, fieldValues); 
		}
		
		
		private void DoInsert()
		{
			// EmptyTable supplies a table with the right schema. The new row is added to it and
			// saved, then kept as the cache so later saves update that row.
			DataTable table = HRIndexRecipientDB.Instance.EmptyTable ;
			DataRow row = table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
			HRIndexRecipientDB.Instance.Save(table);
			_valueCache = row;
			_isNullInstance = false;
		}
		
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			HRIndexRecipientDB.Instance.Save(_valueCache.Table);
		}
		
		private void DoDelete()
		{
			// Uses the ID property, which a caller may have changed since loading, so the record
			// deleted is whichever ID is current.
			HRIndexRecipientDB.Instance.Delete(ID.ToString());
		}
		
		private void CopyTo(DataRow row)
		{
			if(row == null)
			    throw new System.ArgumentNullException();
			
			row["IndexSchemeID"] = DbUtils.GetNullValue(IndexSchemeID);
			row["ID"] = DbUtils.GetNullValue(ID);
			row["MailSettingID"] = DbUtils.GetNullValue(MailSettingID);
			row["RecipientID"] = DbUtils.GetNullValue(RecipientID);
			row["title"] = DbUtils.GetNullValue(Title);
		}
	}

	public class HRIndexRecipientCollection: System.Collections.ICollection
	{
		private System.Collections.ArrayList _arrayList ;
		/// <summary>
		/// Reads the ID from column 0 of each record and loads every entity with its own query. For
		/// example, 20 records cost 20 further lookups. The reader is closed once the loop ends.
		/// </summary>
		public HRIndexRecipientCollection(System.Data.IDataReader datareader)
		{
		    if (datareader == null) throw new System.ArgumentNullException("datareader");
		    _arrayList = new System.Collections.ArrayList();
		    while(datareader.Read()) 
		    {
				System.Guid ID = datareader.GetGuid(0);
				Add(new HRIndexRecipient(ID));
		    }			
		    datareader.Close();
		}
		
		public HRIndexRecipientCollection()
		{
		    _arrayList = new System.Collections.ArrayList();
		}
		
		public HRIndexRecipientCollection(System.Data.DataTable dataTable)
		{
		    if (dataTable == null) throw new System.ArgumentNullException("dataTable");
		    _arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
		    for (int i = 0; i < dataTable.Rows.Count; i++) 
		    {
				// Column 0 must hold a Guid. A DBNull or any other type throws
				// InvalidCastException at this unboxing cast.
				System.Guid ID = (System.Guid) dataTable.Rows[i][0];
				Add(new HRIndexRecipient(ID));
		    }			
		}
		
		
		#region ICollection Members
		
		public int Count	
		{ get { return _arrayList.Count; } }
		
		public bool IsSynchronized
		{ get{ return _arrayList.IsSynchronized; } }

		public object SyncRoot
		{ get{ return _arrayList.SyncRoot; } }	
	
		public void CopyTo(System.Array array, int index)
		{ _arrayList.CopyTo(array, index); }

		#endregion
		
		#region IEnumerable Members
		
		public System.Collections.IEnumerator GetEnumerator()
		{ return _arrayList.GetEnumerator(); }

		#endregion


		public HRIndexRecipient this[int index]
		{
			get
			{
			    // Casts back from the untyped ArrayList. An index outside 0 to Count-1 throws
			    // ArgumentOutOfRangeException.
			    return (HRIndexRecipient) _arrayList[index];
			}
		}

		public int Add(HRIndexRecipient item)
		{ return _arrayList.Add(item); }

		public void RemoveAt(int index)
		{ _arrayList.RemoveAt(index);}

		/// <summary>
		/// ArrayList.Remove compares with Equals. HRIndexRecipient does not override it, so only
		/// the same instance is removed, and an unknown item is ignored.
		/// </summary>
		public void Remove(HRIndexRecipient item)
		{ _arrayList.Remove(item); }
	}
}
