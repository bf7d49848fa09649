/*
 * Wraps one row of the password log table as an object that can be loaded by key or from a
 * DataRow, edited through properties, and written back by insert, update or delete. It also checks
 * whether a new password hash was already used within a configured period. Both load paths fill
 * the private fields through Initialize(DataRow) and keep the row in _valueCache. Save and
 * SaveWithTrans pick DoInsert or DoUpdate from _isNullInstance, and both paths go through CopyTo;
 * after DoInsert the new row becomes the cache, so later saves update it. PasswordLogCollection
 * builds one PasswordLog per key, and each one loads its own row.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Collections;
using Kingdee.ERP.HRMS.DataAccess.UserSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    public class PasswordLog
    {
        /// <summary>
        /// Holds the row the instance was loaded from or, after an insert, the row that was added.
        /// DoUpdate writes the fields back into it and saves its Table, so it stays null only until
        /// the first insert.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True for the parameterless constructor until the first insert; it makes Save insert
        /// instead of update.
        /// </summary>
        private bool _isNullInstance;

        /// <summary>
        /// Each field mirrors one column of the row and is set only by Initialize or the property
        /// setters. Nothing reaches the database until CopyTo runs during a save.
        /// </summary>
        private System.Guid _fid;
        private System.Guid _fuserid;
        private System.Guid _factorid;
        private DateTime _fpwdupdatetime;
        private byte[] _fpasswordhashvalue;

        // Constructors
        public PasswordLog() 
        {
            _isNullInstance = true;
        }

        /// <summary>
        /// Reads the row for this key at once. A missing row makes Initialize throw
        /// ArgumentNullException, so no half-filled instance is returned.
        /// </summary>
        public PasswordLog(System.Guid FID)
        {
            _isNullInstance = false;
            Initialize(FID);
        }

        /// <summary>
        /// Takes the caller's row as the cache without a database read, so a later Save updates
        /// through row.Table rather than inserting.
        /// </summary>
        public PasswordLog(DataRow row) 
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }


        // Initializations
        private void Initialize(System.Guid FID)
        {
            // The key is passed in its string form, and only the first returned row is used.
            DataTable dt = PasswordLogDB.Instance.GetEntityData(FID.ToString() );
            if (dt.Rows.Count == 0) 
            {
                throw new System.ArgumentNullException();
            }
            _valueCache = dt.Rows[0];
            Initialize(_valueCache);
        }

        private void Initialize(DataRow row) 	
        {
            // DbUtils converts each raw column value; these column names must match the ones
            // CopyTo writes.
            _fid = DbUtils.GetGuidValue(row["FID"]);
            _fuserid = DbUtils.GetGuidValue(row["FUserID"]);
            _factorid = DbUtils.GetGuidValue(row["FActorId"]);
            _fpwdupdatetime = DbUtils.GetDateTimeValue(row["FPWDUpdateTime"]);
            _fpasswordhashvalue = DbUtils.GetBinaryValue(row["FPasswordHashValue"]);
        }


        // Properties
        public System.Guid FID
        {
            get { return _fid;  }  
            set { _fid = value;  }
        }
        public System.Guid FUserID
        {
            get { return _fuserid;  }  
            set { _fuserid = value;  }
        }
        public System.Guid FActorId
        {
            get { return _factorid;  }  
            set { _factorid = value;  }
        }
        public DateTime FPWDUpdateTime
        {
            get { return _fpwdupdatetime;  }  
            set { _fpwdupdatetime = value;  }
        }
        /// <summary>
        /// The array is stored and returned by reference, so changing its contents after a get also
        /// changes this instance's value.
        /// </summary>
        public byte[] FPasswordHashValue
        {
            get { return _fpasswordhashvalue;  }  
            set { _fpasswordhashvalue = value;  }
        }


        // Methods
        public void  Save()
        {
            if (_isNullInstance) 
            {
                DoInsert();
            }
            else 
            {
                // Update writes through the cached row's table, so the instance must be loaded or
                // already inserted.
                DoUpdate();
            }
        }

        public void  SaveWithTrans()
        {
            // The chosen method is wrapped in a delegate so RunInTransaction can run it inside one
            // transaction; Save does the same work without that wrapper.
            RunInTransaction action = new RunInTransaction();
            RunInTransactionDelegate trans;
            if (_isNullInstance) 
            {
                trans = new RunInTransactionDelegate(DoInsert);
            }
            else 
            {
                trans = new RunInTransactionDelegate(DoUpdate);
            }
            action.Run(trans);
            // After an insert _isNullInstance is cleared, so a second Save updates instead of
            // inserting again.
            action.Dispose();
        }

        public void Delete()
        {
            RunInTransaction action = new RunInTransaction();
            // Deletes by the current FID value; the fields, the cached row and _isNullInstance are
            // left unchanged.
            RunInTransactionDelegate trans = new RunInTransactionDelegate(DoDelete);
            
            action.Run(trans);
            action.Dispose();
        }
        /// <summary>
        /// Both Exist overloads pass straight through to PasswordLogDB.Instance.
        /// </summary>
        public static bool Exist(string fieldName, string fieldValue)
        {
            return PasswordLogDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return PasswordLogDB.Instance.Exist(fieldNames, fieldValues);
        }


        private void DoInsert()
        {
            // A new row is built on the schema that EmptyTable supplies, filled from the current
            // properties and added to the table before Save, so it reaches the data layer as an
            // added row.
            DataTable dt = PasswordLogDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            CopyTo(row);
            dt.Rows.Add(row);
            PasswordLogDB.Instance.Save(dt);
            // Keeping the added row as the cache and clearing the flag sends every later save on
            // this instance down the DoUpdate path, on this same row.
            _valueCache = row;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            CopyTo(_valueCache);
            PasswordLogDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            PasswordLogDB.Instance.Delete(FID.ToString());
        }

        private void CopyTo(DataRow row)
        {
            if (row == null) 
            {
                throw new System.ArgumentNullException();
            }
            // Every column is written, including FID, and each value passes through
            // DbUtils.GetNullValue first.
            row["FID"] = DbUtils.GetNullValue(FID);
            row["FUserID"] = DbUtils.GetNullValue(FUserID);
            row["FActorId"] = DbUtils.GetNullValue(FActorId);
            row["FPWDUpdateTime"] = DbUtils.GetNullValue(FPWDUpdateTime);
            row["FPasswordHashValue"] = DbUtils.GetNullValue(FPasswordHashValue);
        }

        /// <summary>
        /// Returns true when the user has no logged hash equal to passwordHashValue inside the
        /// look-back window that ends now. It returns false as soon as one matching row comes back.
        /// </summary>
        public static bool IsPasswordValid(Guid userId,byte[] passwordHashValue)
        {
            DataTable dt;
            System.DateTime fromDt = System.DateTime.Now;
            System.Data.DataTable dtPeriodNum = BaseInfo.GetSysParamValue("PsdNotRepetitionPeriodNum");
            // An empty FValue keeps the default of one period, and a non-empty value must parse as
            // an integer or Int32.Parse throws. Both parameter tables are read at row 0, so each
            // parameter must exist.
            int periodNum = 1;
            if (dtPeriodNum.Rows[0]["FValue"].ToString() != "")
            {
                periodNum = Int32.Parse(dtPeriodNum.Rows[0]["FValue"].ToString().Trim());
            }
            System.Data.DataTable dtPeriodUnit = BaseInfo.GetSysParamValue("PsdNotRepetitionPeriodUnit");
            string periodUnit = dtPeriodUnit.Rows[0]["FValue"].ToString().Trim();
            periodUnit = periodUnit.ToString().Trim();
            System.DateTime dtNow = System.DateTime.Now;
            // Example: FValue 3 with unit month sets fromDt three months before dtNow. The unit
            // match is case-sensitive, and any other unit leaves fromDt at the time taken at the
            // top, which makes the window nearly empty.
            if (periodUnit == "day")
            {
                fromDt = dtNow.AddDays(-periodNum);
            }
            else if (periodUnit == "month")
            {
                fromDt = dtNow.AddMonths(-periodNum);
            }
            else if (periodUnit == "year")
            {
                fromDt = dtNow.AddYears(-periodNum);
            }
            // The query receives the user, both window ends and the hash; any returned row means
            // the hash was used recently.
            dt = Kingdee.ERP.HRMS.DataAccess.UserSystemDB.PasswordLogDB.GetPasswordLogList(userId, fromDt, dtNow, passwordHashValue);
            if (dt.Rows.Count > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }

    /// <summary>
    /// Keeps PasswordLog objects in an ArrayList and implements the ICollection members by
    /// forwarding each call to that list.
    /// </summary>
    public class PasswordLogCollection : System.Collections.ICollection
    {
        private System.Collections.ArrayList _arrayList;
        /// <summary>
        /// Reads the key from column 0 of each record and loads a full PasswordLog for it, so n
        /// records cost n further queries. The reader is closed after the last record.
        /// </summary>
        public PasswordLogCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            this._arrayList = new System.Collections.ArrayList();
            Guid key;
            while (datareader.Read())
            {
                key = datareader.GetGuid(0);
                this.Add(new PasswordLog(key));
            }
            datareader.Close();
        }
        public PasswordLogCollection()
        {
            this._arrayList = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Column 0 of every row must hold a Guid, or the cast throws, including for DBNull. Each
        /// key is loaded again through the PasswordLog(Guid) constructor rather than read from the
        /// row itself.
        /// </summary>
        public PasswordLogCollection(System.Data.DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            this._arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);

            Guid key;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                key = (System.Guid)dataTable.Rows[i][0];
                this.Add(new PasswordLog(key));
            }
        }
        public int Count
        {
            get
            {
                return this._arrayList.Count;
            }
        }
        public bool IsSynchronized
        {
            get
            {
                return this._arrayList.IsSynchronized;
            }
        }
        public object SyncRoot
        {
            get
            {
                return this._arrayList.SyncRoot;
            }
        }
        public void CopyTo(Array array, int index)
        {
            this._arrayList.CopyTo(array, index);
        }
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this._arrayList.GetEnumerator();
        }

        /// <summary>
        /// Indexes the list directly, so an out-of-range index throws ArgumentOutOfRangeException.
        /// </summary>
        public PasswordLog this[int index]
        {
            get
            {
                return (PasswordLog)this._arrayList[index];
            }
        }
        public int Add(PasswordLog item)
        {
            return this._arrayList.Add(item);
        }
        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }
        /// <summary>
        /// Removes the first entry equal to item. PasswordLog does not override Equals, so a match
        /// means the same object reference.
        /// </summary>
        public void Remove(PasswordLog item)
        {
            this._arrayList.Remove(item);
        }
    }

}
