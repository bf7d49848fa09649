/*
 * Loads, edits, saves and deletes one attachment record of a training material, and gathers such
 * records into a list. An AttachmentFile is filled from a DataRow, which is either passed in or is
 * the first row the data layer returns for an ID. That row is kept in _valueCache, and its
 * presence decides whether Save inserts (no row) or updates (row present). Save and Delete each
 * run their work as a delegate inside RunInTransaction. The insert path hands separate field
 * values to the data layer, while the update path writes the fields back into the cached row and
 * saves its table. AttachmentFileCollection builds its items by reading IDs and loading each
 * attachment from the database one by one.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// Wraps one attachment row of a training material. Save inserts a new instance and updates
    /// one loaded from an ID or a row.
    /// </summary>
    public class AttachmentFile
    {
		#region Private variables
            /// <summary>
            /// The row the fields were read from. It is null only for an instance made with the
            /// parameterless constructor, and Save uses that null to choose insert over update.
            /// DoInsert does not set it, so a later Save on the same object takes the insert path
            /// again.
            /// </summary>
            private DataRow _valueCache;
            
		    private System.String _name;		
		    private System.String _filename;		
		    private System.String _contenttype;		
		    private System.Guid _id;		
		    private System.Guid _materialid;		
		    private System.Int32 _filesize;		
		    private System.Byte[] _content;		
		    private System.DateTime _uploaddate;		
		#endregion

		#region Constructor

        /// <summary>
        /// Leaves every field at its default and _valueCache null, so the caller sets the
        /// properties and Save inserts.
        /// </summary>
        public AttachmentFile()
        {
         }

        /// <summary>
        /// Loads through the data layer's instance GetEntityData. An ID with no matching row throws
        /// ArgumentNullException instead of producing an empty object.
        /// </summary>
        public AttachmentFile(Guid ID)
        {
             Initialize(ID);
        }

        /// <summary>
        /// Same as the ID constructor, but reads through the static GetData call with the given
        /// connection string.
        /// </summary>
        public AttachmentFile(Guid ID,string connectString)
        {
            Initialize(ID,connectString);
        }
        /// <summary>
        /// Keeps the given row itself, without copying it, so later updates write into the caller's
        /// row and save its table.
        /// </summary>
        public AttachmentFile(DataRow row)
        {
            _valueCache = row;
            Initialize(_valueCache);
        }
        private void Initialize(Guid ID)
        {
            DataTable dataTable = DataAccess.TRSystemDB.AttachmentFileDB.Instance.GetEntityData(ID.ToString());
            if (dataTable.Rows.Count == 0) throw new ArgumentNullException();

            // Only the first returned row is used; any further rows for the ID are ignored.
            _valueCache = dataTable.Rows[0];
            Initialize(_valueCache);
        }
        private void Initialize(Guid ID,string connectString)
        {
            DataTable dataTable = DataAccess.TRSystemDB.AttachmentFileDB.GetData(ID, connectString);
                if (dataTable.Rows.Count == 0) throw new ArgumentNullException();

                _valueCache = dataTable.Rows[0];
                Initialize(_valueCache);
        }
		private void Initialize(DataRow row)
        {
	        // Each column is read by name through a DbUtils converter; a column missing from the
	        // row makes the DataRow indexer throw.
	        _name	= HRMS.Data.DbUtils.GetStringValue(row["Name"])	;
			_filename	= HRMS.Data.DbUtils.GetStringValue(row["FileName"])	;
			_contenttype	= HRMS.Data.DbUtils.GetStringValue(row["ContentType"])	;
			_id	= HRMS.Data.DbUtils.GetGuidValue(row["ID"])	;
			_materialid	= HRMS.Data.DbUtils.GetGuidValue(row["MaterialID"])	;
			_filesize	= HRMS.Data.DbUtils.GetInt32Value(row["FileSize"])	;
			_content	= HRMS.Data.DbUtils.GetBinaryValue(row["Content"])	;
			_uploaddate	= HRMS.Data.DbUtils.GetDateTimeValue(row["UploadDate"])	;
        }

		#endregion
		
		#region Public properties

        public System.String Name
        {
            get { return _name; }
            set
            {                
				_name = value;
            }
        }

        public System.String FileName
        {
            get { return _filename; }
            set
            {                
				_filename = value;
            }
        }

        public System.String ContentType
        {
            get { return _contenttype; }
            set
            {                
				_contenttype = value;
            }
        }

        public System.Guid ID
        {
            get { return _id; }
            set
            {                
				_id = value;
            }
        }

        public System.Guid MaterialID
        {
            get { return _materialid; }
            set
            {                
				_materialid = value;
            }
        }

        public System.Int32 FileSize
        {
            get { return _filesize; }
            set
            {                
				_filesize = value;
            }
        }

        public System.Byte[] Content
        {
            get { return _content; }
            set
            {                
				_content = value;
            }
        }

        public System.DateTime UploadDate
        {
            get { return _uploaddate; }
            set
            {                
				_uploaddate = value;
            }
        }
		#endregion

        /// <summary>
        /// Inserts a new instance; updates one loaded from an ID or a row.
        /// </summary>
        public void Save()
        {
            // The transaction object receives the chosen method as a delegate, so the name check
            // and the write both happen inside one Run call.
            Common.RunInTransaction inTrans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            // A null cached row means the object was never loaded, e.g. built with new
            // AttachmentFile(), so DoInsert is chosen; an object built from an ID or a row goes to
            // DoUpdate.
            Common.RunInTransactionDelegate handle = _valueCache == null
                ? new Common.RunInTransactionDelegate(DoInsert)
                : new Common.RunInTransactionDelegate(DoUpdate);
            inTrans.Run(handle);
        }

        /// <summary>
        /// Deletes by the current ID property, so changing ID before this call deletes a different
        /// record.
        /// </summary>
        public void Delete()
        {
            Common.RunInTransaction inTrans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Common.RunInTransactionDelegate handle = new Common.RunInTransactionDelegate(DoDelete);
            inTrans.Run(handle);
        }


        private void DoInsert()
        {
            // Asks the data layer whether Name is already taken, passing ID along. If it is taken,
            // nothing is written and an exception carrying the HRResource text is thrown.
            if (!DataAccess.TRSystemDB.AttachmentFileDB.IsNameExist(this.ID.ToString(),this.Name))
            {
                // Only name, file name, content, content type, size and material are passed, so
                // the values of ID and UploadDate on insert are left to the data layer.
                DataAccess.TRSystemDB.AttachmentFileDB.Save(this.Name, this.FileName, this.Content, this.ContentType, this.FileSize, this.MaterialID);
            }
            else
            {
                throw new Exception(Common.HRResource.GetResource("附件名称已经存在，保存失败！", "009004026807"));
            }
        }

        private void DoUpdate()
        {
            // The property values go into the cached row first, because Save persists the row's
            // DataTable and not this object.
            CopyTo(_valueCache);
            DataAccess.TRSystemDB.AttachmentFileDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            DataAccess.TRSystemDB.AttachmentFileDB.Delete(this.ID.ToString());
        }

        private void CopyTo(DataRow row)
        {
            // Writes every property, ID included, back into the row through GetNullValue; a null
            // row throws before any column is touched.
            if (row == null) throw new ArgumentNullException();
            row["Name"] = HRMS.Data.DbUtils.GetNullValue(this.Name);
            row["FileName"] = HRMS.Data.DbUtils.GetNullValue(this.FileName);
            row["ContentType"] = HRMS.Data.DbUtils.GetNullValue(this.ContentType);
            row["ID"] = HRMS.Data.DbUtils.GetNullValue(this.ID);
            row["MaterialID"] = HRMS.Data.DbUtils.GetNullValue(this.MaterialID);
            row["FileSize"] = HRMS.Data.DbUtils.GetNullValue(this.FileSize);
            row["Content"] = HRMS.Data.DbUtils.GetNullValue(this.Content);
            row["UploadDate"] = HRMS.Data.DbUtils.GetNullValue(this.UploadDate);
        }


        /// <summary>
        /// 返回培训需求的附件
        /// </summary>
        public static System.Data.DataTable GetListByMaterial(string materialId)
        {
            // Returns the data layer's table as is; no AttachmentFile objects are built from it.
            return DataAccess.TRSystemDB.AttachmentFileDB.GetListByMaterial(materialId);
        }

    }

    /// <summary>
    /// Keeps AttachmentFile objects in an ArrayList and exposes them through ICollection and a
    /// typed indexer.
    /// </summary>
    public class AttachmentFileCollection : System.Collections.ICollection
    {
	    private System.Collections.ArrayList _arrayList;

		public AttachmentFileCollection(IDataReader datareader)
        {
            if (datareader == null) throw new ArgumentNullException("datareader");
            _arrayList = new System.Collections.ArrayList();
            // Only column 0 of each record is read, as a Guid. Each attachment is then loaded
            // again by that ID, so the reader supplies IDs only and every record costs one more
            // query.
            while(datareader.Read())
            {
                System.Guid id = datareader.GetGuid(0);
                Add(new AttachmentFile(id));
            }
            // The reader is closed only after the loop ends. If loading an ID throws, the reader
            // is still open when the exception leaves.
            datareader.Close();
        }

        public AttachmentFileCollection()
        {
	        _arrayList = new System.Collections.ArrayList();
        }

		public AttachmentFileCollection(DataTable dataTable)
        {
            if (dataTable == null) throw new ArgumentNullException("dataTable");
            // Capacity is set to the row count, e.g. 5 rows give room for 5 items without the list
            // growing.
            _arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Column 0 must hold a Guid; DBNull or a value of another type throws
                // InvalidCastException at the cast.
                Guid id = (Guid)dataTable.Rows[i][0];
                Add(new AttachmentFile(id));
            }
        }

		#region ICollection Members

        public int Count
        {
            get { return _arrayList.Count; }
        }

        public bool IsSynchronized
        {
            get { return _arrayList.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return _arrayList.SyncRoot; }
        }

		public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

		#endregion

        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

		#endregion

        public AttachmentFile this[int index]
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the ArrayList.
            get { return (AttachmentFile)_arrayList[index]; }
        }

        public int Add(AttachmentFile item)
        {
            // Returns the position the item was stored at; null and duplicate items are accepted.
            return _arrayList.Add(item);
        }

        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        public void Remove(AttachmentFile item)
        {
            // AttachmentFile has no Equals override, so this removes the first entry that is the
            // same object; an item not in the list is ignored.
            _arrayList.Remove(item);
        }
    }
}
