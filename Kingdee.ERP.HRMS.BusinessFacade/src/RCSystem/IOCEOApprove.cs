/*
 * Holds one row of rec_interviewopinion_ceoapprove as ten properties. The row can be loaded by
 * FID, taken from a caller's DataRow, or found by applicant or interview id. Initialize(DataRow)
 * copies columns into fields, and CopyTo writes them back, so a load followed by a save
 * round-trips the same column set. _isNullInstance decides whether a save inserts or updates, and
 * _valueCache is the row an update writes into. GetTableInfo does not use instance state: it reads
 * display names for the table and six of its fields from hrms_tables and hrms_fields in the
 * current culture.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
    using System;
    using System.Collections;
    using System.Data;
    using System.EnterpriseServices;

    /// <summary>
    /// A new instance starts empty, and nothing here generates a key. CopyTo writes FID as it
    /// stands, which is Guid.Empty unless the caller sets it before Save.
    /// </summary>
    public class IOCEOApprove
    {
        /// <summary>
        /// True for the parameterless constructor until the first insert; it decides whether Save
        /// inserts or updates.
        /// </summary>
        private bool _isNullInstance;
        /// <summary>
        /// The row that was loaded or inserted last. DoUpdate writes into it and saves its table.
        /// It stays null on a new instance until DoInsert succeeds.
        /// </summary>
        private DataRow _valueCache;
        private Guid _fid;
        private Guid _fapplicantid;
        private Guid _fopinionid;
        private string _fappraisername;
        private Guid _fappraiserid;
        private string _fopinionreason;
        private string _fappraiseunitname;
        private string _fappraiserpositionname;
        private DateTime _fappraisedate;
        private Guid _interviewid;

        public IOCEOApprove()
        {
            this._isNullInstance = true;
        }

        /// <summary>
        /// Loads the record through Initialize(Guid), which throws ArgumentNullException when no
        /// row has that FID.
        /// </summary>
        public IOCEOApprove(Guid FID)
        {
            this._isNullInstance = false;
            this.Initialize(FID);
        }

        /// <summary>
        /// Keeps the caller's row itself rather than a copy, so a later Save writes into that row
        /// and saves the caller's table.
        /// </summary>
        public IOCEOApprove(DataRow row)
        {
            this._isNullInstance = false;
            this._valueCache = row;
            this.Initialize(this._valueCache);
        }

        /// <summary>
        /// Covers the same ten columns as Initialize(DataRow). A column added to only one of the
        /// two will not survive a load followed by a save.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            row["FID"] = DbUtils.GetNullValue(this.FID);
            row["FApplicantID"] = DbUtils.GetNullValue(this.FApplicantID);
            row["FOpinionID"] = DbUtils.GetNullValue(this.FOpinionID);
            row["FAppraiserName"] = DbUtils.GetNullValue(this.FAppraiserName);
            row["FAppraiserID"] = DbUtils.GetNullValue(this.FAppraiserID);
            row["FOpinionReason"] = DbUtils.GetNullValue(this.FOpinionReason);
            row["FAppraiseUnitName"] = DbUtils.GetNullValue(this.FAppraiseUnitName);
            row["FAppraiserPositionName"] = DbUtils.GetNullValue(this.FAppraiserPositionName);
            row["FAppraiseDate"] = DbUtils.GetNullValue(this.FAppraiseDate);
            row["FInterviewID"] = DbUtils.GetNullValue(this.FInterviewID);
        }

        /// <summary>
        /// Deletes by the current FID inside a RunInTransaction scope. The fields, cached row and
        /// flag are left as they were, so a later Save takes the update path.
        /// </summary>
        public void Delete()
        {
            RunInTransaction transaction = new RunInTransaction();
            RunInTransactionDelegate theDelegate = new RunInTransactionDelegate(this.DoDelete);
            transaction.Run(theDelegate);
            transaction.Dispose();
        }

        private void DoDelete()
        {
            IOCEOApproveDB.Instance.Delete(this.FID.ToString());
        }

        /// <summary>
        /// Fills a fresh row from the data-access empty table and saves that one-row table. The
        /// cache and flag change only after Save returns, so if Save throws the instance stays new
        /// and the next Save tries the insert again.
        /// </summary>
        private void DoInsert()
        {
            DataTable emptyTable = IOCEOApproveDB.Instance.EmptyTable;
            DataRow row = emptyTable.NewRow();
            this.CopyTo(row);
            emptyTable.Rows.Add(row);
            IOCEOApproveDB.Instance.Save(emptyTable);
            this._valueCache = row;
            this._isNullInstance = false;
        }

        /// <summary>
        /// Passes the cached row's whole DataTable to Save, not the row alone.
        /// </summary>
        private void DoUpdate()
        {
            this.CopyTo(this._valueCache);
            IOCEOApproveDB.Instance.Save(this._valueCache.Table);
        }

        public static bool Exist(string fieldName, string fieldValue)
        {
            return IOCEOApproveDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return IOCEOApproveDB.Instance.Exist(fieldNames, fieldValues);
        }

        /// <summary>
        /// Reads the fid, parses its text into a Guid, and then loads the full row through the Guid
        /// constructor, which is a second query. Returns null when nothing matches. When several
        /// rows match, it takes the first one returned, and the query has no ordering.
        /// </summary>
        public static IOCEOApprove GetObjectByApplicantID(Guid appid)
        {
            string cmdText = "select fid from rec_interviewopinion_ceoapprove where fapplicantid='" + appid.ToString() + "'";
            DataTable dt = null;
            DbUtils.RunSelectCommand(cmdText, out dt, new IDbDataParameter[0]);
            if (dt.Rows.Count > 0)
            {
                return new IOCEOApprove(new Guid(dt.Rows[0][0].ToString()));
            }
            return null;
        }

        /// <summary>
        /// Same lookup keyed on finterviewid. It returns null on no match and the first returned
        /// row otherwise.
        /// </summary>
        public static IOCEOApprove GetObjectByInterviewID(Guid interviewid)
        {
            string cmdText = "select fid from rec_interviewopinion_ceoapprove where finterviewid='" + interviewid.ToString() + "'";
            DataTable dt = null;
            DbUtils.RunSelectCommand(cmdText, out dt, new IDbDataParameter[0]);
            if (dt.Rows.Count > 0)
            {
                return new IOCEOApprove(new Guid(dt.Rows[0][0].ToString()));
            }
            return null;
        }

        /// <summary>
        /// Always adds seven keys: tablename, opinionreason, opinion, dept, appraisername, position
        /// and appraisedate. A key whose metadata row is missing keeps its initial value, so
        /// callers can index every key without checking for it.
        /// </summary>
        public static Hashtable GetTableInfo()
        {
            Hashtable hashtable = new Hashtable();
            string cmdText = "";
            string fieldCmdText = "";
            string tableName = "";
            string fOpinionReason = "";
            string fOpinionID = "";
            string unitName = "";
            string fAppraiserName = "";
            string fAppraiserPositionName = "";
            string appraiseDate = "";
            string tableId = "108B6565-97D0-4A9A-8E32-11DF2E5B6FF7";
            // The culture name is lowercased before matching. Every name other than zh-cht and en,
            // including zh-ch, reads the plain name column.
            switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower())
            {
                case "zh-ch":
                    cmdText = "select name from hrms_tables where id='" + tableId + "'";
                    fieldCmdText = "select name,sys_field_name_,id from hrms_fields where tableid='" + tableId + "'";
                    break;

                case "zh-cht":
                    cmdText = "select name_cht from hrms_tables where id='" + tableId + "'";
                    // The field query needs the alias "as name" because the loop reads each row's
                    // name column. The table query needs no alias because its value is read by
                    // index 0.
                    fieldCmdText = "select name_cht as name,sys_field_name_,id from hrms_fields where tableid='" + tableId + "'";
                    break;

                case "en":
                    cmdText = "select name_en from hrms_tables where id='" + tableId + "'";
                    fieldCmdText = "select name_en as name,sys_field_name_,id from hrms_fields where tableid='" + tableId + "'";
                    break;

                default:
                    cmdText = "select name from hrms_tables where id='" + tableId + "'";
                    fieldCmdText = "select name as name,sys_field_name_,id from hrms_fields where tableid='" + tableId + "'";
                    break;
            }
            DataTable dt = null;
            DbUtils.RunSelectCommand(cmdText, out dt, new IDbDataParameter[0]);
            if (dt.Rows.Count > 0)
            {
                tableName = dt.Rows[0][0].ToString();
            }
            hashtable.Add("tablename", tableName);
            // Replaces dt with the field metadata rows for the same table id.
            DbUtils.RunSelectCommand(fieldCmdText, out dt, new IDbDataParameter[0]);
            if (dt.Rows.Count > 0)
            {
                // Rows are matched on sys_field_name_. Other fields, such as FID or FAppraiserID,
                // are ignored, and if a name repeats, the later row wins.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    switch (dt.Rows[i]["sys_field_name_"].ToString())
                    {
                        case "FAppraiseUnitName":
                            unitName = dt.Rows[i]["name"].ToString();
                            break;

                        case "FOpinionReason":
                            fOpinionReason = dt.Rows[i]["name"].ToString();
                            break;

                        case "FOpinionID":
                            fOpinionID = dt.Rows[i]["name"].ToString();
                            break;

                        case "FAppraiserName":
                            fAppraiserName = dt.Rows[i]["name"].ToString();
                            break;

                        case "FAppraiserPositionName":
                            fAppraiserPositionName = dt.Rows[i]["name"].ToString();
                            break;

                        case "FAppraiseDate":
                            appraiseDate = dt.Rows[i]["name"].ToString();
                            break;

                        default:
                            break;
                    }
                }
            }
            hashtable.Add("opinionreason", fOpinionReason);
            hashtable.Add("opinion", fOpinionID);
            hashtable.Add("dept", unitName);
            hashtable.Add("appraisername", fAppraiserName);
            hashtable.Add("position", fAppraiserPositionName);
            hashtable.Add("appraisedate", appraiseDate);
            return hashtable;
        }

        /// <summary>
        /// An empty result throws instead of leaving an unfilled instance. Otherwise the first
        /// returned row becomes the cache.
        /// </summary>
        private void Initialize(Guid FID)
        {
            DataTable entityData = IOCEOApproveDB.Instance.GetEntityData(FID.ToString());
            if (entityData.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            this._valueCache = entityData.Rows[0];
            this.Initialize(this._valueCache);
        }

        /// <summary>
        /// Every column must exist in the row, or the DataRow indexer throws.
        /// </summary>
        private void Initialize(DataRow row)
        {
            this._fid = DbUtils.GetGuidValue(row["FID"]);
            this._fapplicantid = DbUtils.GetGuidValue(row["FApplicantID"]);
            this._interviewid = DbUtils.GetGuidValue(row["FInterviewID"]);
            this._fopinionid = DbUtils.GetGuidValue(row["FOpinionID"]);
            this._fappraisername = DbUtils.GetStringValue(row["FAppraiserName"]);
            this._fappraiserid = DbUtils.GetGuidValue(row["FAppraiserID"]);
            this._fopinionreason = DbUtils.GetStringValue(row["FOpinionReason"]);
            this._fappraiseunitname = DbUtils.GetStringValue(row["FAppraiseUnitName"]);
            this._fappraiserpositionname = DbUtils.GetStringValue(row["FAppraiserPositionName"]);
            this._fappraisedate = DbUtils.GetDateTimeValue(row["FAppraiseDate"]);
        }

        /// <summary>
        /// No transaction of its own. DoInsert clears _isNullInstance, so later saves of a new
        /// instance update the inserted row.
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
        /// Makes the same insert-or-update choice as Save when the call starts, but runs the chosen
        /// method through RunInTransaction.
        /// </summary>
        public void SaveWithTrans()
        {
            RunInTransaction transaction = new RunInTransaction();
            RunInTransactionDelegate theDelegate = null;
            if (this._isNullInstance)
            {
                theDelegate = new RunInTransactionDelegate(this.DoInsert);
            }
            else
            {
                theDelegate = new RunInTransactionDelegate(this.DoUpdate);
            }
            transaction.Run(theDelegate);
            transaction.Dispose();
        }

        public Guid FID
        {
            get
            {
                return this._fid;
            }
            set
            {
                this._fid = value;
            }
        }

        public Guid FApplicantID
        {
            get
            {
                return this._fapplicantid;
            }
            set
            {
                this._fapplicantid = value;
            }
        }

        public Guid FOpinionID
        {
            get
            {
                return this._fopinionid;
            }
            set
            {
                this._fopinionid = value;
            }
        }

        public Guid FInterviewID
        {
            get
            {
                return this._interviewid;
            }
            set
            {
                this._interviewid = value;
            }
        }

        public string FAppraiserName
        {
            get
            {
                return this._fappraisername;
            }
            set
            {
                this._fappraisername = value;
            }
        }

        public Guid FAppraiserID
        {
            get
            {
                return this._fappraiserid;
            }
            set
            {
                this._fappraiserid = value;
            }
        }

        public string FOpinionReason
        {
            get
            {
                return this._fopinionreason;
            }
            set
            {
                this._fopinionreason = value;
            }
        }

        public string FAppraiseUnitName
        {
            get
            {
                return this._fappraiseunitname;
            }
            set
            {
                this._fappraiseunitname = value;
            }
        }

        public string FAppraiserPositionName
        {
            get
            {
                return this._fappraiserpositionname;
            }
            set
            {
                this._fappraiserpositionname = value;
            }
        }

        public DateTime FAppraiseDate
        {
            get
            {
                return this._fappraisedate;
            }
            set
            {
                this._fappraisedate = value;
            }
        }
    }
}
