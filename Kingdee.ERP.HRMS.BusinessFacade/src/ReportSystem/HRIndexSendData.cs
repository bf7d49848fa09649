/*
 * Represents one send-date row tied to a mail setting, and a list of such rows. An entity is
 * loaded by ID through HRIndexSendDateDB, built from a DataRow it is given, or created empty. Save
 * and SaveWithTrans insert when the entity was created empty and update otherwise. After an insert
 * the new row becomes the cached row, so later saves update it. The collection keeps entities in
 * an ArrayList and loads each one by the Guid in the first column of a reader or table.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.ReportDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class HRIndexSendDate
    {
        /// <summary>
        /// The row the entity was read from or inserted as; DoUpdate writes the properties back
        /// into it and saves its whole owning Table.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True only for an entity built with no arguments and not yet inserted; Save and
        /// SaveWithTrans use it to choose between DoInsert and DoUpdate.
        /// </summary>
        private bool _isNullInstance;
        private Guid _id;
        private Guid _mailsettingid;
        private DateTime _senddate;


        /// <summary>
        /// Reads nothing from the database; the properties keep their defaults (Guid.Empty,
        /// DateTime.MinValue) until they are set.
        /// </summary>
        public HRIndexSendDate()
        {
            _isNullInstance = true;
        }

        /// <summary>
        /// Loads the stored row with this ID; an ID with no row makes Initialize throw
        /// ArgumentNullException.
        /// </summary>
        public HRIndexSendDate(Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }

        /// <summary>
        /// The given row is cached, so a later Save writes changes into this row and saves the
        /// table it belongs to.
        /// </summary>
        public HRIndexSendDate(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }

        #region Properties
        public Guid ID
        {
            set
            {
                _id = value;
            }
            get
            {
                return _id;
            }
        }

        public Guid MailSettingID
        {
            set
            {
                _mailsettingid = value;
            }
            get
            {
                return _mailsettingid;
            }
        }
        public DateTime SendDate
        {
            set
            {
                _senddate = value;
            }
            get
            {
                return _senddate;
            }
        }

        #endregion

        #region Save Delete Methods

        /// <summary>
        /// Runs the insert or update directly, with no RunInTransaction wrapper, unlike
        /// SaveWithTrans.
        /// </summary>
        public void Save()
        {
            if (_isNullInstance)
                DoInsert();
            else
                DoUpdate();
        }

        /// <summary>
        /// Makes the same insert-or-update choice as Save, but runs the chosen method through
        /// RunInTransaction and disposes it after Run returns.
        /// </summary>
        public void SaveWithTrans()
        {
            RunInTransaction trans = new RunInTransaction();
            RunInTransactionDelegate rfta;
            if (_isNullInstance)
                rfta = new RunInTransactionDelegate(DoInsert);
            else
                rfta = new RunInTransactionDelegate(DoUpdate);
            trans.Run(rfta);
            trans.Dispose();
        }

        /// <summary>
        /// Deletes by the current ID property inside a transaction; the object's cached row and
        /// insert flag are not changed.
        /// </summary>
        public void Delete()
        {
            RunInTransaction trans = new RunInTransaction();
            RunInTransactionDelegate rfta = new RunInTransactionDelegate(DoDelete);
            trans.Run(rfta);
            trans.Dispose();
        }

        public static bool Exist(string fieldName, string fieldValue)
        {
            return HRIndexSendDateDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return HRIndexSendDateDB.Instance.Exist(fieldNames, fieldValues);
        }
        #endregion

        #region private

        private void Initialize(Guid ID)
        {
            DataTable dt = HRIndexSendDateDB.Instance.GetEntityData(ID.ToString());

            // An empty result means the ID is unknown, and construction fails here rather than
            // leaving an entity with default values.
            if (dt.Rows.Count == 0)
                throw new ArgumentNullException();

            _valueCache = dt.Rows[0];
            Initialize(_valueCache);
        }

        private void Initialize(DataRow row)
        {
            // Each column goes through a DbUtils conversion helper instead of a direct cast.
            _id = DbUtils.GetGuidValue(row["ID"]);
            _mailsettingid = DbUtils.GetGuidValue(row["MailSettingID"]);
            _senddate = DbUtils.GetDateTimeValue(row["SendDate"]);

        }

        private void DoInsert()
        {

            // The new row is created from EmptyTable so that it has that table's columns before
            // CopyTo fills them.
            DataTable dt = HRIndexSendDateDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();

            CopyTo(row);

            dt.Rows.Add(row);
            HRIndexSendDateDB.Instance.Save(dt);
            // Caching the added row and clearing the flag sends the next Save down the update path
            // on this same row, instead of inserting it a second time.
            _valueCache = row;
            _isNullInstance = false;
        }

        private  void DoUpdate()
        {

            // Depends on _valueCache being set, which the ID and DataRow constructors and DoInsert
            // each do; CopyTo throws ArgumentNullException if it is null.
            CopyTo(_valueCache);
            HRIndexSendDateDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {

            HRIndexSendDateDB.Instance.Delete(ID.ToString());
        }

        private void CopyTo(DataRow row)
        {
            if (row == null)
                throw new ArgumentNullException();
            

            // Values pass through DbUtils.GetNullValue before they are stored in the columns named
            // ID, MailSettingID and SendDate.
            row["ID"] = DbUtils.GetNullValue(ID);
            row["MailSettingID"] = DbUtils.GetNullValue(MailSettingID);
            row["SendDate"] = DbUtils.GetNullValue(SendDate);
        }

        /// <summary>
        /// Static, and independent of any instance: removes every HRIndex_SendDate row whose
        /// mailsettingid equals schemeid.
        /// </summary>
        public static void DeleteDateList(Guid schemeid)
        {
            string strSql = "delete from HRIndex_SendDate where mailsettingid=?";
            // The Guid is sent as an NVarChar string of up to 50 characters, bound to the
            // positional ? placeholder.
            Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand(strSql, Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("@MailSettingID", schemeid.ToString(), 50));

        }
        #endregion
    }


    public class HRIndexSendDateCollection : System.Collections.ICollection
    {
        System.Collections.ArrayList _arrayList;
        /// <summary>
        /// Reads column 0 of each record as a Guid and loads that entity through its own
        /// GetEntityData lookup; the reader is closed once it is exhausted.
        /// </summary>
        public HRIndexSendDateCollection(IDataReader datareader)
        {
            if (datareader == null)
                throw new ArgumentNullException("datareader");


            _arrayList = new System.Collections.ArrayList();

            while (datareader.Read())
            {
                Guid ID = datareader.GetGuid(0);
                Add(new HRIndexSendDate(ID));
            }

            datareader.Close();
        }

        public HRIndexSendDateCollection()
        {
            _arrayList = new System.Collections.ArrayList();
        }

        public HRIndexSendDateCollection(DataTable dataTable)
        {
            if (dataTable == null)
                throw new ArgumentNullException("dataTable");
            


            // Capacity is preset to the row count; column 0 of each row must hold a Guid, because
            // the cast below fails on any other type or DBNull.
            _arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                Guid id = (Guid)dataTable.Rows[i][0];
                Add(new HRIndexSendDate(id));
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

        /// <summary>
        /// Casts the stored object back to HRIndexSendDate; an index outside 0..Count-1 throws from
        /// the ArrayList.
        /// </summary>
        public HRIndexSendDate this[int index]
        {
            get
            {
                return (HRIndexSendDate)_arrayList[index];
            }
        }

        #region Public Methods
        /// <summary>
        /// Returns the position at which the item was added, for example 0 for the first Add.
        /// </summary>
        public int/*Ë÷Òý*/ Add(HRIndexSendDate item)
        {
            return _arrayList.Add(item);
        }


        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        public void Remove(HRIndexSendDate item)
        {
            // ArrayList.Remove matches with Equals; HRIndexSendDate shows no Equals override, so
            // only the same instance is removed.
            _arrayList.Remove(item);
        }

        #endregion

	}

}
