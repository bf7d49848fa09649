/*
 * Loads, edits, saves and deletes one exam answer record (answer text, score, exam and paper item
 * IDs) through PaperExamReplyDB, and groups such records in a typed list. Each object keeps the
 * DataRow it was loaded from or inserted into. Save writes the fields back into that row, or
 * inserts a new row the first time for an object built empty. GetPaperExamReply finds a record by
 * exam and paper item and then reloads it by ID. The collection builds each item with its own
 * database load from a list of IDs.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	/// <summary>
	/// Business object for the answer and score a single exam gives to one paper item.
	/// </summary>
	public class PaperExamReply
	{
		/// <summary>
		/// Row loaded from or inserted into the table. DoUpdate writes the fields back into it and
		/// saves its whole Table.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only for an object made with the parameterless constructor until its first insert.
		/// Save uses it to choose between insert and update.
		/// </summary>
		private bool _isNullInstance;
		private string _answer;
		private System.Guid _id;
		private System.Guid _examid;
		private System.Guid _paperitemid;
		private decimal _score;
		/// <summary>
		/// Leaves every field at its default, such as Guid.Empty, null or 0. No ID is generated
		/// here: CopyTo writes whatever ID holds when Save inserts.
		/// </summary>
		public PaperExamReply()
		{
			_isNullInstance = true;
		}
		
		public PaperExamReply(System.Guid ID)
		{
			_isNullInstance = false;			
			Initialize(ID);
		}
		
		/// <summary>
		/// Wraps an existing row without querying the database.
		/// </summary>
		public PaperExamReply(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		
		/// <summary>
		/// Throws ArgumentNullException when no record has this ID.
		/// </summary>
		private void Initialize(System.Guid ID)
		{
			DataTable dataTable = PaperExamReplyDB.Instance.GetEntityData(ID.ToString());
			if(dataTable.Rows.Count == 0)
			{
				throw new System.ArgumentNullException();
			}
			
			// Only the first row is used.
			_valueCache = dataTable.Rows[0];
			Initialize(_valueCache);
		}
		
		private void Initialize(DataRow row)
		{
			// Columns are read by name, so a row missing any of these five columns throws here.
			_answer= Kingdee.ERP.HRMS.Data.DbUtils.GetStringValue(row["Answer"]);
			_id=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["ID"]);
			_examid=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["ExamID"]);
			_paperitemid=Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["PaperItemID"]);
			_score=Kingdee.ERP.HRMS.Data.DbUtils.GetDecimalValue(row["Score"]);
		}
		public string Answer
		{
			get{ return _answer; }
			set
			{
				_answer = value;
			}
		}
		public System.Guid ID
		{
			get{ return _id; }
			set
			{
				_id = value;
			}
		}
		public System.Guid ExamID
		{
			get{ return _examid; }
			set
			{
				_examid = value;
			}
		}
		public System.Guid PaperItemID
		{
			get{ return _paperitemid; }
			set
			{
				_paperitemid = value;
			}
		}
		public decimal Score
		{
			get{ return _score; }
			set
			{
				_score = value;
			}
		}
		
		/// <summary>
		/// After the first call inserts, DoInsert clears the flag, so later calls update that same
		/// row. Unlike Delete, no transaction is opened here.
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
		/// Deletes only this answer record, wrapped in a transaction.
		/// </summary>
		public void Delete()
		{
        	Kingdee.ERP.HRMS.Common.RunInTransaction runInTrans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Kingdee.ERP.HRMS.Common.RunInTransactionDelegate runInTransDele = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(DoDelete);
            runInTrans.Run(runInTransDele);
		}
		
		private void DoInsert()
		{
			// The new row takes its columns from the table supplied by the data layer, so CopyTo's
			// column names must exist there.
			DataTable dataTable = PaperExamReplyDB.Instance.EmptyTable;
			DataRow dataRow = dataTable.NewRow();
		    CopyTo(dataRow);
			dataTable.Rows.Add(dataRow);			
			PaperExamReplyDB.Instance.Save(dataTable);			
			// Both steps come after a successful Save. If the save throws, the object stays an
			// unsaved instance and the next Save tries the insert again.
			_valueCache = dataRow;
			_isNullInstance = false;
		}
		
		private void DoUpdate()
		{
			CopyTo(_valueCache);
		    PaperExamReplyDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			// Deletes by the current ID property, so changing ID before Delete targets a different
			// record.
			PaperExamReplyDB.Instance.Delete(ID.ToString());
		}
		
		private void CopyTo(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			
			// Every persisted field is written on each save, changed or not.
			row["Answer"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(Answer);
			row["ID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ID);
			row["ExamID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(ExamID);
			row["PaperItemID"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(PaperItemID);
			row["Score"] = Kingdee.ERP.HRMS.Data.DbUtils.GetNullValue(Score);
		}

        /// <summary>
        /// Returns the first reply matching this exam and paper item, or null when none exists,
        /// unlike GetItemReply in QuestionnaireItemReply, which returns an empty object. Callers
        /// must check for null.
        /// </summary>
        public static PaperExamReply GetPaperExamReply(System.Guid examid, System.Guid paperitemid)
        {
            // Uses positional ? placeholders, so the parameters are bound in array order: examid
            // first, then paperitemid.
            string strSql = "select id from hr_tr_paperexamreply where examid=? and paperitemid=?";
            DataTable dataTable;
            IDbDataParameter[] paramSql={DbUtils.MakeGuidInParam("@examid",examid),
                DbUtils.MakeGuidInParam("@paperitemid",paperitemid)};
            // Fills dataTable through the out parameter with the id column only.
            DbUtils.RunSelectCommand(strSql, out dataTable, paramSql);
            if (dataTable.Rows.Count > 0)
            {
                // The full record is fetched by a second query through the ID constructor.
                return new PaperExamReply(new Guid(dataTable.Rows[0][0].ToString()));
            }
            else
            {
                return null;
            }
        }

                
	}
	
	/// <summary>
	/// Typed list of exam replies. Each ID is loaded by its own query.
	/// </summary>
	public class PaperExamReplyCollection : System.Collections.ICollection
    {
        private System.Collections.ArrayList _arrayList; 

        public PaperExamReplyCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new System.ArgumentNullException("datareader");
            }
            
            _arrayList = new System.Collections.ArrayList();
            while(datareader.Read())
            {
            	// GetGuid requires column 0 to hold a Guid value.
            	Guid ID = datareader.GetGuid(0);
                // An ID with no record makes Initialize throw, so no collection is built.
                Add(new PaperExamReply(ID)); 
            }	
            datareader.Close();
        }

        public PaperExamReplyCollection()
        {
            _arrayList = new System.Collections.ArrayList();			
        }

        public PaperExamReplyCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable");
            }
              
            // Capacity is preset to the row count, since one item is added per row.
            _arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            for(int i=0;i<dataTable.Rows.Count;i++)
            {
                // A direct cast, so it throws if column 0 is DBNull or not a Guid.
                System.Guid ID = (System.Guid)dataTable.Rows[i][0];
                Add(new PaperExamReply(ID)); 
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

        public PaperExamReply this[int index] 
        {
            get 
            {
                // The cast holds because Add only accepts PaperExamReply items.
                return (PaperExamReply)_arrayList[index];
            }
        }

        public int Add(PaperExamReply item)
        {		    
            // Returns the zero-based index the item was stored at.
            return _arrayList.Add(item);	
        }

        public void RemoveAt(int index)
        {
            // Items after the index shift down by one.
            _arrayList.RemoveAt(index);
        }

        public void Remove(PaperExamReply item)
        {
            // PaperExamReply does not override Equals, so this matches by reference. It removes
            // only the first occurrence and does nothing when the item is absent.
            _arrayList.Remove(item);
        }

    }

}
