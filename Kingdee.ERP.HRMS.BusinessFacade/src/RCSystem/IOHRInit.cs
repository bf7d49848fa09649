/*
 * Holds one HR-init interview opinion record as an object that mirrors a single DataRow, loaded
 * either by FID through IOHRInitDB or from a row the caller supplies. Initialize copies the ten
 * columns into fields, the properties let callers change them, and CopyTo writes them back into a
 * row that IOHRInitDB saves, so the cached row links loading and saving. Static helpers run direct
 * SQL through DbUtils to find a record by interview or applicant, to replace and read the
 * certificate links of a record, and to gather localized labels for the record's fields.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{

	/// <summary>
	/// IOHRInit
	/// </summary>
	public class IOHRInit  
	{
		/// <summary>
		/// The row this object was loaded from or last inserted; DoUpdate writes into it and saves
		/// its whole Table, and it stays null for a parameterless instance until its first insert.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only after parameterless construction; it picks insert over update in Save and
		/// SaveWithTrans, and DoInsert clears it.
		/// </summary>
		private bool _isNullInstance;
		private Guid _fappraiserid;
		private Guid _fid;
		private Guid _fapplicantid;
		private Guid _fopinionid;
		private String _fappraisername;
		private String _fopinionreason;
		private String _fappraiseunitname;
		private String _fappraiserpositionname;
		private DateTime _fappraisedate;
        private Guid _interviewid;
		/// <summary>
		/// Starts an unsaved record whose fields keep their defaults (Guid.Empty, null strings,
		/// DateTime.MinValue) until set.
		/// </summary>
		public IOHRInit()
		{_isNullInstance = true;}

		public IOHRInit(Guid FID)
		{
			_isNullInstance = false;
			Initialize(FID);
		}

		/// <summary>
		/// The given row becomes the cache, so a later Save writes changes into this very row and
		/// saves its parent table; it must carry every column Initialize reads.
		/// </summary>
		public IOHRInit(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(Guid FID)
		{
			// An FID with no matching row raises ArgumentNullException from the constructor; if
			// several rows come back only the first is used.
			DataTable valueCache= ((IOHRInitDB)IOHRInitDB.Instance).GetEntityData(FID.ToString());
			if(valueCache.Rows.Count == 0)
			{
				throw new ArgumentNullException();
			}
			_valueCache = valueCache.Rows[0];
			Initialize(_valueCache);
		}

		/// <summary>
		/// Reads columns by name, so a missing column throws; it mirrors CopyTo column for column,
		/// and a column added to one must be added to the other.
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
		public Guid FAppraiserID
		{
			set { _fappraiserid = value; }
			get { return _fappraiserid; }
		}
		public Guid FID
		{
			set { _fid = value; }
			get { return _fid; }
		}
		public Guid FApplicantID
		{
			set { _fapplicantid = value; }
			get { return _fapplicantid; }
		}
		public Guid FOpinionID
		{
			set { _fopinionid = value; }
			get { return _fopinionid; }
		}
        public Guid FInterviewID
        {
            set { _interviewid = value; }
            get { return _interviewid; }
        }
		public String FAppraiserName
		{
			set { _fappraisername = value; }
			get { return _fappraisername; }
		}
		public String FOpinionReason
		{
			set { _fopinionreason = value; }
			get { return _fopinionreason; }
		}
		public String FAppraiseUnitName
		{
			set { _fappraiseunitname = value; }
			get { return _fappraiseunitname; }
		}
		public String FAppraiserPositionName
		{
			set { _fappraiserpositionname = value; }
			get { return _fappraiserpositionname; }
		}
		public DateTime FAppraiseDate
		{
			set { _fappraisedate = value; }
			get { return _fappraisedate; }
		}


		/// <summary>
		/// A parameterless instance is inserted as a new row on its first Save and updated after;
		/// one built from an FID or a row is always written back as an update of the cached row.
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
		/// Makes the same insert or update choice as Save, but runs the chosen method as the
		/// delegate passed to RunInTransaction.Run and then disposes the transaction object.
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction tran = new RunInTransaction();
			RunInTransactionDelegate callback = null;
			if(_isNullInstance)
			{
				callback = new RunInTransactionDelegate(this.DoInsert);
			}
			else
			{
				callback = new RunInTransactionDelegate(this.DoUpdate);
			}
			tran.Run(callback);
			tran.Dispose();
		}

		/// <summary>
		/// Deletes by the current FID property, not the cached row, so changing FID first removes a
		/// different record; the cache and _isNullInstance are left unchanged.
		/// </summary>
		public void Delete()
		{
			RunInTransaction tran = new RunInTransaction();
			RunInTransactionDelegate callback = new RunInTransactionDelegate(this.DoDelete);
			tran.Run(callback);
			tran.Dispose();			
		}

		/// <summary>
		/// 判断是否存在某栏位值相同的数据
		/// </summary>
		/// <param name="fieldName">指定栏位名称</param>
		/// <param name="fieldValue">指定栏位值</param>
		/// <returns>是 / 否</returns>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return ((IOHRInitDB)(IOHRInitDB.Instance)).Exist(fieldName, fieldValue);
		}

		/// <summary>
		/// 判断是否存在某栏位(两个栏位)值相同的数据
		/// </summary>
		/// <param name="fieldNames">栏位名称数组</param>
		/// <param name="fieldValues">栏位值数组</param>
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return ((IOHRInitDB)(IOHRInitDB.Instance)).Exist(fieldNames, fieldValues);
		}
		//-------------------------------------------------------------
		private void DoInsert()
		{
			// Builds the new row from IOHRInitDB's EmptyTable schema; afterwards the row becomes
			// the cache and the flag is cleared, so the next Save updates this row instead of
			// inserting again.
			DataTable table = ((IOHRInitDB)(IOHRInitDB.Instance)).EmptyTable;
			DataRow row = table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
			((IOHRInitDB)(IOHRInitDB.Instance)).Save(table);
			_valueCache = row;
			_isNullInstance = false;
		}
		private void DoUpdate()
		{
			// Only reached once _valueCache is set; CopyTo would throw ArgumentNullException on a
			// null row.
			CopyTo(_valueCache);
			((IOHRInitDB)(IOHRInitDB.Instance)).Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			((IOHRInitDB)(IOHRInitDB.Instance)).Delete(FID.ToString());
		}
		private void CopyTo(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			// Every property is written through DbUtils.GetNullValue, using the same column names
			// Initialize reads.
			row["FAppraiserID"]=DbUtils.GetNullValue(this.FAppraiserID);
			row["FID"]=DbUtils.GetNullValue(this.FID);
			row["FApplicantID"]=DbUtils.GetNullValue(this.FApplicantID);
			row["FOpinionID"]=DbUtils.GetNullValue(this.FOpinionID);
			row["FAppraiserName"]=DbUtils.GetNullValue(this.FAppraiserName);
			row["FOpinionReason"]=DbUtils.GetNullValue(this.FOpinionReason);
			row["FAppraiseUnitName"]=DbUtils.GetNullValue(this.FAppraiseUnitName);
			row["FAppraiserPositionName"]=DbUtils.GetNullValue(this.FAppraiserPositionName);
			row["FAppraiseDate"]=DbUtils.GetNullValue(this.FAppraiseDate);
            row["FInterviewID"] = DbUtils.GetNullValue(this.FInterviewID);
		}

        /// <summary>
        /// Returns id and fname of every certificate class row, with no filter.
        /// </summary>
        public static DataTable GetCertificateList()
        {
            string sqlCmd;
            DataTable tableCert;

            sqlCmd = "select id,fname from hm_em_certificateclass";
            DbUtils.RunSelectCommand(sqlCmd,out tableCert);
            return tableCert;
        }

        public static IOHRInit GetObjectByInterviewID(Guid interviewid)
        {
            string sqlCmd;
            DataTable tableInit;

            // Only the first matching fid is used, and the FID constructor then reloads the full
            // record, so two queries run; null is returned when nothing matches.
            sqlCmd="select fid from REC_InterviewOpinion_HRInit where finterviewid='" + interviewid.ToString() + "'";
            DbUtils.RunSelectCommand(sqlCmd, out tableInit);

            if (tableInit.Rows.Count > 0)
            {
                return new IOHRInit(new Guid(tableInit.Rows[0][0].ToString()));
            }
            return null;
        }
        public static IOHRInit GetObjectByApplicantID(Guid appid)
        {
            string sqlCmd;
            DataTable tableInit;

            // Same lookup as GetObjectByInterviewID but keyed on the applicant column; null when
            // no record exists.
            sqlCmd = "select fid from REC_InterviewOpinion_HRInit where fapplicantid='" + appid.ToString() + "'";
            DbUtils.RunSelectCommand(sqlCmd, out tableInit);

            if (tableInit.Rows.Count > 0)
            {
                return new IOHRInit(new Guid(tableInit.Rows[0][0].ToString()));
            }
            return null;
        }
        public static void SaveHRInitCertificateList(ArrayList certarr,Guid hrInitID)
        {
            string sqlCmd;
            ArrayList parameters = new ArrayList();

            // One batch is built: a delete of every existing link whose FReviewExamID is hrInitID,
            // then one insert per entry, each with a fresh FID and its value bound as @cert0,
            // @cert1 and so on. With two entries the batch holds the delete plus inserts using
            // @cert0 and @cert1; an empty list leaves only the delete, clearing all links.
            sqlCmd = "delete from REC_HRInitCertificate where FReviewExamID='" + hrInitID.ToString() + "' ";
            for (int i = 0; i < certarr.Count; i++)
            {
                string paramName = "@cert" + i.ToString();
                sqlCmd = sqlCmd + " insert rec_hrinitcertificate(FID,FReviewExamID,FCertificateID) values('" + Guid.NewGuid().ToString() + "','" + hrInitID.ToString() + "'," + paramName + ") ";
                // Each entry is bound as its ToString text, whatever its type in the ArrayList.
                parameters.Add(new SqlParameter(paramName, certarr[i].ToString()));
            }
            // Runs the whole batch in one command; the returned scalar is ignored.
            DbUtils.RunScalarCommand(sqlCmd, (IDbDataParameter[])parameters.ToArray(typeof(IDbDataParameter)));
        }

        public static DataTable GetHRInitCertificateList(Guid hrInitID)
        {
            string sqlCmd;
            DataTable hrInitTable;

            // Reads back only the certificate ids written by SaveHRInitCertificateList for this
            // record.
            sqlCmd = "select fcertificateid from rec_hrinitcertificate where FReviewExamID='" + hrInitID.ToString() + "'";
            DbUtils.RunSelectCommand(sqlCmd, out hrInitTable);
            return hrInitTable;
        }


        /// <summary>
        /// Returns a Hashtable with "tablename" plus six field keys (opinionreason, opinion, dept,
        /// appraisername, position, appraisedate), each holding a localized label or an empty
        /// string when no row supplies it.
        /// </summary>
        public static Hashtable GetTableInfo()
        {
            Hashtable table = new Hashtable();
            string sqlTable,sqlField;

            string tablename = string.Empty;

            string opreason = string.Empty;
            string opinionid = string.Empty;
            string opdept = string.Empty;
            string appname = string.Empty;
            string apppos = string.Empty;
            string appdate = string.Empty;


            string tableid = "DDE25472-FB9D-468F-A759-F5D3E452547C";
            DataTable myTable;

            // The lowercased culture name picks the label column: name_cht for "zh-cht", name_en
            // for "en", and name for "zh-ch" and every other culture. The field query aliases that
            // column to name so the loop below reads row["name"] in every case.
            switch (HRResource.GetCultureInfo().Name.ToLower())
            { 
                case "zh-ch":
                    sqlTable = "select name from hrms_tables where id='" 
                                + tableid + "'";
                    sqlField = "select name,sys_field_name_,id from hrms_fields where tableid='" 
                                + tableid + "'";
                    break;
                case "zh-cht":
                    sqlTable = "select name_cht from hrms_tables where id='"
                                + tableid + "'";
                    sqlField = "select name_cht as name,sys_field_name_,id from hrms_fields where tableid='"
                                + tableid + "'";
                    break;
                case "en":
                    sqlTable = "select name_en from hrms_tables where id='"
                                + tableid + "'";
                    sqlField = "select name_en as name,sys_field_name_,id from hrms_fields where tableid='"
                                + tableid + "'";
                    break;
                default:
                    sqlTable = "select name from hrms_tables where id='"
                                + tableid + "'";
                    sqlField = "select name as name,sys_field_name_,id from hrms_fields where tableid='"
                                + tableid + "'";
                    break;
            }


            DbUtils.RunSelectCommand(sqlTable,out myTable);
            // Only the first column of the first row is used; no row leaves tablename empty.
            if (myTable.Rows.Count > 0)
            {
                tablename = myTable.Rows[0][0].ToString();
                
            }
            table.Add("tablename", tablename);

            DbUtils.RunSelectCommand(sqlField, out myTable);
            if (myTable.Rows.Count > 0)
            {
                for (int i = 0; i < myTable.Rows.Count; i++)
                {
                    // Rows for other fields are ignored, and if a field appears twice the last row
                    // wins. For example, rows FOpinionReason→"Reason" and FAppraiseDate→"Date"
                    // give opinionreason "Reason", appraisedate "Date" and empty strings for the
                    // other four keys.
                    switch (myTable.Rows[i]["sys_field_name_"].ToString())
                    { 
                        case "FAppraiseUnitName":
                            opdept = myTable.Rows[i]["name"].ToString();
                            break;
                        case "FOpinionReason":
                            opreason = myTable.Rows[i]["name"].ToString();
                            break;
                        case "FOpinionID":
                            opinionid = myTable.Rows[i]["name"].ToString();
                            break;
                        case "FAppraiserName":
                            appname = myTable.Rows[i]["name"].ToString();
                            break;
                        case "FAppraiserPositionName":
                            apppos = myTable.Rows[i]["name"].ToString();
                            break;
                        case "FAppraiseDate":
                            appdate = myTable.Rows[i]["name"].ToString();
                            break;
                    
                    }
                }

            }
            // All seven keys are always added, even when empty, so callers can read each one
            // without checking it exists.
            table.Add("opinionreason",opreason);
            table.Add("opinion",opinionid);
            table.Add("dept",opdept);
            table.Add("appraisername",appname);
            table.Add("position",apppos);
            table.Add("appraisedate",appdate);

            return table;

        }

    }
}
