/*
 * Maps one row of the questionnaire item reply table to an object and writes it back. An instance
 * is loaded by ID, built from an existing DataRow that it keeps as _valueCache, or created empty.
 * _isNullInstance records which of these happened, and Save turns that into an insert or an update
 * of the cached row. After the first insert the new row becomes the cache, so a second Save
 * updates instead of inserting again. QuestionnaireItemReplyCollection builds a list of these
 * objects from a reader or table whose first column holds the IDs, loading each one with its own
 * query.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	public class QuestionnaireItemReply
	{
		/// <summary>
		/// Row the object was loaded from or last inserted. DoUpdate writes the fields back into it
		/// and saves its owning table. It stays null only while _isNullInstance is true.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only for objects made with the parameterless constructor and not yet inserted; Save
		/// uses it to choose between insert and update.
		/// </summary>
		private bool _isNullInstance;
		private System.Guid _id;
		private System.Guid _qinstanceid;
		private System.Guid _qnitemid;
		private decimal _totalscore;
		public QuestionnaireItemReply()
		{
			_isNullInstance = true;
		}
		
		public QuestionnaireItemReply(System.Guid ID)
		{
			_isNullInstance = false;			
			Initialize(ID);
		}
		
		public QuestionnaireItemReply(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		
		private void Initialize(System.Guid ID)
		{
			// Queries by the ID's string form. A missing row is reported as ArgumentNullException,
			// not as an empty object.
			DataTable dataTable = QuestionnaireItemReplyDB.Instance.GetEntityData(ID.ToString());
			if(dataTable.Rows.Count == 0)
			{
				throw new System.ArgumentNullException();
			}
			
			_valueCache = dataTable.Rows[0];
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// Reads the four columns by name, so a row that lacks any of them throws ArgumentException
		/// from the DataRow indexer.
		/// </summary>
		private void Initialize(DataRow row)
		{
			_id=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["ID"]);
			_qinstanceid=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["QInstanceID"]);
			_qnitemid=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["QnItemID"]);
			_totalscore=Kingdee.ERP.HRMS.Data.DbUtils.GetDecimalValue(row["TotalScore"]);
		}
		public System.Guid ID
		{
			get{ return _id; }
			set
			{
				_id = value;
			}
		}
		public System.Guid QInstanceID
		{
			get{ return _qinstanceid; }
			set
			{
				_qinstanceid = value;
			}
		}
		public System.Guid QnItemID
		{
			get{ return _qnitemid; }
			set
			{
				_qnitemid = value;
			}
		}
		public decimal TotalScore
		{
			get{ return _totalscore; }
			set
			{
				_totalscore = value;
			}
		}
		
		/// <summary>
		/// Because DoInsert clears _isNullInstance, calling Save twice inserts once and then
		/// updates the same row.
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
		
		/// <summary>
		/// Deletes by the current ID property, not by the cached row, so changing ID before Delete
		/// removes a different record. DoDelete is passed as a delegate to RunInTransaction.Run.
		/// </summary>
		public void Delete()
		{
        	Kingdee.ERP.HRMS.Common.RunInTransaction runInTrans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Kingdee.ERP.HRMS.Common.RunInTransactionDelegate runInTransDele = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoDelete);
            runInTrans.Run(runInTransDele);
		}
		
		private void DoInsert()
		{
			// A fresh row from EmptyTable carries the table's schema, so CopyTo can fill the same
			// four columns that Initialize reads.
			DataTable dataTable = QuestionnaireItemReplyDB.Instance.EmptyTable;
			DataRow dataRow = dataTable.NewRow();
		    CopyTo(dataRow);
			dataTable.Rows.Add(dataRow);			
			QuestionnaireItemReplyDB.Instance.Save(dataTable);			
			_valueCache = dataRow;
			_isNullInstance = false;
		}
		
		private void DoUpdate()
		{
			CopyTo(_valueCache);
		    // Hands the whole table that owns the cached row to Save. For a row passed in through
		    // the DataRow constructor, that table is the caller's.
		    QuestionnaireItemReplyDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			QuestionnaireItemReplyDB.Instance.Delete(ID.ToString());
		}
		
		/// <summary>
		/// Writes every property, ID included, through GetNullValue. Nothing here assigns a new
		/// Guid, so an insert stores whatever ID holds.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			
			row["ID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ID);
			row["QInstanceID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(QInstanceID);
			row["QnItemID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(QnItemID);
			row["TotalScore"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(TotalScore);
		}

        /// <summary>
        /// Finds the reply for one instance and item. Column 0 of the first row is parsed as a Guid
        /// and reloaded through the ID constructor, which costs a second query. With no match it
        /// returns an empty object whose fields hold their defaults, and unless the caller sets ID,
        /// QInstanceID and QnItemID first, those defaults are what a later Save inserts.
        /// </summary>
        public static QuestionnaireItemReply GetItemReply( Guid qinstanceid,Guid qitemid)
        {
            DataTable dataTable = QuestionnaireItemReplyDB.GetItemReply(qinstanceid,qitemid);
            if (dataTable.Rows.Count>0)
            {
                System.Guid id = new Guid(dataTable.Rows[0][0].ToString());
                return new QuestionnaireItemReply(id);                
            }
            return new QuestionnaireItemReply();
        }


	}
	
	public class QuestionnaireItemReplyCollection : System.Collections.ICollection
    {
        private System.Collections.ArrayList _arrayList; 

        /// <summary>
        /// Each ID in column 0 triggers its own entity query through the ID constructor; the reader
        /// is closed after the loop.
        /// </summary>
        public QuestionnaireItemReplyCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new System.ArgumentNullException("datareader");
            }
            
            _arrayList = new System.Collections.ArrayList();
            while(datareader.Read())
            {
            	Guid ID = datareader.GetGuid(0);
                Add(new QuestionnaireItemReply(ID)); 
            }	
            datareader.Close();
        }

        public QuestionnaireItemReplyCollection()
        {
            _arrayList = new System.Collections.ArrayList();			
        }

        public QuestionnaireItemReplyCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable");
            }
              
            _arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            for(int i=0;i<dataTable.Rows.Count;i++)
            {
                // Column 0 is cast straight to Guid, so DBNull or another type in that column
                // throws InvalidCastException.
                System.Guid ID = (System.Guid)dataTable.Rows[i][0];
                Add(new QuestionnaireItemReply(ID)); 
            }
        }

        public int Count
        {
            get 
            {
                return _arrayList.Count;
            }
        }

        public bool IsSynchronized
        {
            get 
            {
                return _arrayList.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get 
            {
                return _arrayList.SyncRoot;
            }
        }

        public void CopyTo(System.Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        public QuestionnaireItemReply this[int index] 
        {
            get 
            {
                return (QuestionnaireItemReply)_arrayList[index];
            }
        }

        public int Add(QuestionnaireItemReply item)
        {		    
            return _arrayList.Add(item);	
        }

        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        public void Remove(QuestionnaireItemReply item)
        {
            _arrayList.Remove(item);
        }

    }

}
