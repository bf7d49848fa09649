/*
 * Wraps one recruitment-activity record as an object with eleven typed properties, and provides a
 * list type that holds such objects. An instance is loaded either by ID, through
 * RecruitActivityDB.Instance.GetEntityData, or from a DataRow the caller already holds. Both paths
 * keep the row in _valueCache and copy its columns into fields. Property setters only change
 * fields; nothing reaches the database until Save, which calls CopyTo to write every field back
 * into a row and hands that row's table to RecruitActivityDB.Instance.Save. Delete removes by ID
 * through RunInTransaction, and the static GetItemList overloads pass queries straight through to
 * RecruitActivityDB.
 */
#region Using directives

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

#endregion
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    public class RecruitActivity
    {
        #region Private members
        /// <summary>
        /// The row loaded or inserted for this instance. DoUpdate writes into it and saves its
        /// table. It stays null after the parameterless constructor until the first Save inserts.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// Decides insert versus update in Save. Only the constructors and DoInsert set it, so
        /// changing ID on an existing instance still updates the cached row rather than inserting.
        /// </summary>
        private bool _isNullInstance = true;

        private System.Guid _id;
        private System.Guid _recruitplanid;
        private System.Guid _recruittargetid;
        private string _name;
        private string _place;
        private string _remark;
        private decimal _realcost;
        private int _runstatus;
        private System.DateTime _startdate;
        private System.DateTime _enddate;
        private System.DateTime _createdate;


        #endregion

        #region Constructors and destructors
        /// <summary>
        /// Starts a new, unsaved record whose fields hold their type defaults, so the first Save
        /// inserts it.
        /// </summary>
        public RecruitActivity()
        {
            _isNullInstance = true;
        }
        /// <summary>
        /// Loads the stored record with this ID at once, and throws if none is found (see
        /// Initialize).
        /// </summary>
        public RecruitActivity(System.Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }
        /// <summary>
        /// Wraps a row the caller already holds, without a database read. The row is kept, not
        /// copied, so later saves write into it and pass its whole table to the data layer,
        /// including any other rows of that table.
        /// </summary>
        public RecruitActivity(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Looks the record up by the ID's string form and uses only the first returned row. An
        /// empty result throws ArgumentNullException, so a missing ID surfaces as an exception from
        /// the constructor rather than as a blank object.
        /// </summary>
        private void Initialize(System.Guid ID)
        {

            DataTable dt = RecruitActivityDB.Instance.GetEntityData(ID.ToString());
            if (dt.Rows.Count == 0)
            {
                throw new System.ArgumentNullException();
            }
            _valueCache = dt.Rows[0];
            Initialize(_valueCache);//Load exists instance
        }

        /// <summary>
        /// Copies the eleven columns by name through the DbUtils converters. The row must contain
        /// every one of these columns, or the indexer throws.
        /// </summary>
        private void Initialize(DataRow row)
        {


             _id = DbUtils.GetGuidValue(row["ID"]);
            _recruitplanid  = DbUtils.GetGuidValue(row["RecruitPlanID"]);
             _recruittargetid  = DbUtils.GetGuidValue(row["RecruitTargetID"]);
             _name = DbUtils.GetStringValue(row["Name"]);
             _place = DbUtils.GetStringValue(row["Place"]);
             _remark = DbUtils.GetStringValue(row["Remark"]);
             _realcost  = DbUtils.GetDecimalValue(row["RealCost"]);
             _runstatus  = DbUtils.GetInt32Value(row["RunStatus"]);
             _startdate  = DbUtils.GetDateTimeValue(row["StartDate"]);
             _enddate  = DbUtils.GetDateTimeValue(row["EndDate"]);
             _createdate  = DbUtils.GetDateTimeValue(row["CreateDate"]);

        }
        #endregion

        #region Public fields
        /// <summary>
        /// Setting this does not switch Save between insert and update. It only changes which
        /// record Delete targets and what CopyTo writes into the ID column.
        /// </summary>
        public System.Guid ID
        {
            get { return _id; }
            set
            {
           
                _id = value;
            }
        }
        public System.Guid RecruitPlanID
        {
            get { return _recruitplanid; }
            set
            {
           
                _recruitplanid = value;
            }
        }
        public System.Guid RecruitTargetID
        {
            get { return _recruittargetid; }
            set
            {
           
                _recruittargetid = value;
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
           
                _name = value;
            }
        }
        public string Place
        {
            get { return _place; }
            set
            {
           
                _place = value;
            }
        }
        public string Remark
        {
            get { return _remark; }
            set
            {
           
                _remark = value;
            }
        }
        public decimal RealCost
        {
            get { return _realcost; }
            set
            {
           
                _realcost = value;
            }
        }
        public int RunStatus
        {
            get { return _runstatus; }
            set
            {
           
                _runstatus = value;
            }
        }
        public System.DateTime StartDate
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
        public System.DateTime CreateDate
        {
            get { return _createdate; }
            set
            {
           
                _createdate = value;
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Save is not wrapped in a transaction, unlike Delete. DoInsert clears the new flag, so a
        /// second Save on a new instance updates the inserted row.
        /// </summary>
        public  void Save()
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
        /// Hands DoDelete to RunInTransaction.Run as a delegate. The instance's fields and cached
        /// row are left as they were afterwards.
        /// </summary>
        public void Delete()
        {
            RunInTransaction tx = new RunInTransaction();
            RunInTransactionDelegate del = new RunInTransactionDelegate(DoDelete);
            tx.Run(del);
        }



        /// <summary>
        /// Builds the new row from RecruitActivityDB.Instance.EmptyTable, fills it through CopyTo
        /// and saves that table. The ID is whatever the caller set, since nothing here generates
        /// one. Keeping the row in _valueCache sends the next Save through DoUpdate.
        /// </summary>
        private void DoInsert()
        {
            DataTable emptyTable = RecruitActivityDB.Instance.EmptyTable;
            DataRow row = emptyTable.NewRow();
            CopyTo(row);
            emptyTable.Rows.Add(row);
            RecruitActivityDB.Instance.Save(emptyTable);
            _valueCache = row;
            _isNullInstance = false;
        }

        /// <summary>
        /// Relies on _valueCache, which every path that clears _isNullInstance assigns first. It
        /// writes the current fields into that row and saves the table the row belongs to.
        /// </summary>
        private void DoUpdate()
        {

            CopyTo(_valueCache);
            RecruitActivityDB.Instance.Save(_valueCache.Table);
        }

        /// <summary>
        /// Deletes by the current ID property, which can differ from the loaded row's ID if the
        /// setter was used.
        /// </summary>
        private void DoDelete()
        {

            RecruitActivityDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// 将数据存储在数据行中
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new System.ArgumentNullException();
            }

            // Every column is overwritten, ID included, so an update also rewrites the key with
            // the current ID property. Each value passes through DbUtils.GetNullValue before it is
            // stored.
            row["ID"] = DbUtils.GetNullValue(ID) ;
            row["RecruitPlanID"] = DbUtils.GetNullValue(RecruitPlanID) ;
            row["RecruitTargetID"] = DbUtils.GetNullValue(RecruitTargetID) ;
            row["Name"] = DbUtils.GetNullValue(Name) ;
            row["Place"] = DbUtils.GetNullValue(Place) ;
            row["Remark"] = DbUtils.GetNullValue(Remark) ;
            row["RealCost"] = DbUtils.GetNullValue(RealCost) ;
            row["RunStatus"] = DbUtils.GetNullValue(RunStatus) ;
            row["StartDate"] = DbUtils.GetNullValue(StartDate) ;
            row["EndDate"] = DbUtils.GetNullValue(EndDate) ;
            row["CreateDate"] = DbUtils.GetNullValue(CreateDate) ;
        }
        #endregion
   
        #region Static members

        #region 业务方法

        /// <summary>
        /// These lookups call static members on RecruitActivityDB rather than its Instance, and
        /// return the resulting tables unchanged.
        /// </summary>
        public static DataTable GetItemList(Guid planId)
        {
            return RecruitActivityDB.GetItemList(planId);
        }

        public static DataTable GetItemList(string[] planIds)
        {
            return RecruitActivityDB.GetItemList(planIds);
        }



        public static DataTable GetItemList(Guid planId,string conditions)
        {
            return RecruitActivityDB.GetItemList(planId,conditions);
        }

        public static DataTable GetRecruitTargetList()
        {
            return RecruitActivityDB.GetRecruitTargetList();
        }

        #endregion
        #endregion

       


    }
    /// <summary>
    /// Holds RecruitActivity objects in an ArrayList and exposes them through ICollection, plus a
    /// typed indexer, Add and removal.
    /// </summary>
    public class RecruitActivityCollection : System.Collections.ICollection
    { 
        private ArrayList _arrayList;

        /// <summary>
        /// Takes column 0 of each reader row as an ID and loads each activity with its own query
        /// through the ID constructor. An ID with no stored record throws from that constructor and
        /// stops the loop. The reader is closed once all rows are read.
        /// </summary>
        public RecruitActivityCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new System.ArgumentNullException("datareader"); 
            }
            _arrayList = new ArrayList();
            while (datareader.Read())
            {
            System.Guid id = datareader.GetGuid(0);

                Add(new RecruitActivity(id));
            }
            datareader.Close();
        }

        public RecruitActivityCollection()
        {
            _arrayList = new ArrayList();
        }
        /// <summary>
        /// Casts column 0 of each row straight to Guid, so that column must hold Guid values. Each
        /// record is then loaded again by ID instead of reusing the row. Capacity is preset to the
        /// row count.
        /// </summary>
        public RecruitActivityCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new System.ArgumentNullException("dataTable"); 
            }
            _arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
            System.Guid id = (System.Guid)dataTable.Rows[i][0];

                Add(new RecruitActivity(id));
            }
        }
        #region ICollection interface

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
        #endregion
        #region IEnumerable interface
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }
        #endregion
        #region Custom properties and methods

        public RecruitActivity this[int index]
        {
            get
            {
                return (RecruitActivity)_arrayList[index];
            }
        }

        public int Add(RecruitActivity item)
        {
            return _arrayList.Add(item);
        }

        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        /// <summary>
        /// Matches by ArrayList equality, which for this class is reference identity, so only that
        /// same instance is removed.
        /// </summary>
        public void Remove(RecruitActivity item)
        {
            _arrayList.Remove(item);
        }
        #endregion
    }
}
