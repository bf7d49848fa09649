/*
 * Holds one row of REC_InterviewOpinion_RelateDept as ten properties. The row can be loaded by
 * FID, taken from a caller's DataRow, or looked up by applicant or interview id.
 * Initialize(DataRow) reads the columns into fields, and CopyTo pushes the properties back into a
 * row. _isNullInstance picks insert or update on save, and _valueCache is the row an update
 * changes. The static GetTableInfo reads culture-specific display names for the table and six
 * fields from the hrms_tables and hrms_fields metadata.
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
    /// Nothing here assigns FID on a new instance, so CopyTo inserts whatever the caller set, or
    /// Guid.Empty if nothing was set.
    /// </summary>
    public class IORelateDept
    {
        /// <summary>
        /// True for the parameterless constructor until the first insert; it decides whether Save
        /// inserts a new row or updates the cached one.
        /// </summary>
        private bool _isNullInstance;
        /// <summary>
        /// The row last loaded or inserted. Updates write into it and save its table. It is null on
        /// a new instance until DoInsert completes.
        /// </summary>
        private DataRow _valueCache;
        private Guid _fappraiserid;
        private Guid _fid;
        private Guid _fapplicantid;
        private Guid _fopinionid;
        private string _fappraisername;
        private string _fopinionreason;
        private string _fappraiseunitname;
        private string _fappraiserpositionname;
        /// <summary>
        /// On a new instance this field holds default(DateTime), and CopyTo writes that value
        /// unless FAppraiseDate is set.
        /// </summary>
        private DateTime _fappraisedate;
        private Guid _interviewid;

        public IORelateDept()
        {
            this._isNullInstance = true;
        }

        /// <summary>
        /// Throws ArgumentNullException through Initialize(Guid) when no record has this FID.
        /// </summary>
        public IORelateDept(Guid FID)
        {
            this._isNullInstance = false;
            this.Initialize(FID);
        }

        /// <summary>
        /// Caches the caller's own row, so Save later modifies that row and saves the DataTable it
        /// belongs to.
        /// </summary>
        public IORelateDept(DataRow row)
        {
            this._isNullInstance = false;
            this._valueCache = row;
            this.Initialize(this._valueCache);
        }

        /// <summary>
        /// Must stay in step with Initialize(DataRow): both handle FAppraiserID first, then the
        /// same nine other columns.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            row["FAppraiserID"] = DbUtils.GetNullValue(this.FAppraiserID);
            row["FID"] = DbUtils.GetNullValue(this.FID);
            row["FApplicantID"] = DbUtils.GetNullValue(this.FApplicantID);
            row["FOpinionID"] = DbUtils.GetNullValue(this.FOpinionID);
            row["FAppraiserName"] = DbUtils.GetNullValue(this.FAppraiserName);
            row["FOpinionReason"] = DbUtils.GetNullValue(this.FOpinionReason);
            row["FAppraiseUnitName"] = DbUtils.GetNullValue(this.FAppraiseUnitName);
            row["FAppraiserPositionName"] = DbUtils.GetNullValue(this.FAppraiserPositionName);
            row["FAppraiseDate"] = DbUtils.GetNullValue(this.FAppraiseDate);
            row["FInterviewID"] = DbUtils.GetNullValue(this.FInterviewID);
        }

        /// <summary>
        /// Deletes by the current FID inside RunInTransaction. The instance keeps its state, so
        /// Save afterwards takes the update path.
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
            IORelateDeptDB.Instance.Delete(this.FID.ToString());
        }

        /// <summary>
        /// Sets the cache and clears the flag only after the one-row table is saved, so a failed
        /// Save leaves the instance new and ready to insert again.
        /// </summary>
        private void DoInsert()
        {
            DataTable emptyTable = IORelateDeptDB.Instance.EmptyTable;
            DataRow row = emptyTable.NewRow();
            this.CopyTo(row);
            emptyTable.Rows.Add(row);
            IORelateDeptDB.Instance.Save(emptyTable);
            this._valueCache = row;
            this._isNullInstance = false;
        }

        /// <summary>
        /// Saves the full table that owns the cached row, which for a row passed into the
        /// constructor is the caller's table.
        /// </summary>
        private void DoUpdate()
        {
            this.CopyTo(this._valueCache);
            IORelateDeptDB.Instance.Save(this._valueCache.Table);
        }

        public static bool Exist(string fieldName, string fieldValue)
        {
            return IORelateDeptDB.Instance.Exist(fieldName, fieldValue);
        }

        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            return IORelateDeptDB.Instance.Exist(fieldNames, fieldValues);
        }

        /// <summary>
        /// Parses the returned fid text into a Guid, then reloads the full record through the Guid
        /// constructor. Returns null on no match, or the first returned row when several match,
        /// with no ordering in the query.
        /// </summary>
        public static IORelateDept GetObjectByApplicantID(Guid appid)
        {
            string cmdText = "select fid from REC_InterviewOpinion_RelateDept where fapplicantid='" + appid.ToString() + "'";
            DataTable dt = null;
            DbUtils.RunSelectCommand(cmdText, out dt, new IDbDataParameter[0]);
            if (dt.Rows.Count > 0)
            {
                return new IORelateDept(new Guid(dt.Rows[0][0].ToString()));
            }
            return null;
        }

        /// <summary>
        /// Same two-step lookup keyed on finterviewid.
        /// </summary>
        public static IORelateDept GetObjectByInterviewID(Guid interviewid)
        {
            string cmdText = "select fid from REC_InterviewOpinion_RelateDept where finterviewid='" + interviewid.ToString() + "'";
            DataTable dt = null;
            DbUtils.RunSelectCommand(cmdText, out dt, new IDbDataParameter[0]);
            if (dt.Rows.Count > 0)
            {
                return new IORelateDept(new Guid(dt.Rows[0][0].ToString()));
            }
            return null;
        }

        /// <summary>
        /// Always adds seven keys: tablename, opinionreason, opinion, dept, appraisername, position
        /// and appraisedate. Missing metadata leaves the initial value in place rather than
        /// dropping the key.
        /// </summary>
        public static Hashtable GetTableInfo()
        {
            Hashtable hashtable = new Hashtable();
            string cmdText = "";
            string fieldCmdText = "";
            string tableName = "";
            string fOpinionReason = "";
            string fOpinionID = "";
            string fAppraiserName = "";
            string unitName = "";
            string positionName = "";
            string appraiseDate = "";
            string tableId = "6302C506-9BAB-4420-ABEF-3ACB60B54C58";
            // Matching runs on the lowercased culture name. Every culture name except zh-cht and
            // en, zh-ch included, reads the plain name column.
            switch (Kingdee.ERP.HRMS.Common.HRResource.GetCultureInfo().Name.ToLower())
            {
                case "zh-ch":
                    cmdText = "select name from hrms_tables where id='" + tableId + "'";
                    fieldCmdText = "select name,sys_field_name_,id from hrms_fields where tableid='" + tableId + "'";
                    break;

                case "zh-cht":
                    cmdText = "select name_cht from hrms_tables where id='" + tableId + "'";
                    fieldCmdText = "select name_cht as name,sys_field_name_,id from hrms_fields where tableid='" + tableId + "'";
                    break;

                case "en":
                    cmdText = "select name_en from hrms_tables where id='" + tableId + "'";
                    // The alias "name" is what the loop reads from each field row. The table query
                    // is read by index 0, so its column name does not matter.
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
            // Reuses dt, replacing the table-name result with the field rows.
            DbUtils.RunSelectCommand(fieldCmdText, out dt, new IDbDataParameter[0]);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Fields outside the six listed cases are ignored, and a repeated
                    // sys_field_name_ keeps the last row's name.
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
                            positionName = dt.Rows[i]["name"].ToString();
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
            hashtable.Add("position", positionName);
            hashtable.Add("appraisedate", appraiseDate);
            return hashtable;
        }

        /// <summary>
        /// Uses the first returned row as the cache and throws when none is found.
        /// </summary>
        private void Initialize(Guid FID)
        {
            DataTable entityData = IORelateDeptDB.Instance.GetEntityData(FID.ToString());
            if (entityData.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            this._valueCache = entityData.Rows[0];
            this.Initialize(this._valueCache);
        }

        /// <summary>
        /// Each column read must exist in the row, or the DataRow indexer throws.
        /// </summary>
        private void Initialize(DataRow row)
        {
            this._fappraiserid = DbUtils.GetGuidValue(row["FAppraiserID"]);
            this._fid = DbUtils.GetGuidValue(row["FID"]);
            this._fapplicantid = DbUtils.GetGuidValue(row["FApplicantID"]);
            this._fopinionid = DbUtils.GetGuidValue(row["FOpinionID"]);
            this._fappraisername = DbUtils.GetStringValue(row["FAppraiserName"]);
            this._fopinionreason = DbUtils.GetStringValue(row["FOpinionReason"]);
            this._fappraiseunitname = DbUtils.GetStringValue(row["FAppraiseUnitName"]);
            this._fappraiserpositionname = DbUtils.GetStringValue(row["FAppraiserPositionName"]);
            this._fappraisedate = DbUtils.GetDateTimeValue(row["FAppraiseDate"]);
            this._interviewid = DbUtils.GetGuidValue(row["FInterviewID"]);
        }

        /// <summary>
        /// Runs without its own transaction and relies on any transaction the caller already has.
        /// DoInsert clears _isNullInstance, so a second Save on a new instance updates the row.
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
        /// Chooses DoInsert or DoUpdate from the flag at call time and runs it in its own
        /// RunInTransaction scope.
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

        /// <summary>
        /// Changing FID on a loaded instance changes the key that Delete uses and the value written
        /// into the cached row's FID column.
        /// </summary>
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
