/*
 * Loads, edits and saves one recruitment position record through RecruitPositionDB, and offers
 * static queries over published positions. An instance starts empty, from an ID, or from an
 * existing DataRow. Initialize copies the row's columns into private fields and keeps the row in
 * _valueCache, so a later Save can write edited fields back into that same row. Save inserts when
 * the instance started empty and updates otherwise, and both paths fill the row through CopyTo.
 * AppPosition links a position to an applicant: it makes sure an applicant record exists, then
 * saves a new interview record.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class RecruitPosition
	{
	#region "members"
		/// <summary>
		/// The row this instance was read from or last inserted into. DoUpdate writes the fields
		/// back into it and saves its table, so it must be set before any update.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True only for an instance made by the parameterless constructor that has not been saved
		/// yet. Save reads it to choose between insert and update.
		/// </summary>
		private bool _isNullInstance;
		private Guid _positionid;
		private Guid _id;
		private Guid _activityid;
		private Guid _unitid;
		private string _workarea;
		private string _positiondesc;
		private string _positionduty;
		private int _reqtempnumber;
		private int _annoucestatus;
		private int _annoucetype;
		private int _reqnumber;
		private DateTime _validdate;
		private DateTime _annoucedate;
		private DateTime _createdate;

		/// <summary>
		/// The display fields below come from extra columns in the loaded row and are read-only.
		/// CopyTo never writes them, so they keep their loaded values after edits and stay null on
		/// a new instance.
		/// </summary>
		private string _unitName;
		private string _unitCode;
		private string _positionName;
		private string _annouceTypeDesc;
		private string _activityName;
	#endregion 
	#region Constructors
		public RecruitPosition()
		{
			_isNullInstance = true;
		}

		/// <summary>
		/// Loads the record with this ID at once. If the data layer returns no row, an
		/// ArgumentNullException is thrown.
		/// </summary>
		public RecruitPosition(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}

		/// <summary>
		/// The row must carry every column Initialize reads, including UnitName, UnitCode,
		/// PositionName, AnnouceTypeDesc and ActivityName; otherwise indexing the row throws.
		/// </summary>
		public RecruitPosition(DataRow row)
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}

		private void Initialize(Guid ID)
		{
			DataTable dt = RecruitPositionDB.Instance.GetEntityData(ID.ToString());
			// An empty result means no record has this ID. If several rows come back, only the
			// first is used.
			if ( dt.Rows.Count == 0 )
			{
				throw new ArgumentNullException();
			}
			this._valueCache = dt.Rows[0];
			Initialize( _valueCache );
		}

		private void Initialize(DataRow row)
		{
			_positionid = DbUtils.GetGuidValue( row["PositionID"] );
			_id = DbUtils.GetGuidValue( row["ID"] );
			_activityid = DbUtils.GetGuidValue( row["ActivityID"] );
			_unitid = DbUtils.GetGuidValue( row["UnitID"] );
			_workarea = DbUtils.GetStringValue( row["WorkArea"] );
			_positiondesc = DbUtils.GetStringValue( row["PositionDesc"] );
			_positionduty = DbUtils.GetStringValue( row["PositionDuty"] );
			_reqtempnumber = DbUtils.GetInt32Value( row["ReqTempNumber"] );
			_annoucestatus = DbUtils.GetInt32Value( row["AnnouceStatus"] );
			_annoucetype = DbUtils.GetInt32Value( row["AnnouceType"] );
			_reqnumber = DbUtils.GetInt32Value( row["ReqNumber"] );
			_validdate = DbUtils.GetDateTimeValue( row["ValidDate"] );
			_annoucedate = DbUtils.GetDateTimeValue( row["AnnouceDate"] );
			_createdate = DbUtils.GetDateTimeValue( row["CreateDate"] );

			_unitName = DbUtils.GetStringValue(row["UnitName"]);
			_unitCode = DbUtils.GetStringValue(row["UnitCode"]);
			_positionName = DbUtils.GetStringValue(row["PositionName"]);
			_annouceTypeDesc =  DbUtils.GetStringValue(row["AnnouceTypeDesc"]); 
			_activityName =  DbUtils.GetStringValue(row["ActivityName"]);
		}
	#endregion
	#region Properties
		public Guid PositionID
		{
			get{ return _positionid; }
			set{ _positionid = value; }
		}
		public Guid ID
		{
			get{ return _id; }
			set{ _id= value; }
		}
		public Guid ActivityID
		{
			get{ return _activityid; }
			set{ _activityid = value; }
		}
		public Guid UnitID
		{
			get{ return _unitid; }
			set{ _unitid = value; }
		}
		public string WorkArea
		{
			get{ return _workarea; }
			set{ _workarea = value; }
		}
		public string PositionDesc
		{
			get{ return _positiondesc; }
			set{ _positiondesc = value; }
		}
		public string PositionDuty
		{
			get{ return _positionduty; }
			set{ _positionduty = value; }
		}
		public int ReqTempNumber
		{
			get{ return _reqtempnumber; }
			set{ _reqtempnumber = value; }
		}
		public int AnnouceStatus
		{
			get{ return _annoucestatus; }
			set{ _annoucestatus = value; }
		}
		public int AnnouceType
		{
			get{ return _annoucetype; }
			set{ _annoucetype = value; }
		}
		public int ReqNumber
		{
			get{ return _reqnumber; }
			set{ _reqnumber = value; }
		}
		public DateTime ValidDate
		{
			get{ return _validdate; }
			set{ _validdate = value; }
		}
		public DateTime AnnouceDate
		{
			get{ return _annoucedate; }
			set{ _annoucedate = value; }
		}
		public DateTime CreateDate
		{
			get{ return _createdate; }
			set{ _createdate = value; }
		}

		public string UnitName
		{
			get { return _unitName; }
		}

		public string UnitCode
		{
			get { return _unitCode; }
		}

		public string PositionName
		{
			get { return _positionName; }
		}

		public string AnnouceTypeDesc
		{
			get { return _annouceTypeDesc; }
		}

		public string ActivityName
		{
			get { return _activityName; }
		}
	#endregion
	#region "实例方法"
		/// <summary>
		/// The choice between insert and update depends on which constructor was used and whether
		/// the instance was inserted already, not on whether ID is set.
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

		/// <summary>
		/// Runs DoDelete through a RunInTransaction wrapper. Only the ID property is used, and the
		/// in-memory fields and cached row are left as they were.
		/// </summary>
		public void Delete()
		{
			RunInTransaction trans = new RunInTransaction();
			RunInTransactionDelegate d = new RunInTransactionDelegate(this.DoDelete);
			trans.Run(d);
		}

		/// <summary>
		/// Both Exist overloads pass their arguments unchanged to RecruitPositionDB.Instance.Exist.
		/// </summary>
		public static bool Exist(string fieldName, string fieldValue)
		{
			return RecruitPositionDB.Instance.Exist(fieldName,fieldValue);
		}

		public static bool Exist(string[] fieldNames, string[] fieldValues)
		{
			return RecruitPositionDB.Instance.Exist(fieldNames, fieldValues);
		}
	#endregion
	#region "private methods"
		private void DoInsert()
		{
			// A fresh row from EmptyTable receives the field values, is added to that table and
			// saved. The row then becomes the cache, so the next Save updates it instead of
			// inserting again.
			DataTable table = RecruitPositionDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
			RecruitPositionDB.Instance.Save(table);
			_valueCache = row;
			_isNullInstance = false;
		}

		private void DoUpdate()
		{
			// Copies the current property values over the cached row, then hands the row's whole
			// table to Save. For a row passed in through the DataRow constructor, the other rows
			// of that table go along too.
			CopyTo(_valueCache);
			RecruitPositionDB.Instance.Save( _valueCache.Table );
		}

		private void DoDelete()
		{
			RecruitPositionDB.Instance.Delete( ID.ToString() );
		}

		private void CopyTo( DataRow row )
		{
			if (row == null)
			{
				throw new ArgumentNullException();
			}
			// Each editable field goes through DbUtils.GetNullValue before it is stored; the
			// display-only fields are not written.
			row["PositionID"] = DbUtils.GetNullValue( PositionID );
			row["ID"] = DbUtils.GetNullValue( ID );
			row["ActivityID"] = DbUtils.GetNullValue( ActivityID );
			row["UnitID"] = DbUtils.GetNullValue( UnitID );
			row["WorkArea"] = DbUtils.GetNullValue( WorkArea );
			row["PositionDesc"] = DbUtils.GetNullValue( PositionDesc );
			row["PositionDuty"] = DbUtils.GetNullValue( PositionDuty );
			row["ReqTempNumber"] = DbUtils.GetNullValue( ReqTempNumber );
			row["AnnouceStatus"] = DbUtils.GetNullValue( this.AnnouceStatus );
			row["AnnouceType"] = DbUtils.GetNullValue( this.AnnouceType );
			row["ReqNumber"] = DbUtils.GetNullValue( ReqNumber );
			row["ValidDate"] = DbUtils.GetNullValue( ValidDate );
			row["AnnouceDate"] = DbUtils.GetNullValue( AnnouceDate );
			row["CreateDate"] = DbUtils.GetNullValue( CreateDate );
		}
	#endregion

		public static DataTable GetAnnouceTypeList()
		{
			return RecruitPositionDB.GetAnnouceTypeList();
		}

		public static DataTable GetAnuoucedPositionList(string[] rangecodes, int annouceStatus, string condition, string sort)
		{
            return RecruitPositionDB.GetAnnoucedPositionList(rangecodes, annouceStatus, condition, sort);
		}

		public static DataTable GetAnuoucedPositionList(string[] rangecodes, string condition, string sort)
		{
			return RecruitPositionDB.GetAnnoucedPositionList(rangecodes,  condition, sort);
		}

		/// <summary>
		/// Passes empty strings for condition and sort, so only the range codes and the status
		/// reach the query.
		/// </summary>
		public static DataTable GetAnuoucedPositionList(string[] rangecodes, int annouceStatus)
		{
			return RecruitPositionDB.GetAnnoucedPositionList(rangecodes,annouceStatus,"","");
		}

		public static bool IsAnuoucedPosition(string positionid)
		{
			// A position counts as published when any rec_recruitposition row with AnnouceStatus
			// '2' has this positionid. Single quotes in the ID are doubled before it goes into the
			// SQL literal. A null ID concatenates as an empty string, so the query then looks for
			// an empty positionid.
			bool result = false;
			string cmd = "select * from rec_recruitposition"+
						" where AnnouceStatus='2' and  positionid='"+(positionid == null ? null : positionid.Replace("'", "''"))+"'";
			DataTable dt;
			DbUtils.RunSelectCommand(cmd,out dt);
			if(dt.Rows.Count > 0)	//如果该职位已被发布
			{
				result = true;
			}
			return result;
		}

        public static bool IsHasPosition(string applicantid, string positionid)
        {
            return RecruitPositionDB.IsHasPosition(applicantid, positionid);
        }

		public static ArrayList GetList(string[] rangecodes, int annouceStatus, string condition, string sort)
		{
			// Builds one RecruitPosition per listed row by re-reading it through the ID
			// constructor. Each entry therefore costs its own query and carries the full column
			// set. A null ID column gives an empty string, which the Guid constructor rejects with
			// a FormatException.
			DataTable dt = GetAnuoucedPositionList(rangecodes, annouceStatus, condition, sort);
			ArrayList positions = new ArrayList(dt.Rows.Count);
			RecruitPosition position;
			foreach ( DataRow row in dt.Rows )
			{
				position = new RecruitPosition(new Guid(row["ID"].ToString()));
				positions.Add(position);
			}
			return positions;
		}

		public static ArrayList GetList(string[] rangecodes, string condition, string sort)
		{
			// Works like the overload above, but the list comes from the query without a status
			// argument.
			DataTable dt = GetAnuoucedPositionList(rangecodes,  condition, sort);
			ArrayList positions = new ArrayList(dt.Rows.Count);
			RecruitPosition position;
			foreach ( DataRow row in dt.Rows )
			{
				position = new RecruitPosition(new Guid(row["ID"].ToString()));
				positions.Add(position);
			}
			return positions;
		}
        
        /// <summary>
        /// 获取面试安排展示列表
        /// </summary>
        public static DataTable GetItemList(Guid activityId)
        {
            return RecruitPositionDB.GetItemList(activityId);
        }

        public static DataTable GetItemList(Guid activityId,int sqlFlag)
        {
            return RecruitPositionDB.GetItemList(activityId,sqlFlag);
        }

        public static DataTable GetItemList(Guid activityId, string conditions)
        {
            return RecruitPositionDB.GetItemList(activityId,conditions);
        }

		/// <param name="isShowAll">是否显示已发布的职位</param>
        public static DataTable GetReqPositionList(string[] rangecodes,bool isShowAll)
        {
            return RecruitPositionDB.GetReqPositionList(rangecodes, isShowAll);
        }

        /// <summary>
        /// 应聘职位动作
        /// 1.判断是否已经应聘
        /// 2.若没有应聘则将该员工作为应聘人插入随机码库
        /// 3.插入面试表
        /// </summary>
        /// <param name="empId">员工guid</param>
        /// <param name="empName">姓名</param>
        /// <param name="sex">性别（0 女；1 男）</param>
        /// <param name="email">邮箱</param>
        /// <param name="birthday">生日</param>
        public void AppPosition(Guid empId, string empName, int sex, string email, string birthday)
        {
            // Only the existence of the applicant record is checked here. The interview below is
            // saved on every call, each time with a new ID.
            if (!Applicant.IsApplicantExist(empId.ToString()))
            {
                //插入应聘者表和随机码库
                RecruitPositionDB.AppPosition(empId.ToString(), empName, sex, email, birthday);
            }

            //插入面试表
            InterView app = new InterView();//面试表
            // The interview joins this position's PositionID and ActivityID to the applicant,
            // stamped with the local current time and status 0.
            app.ID = Guid.NewGuid();
            app.PositionID = PositionID;
            app.ApplicantID = empId;
            app.ActivityID = ActivityID;
            app.ApplicantDate = DateTime.Now;
            app.Status = 0;
            app.Save();
        }
	}
}
