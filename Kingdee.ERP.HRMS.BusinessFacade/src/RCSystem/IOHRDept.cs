/*
 * Maps one interview-opinion record between a database row and typed fields, and offers static
 * lookups around it. An instance is built empty, loaded by id through IOHRDeptDB, or wrapped
 * around a supplied DataRow. Initialize copies columns into fields, the properties expose them,
 * and CopyTo writes them back in the reverse direction, so the two column lists must stay in step.
 * Save and SaveWithTrans insert or update depending on how the instance was created. The static
 * helpers run SQL through DbUtils for lookups by interview or applicant id, certificate links,
 * contract types, contracts, and table and field captions chosen by the current culture name.
 * IOHRDeptCollection is an ArrayList-backed ICollection that loads one IOHRDept per id read from
 * the first column of a reader or table.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using System.Collections.Generic;


namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class IOHRDept
	{

		/// <summary>
		/// Row the instance was loaded from, was handed, or last inserted. DoUpdate writes into
		/// this row and saves its Table, so it must be set before any update.
		/// </summary>
		private DataRow _valueCache;
	    /// <summary>
	    /// True only for instances from the parameterless constructor, until DoInsert completes;
	    /// Save and SaveWithTrans use it to choose between insert and update.
	    /// </summary>
	    private bool _isNullInstance;

		private Guid _fcontracttypeid;
		private Guid _fappraiserid;
		private Guid _fid;
		private Guid _fapplicantid;
		private Guid _fopinionid;
		private string _fappraiseunitname;
		private string _fappraisername;
		private string _fappraiserpositionname;
		private string _fopinionreason;
		private string _fsurveyresult;
		private string _fother;
		private int _fprobationperiod;
		private int _fcontractperiod;
		private decimal _fpositionsalary;
		private decimal _fperformancesalary;
		private decimal _ftrafficfee;
		private DateTime _fplanregisterdate;
		private DateTime _fappraisedate;
		/// <summary>
		/// Backs FInterviewID and maps the FInterviewID column, even though its name lacks the f
		/// prefix the other fields use.
		/// </summary>
		private Guid _interviewid;
		private string _fcontractname;


		/// <summary>
		/// Fields keep language defaults (Guid.Empty, null strings, zeros, DateTime.MinValue) until
		/// set, and the first save inserts a new row.
		/// </summary>
		public IOHRDept()
		{
		    _isNullInstance = true;
		}

		/// <summary>
		/// Loads every field from the row found for this id; throws if no row matches.
		/// </summary>
		public IOHRDept(Guid FID)
		{
		    _isNullInstance = false;
			Initialize(FID);
		}

		/// <summary>
		/// Keeps the caller's row rather than a copy, so later saves write into that row and save
		/// its whole table.
		/// </summary>
		public IOHRDept(DataRow row)
		{
		    _isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		/// <summary>
		/// Only the first returned row is used; an empty result throws ArgumentNullException
		/// instead of leaving a half-filled instance.
		/// </summary>
		private  void Initialize(Guid FID)
		{
			DataTable dataTable = IOHRDeptDB.Instance.GetEntityData(FID.ToString());
			if (dataTable.Rows.Count == 0)
			{
				throw new ArgumentNullException();
			}

			_valueCache = dataTable.Rows[0];
			Initialize(_valueCache);
		}

		/// <summary>
		/// Each named column must exist in the row, or the DataRow indexer throws; values are
		/// converted by the DbUtils getters matching each field's type.
		/// </summary>
		private void Initialize(DataRow row)
		{
			this._fcontracttypeid = DbUtils.GetGuidValue(row["FContractTypeID"]);
			this._fappraiserid = DbUtils.GetGuidValue(row["FAppraiserID"]);
			this._fid = DbUtils.GetGuidValue(row["FID"]);
			this._fapplicantid = DbUtils.GetGuidValue(row["FApplicantID"]);
			this._fopinionid = DbUtils.GetGuidValue(row["FOpinionID"]);
			this._fappraiseunitname = DbUtils.GetStringValue(row["FAppraiseUnitName"]);
			this._fappraisername = DbUtils.GetStringValue(row["FAppraiserName"]);
			this._fappraiserpositionname = DbUtils.GetStringValue(row["FAppraiserPositionName"]);
			this._fopinionreason = DbUtils.GetStringValue(row["FOpinionReason"]);
			this._fsurveyresult = DbUtils.GetStringValue(row["FSurveyResult"]);
			this._fother = DbUtils.GetStringValue(row["FOther"]);
			this._fprobationperiod = DbUtils.GetInt32Value(row["FProbationPeriod"]);
			this._fcontractperiod = DbUtils.GetInt32Value(row["FContractPeriod"]);
			this._fpositionsalary = DbUtils.GetDecimalValue(row["FPositionSalary"]);
			this._fperformancesalary = DbUtils.GetDecimalValue(row["FPerformanceSalary"]);
			this._ftrafficfee = DbUtils.GetDecimalValue(row["FTrafficFee"]);
			this._fplanregisterdate = DbUtils.GetDateTimeValue(row["FPlanRegisterDate"]);
			this._fappraisedate = DbUtils.GetDateTimeValue(row["FAppraiseDate"]);
			this._interviewid = DbUtils.GetGuidValue(row["FInterviewID"]);
			this._fcontractname = DbUtils.GetStringValue(row["FContractName"]);
		}

		public Guid FContractTypeID
		{
			get
			{
				return _fcontracttypeid;
			}
			set
			{
				_fcontracttypeid = value;
			}
		}

		public Guid FAppraiserID
		{
			get
			{
				return _fappraiserid;
			}
			set
			{
				_fappraiserid = value;
			}
		}

		/// <summary>
		/// Also decides which row DoDelete removes, and CopyTo writes it to the FID column on every
		/// save.
		/// </summary>
		public Guid FID
		{
			get
			{
				return _fid;
			}
			set
			{
				_fid = value;
			}
		}

		public string FContractName
		{
			get
			{
				return _fcontractname;
			}
			set
			{
				_fcontractname = value;
			}
		}

		public Guid FApplicantID
		{
			get
			{
				return _fapplicantid;
			}
			set
			{
				_fapplicantid = value;
			}
		}

		public Guid FOpinionID
		{
			get
			{
				return _fopinionid;
			}
			set
			{
				_fopinionid = value;
			}
		}

		public Guid FInterviewID
		{
			get
			{
				return _interviewid;
			}
			set
			{
				_interviewid = value;
			}
		}

		public string FAppraiseUnitName
		{
			get
			{
				return _fappraiseunitname;
			}
			set
			{
				_fappraiseunitname = value;
			}
		}

		public string FAppraiserName
		{
			get
			{
				return _fappraisername;
			}
			set
			{
				_fappraisername = value;
			}
		}

		public string FAppraiserPositionName
		{
			get
			{
				return _fappraiserpositionname;
			}
			set
			{
				_fappraiserpositionname = value;
			}
		}

		public string FOpinionReason
		{
			get
			{
				return _fopinionreason;
			}
			set
			{
				_fopinionreason = value;
			}
		}

		public string FSurveyResult
		{
			get
			{
				return _fsurveyresult;
			}
			set
			{
				_fsurveyresult = value;
			}
		}

		public string FOther
		{
			get
			{
				return _fother;
			}
			set
			{
				_fother = value;
			}
		}

		public int FProbationPeriod
		{
			get
			{
				return _fprobationperiod;
			}
			set
			{
				_fprobationperiod = value;
			}
		}

		public int FContractPeriod
		{
			get
			{
				return _fcontractperiod;
			}
			set
			{
				_fcontractperiod = value;
			}
		}

		public decimal FPositionSalary
		{
			get
			{
				return _fpositionsalary;
			}
			set
			{
				_fpositionsalary = value;
			}
		}

		public decimal FPerformanceSalary
		{
			get
			{
				return _fperformancesalary;
			}
			set
			{
				_fperformancesalary = value;
			}
		}

		public decimal FTrafficFee
		{
			get
			{
				return _ftrafficfee;
			}
			set
			{
				_ftrafficfee = value;
			}
		}

		public DateTime FPlanRegisterDate
		{
			get
			{
				return _fplanregisterdate;
			}
			set
			{
				_fplanregisterdate = value;
			}
		}

		public DateTime FAppraiseDate
		{
			get
			{
				return _fappraisedate;
			}
			set
			{
				_fappraisedate = value;
			}
		}

		/// <summary>
		/// Unlike SaveWithTrans, the write is not wrapped in RunInTransaction.
		/// </summary>
		public void Save()
		{
			// An instance built with the parameterless constructor has no cached row until its
			// first save, which inserts it as a new row. Instances loaded from an id or handed a
			// row, or already inserted, write their values back into that same row.
			if (this._isNullInstance)
			{
				DoInsert();
			}
			else
			{
				DoUpdate();
			}
		}

		/// <summary>
		/// Makes the same insert-or-update choice as Save, but passes the chosen method to
		/// RunInTransaction as a delegate. Because the delegate is bound to this instance, DoInsert
		/// still updates _valueCache and _isNullInstance when it runs inside the transaction.
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate target;
			if (this._isNullInstance)
			{
				target = DoInsert;
			}
			else
			{
				target = DoUpdate;
			}

			run.Run(target);
			run.Dispose();
		}

		/// <summary>
		/// Removes the record by the current FID inside RunInTransaction. It leaves _valueCache and
		/// _isNullInstance unchanged.
		/// </summary>
		public void Delete()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate target = DoDelete;
			run.Run(target);
			run.Dispose();
		}

		/// <summary>
		/// Passes the column name and value to IOHRDeptDB unchanged; the result says whether a
		/// matching record exists.
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return IOHRDeptDB.Instance.Exist(fieldName, fieldValue);
		}

		/// <summary>
		/// The two arrays are forwarded as given and are meant to pair up by position.
		/// </summary>
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return IOHRDeptDB.Instance.Exist(fieldNames, fieldValues);
		}

		/// <summary>
		/// Fills a new row of EmptyTable through CopyTo and saves that table. The cached row and
		/// flag change only after Save returns, so if Save throws, the instance stays in insert
		/// mode and the next save inserts again.
		/// </summary>
		private void DoInsert()
		{
			DataTable dataTable = IOHRDeptDB.Instance.EmptyTable;
			DataRow row = dataTable.NewRow();
			CopyTo(row);
			dataTable.Rows.Add(row);
			IOHRDeptDB.Instance.Save(dataTable);
			_valueCache = row;
			_isNullInstance = false;
		}

		/// <summary>
		/// Passes the cached row's whole Table to Save, not just the row; for a caller-supplied
		/// row, that is the caller's table.
		/// </summary>
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			IOHRDeptDB.Instance.Save(_valueCache.Table);
		}

		/// <summary>
		/// Uses the FID property at call time, so changing FID after loading changes which record
		/// is deleted.
		/// </summary>
		private void DoDelete()
		{
			IOHRDeptDB.Instance.Delete(FID.ToString());
		}

		/// <summary>
		/// Every value passes through DbUtils.GetNullValue before it is stored. The column set
		/// matches Initialize exactly, so adding a field means editing both methods.
		/// </summary>
		private void CopyTo(DataRow row)
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}

			row["FContractTypeID"] = DbUtils.GetNullValue(FContractTypeID);
			row["FAppraiserID"] = DbUtils.GetNullValue(FAppraiserID);
			row["FID"] = DbUtils.GetNullValue(FID);
			row["FApplicantID"] = DbUtils.GetNullValue(FApplicantID);
			row["FOpinionID"] = DbUtils.GetNullValue(FOpinionID);
			row["FAppraiseUnitName"] = DbUtils.GetNullValue(FAppraiseUnitName);
			row["FAppraiserName"] = DbUtils.GetNullValue(FAppraiserName);
			row["FAppraiserPositionName"] = DbUtils.GetNullValue(FAppraiserPositionName);
			row["FOpinionReason"] = DbUtils.GetNullValue(FOpinionReason);
			row["FSurveyResult"] = DbUtils.GetNullValue(FSurveyResult);
			row["FOther"] = DbUtils.GetNullValue(FOther);
			row["FProbationPeriod"] = DbUtils.GetNullValue(FProbationPeriod);
			row["FContractPeriod"] = DbUtils.GetNullValue(FContractPeriod);
			row["FPositionSalary"] = DbUtils.GetNullValue(FPositionSalary);
			row["FPerformanceSalary"] = DbUtils.GetNullValue(FPerformanceSalary);
			row["FTrafficFee"] = DbUtils.GetNullValue(FTrafficFee);
			row["FPlanRegisterDate"] = DbUtils.GetNullValue(FPlanRegisterDate);
			row["FAppraiseDate"] = DbUtils.GetNullValue(FAppraiseDate);
			row["FInterviewID"] = DbUtils.GetNullValue(FInterviewID);
			row["FContractName"] = DbUtils.GetNullValue(FContractName);
		}

        /// <summary>
        /// Reads only the fid of the first matching row, then loads the full record through
        /// IOHRDept(Guid), which makes a second query. Returns null when nothing matches.
        /// </summary>
        public static IOHRDept GetObjectByInterviewID(Guid interviewid)
        {
            string strSql = "select fid from REC_InterviewOpinion_HRDept where finterviewid='" + interviewid.ToString() + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt);
            if (dt.Rows.Count > 0)
            {
                return new IOHRDept(new Guid(dt.Rows[0][0].ToString()));
            }
            return null;
        }

        /// <summary>
        /// Works like GetObjectByInterviewID but matches on fapplicantid; if several rows match,
        /// the first one returned wins.
        /// </summary>
        public static IOHRDept GetObjectByApplicantID(Guid appid)
        {
            string strSql = "select fid from REC_InterviewOpinion_HRDept where fapplicantid='" + appid.ToString() + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt);
            if (dt.Rows.Count > 0)
            {
                return new IOHRDept(new Guid(dt.Rows[0][0].ToString()));
            }
            return null;
        }

        /// <summary>
        /// Builds one batch that first deletes every certificate link for hrID, then adds one
        /// insert per list entry with a fresh Guid as FID, and runs it as a single command. For
        /// example, two entries give one delete plus two inserts. An empty list only clears the
        /// links. Entries go through ToString with single quotes doubled.
        /// </summary>
        public static void SaveHRCertificateList(ArrayList certarr, Guid hrID)
        {
            string strSql = "delete from REC_HRCertificate where FReviewExamID='" + hrID.ToString() + "' ";
            for (int  i=0;i<certarr.Count;i++)
            {
                strSql += " insert rec_hrcertificate(FID,FReviewExamID,FCertificateID) values('" + Guid.NewGuid().ToString() + "','" + hrID.ToString() + "','" + certarr[i].ToString().Replace("'", "''") + "') ";
            }
            DbUtils.RunScalarCommand(strSql);
        }

        /// <summary>
        /// The name column is aliased Name in every branch, so callers always read ID and Name. The
        /// Replace looks for the exact text "FName AS Name", so any edit to the base query must
        /// keep it. A culture name of zh-cht selects FName_Cht, en selects FName_EN, and anything
        /// else keeps FName.
        /// </summary>
        public static DataTable GetContractTypeList()
        {
            string strSql = "select FItemID AS ID,FName AS Name from HR_Base_Item where FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB'";

            if (HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
            {
                strSql = strSql.Replace("FName AS Name", "FName_Cht as Name");
            }
            else if (HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
            {
                strSql = strSql.Replace("FName AS Name", "FName_EN as Name");
            }
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt);
            return dt;
        }

        /// <summary>
        /// Returns the contractid and name columns of contracts whose CategoryID equals the given
        /// type id.
        /// </summary>
        public static DataTable GetContractList(Guid contractTypeID)
        {
            string strSql = "select contractid,name from HM_EM_ContractInfo where CategoryID='" + contractTypeID.ToString() + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt);
            return dt;
        }

        /// <summary>
        /// One row per certificate id linked to hrID; these are the links that
        /// SaveHRCertificateList rewrites.
        /// </summary>
        public static DataTable GetHRCertificateList(Guid hrID)
        {
            string strSql = "select fcertificateid from rec_hrcertificate where FReviewExamID='" + hrID.ToString() + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt);
            return dt;
        }
	
	/// <summary>
	/// Returns captions for one fixed table and its fields in the current culture. The zh-ch case
	/// and the default give the same queries; zh-cht and en read name_cht or name_en. The field
	/// query aliases these to name because rows are read by that column name below.
	/// </summary>
	public static Hashtable GetTableInfo()
	{
	     Hashtable hsInfo = new Hashtable();
	     string strSql1;
	     string strSql2;
	     string tableID = "00738E00-D27F-4B7D-9A90-794EE310BA3A";
	     
         switch (HRResource.GetCultureInfo().Name.ToLower())
         {
             case "zh-ch":
                 strSql1 = "select name from hrms_tables where id='" + tableID + "'";
                 strSql2 = "select name,sys_field_name_,id from hrms_fields where tableid='" + tableID + "'";
                 break;
             case "zh-cht":
                 strSql1 = "select name_cht from hrms_tables where id='" + tableID + "'";
                 strSql2 = "select name_cht as name,sys_field_name_,id from hrms_fields where tableid='" + tableID + "'";
                 break;
             case "en":
                 strSql1 = "select name_en from hrms_tables where id='" + tableID + "'";
                 strSql2 = "select name_en as name,sys_field_name_,id from hrms_fields where tableid='" + tableID + "'";
                 break;
             default:
                 strSql1 = "select name from hrms_tables where id='" + tableID + "'";
                 strSql2 = "select name as name,sys_field_name_,id from hrms_fields where tableid='" + tableID + "'";
                 break;
         }

         // Every caption starts as an empty string, so the returned table always holds all sixteen
         // keys, even when a field or the table itself has no caption row.
         string tablename="",opinionreason="",opinion="",dept="",appraisername="",position="",appraisedate="",surveyresult="",probationperiod="",contractperiod="",performancesalary="",positionsalary="",other="",contracttype="",traficfee="",planregisterdate="";
	     DataTable dt;
         // The table name is read by position [0][0], so its column name does not matter.
         DbUtils.RunSelectCommand(strSql1, out dt);
         if (dt.Rows.Count > 0)
         {
             tablename = dt.Rows[0][0].ToString();
         }
         hsInfo.Add("tablename", tablename);

         DbUtils.RunSelectCommand(strSql2, out dt);
         if (dt.Rows.Count > 0)
         {
             for (int i = 0; i < dt.Rows.Count; i++)
             {
                 // Each row is routed by its sys_field_name_. For example, a row with FOpinionID
                 // fills the opinion key. Names without a case are ignored, and if a name repeats,
                 // the last row wins.
                 switch (dt.Rows[i]["sys_field_name_"].ToString())
                 {
                     case "FAppraiseUnitName":
                         dept = dt.Rows[i]["name"].ToString();
                         break;
                     case "FOpinionReason":
                         opinionreason = dt.Rows[i]["name"].ToString();
                         break;
                     case "FOpinionID":
                         opinion = dt.Rows[i]["name"].ToString();
                         break;
                     case "FAppraiserName":
                         appraisername = dt.Rows[i]["name"].ToString();
                         break;
                     case "FAppraiserPositionName":
                         position = dt.Rows[i]["name"].ToString();
                         break;
                     case "FAppraiseDate":
                         appraisedate = dt.Rows[i]["name"].ToString();
                         break;
                     case "FSurveyResult":
                         surveyresult = dt.Rows[i]["name"].ToString();
                         break;
                     case "FProbationPeriod":
                         probationperiod = dt.Rows[i]["name"].ToString();
                         break;
                     case "FContractPeriod":
                         contractperiod = dt.Rows[i]["name"].ToString();
                         break;
                     case "FPerformanceSalary":
                         performancesalary = dt.Rows[i]["name"].ToString();
                         break;
                     case "FPositionSalary":
                         positionsalary = dt.Rows[i]["name"].ToString();
                         break;
                     case "FOther":
                         other = dt.Rows[i]["name"].ToString();
                         break;
                     case "FContractTypeID":
                         contracttype = dt.Rows[i]["name"].ToString();
                         break;
                     case "FTrafficFee":
                         traficfee = dt.Rows[i]["name"].ToString();
                         break;
                     case "FPlanRegisterDate":
                         planregisterdate = dt.Rows[i]["name"].ToString();
                         break;
                 }
             }
         }

         // Key spellings are fixed, including traficfee, and callers look captions up by these
         // strings.
         hsInfo.Add("opinionreason", opinionreason);
         hsInfo.Add("opinion", opinion);
         hsInfo.Add("dept", dept);
         hsInfo.Add("appraisername", appraisername);
         hsInfo.Add("position", position);
         hsInfo.Add("appraisedate", appraisedate);
         hsInfo.Add("surveyresult", surveyresult);
         hsInfo.Add("probationperiod", probationperiod);
         hsInfo.Add("contractperiod", contractperiod);
         hsInfo.Add("performancesalary", performancesalary);
         hsInfo.Add("positionsalary", positionsalary);
         hsInfo.Add("other", other);
         hsInfo.Add("contracttype", contracttype);
         hsInfo.Add("traficfee", traficfee);
         hsInfo.Add("planregisterdate", planregisterdate);
         
         return hsInfo;
	}

        /// <summary>
        /// Fetches the captions of seven fixed tables in the culture's name column. The zh-ch case
        /// and the default are identical.
        /// </summary>
        public static Hashtable Get7TableName()
        {
            string strSql;
            switch (HRResource.GetCultureInfo().Name.ToLower())
            {
                case "zh-ch":
                    strSql = @"select name from hrms_tables where id in (
								'108B6565-97D0-4A9A-8E32-11DF2E5B6FF7',
								'00738E00-D27F-4B7D-9A90-794EE310BA3A',
								'DDE25472-FB9D-468F-A759-F5D3E452547C',
								'774836AF-29FC-4467-BE92-973F5D921774',
								'E510F8F5-C8AF-4D83-AAB8-71D28EFEB349',
								'6302C506-9BAB-4420-ABEF-3ACB60B54C58',
								'D218E767-5A48-4CB4-B4AA-A8FE2B9BF7D1'
								)";
                    break;
                case "zh-cht":
                    strSql = @"select name_cht from hrms_tables where id in (
								'108B6565-97D0-4A9A-8E32-11DF2E5B6FF7',
								'00738E00-D27F-4B7D-9A90-794EE310BA3A',
								'DDE25472-FB9D-468F-A759-F5D3E452547C',
								'774836AF-29FC-4467-BE92-973F5D921774',
								'E510F8F5-C8AF-4D83-AAB8-71D28EFEB349',
								'6302C506-9BAB-4420-ABEF-3ACB60B54C58',
								'D218E767-5A48-4CB4-B4AA-A8FE2B9BF7D1'
								)";
                    break;
                case "en":
                    strSql = @"select name_en from hrms_tables where id in (
								'108B6565-97D0-4A9A-8E32-11DF2E5B6FF7',
								'00738E00-D27F-4B7D-9A90-794EE310BA3A',
								'DDE25472-FB9D-468F-A759-F5D3E452547C',
								'774836AF-29FC-4467-BE92-973F5D921774',
								'E510F8F5-C8AF-4D83-AAB8-71D28EFEB349',
								'6302C506-9BAB-4420-ABEF-3ACB60B54C58',
								'D218E767-5A48-4CB4-B4AA-A8FE2B9BF7D1'
								)";
                    break;
                default:
                    strSql = @"select name from hrms_tables where id in (
								'108B6565-97D0-4A9A-8E32-11DF2E5B6FF7',
								'00738E00-D27F-4B7D-9A90-794EE310BA3A',
								'DDE25472-FB9D-468F-A759-F5D3E452547C',
								'774836AF-29FC-4467-BE92-973F5D921774',
								'E510F8F5-C8AF-4D83-AAB8-71D28EFEB349',
								'6302C506-9BAB-4420-ABEF-3ACB60B54C58',
								'D218E767-5A48-4CB4-B4AA-A8FE2B9BF7D1'
								)";
                    break;
            }
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt);
            Hashtable hs = new Hashtable();
            // Preset to empty strings so that all seven keys exist when the query returns no rows.
            hs["ceoapprove"] = "";
            hs["relatedept"] = "";
            hs["register"] = "";
            hs["hrdept"] = "";
            hs["office"] = "";
            hs["userdept"] = "";
            hs["hrinit"] = "";
            // Rows are assigned by position 0 to 6 to the keys in the order listed. Once any row
            // is returned, the indexing expects all seven.
            if (dt.Rows.Count > 0)
            {
                hs["ceoapprove"] = dt.Rows[0][0].ToString();
                hs["relatedept"] = dt.Rows[1][0].ToString();
                hs["register"] = dt.Rows[2][0].ToString();
                hs["hrdept"] = dt.Rows[3][0].ToString();
                hs["office"] = dt.Rows[4][0].ToString();
                hs["userdept"] = dt.Rows[5][0].ToString();
                hs["hrinit"] = dt.Rows[6][0].ToString();
            }
            return hs;
        }
	
	
	}



	/// <summary>
	/// Holds IOHRDept items in an inner ArrayList. IsSynchronized, SyncRoot, CopyTo and the
	/// enumerator all come straight from that list.
	/// </summary>
	public class IOHRDeptCollection : System.Collections.ICollection
	{
		private ArrayList _arrayList;

		/// <summary>
		/// Reads a Guid from column 0 of each record and loads each entity with its own query, then
		/// closes the reader after the last row. A null reader throws at once.
		/// </summary>
		public IOHRDeptCollection(IDataReader datareader)
		{
            if (datareader == null)
            {
                throw new System.ArgumentNullException("datareader");
            }
            _arrayList = new ArrayList();
            Guid id;
            while (datareader.Read())
            {
                id = datareader.GetGuid(0);
                Add(new IOHRDept(id));
            }
            datareader.Close();
        }

        public IOHRDeptCollection()
        {
            _arrayList = new ArrayList();
        }

		/// <summary>
		/// Casts column 0 directly to Guid, so it must hold Guid values. Capacity is preset to the
		/// row count, and each row triggers its own load.
		/// </summary>
		public IOHRDeptCollection(DataTable dataTable)
		{
			if (dataTable == null)
			{
				throw new ArgumentNullException("dataTable");
			}
			_arrayList = new ArrayList(dataTable.Rows.Count);
            Guid id;
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                id = (Guid)dataTable.Rows[i][0];
                Add(new IOHRDept(id));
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

	    /// <summary>
	    /// Copies item references into the target array starting at index, with ArrayList's bounds
	    /// checks.
	    /// </summary>
	    public void CopyTo(Array array, int index)
	    {
	        _arrayList.CopyTo(array, index);
	    }

	    public IEnumerator GetEnumerator()
	    {
	        return _arrayList.GetEnumerator();
	    }

		/// <summary>
		/// Casts the stored item back to IOHRDept; an index outside 0 to Count-1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public IOHRDept this[int index]
		{
			get
			{
				return (IOHRDept) _arrayList[index];
			}
		}

		/// <summary>
		/// Returns the position at which the item was stored, which equals the old Count.
		/// </summary>
		public int Add(IOHRDept item)
		{
			return _arrayList.Add(item);
		}

		/// <summary>
		/// Later items shift down by one, so indexes held by callers move.
		/// </summary>
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		/// <summary>
		/// Removes only the first occurrence matched by Equals, which is reference equality for
		/// IOHRDept since the class does not override it. An absent item is ignored.
		/// </summary>
		public void Remove(IOHRDept item)
		{
			_arrayList.Remove(item);
		}
	}
}
