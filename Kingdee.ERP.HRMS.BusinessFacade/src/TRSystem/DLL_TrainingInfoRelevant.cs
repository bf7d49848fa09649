/*
 * Maps rows with ID, ActivityInfoID and ClassID columns to ActivityInfoClass objects and back, and
 * groups these objects in ActivityInfoClassCollection. An instance built without arguments is
 * inserted on its first Save. An instance loaded by Guid through ActivityInfoClassDB, or given a
 * DataRow, is bound to that row, and Save writes its three Guid fields back into it. The
 * collection builds each element from a Guid in the first column of a reader or table, so each
 * element is loaded from the database again, with one query per row.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{

    public class ActivityInfoClass
    {
        /// <summary>
        /// The row this object was loaded from or last inserted; DoUpdate writes into it and saves
        /// its table, so it must be set before any update.
        /// </summary>
        DataRow _valueCache;
        /// <summary>
        /// True only for objects built with no arguments, until their first insert; Save reads it
        /// to choose between DoInsert and DoUpdate.
        /// </summary>
        bool _isNullInstance = false;
        private Guid _id;
        private Guid _activityinfoid;
        private Guid _classid;
        public ActivityInfoClass()
        {
            _isNullInstance = true;
        }
        public ActivityInfoClass(Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }
        public ActivityInfoClass(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }
        void Initialize(Guid ID)
        {
            DataTable dataTable = DataAccess.TRSystemDB.ActivityInfoClassDB.Instance.GetEntityData(ID.ToString());
            // An ID with no matching row throws ArgumentNullException, with no message, instead of
            // returning an empty object.
            if (dataTable.Rows.Count == 0)
                throw new ArgumentNullException();
            _valueCache = dataTable.Rows[0];
            Initialize(_valueCache);
        }
        void Initialize(DataRow row)
        {
            // The row must contain all three named columns, or the DataRow indexer throws; each
            // value is converted through DbUtils.GetGuidValue.
            this._id = Data.DbUtils.GetGuidValue(row["ID"]);
            this._activityinfoid = Data.DbUtils.GetGuidValue(row["ActivityInfoID"]);
            this._classid = Data.DbUtils.GetGuidValue(row["ClassID"]);
        }


        public Guid ID
        {
            get
            {
                return _id;
            }
            set
            {
                this._id = value;
            }
        }
        public Guid ActivityInfoID
        {
            get
            {
                return _activityinfoid;
            }
            set
            {
                this._activityinfoid = value;
            }
        }
        public Guid ClassID
        {
            get
            {
                return _classid;
            }
            set
            {
                this._classid = value;
            }
        }
        /// <summary>
        /// The constructor sets the path. The parameterless one makes Save insert; the others make
        /// it update the cached row. DoInsert clears the flag, so later Saves on a new instance
        /// update the inserted row.
        /// </summary>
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
        public void Delete()
        {
            RunInTransaction t = new RunInTransaction();
            RunInTransactionDelegate d = new RunInTransactionDelegate(DoDelete);
            // Delete does not call DoDelete directly but hands it to RunInTransaction.Run as a
            // delegate.
            t.Run(d);
        }
        private void DoInsert()
        {
            DataTable dataTable = DataAccess.TRSystemDB.ActivityInfoClassDB.Instance.EmptyTable;
            DataRow row = dataTable.NewRow();
            CopyTo(row);
            // Rows.Add puts the new row into the table that is passed to Save, after CopyTo has
            // filled in the current field values.
            dataTable.Rows.Add(row);
            DataAccess.TRSystemDB.ActivityInfoClassDB.Instance.Save(dataTable);
            _valueCache = row;
            _isNullInstance = false;
        }
        private void DoUpdate()
        {
            CopyTo(_valueCache);
            // Passes the whole table that owns the cached row to Save, not just the row itself.
            DataAccess.TRSystemDB.ActivityInfoClassDB.Instance.Save(_valueCache.Table);
        }
        private void DoDelete()
        {
            // Removes by ID only; the cached row and the null-instance flag stay as they are.
            DataAccess.TRSystemDB.ActivityInfoClassDB.Instance.Delete(this.ID.ToString());
        }
        void CopyTo(DataRow row)
        {
            if (row == null)
                throw new ArgumentNullException();
            // ID is never generated here, so a new object stores whatever ID the caller assigned;
            // each field goes through DbUtils.GetNullValue.
            row["ID"] = Data.DbUtils.GetNullValue(this.ID);
            row["ActivityInfoID"] = Data.DbUtils.GetNullValue(this.ActivityInfoID);
            row["ClassID"] = Data.DbUtils.GetNullValue(this.ClassID);

        }

    }
    public class ActivityInfoClassCollection : ICollection
    {
        private ArrayList _arrayList = null;


        public ActivityInfoClassCollection(IDataReader datareader)
        {
            if (datareader == null)
                throw new ArgumentNullException("datareader");

            _arrayList = new ArrayList();
            while (datareader.Read())
            {
                Guid id = datareader.GetGuid(0);
                
                // Each Guid builds an ActivityInfoClass through its Guid constructor, which
                // queries the database and throws if no row is found.
                this.Add(new ActivityInfoClass(id));
            }
            datareader.Close();

        }

        public ActivityInfoClassCollection()
        {
            _arrayList = new ArrayList();
        }


        public ActivityInfoClassCollection(DataTable dataTable)
        {
            if (dataTable == null)
                throw new ArgumentNullException("dataTable");
            _arrayList = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Only column 0 is read, as a Guid; the other columns are ignored and each element
                // is loaded again by its ID.
                Guid id = (Guid)dataTable.Rows[i][0];
                this.Add(new ActivityInfoClass(id));
            }
        }


        #region ICollection Members

        public int Count
        {
            get
            {
                return _arrayList.Count; ;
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

        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        #endregion
        public ActivityInfoClass this[int index]
        {
            get
            {
                return (ActivityInfoClass)_arrayList[index];
            }
        }
        /// <summary>
        /// Returns the ArrayList index the item was placed at; duplicates are not checked.
        /// </summary>
        public int Add(ActivityInfoClass item)
        {
            return _arrayList.Add(item);
        }
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }
        public void Remove(ActivityInfoClass item)
        {
            _arrayList.Remove(item);
        }
    }
}
