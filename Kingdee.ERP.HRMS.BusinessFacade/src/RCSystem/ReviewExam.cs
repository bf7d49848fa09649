/*
 * Maps one record held by ReviewExamDB to typed fields and writes those fields back. An instance
 * is built from an id that the data layer looks up, from a DataRow the caller already holds, or
 * empty for a new record. Both loading paths end in Initialize(DataRow), and CopyTo writes the
 * same forty-two columns back. _valueCache and _isNullInstance are the shared state: Save and
 * SaveWithTrans use the flag to pick DoInsert or DoUpdate, DoUpdate writes into the cached row,
 * and DoInsert sets both so later saves update. Delete works by id and Exist works by field.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	using System;
	using System.Data;
	using System.EnterpriseServices;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

	public class ReviewExam
	{
		/// <summary>
		/// Starts a new, unsaved record. _valueCache stays null and every field keeps its default
		/// (Guid.Empty, null, 0 or DateTime.MinValue), so FID is Guid.Empty unless the caller sets
		/// it before Save.
		/// </summary>
		public ReviewExam()
		{
			_isNullInstance = true;
		}

		/// <summary>
		/// Loads a stored record by id through Initialize(Guid), so the data layer query runs
		/// inside the constructor.
		/// </summary>
		public ReviewExam(Guid FID)
		{
			_isNullInstance = false;
			Initialize(FID);
		}

		/// <summary>
		/// Keeps the caller's row itself as the cache, so a later Save writes the property values
		/// back into that same row and hands its whole Table to the data layer. The row must carry
		/// every column Initialize reads, because a missing column name makes the DataRow indexer
		/// throw.
		/// </summary>
		public ReviewExam(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(Guid FID)
		{
			// The id is passed in its string form. Only the first returned row is used; if none
			// comes back, the constructor throws ArgumentNullException and no instance is made.
			DataTable dataTable = ReviewExamDB.Instance.GetEntityData(FID.ToString());
			if (dataTable.Rows.Count == 0)
				throw new ArgumentNullException();
			_valueCache = dataTable.Rows[0];
			Initialize(_valueCache);
		}

		/// <summary>
		/// Reads every column by name into its field, with the DbUtils helper for that field's
		/// type. These columns match CopyTo one for one, so a new column needs a field, a property,
		/// a line here and a line in CopyTo.
		/// </summary>
		private void Initialize(DataRow row)
		{
			_fteacher    = DbUtils.GetGuidValue(row["FTeacher"]);
			_fregisterdept    = DbUtils.GetGuidValue(row["FRegisterDept"]);
			_fregisterpos    = DbUtils.GetGuidValue(row["FRegisterPos"]);
			_fregistercontact    = DbUtils.GetGuidValue(row["FRegisterContact"]);
			_fhrsigner    = DbUtils.GetGuidValue(row["FHRSigner"]);
			_fofficesigner    = DbUtils.GetGuidValue(row["FOfficeSigner"]);
			_fceosigner    = DbUtils.GetGuidValue(row["FCEOSigner"]);
			_freladeptsigner    = DbUtils.GetGuidValue(row["FRelaDeptSigner"]);
			_fhrexplor    = DbUtils.GetGuidValue(row["FHRExplor"]);
			_fhrcontacttype    = DbUtils.GetGuidValue(row["FHRContactType"]);
			_fhrinitreasonsigner    = DbUtils.GetGuidValue(row["FHRInitReasonSigner"]);
			_fusedeptpos    = DbUtils.GetGuidValue(row["FUseDeptPos"]);
			_fusedeptsigner    = DbUtils.GetGuidValue(row["FUseDeptSigner"]);
			_fid    = DbUtils.GetGuidValue(row["FID"]);
			_fapplicantid    = DbUtils.GetGuidValue(row["FApplicantID"]);
			_fhrinitcomt    = DbUtils.GetGuidValue(row["FHRInitComt"]);
			_fceocomment    = DbUtils.GetStringValue(row["FCEOComment"]);
			_fhrhirecommnet    = DbUtils.GetStringValue(row["FHRHireCommnet"]);
			_fhrother    = DbUtils.GetStringValue(row["FHROther"]);
			_fofficecomment    = DbUtils.GetStringValue(row["FOfficeComment"]);
			_fusedeptother    = DbUtils.GetStringValue(row["FUseDeptOther"]);
			_freladeptcmt    = DbUtils.GetStringValue(row["FRelaDeptCmt"]);
			_fhrexplorresult    = DbUtils.GetStringValue(row["FHRExplorResult"]);
			_fcode    = DbUtils.GetStringValue(row["FCode"]);
			_fhrinitreason    = DbUtils.GetStringValue(row["FHRInitReason"]);
			_fusedeptcomt    = DbUtils.GetStringValue(row["FUseDeptComt"]);
			_fteachprotocol    = DbUtils.GetInt32Value(row["FTeachProtocol"]);
			_fhrprobationperiod    = DbUtils.GetInt32Value(row["FHRProbationPeriod"]);
			_fhrcontactperiod    = DbUtils.GetInt32Value(row["FHRContactPeriod"]);
			_fregcontperiod    = DbUtils.GetInt32Value(row["FRegContPeriod"]);
			_fhrpossalary    = DbUtils.GetDecimalValue(row["FHRPosSalary"]);
			_fhrexamsalary    = DbUtils.GetDecimalValue(row["FHRExamSalary"]);
			_fhrtranstay    = DbUtils.GetDecimalValue(row["FHRTranStay"]);
			_fofficesigndate    = DbUtils.GetDateTimeValue(row["FOfficeSignDate"]);
			_fceosigndate    = DbUtils.GetDateTimeValue(row["FCEOSignDate"]);
			_fregisterdate    = DbUtils.GetDateTimeValue(row["FRegisterDate"]);
			_freladeptsigndate    = DbUtils.GetDateTimeValue(row["FRelaDeptSignDate"]);
			_fhrdate    = DbUtils.GetDateTimeValue(row["FHRDate"]);
			_fhrsigndate    = DbUtils.GetDateTimeValue(row["FHRSignDate"]);
			_fhrinitreasonsigndate    = DbUtils.GetDateTimeValue(row["FHRInitReasonSignDate"]);
			_fusedeptdate    = DbUtils.GetDateTimeValue(row["FUseDeptDate"]);
			_fusedeptsigndate    = DbUtils.GetDateTimeValue(row["FUseDeptSignDate"]);
		}

		#region Properties

		/// <summary>
		/// Properties are plain getters and setters with no checks; changes stay in memory until
		/// Save or SaveWithTrans copies them into a row.
		/// </summary>
		public Guid FTeacher
		{
			get { return _fteacher; }
			set { _fteacher = value; }
		}

		public Guid FRegisterDept
		{
			get { return _fregisterdept; }
			set { _fregisterdept = value; }
		}

		public Guid FRegisterPos
		{
			get { return _fregisterpos; }
			set { _fregisterpos = value; }
		}

		public Guid FRegisterContact
		{
			get { return _fregistercontact; }
			set { _fregistercontact = value; }
		}

		public Guid FHRSigner
		{
			get { return _fhrsigner; }
			set { _fhrsigner = value; }
		}

		public Guid FOfficeSigner
		{
			get { return _fofficesigner; }
			set { _fofficesigner = value; }
		}

		public Guid FCEOSigner
		{
			get { return _fceosigner; }
			set { _fceosigner = value; }
		}

		public Guid FRelaDeptSigner
		{
			get { return _freladeptsigner; }
			set { _freladeptsigner = value; }
		}

		public Guid FHRExplor
		{
			get { return _fhrexplor; }
			set { _fhrexplor = value; }
		}

		public Guid FHRContactType
		{
			get { return _fhrcontacttype; }
			set { _fhrcontacttype = value; }
		}

		public Guid FHRInitReasonSigner
		{
			get { return _fhrinitreasonsigner; }
			set { _fhrinitreasonsigner = value; }
		}

		public Guid FUseDeptPos
		{
			get { return _fusedeptpos; }
			set { _fusedeptpos = value; }
		}

		public Guid FUseDeptSigner
		{
			get { return _fusedeptsigner; }
			set { _fusedeptsigner = value; }
		}

		public Guid FID
		{
			get { return _fid; }
			set { _fid = value; }
		}

		public Guid FApplicantID
		{
			get { return _fapplicantid; }
			set { _fapplicantid = value; }
		}

		public Guid FHRInitComt
		{
			get { return _fhrinitcomt; }
			set { _fhrinitcomt = value; }
		}

		public string FCEOComment
		{
			get { return _fceocomment; }
			set { _fceocomment = value; }
		}

		public string FHRHireCommnet
		{
			get { return _fhrhirecommnet; }
			set { _fhrhirecommnet = value; }
		}

		public string FHROther
		{
			get { return _fhrother; }
			set { _fhrother = value; }
		}

		public string FOfficeComment
		{
			get { return _fofficecomment; }
			set { _fofficecomment = value; }
		}

		public string FUseDeptOther
		{
			get { return _fusedeptother; }
			set { _fusedeptother = value; }
		}

		public string FRelaDeptCmt
		{
			get { return _freladeptcmt; }
			set { _freladeptcmt = value; }
		}

		public string FHRExplorResult
		{
			get { return _fhrexplorresult; }
			set { _fhrexplorresult = value; }
		}

		public string FCode
		{
			get { return _fcode; }
			set { _fcode = value; }
		}

		public string FHRInitReason
		{
			get { return _fhrinitreason; }
			set { _fhrinitreason = value; }
		}

		public string FUseDeptComt
		{
			get { return _fusedeptcomt; }
			set { _fusedeptcomt = value; }
		}

		public int FTeachProtocol
		{
			get { return _fteachprotocol; }
			set { _fteachprotocol = value; }
		}

		public int FHRProbationPeriod
		{
			get { return _fhrprobationperiod; }
			set { _fhrprobationperiod = value; }
		}

		public int FHRContactPeriod
		{
			get { return _fhrcontactperiod; }
			set { _fhrcontactperiod = value; }
		}

		public int FRegContPeriod
		{
			get { return _fregcontperiod; }
			set { _fregcontperiod = value; }
		}

		public decimal FHRPosSalary
		{
			get { return _fhrpossalary; }
			set { _fhrpossalary = value; }
		}

		public decimal FHRExamSalary
		{
			get { return _fhrexamsalary; }
			set { _fhrexamsalary = value; }
		}

		public decimal FHRTranStay
		{
			get { return _fhrtranstay; }
			set { _fhrtranstay = value; }
		}

		public DateTime FOfficeSignDate
		{
			get { return _fofficesigndate; }
			set { _fofficesigndate = value; }
		}

		public DateTime FCEOSignDate
		{
			get { return _fceosigndate; }
			set { _fceosigndate = value; }
		}

		public DateTime FRegisterDate
		{
			get { return _fregisterdate; }
			set { _fregisterdate = value; }
		}

		public DateTime FRelaDeptSignDate
		{
			get { return _freladeptsigndate; }
			set { _freladeptsigndate = value; }
		}

		public DateTime FHRDate
		{
			get { return _fhrdate; }
			set { _fhrdate = value; }
		}

		public DateTime FHRSignDate
		{
			get { return _fhrsigndate; }
			set { _fhrsigndate = value; }
		}

		public DateTime FHRInitReasonSignDate
		{
			get { return _fhrinitreasonsigndate; }
			set { _fhrinitreasonsigndate = value; }
		}

		public DateTime FUseDeptDate
		{
			get { return _fusedeptdate; }
			set { _fusedeptdate = value; }
		}

		public DateTime FUseDeptSignDate
		{
			get { return _fusedeptsigndate; }
			set { _fusedeptsigndate = value; }
		}

		#endregion
    
		#region Instance Methods
    
		/// <summary>
		/// Chooses insert or update by how the instance was built and any earlier insert, not by
		/// whether FID exists in the table. A loaded record saved twice updates the same row.
		/// </summary>
		public void Save()
		{
			if (_isNullInstance)
				DoInsert();
			else
				DoUpdate();
		}

		/// <summary>
		/// Makes the same insert-or-update choice as Save, but wraps the chosen method in a
		/// delegate and lets RunInTransaction run it. DoInsert still clears _isNullInstance when it
		/// completes inside that run, so a second call updates.
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate transDelegate;
			if(_isNullInstance)
				transDelegate = new RunInTransactionDelegate(DoInsert);
			else
				transDelegate = new RunInTransactionDelegate(DoUpdate);
			
			run.Run(transDelegate);
			run.Dispose();
		}
		
		/// <summary>
		/// Removes the stored record whose id equals the FID property at call time, which can
		/// differ from the loaded id because FID has a setter. _isNullInstance is left unchanged,
		/// so a Save afterwards goes to DoUpdate on the cached row.
		/// </summary>
		public void Delete()
		{
			RunInTransaction run = new RunInTransaction();
			RunInTransactionDelegate transDelegate = new RunInTransactionDelegate(DoDelete);
			run.Run(transDelegate);
			run.Dispose();
		}

		#endregion
    
		#region Static Methods

		/// <summary>
		/// Passes the field name and value straight to the data layer and returns its answer;
		/// nothing here checks the name.
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return ReviewExamDB.Instance.Exist(fieldName, fieldValue);
		}

		/// <summary>
		/// Array form of Exist. Both arrays go to the data layer exactly as given, with no length
		/// check here.
		/// </summary>
		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return ReviewExamDB.Instance.Exist(fieldNames, fieldValues);
		}

		#endregion
	
		#region Private Methods

		/// <summary>
		/// Builds a fresh row from the table schema so that defaults and column types come from the
		/// data layer. The instance then becomes a loaded record, so a second Save on it updates.
		/// </summary>
		private void DoInsert()
		{
			// The new row is added to the table before Save so that it is part of what the data
			// layer receives. After Save this row becomes _valueCache, which ties the instance to
			// the table just saved.
			DataTable t = ReviewExamDB.Instance.EmptyTable;
			DataRow row = t.NewRow();
			CopyTo(row);
			t.Rows.Add(row);
			ReviewExamDB.Instance.Save(t);
			_valueCache = row;
			_isNullInstance = false;
		}

		private void DoUpdate()
		{
			// Writes the current properties into the cached row and saves that row's whole Table,
			// which for a caller-supplied row may hold other rows too. This method is reached only
			// when _isNullInstance is false, which happens only after a loading constructor or a
			// completed DoInsert, so _valueCache is set by then.
			CopyTo(_valueCache);
			ReviewExamDB.Instance.Save(_valueCache.Table);
		}

		private void DoDelete()
		{
			ReviewExamDB.Instance.Delete(this.FID.ToString());
		}

		private void CopyTo(DataRow row)
		{
			// A null row throws before any column is written. Each property passes through
			// DbUtils.GetNullValue before assignment, so the cell receives whatever that helper
			// returns, including for the defaults of a fresh instance such as Guid.Empty or
			// DateTime.MinValue.
			if (row == null) throw new ArgumentNullException();
			row["FTeacher"]    = DbUtils.GetNullValue(FTeacher);
			row["FRegisterDept"]    = DbUtils.GetNullValue(FRegisterDept);
			row["FRegisterPos"]    = DbUtils.GetNullValue(FRegisterPos);
			row["FRegisterContact"]    = DbUtils.GetNullValue(FRegisterContact);
			row["FHRSigner"]    = DbUtils.GetNullValue(FHRSigner);
			row["FOfficeSigner"]    = DbUtils.GetNullValue(FOfficeSigner);
			row["FCEOSigner"]    = DbUtils.GetNullValue(FCEOSigner);
			row["FRelaDeptSigner"]    = DbUtils.GetNullValue(FRelaDeptSigner);
			row["FHRExplor"]    = DbUtils.GetNullValue(FHRExplor);
			row["FHRContactType"]    = DbUtils.GetNullValue(FHRContactType);
			row["FHRInitReasonSigner"]    = DbUtils.GetNullValue(FHRInitReasonSigner);
			row["FUseDeptPos"]    = DbUtils.GetNullValue(FUseDeptPos);
			row["FUseDeptSigner"]    = DbUtils.GetNullValue(FUseDeptSigner);
			row["FID"]    = DbUtils.GetNullValue(FID);
			row["FApplicantID"]    = DbUtils.GetNullValue(FApplicantID);
			row["FHRInitComt"]    = DbUtils.GetNullValue(FHRInitComt);
			row["FCEOComment"]    = DbUtils.GetNullValue(FCEOComment);
			row["FHRHireCommnet"]    = DbUtils.GetNullValue(FHRHireCommnet);
			row["FHROther"]    = DbUtils.GetNullValue(FHROther);
			row["FOfficeComment"]    = DbUtils.GetNullValue(FOfficeComment);
			row["FUseDeptOther"]    = DbUtils.GetNullValue(FUseDeptOther);
			row["FRelaDeptCmt"]    = DbUtils.GetNullValue(FRelaDeptCmt);
			row["FHRExplorResult"]    = DbUtils.GetNullValue(FHRExplorResult);
			row["FCode"]    = DbUtils.GetNullValue(FCode);
			row["FHRInitReason"]    = DbUtils.GetNullValue(FHRInitReason);
			row["FUseDeptComt"]    = DbUtils.GetNullValue(FUseDeptComt);
			row["FTeachProtocol"]    = DbUtils.GetNullValue(FTeachProtocol);
			row["FHRProbationPeriod"]    = DbUtils.GetNullValue(FHRProbationPeriod);
			row["FHRContactPeriod"]    = DbUtils.GetNullValue(FHRContactPeriod);
			row["FRegContPeriod"]    = DbUtils.GetNullValue(FRegContPeriod);
			row["FHRPosSalary"]    = DbUtils.GetNullValue(FHRPosSalary);
			row["FHRExamSalary"]    = DbUtils.GetNullValue(FHRExamSalary);
			row["FHRTranStay"]    = DbUtils.GetNullValue(FHRTranStay);
			row["FOfficeSignDate"]    = DbUtils.GetNullValue(FOfficeSignDate);
			row["FCEOSignDate"]    = DbUtils.GetNullValue(FCEOSignDate);
			row["FRegisterDate"]    = DbUtils.GetNullValue(FRegisterDate);
			row["FRelaDeptSignDate"]    = DbUtils.GetNullValue(FRelaDeptSignDate);
			row["FHRDate"]    = DbUtils.GetNullValue(FHRDate);
			row["FHRSignDate"]    = DbUtils.GetNullValue(FHRSignDate);
			row["FHRInitReasonSignDate"]    = DbUtils.GetNullValue(FHRInitReasonSignDate);
			row["FUseDeptDate"]    = DbUtils.GetNullValue(FUseDeptDate);
			row["FUseDeptSignDate"]    = DbUtils.GetNullValue(FUseDeptSignDate);
		}

		#endregion

		#region Private Variables

		/// <summary>
		/// The row this instance was read from or last inserted. It is null until one of those
		/// happens, and DoUpdate writes into it.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only from the parameterless constructor until DoInsert completes; it decides
		/// between insert and update.
		/// </summary>
		private bool _isNullInstance;
		private Guid _fteacher;
		private Guid _fregisterdept;
		private Guid _fregisterpos;
		private Guid _fregistercontact;
		private Guid _fhrsigner;
		private Guid _fofficesigner;
		private Guid _fceosigner;
		private Guid _freladeptsigner;
		private Guid _fhrexplor;
		private Guid _fhrcontacttype;
		private Guid _fhrinitreasonsigner;
		private Guid _fusedeptpos;
		private Guid _fusedeptsigner;
		private Guid _fid;
		private Guid _fapplicantid;
		private Guid _fhrinitcomt;
		private string _fceocomment;
		private string _fhrhirecommnet;
		private string _fhrother;
		private string _fofficecomment;
		private string _fusedeptother;
		private string _freladeptcmt;
		private string _fhrexplorresult;
		private string _fcode;
		private string _fhrinitreason;
		private string _fusedeptcomt;
		private int _fteachprotocol;
		private int _fhrprobationperiod;
		private int _fhrcontactperiod;
		private int _fregcontperiod;
		private decimal _fhrpossalary;
		private decimal _fhrexamsalary;
		private decimal _fhrtranstay;
		private DateTime _fofficesigndate;
		private DateTime _fceosigndate;
		private DateTime _fregisterdate;
		private DateTime _freladeptsigndate;
		private DateTime _fhrdate;
		private DateTime _fhrsigndate;
		private DateTime _fhrinitreasonsigndate;
		private DateTime _fusedeptdate;
		private DateTime _fusedeptsigndate;

		#endregion
	}
}
