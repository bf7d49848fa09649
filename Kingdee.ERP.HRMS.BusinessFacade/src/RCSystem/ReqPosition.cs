/*
 * Wraps one row of the ReqPosition data as an object with a property per column, loading it and
 * writing it back through ReqPositionDB. Initialize(DataRow) copies the sixteen columns into
 * fields and CopyTo writes them back, so the two must list the same columns. Save picks insert or
 * update from _isNullInstance. The parameterless constructor leaves that flag set, while the Guid
 * and DataRow constructors clear it and keep the source row in _valueCache for later updates. The
 * static list methods run queries whose column 0 holds IDs and turn each ID into a fully loaded
 * instance.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
    using System;
    using System.Collections;
    using System.Data;

    public class ReqPosition
    {
        /// <summary>
        /// Row that DoUpdate writes into and saves. It is null on a parameterless instance until
        /// its first Save inserts.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True only between the parameterless constructor and the first DoInsert. Save reads it to
        /// choose insert over update.
        /// </summary>
        private bool _isNullInstance;
        private Guid _positionid;
        private string _positionname;
        private Guid _id;
        private Guid _reqappid;
        private Guid _unitid;
        private string _reason;
        private string _positiondesc;
        private int _approvestatus;
        private int _updatestatus;
        private int _reqtype;
        private int _reqnumber;
        private int _reqempnumber;
        private int _reqtempempnumber;
        private DateTime _enabledate;
        private DateTime _createdate;
        /// <summary>
        /// Backs IsPricipalPos and maps to the column with that same spelling.
        /// </summary>
        private int _isrricipalpos;
        private string _sObjectName;

        /// <summary>
        /// Starts an unsaved instance with every field at its default. ID stays Guid.Empty unless
        /// the caller sets it before Save, because CopyTo writes ID as given.
        /// </summary>
        public ReqPosition()
        {
            this._sObjectName = "ReqPosition";
            this._isNullInstance = true;
        }

        /// <summary>
        /// Loads the row for ID at once. A missing row raises ArgumentNullException from
        /// Initialize(Guid) rather than a not-found error.
        /// </summary>
        public ReqPosition(Guid ID)
        {
            this._sObjectName = "ReqPosition";
            this._isNullInstance = false;
            this.Initialize(ID);
        }

        /// <summary>
        /// Keeps a reference to the caller's row rather than a copy, so DoUpdate later writes into
        /// that row and saves the table it belongs to.
        /// </summary>
        public ReqPosition(DataRow row)
        {
            this._sObjectName = "ReqPosition";
            this._isNullInstance = false;
            this._valueCache = row;
            this.Initialize(this._valueCache);
        }

        /// <summary>
        /// Mirror of Initialize(DataRow): every property goes through DbUtils.GetNullValue into the
        /// column of the same name, so a column added to one method must be added to the other. A
        /// null row throws ArgumentNullException with no parameter name.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            row["PositionID"] = DbUtils.GetNullValue(this.PositionID);
            row["PositionName"] = DbUtils.GetNullValue(this.PositionName);
            row["ID"] = DbUtils.GetNullValue(this.ID);
            row["ReqAppID"] = DbUtils.GetNullValue(this.ReqAppID);
            row["UnitID"] = DbUtils.GetNullValue(this.UnitID);
            row["Reason"] = DbUtils.GetNullValue(this.Reason);
            row["PositionDesc"] = DbUtils.GetNullValue(this.PositionDesc);
            row["ApproveStatus"] = DbUtils.GetNullValue(this.ApproveStatus);
            row["UpdateStatus"] = DbUtils.GetNullValue(this.UpdateStatus);
            row["ReqType"] = DbUtils.GetNullValue(this.ReqType);
            row["ReqNumber"] = DbUtils.GetNullValue(this.ReqNumber);
            row["ReqEmpNumber"] = DbUtils.GetNullValue(this.ReqEmpNumber);
            row["ReqTempEmpNumber"] = DbUtils.GetNullValue(this.ReqTempEmpNumber);
            row["EnableDate"] = DbUtils.GetNullValue(this.EnableDate);
            row["CreateDate"] = DbUtils.GetNullValue(this.CreateDate);
            row["IsPricipalPos"] = DbUtils.GetNullValue(this.IsPricipalPos);
        }

        /// <summary>
        /// Hands DoDelete to RunInTransaction.Run as a delegate instead of calling it directly. The
        /// row removed is chosen by the current ID property, so changing ID after loading changes
        /// which row is deleted.
        /// </summary>
        public void Delete()
        {
            RunInTransaction transaction = new RunInTransaction();
            RunInTransactionDelegate run = new RunInTransactionDelegate(this.DoDelete);
            transaction.Run(run);
        }

        /// <summary>
        /// Passes the ids string unchanged to ReqPositionDB.Deletes, which sets its format. No
        /// instance state is read or changed.
        /// </summary>
        public static void Deletes(string ids)
        {
            ReqPositionDB.Deletes(ids);
        }

        private void DoDelete()
        {
            ReqPositionDB.Instance.Delete(this.ID.ToString());
        }

        /// <summary>
        /// Uses a fresh row from the empty schema table, then keeps it as _valueCache and clears
        /// _isNullInstance, so calling Save a second time updates that row.
        /// </summary>
        private void DoInsert()
        {
            DataTable emptyTable = ReqPositionDB.Instance.EmptyTable;
            DataRow row = emptyTable.NewRow();
            this.CopyTo(row);
            emptyTable.Rows.Add(row);
            ReqPositionDB.Instance.Save(emptyTable);
            this._valueCache = row;
            this._isNullInstance = false;
        }

        /// <summary>
        /// Requires _valueCache, which the Guid and DataRow constructors and DoInsert set. Saving
        /// the whole table also sends any other pending changes in that table.
        /// </summary>
        private void DoUpdate()
        {
            this.CopyTo(this._valueCache);
            ReqPositionDB.Instance.Save(this._valueCache.Table);
        }

        /// <summary>
        /// Reads column 0 of each row as a Guid and builds a ReqPosition from it, so each result
        /// row costs one more GetEntityData lookup and the query's other columns are ignored. A
        /// DBNull or non-Guid value in column 0 makes the cast throw. An empty table gives an empty
        /// list.
        /// </summary>
        private static ArrayList GetList(DataTable dt)
        {
            ArrayList list = new ArrayList(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid positionID = (Guid) dt.Rows[i][0];
                list.Add(new ReqPosition(positionID));
            }
            return list;
        }

        public static ArrayList GetRelatedList(string appId, string condition, string sort)
        {
            DataTable dt = ReqPositionDB.GetRelatedPostion(appId, condition, sort);
            return GetList(dt);
        }

        /// <summary>
        /// Loads by ID.ToString() and keeps the first returned row as _valueCache. Zero rows throws
        /// ArgumentNullException, and any extra rows are ignored.
        /// </summary>
        private void Initialize(Guid ID)
        {
            DataTable entityData = ReqPositionDB.Instance.GetEntityData(ID.ToString());
            if (entityData.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            this._valueCache = entityData.Rows[0];
            this.Initialize(this._valueCache);
        }

        /// <summary>
        /// Fills every field from the named columns through the DbUtils converters. A row lacking
        /// one of these columns makes the DataRow indexer throw ArgumentException.
        /// </summary>
        private void Initialize(DataRow row)
        {
            this._positionid = DbUtils.GetGuidValue(row["PositionID"]);
            this._positionname = DbUtils.GetStringValue(row["PositionName"]);
            this._id = DbUtils.GetGuidValue(row["ID"]);
            this._reqappid = DbUtils.GetGuidValue(row["ReqAppID"]);
            this._unitid = DbUtils.GetGuidValue(row["UnitID"]);
            this._reason = DbUtils.GetStringValue(row["Reason"]);
            this._positiondesc = DbUtils.GetStringValue(row["PositionDesc"]);
            this._approvestatus = DbUtils.GetInt32Value(row["ApproveStatus"]);
            this._updatestatus = DbUtils.GetInt32Value(row["UpdateStatus"]);
            this._reqtype = DbUtils.GetInt32Value(row["ReqType"]);
            this._reqnumber = DbUtils.GetInt32Value(row["ReqNumber"]);
            this._reqempnumber = DbUtils.GetInt32Value(row["ReqEmpNumber"]);
            this._reqtempempnumber = DbUtils.GetInt32Value(row["ReqTempEmpNumber"]);
            this._enabledate = DbUtils.GetDateTimeValue(row["EnableDate"]);
            this._createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
            this._isrricipalpos = DbUtils.GetInt32Value(row["IsPricipalPos"]);
        }

        /// <summary>
        /// Like GetRelatedList but keyed by a notice ID. GetRelatedByNotice2 differs only in which
        /// ReqPositionDB query it runs.
        /// </summary>
        public static ArrayList GetRelatedByNotice(string noticeId, string condition, string sort)
        {
            DataTable dt = ReqPositionDB.GetRelatedByNotice(noticeId, condition, sort);
            return GetList(dt);
        }

        public static ArrayList GetRelatedByNotice2(string noticeId, string condition, string sort)
        {
            DataTable dt = ReqPositionDB.GetRelatedByNotice2(noticeId, condition, sort);
            return GetList(dt);
        }

        /// <summary>
        /// Example: after new ReqPosition() and setting its fields, the first Save inserts through
        /// DoInsert, which clears _isNullInstance. A second Save then updates the same row through
        /// DoUpdate. Instances built by the Guid or DataRow constructors always update.
        /// </summary>
        public void Save()
        {
            if (this._isNullInstance)
            {
                this.DoInsert();
            }
            else
            {
                this.DoUpdate();
            }
        }

        /// <summary>
        /// Uses the parent application's unit rather than this position's own UnitID (see OwnOrg).
        /// It loads a ReqApplication from ReqAppID, then the unit for that application's UnitID,
        /// and returns its FullName. Nothing is cached, so each read repeats both lookups.
        /// </summary>
        public string ApplyOrg
        {
            get
            {
                return OrganizationalUnit.GetOrganizationalUnit(new ReqApplication(this.ReqAppID).UnitID).FullName;
            }
        }

        /// <summary>
        /// Builds a new Position from PositionID on every read.
        /// </summary>
        public Position ApplyPosition
        {
            get
            {
                return new Position(this.PositionID);
            }
        }

        public DateTime CreateDate
        {
            get
            {
                return this._createdate;
            }
            set
            {
                this._createdate = value;
            }
        }

        public DateTime EnableDate
        {
            get
            {
                return this._enabledate;
            }
            set
            {
                this._enabledate = value;
            }
        }

        /// <summary>
        /// Key used by DoDelete and written by CopyTo. Setting it changes which row Delete removes
        /// and the ID stored on Save.
        /// </summary>
        public Guid ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public int IsPricipalPos
        {
            get
            {
                return this._isrricipalpos;
            }
            set
            {
                this._isrricipalpos = value;
            }
        }

        /// <summary>
        /// Resolves this position's own UnitID on each read, unlike ApplyOrg.
        /// </summary>
        public OrganizationalUnit OwnOrg
        {
            get
            {
                return OrganizationalUnit.GetOrganizationalUnit(this.UnitID);
            }
        }

        public string ObjectName
        {
            get
            {
                return this._sObjectName;
            }
        }

        public string PositionDesc
        {
            get
            {
                return this._positiondesc;
            }
            set
            {
                this._positiondesc = value;
            }
        }

        public Guid PositionID
        {
            get
            {
                return this._positionid;
            }
            set
            {
                this._positionid = value;
            }
        }

        public string PositionName
        {
            get
            {
                return this._positionname;
            }
            set
            {
                this._positionname = value;
            }
        }

        public string Reason
        {
            get
            {
                return this._reason;
            }
            set
            {
                this._reason = value;
            }
        }

        public Guid ReqAppID
        {
            get
            {
                return this._reqappid;
            }
            set
            {
                this._reqappid = value;
            }
        }

        public int ReqEmpNumber
        {
            get
            {
                return this._reqempnumber;
            }
            set
            {
                this._reqempnumber = value;
            }
        }

        public int ReqNumber
        {
            get
            {
                return this._reqnumber;
            }
            set
            {
                this._reqnumber = value;
            }
        }

        public int ReqTempEmpNumber
        {
            get
            {
                return this._reqtempempnumber;
            }
            set
            {
                this._reqtempempnumber = value;
            }
        }

        public int ReqType
        {
            get
            {
                return this._reqtype;
            }
            set
            {
                this._reqtype = value;
            }
        }

        public Guid UnitID
        {
            get
            {
                return this._unitid;
            }
            set
            {
                this._unitid = value;
            }
        }

        public int ApproveStatus
        {
            get
            {
                return this._approvestatus;
            }
            set
            {
                this._approvestatus = value;
            }
        }

        public int UpdateStatus
        {
            get
            {
                return this._updatestatus;
            }
            set
            {
                this._updatestatus = value;
            }
        }

        /// <summary>
        /// Like GetRelatedList but filtered by an array of unit codes. The condition and sort
        /// strings go to ReqPositionDB unchanged.
        /// </summary>
        public static ArrayList GetCommitReqPositions(string[] unitCodes, string condition, string sort)
        {
            DataTable dt = ReqPositionDB.GetCommitReqPositions(unitCodes, condition, sort);
            return GetList(dt);
        }

        /// <summary>
        /// Returns the query result as a DataTable without turning rows into instances, unlike the
        /// list methods.
        /// </summary>
        public static DataTable GetProcessInstanceList(string condition)
        {
            return ReqPositionDB.GetProcessInstanceList(condition);
        }

        /// <summary>
        /// Same unit-code query shape as GetCommitReqPositions, but returns the raw table so all
        /// its columns stay available.
        /// </summary>
        public static DataTable GetReqPositionDT(string[] unitCodes, string condition, string sort)
        {
            return ReqPositionDB.GetReqPositionDT(unitCodes, condition, sort);
        }

        /// <summary>
        /// The existence checks here and below return ReqPositionDB's answer directly. The meaning
        /// of each argument is defined by that class.
        /// </summary>
        public static bool IsPosIdExist(string appId, string appPosId, string posId)
        {
            return ReqPositionDB.IsPosIdExist(appId, appPosId, posId);
        }

        public static bool IsPosNameExist(string posName)
        {
            return ReqPositionDB.IsPosNameExist(posName);
        }

        public static bool IsPosNameExist(string appId, string id, string posName)
        {
            return ReqPositionDB.IsPosNameExist(appId, id, posName);
        }
    }
}
