/*
 * Holds one training notice record in memory, writes it back to the database, and offers static
 * queries and status updates over notices. A TrainNotice is either new (_isNullInstance true) or
 * backed by a DataRow that was loaded by ID or passed in. Save picks insert or update from that
 * flag, and a successful insert stores the new row so later saves update it. Save runs without a
 * transaction of its own, while Delete goes through RunInTransaction. TrainNoticeCollection fills
 * itself by taking IDs from a reader or a table and loading a full TrainNotice for each.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    public class TrainNotice
    {
        /// <summary>
        /// 通知状态（Status）：0 未发送，1 已发送，2 已完成
        /// </summary>
        public sealed class NoticeStatus
        {
            /// <summary>
            /// The private constructor keeps the class from being created, so it only holds
            /// constants; the sent value is the only one defined here.
            /// </summary>
            private NoticeStatus() { }
            /// <summary>已发送</summary>
            public const int Send = 1;
        }

		#region Private variables
            /// <summary>
            /// The row the instance reads from and writes to. It is set by the row constructor, by
            /// loading an ID, or by DoInsert after a successful save.
            /// </summary>
            private DataRow _valueCache;
            /// <summary>
            /// True only until the first successful insert; this flag, not _valueCache, decides
            /// whether Save inserts or updates.
            /// </summary>
            private bool _isNullInstance;

		    private System.String _particular;		
		    private System.String _content;		
		    private System.Guid _id;		
		    private System.Guid _fromorgunit;		
		    private System.Guid _sender;		
		    private System.Int32 _status;		
		    private System.DateTime _startdate;		
		    private System.DateTime _enddate;		
		    private System.DateTime _deadline;		
		#endregion

		#region Constructor

        public TrainNotice()
        {
            // Marks the object as new; all fields keep their defaults until the caller sets them.
            _isNullInstance = true;            
        }

        public TrainNotice(Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }

        public TrainNotice(DataRow row)
        {
            _isNullInstance = false;
            // The given row is kept as is, so updates are written into it and saved with its
            // table.
            _valueCache = row;
            Initialize(_valueCache);
        }

        private void Initialize(Guid ID)
        {
            DataTable dataTable = DataAccess.TRSystemDB.TrainNoticeDB.Instance.GetEntityData(ID.ToString());
            // An ID with no row throws ArgumentNullException; only the first returned row is used.
            if (dataTable.Rows.Count == 0) throw new ArgumentNullException();

            _valueCache = dataTable.Rows[0];
            Initialize(_valueCache);
        }

		private void Initialize(DataRow row)
        {
	        _content	= HRMS.Data.DbUtils.GetStringValue(row["Content"])	;
			_id	= HRMS.Data.DbUtils.GetGuidValue(row["ID"])	;
			_fromorgunit	= HRMS.Data.DbUtils.GetGuidValue(row["FromOrgUnit"])	;
			_sender	= HRMS.Data.DbUtils.GetGuidValue(row["Sender"])	;
			_status	= HRMS.Data.DbUtils.GetInt32Value(row["Status"])	;
			_startdate	= HRMS.Data.DbUtils.GetDateTimeValue(row["Startdate"])	;
			_enddate	= HRMS.Data.DbUtils.GetDateTimeValue(row["EndDate"])	;
			_deadline	= HRMS.Data.DbUtils.GetDateTimeValue(row["DeadLine"])	;
			// The Particularize property is stored in column FParticularize, while the other
			// columns share their property's name. A row lacking any of these columns throws from
			// the indexer.
			_particular	= HRMS.Data.DbUtils.GetStringValue(row["FParticularize"])	;
        }

		#endregion
		
		#region Public properties

        public System.String Content
        {
            get { return _content; }
            set
            {                
				_content = value;
            }
        }

        public System.String Particularize
        {
            get { return _particular; }
            set
            {
                _particular = value;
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

        public System.Guid FromOrgUnit
        {
            get { return _fromorgunit; }
            set
            {                
				_fromorgunit = value;
            }
        }

        public System.Guid Sender
        {
            get { return _sender; }
            set
            {                
				_sender = value;
            }
        }

        public System.Int32 Status
        {
            get { return _status; }
            set
            {                
				_status = value;
            }
        }

        public System.DateTime Startdate
        {
            get { return _startdate; }
            set
            {                
				_startdate = value;
            }
        }

        public System.DateTime EndDate
        {
            get { return _enddate; }
            set
            {                
				_enddate = value;
            }
        }

        public System.DateTime DeadLine
        {
            get { return _deadline; }
            set
            {                
				_deadline = value;
            }
        }
		#endregion



        public void Save()
        {
            // The flag is false for objects built from an ID or a row, so those always update;
            // neither path is wrapped in a transaction here.
            if (_isNullInstance)
            {
                // DoInsert marks the instance as loaded, so saving it again updates the row.
                DoInsert();
            }
            else
            {
                DoUpdate();
            }
        }

        public void Delete()
        {
            // Delete runs its work inside RunInTransaction, unlike Save.
            Common.RunInTransaction inTrans = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Common.RunInTransactionDelegate handle = new Common.RunInTransactionDelegate(DoDelete);
            inTrans.Run(handle);
        }

        private void DoInsert()
        {
            // Starts from the data layer's empty table so the new row gets that table's schema.
            DataTable dataTable = DataAccess.TRSystemDB.TrainNoticeDB.Instance.EmptyTable;
            DataRow row = dataTable.NewRow();
            // Values are copied before the row is added, so the row already carries every column
            // value when it joins the table.
            CopyTo(row);
            dataTable.Rows.Add(row);
            // The table passed to Save holds only this new row.
            DataAccess.TRSystemDB.TrainNoticeDB.Instance.Save(dataTable);
            // These two assignments come after Save. If Save throws, the object stays new and a
            // retry inserts again. Once they run, the next Save takes DoUpdate on this same row.
            _valueCache = row;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // Current properties go into the cached row, and then the row's whole table is saved.
            CopyTo(_valueCache);
            DataAccess.TRSystemDB.TrainNoticeDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            // Deletes by the current ID property, not by the ID the row was loaded with.
            DataAccess.TRSystemDB.TrainNoticeDB.Instance.Delete(this.ID.ToString());
        }

        private void CopyTo(DataRow row)
        {
            // Writes all nine properties into the row, ID included; a null row throws before any
            // column is set.
            if (row == null) throw new ArgumentNullException();
            row["Content"] = HRMS.Data.DbUtils.GetNullValue(this.Content);
            row["ID"] = HRMS.Data.DbUtils.GetNullValue(this.ID);
            row["FromOrgUnit"] = HRMS.Data.DbUtils.GetNullValue(this.FromOrgUnit);
            row["Sender"] = HRMS.Data.DbUtils.GetNullValue(this.Sender);
            row["Status"] = HRMS.Data.DbUtils.GetNullValue(this.Status);
            row["Startdate"] = HRMS.Data.DbUtils.GetNullValue(this.Startdate);
            row["EndDate"] = HRMS.Data.DbUtils.GetNullValue(this.EndDate);
            row["DeadLine"] = HRMS.Data.DbUtils.GetNullValue(this.DeadLine);
            row["FParticularize"] = HRMS.Data.DbUtils.GetNullValue(this.Particularize);
        }


        /// <summary>
        /// 员工自助主页调用本方法查员工的培训需求
        /// </summary>
        public static DataTable GetAllRequirement(string[] codes, string condition, string sort)
        {
            return DataAccess.TRSystemDB.TrainNoticeDB.GetAllRequirement(codes,condition,sort);
        }

        /// <summary>
        /// Has the same pass-through shape as GetAllRequirement: codes, condition and sort go to a
        /// separate data-layer query without checks here.
        /// </summary>
        public static DataTable GetList(string[] codes, string condition, string sort)
        {
            return DataAccess.TRSystemDB.TrainNoticeDB.GetList(codes, condition, sort);
        }

        public static void UpdateStatus(string id, int status, bool bConfirm)
        {
            // Forwards id, status and bConfirm unchanged; nothing here checks status against the
            // NoticeStatus values.
            DataAccess.TRSystemDB.TrainNoticeDB.UpdateStatus(id, status, bConfirm);
        }

        public static void UpdateNoticeStatus(string id, int status)
        {
            DataAccess.TRSystemDB.TrainNoticeDB.UpdateNoticeStatus(id, status);
        }

        public static DataTable GetAppByVerifiedClass(string classId)
        {
            return DataAccess.TRSystemDB.TrainNoticeDB.GetAppByVerifiedClass(classId);
        }
    }

    /// <summary>
    /// ArrayList-backed list of TrainNotice objects, exposed through ICollection and a typed
    /// indexer.
    /// </summary>
    public class TrainNoticeCollection : System.Collections.ICollection
    {
	    private System.Collections.ArrayList _arrayList;

		public TrainNoticeCollection(IDataReader datareader)
        {
            if (datareader == null) throw new ArgumentNullException("datareader");
            _arrayList = new System.Collections.ArrayList();
            // Column 0 of each record is read as a Guid and a full TrainNotice is loaded for it,
            // so each record costs one more query. An unknown ID throws while the reader is still
            // open, since Close follows the loop.
            while(datareader.Read())
            {
                System.Guid id = datareader.GetGuid(0);
                Add(new TrainNotice(id));
            }
            datareader.Close();
        }

        public TrainNoticeCollection()
        {
	        _arrayList = new System.Collections.ArrayList();
        }

		public TrainNoticeCollection(DataTable dataTable)
        {
            if (dataTable == null) throw new ArgumentNullException("dataTable");
            _arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Column 0 must hold a Guid; DBNull there throws InvalidCastException.
                Guid id = (Guid)dataTable.Rows[i][0];
                Add(new TrainNotice(id));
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

        public TrainNotice this[int index]
        {
            get { return (TrainNotice)_arrayList[index]; }
        }

        public int Add(TrainNotice item)
        {
            return _arrayList.Add(item);
        }

        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        public void Remove(TrainNotice item)
        {
            // TrainNotice has no Equals override, so only the same object is removed, first
            // occurrence only; absent items are ignored.
            _arrayList.Remove(item);
        }
    }
}
