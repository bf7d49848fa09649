/*
 * Holds one employee training note record and moves it between a database row and typed fields. It
 * also offers static queries and batch updates on the same records. An instance is either new
 * (parameterless constructor) or loaded, by ID through EmpTrainNoteDB or from a DataRow the caller
 * supplies. Initialize copies the row's columns into fields and CopyTo writes them back. Save
 * inserts the first time for a new instance and updates the cached row after that. The static
 * members read or change records directly, through EmpTrainNoteDB or inline SQL, without touching
 * any loaded instance.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	/// <summary>
	/// Instance state is a flat copy of one note row plus the row it came from. Callers change
	/// properties and then call Save, or call Delete. None of the static members below read or
	/// change an instance's fields.
	/// </summary>
	public class EmpTrainNote
	{
        #region fields
        /// <summary>
        /// This is null for instances built with the parameterless constructor until their first
        /// insert, and set by both loading constructors.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True only for an instance built with the parameterless constructor that has not yet been
        /// inserted. Save reads this flag to choose between DoInsert and DoUpdate, and DoInsert
        /// clears it after a successful save.
        /// </summary>
        private bool _isNullInstance;

        /// <summary>
        /// Initialize fills every field from here down, and CopyTo writes each one back. An
        /// instance from the parameterless constructor keeps the type defaults (Guid.Empty, 0,
        /// DateTime.MinValue, null) until a caller sets them.
        /// </summary>
        private Guid _classid;
        private Guid _id;
        private Guid _employeeid;
        private Guid _activityid;
        private string _abilityAppraisal;
        private string _remark;
        private string _note;
        private string _attendrecord;
        private string _attendmemo;
        private DateTime _notelogdate;
        private DateTime _createdate;
        private int _hasattended;
        private Decimal _traincost;
        private Guid _examclassid;
        private int _onbusiness;
        private int _notestatus;
        /// <summary>
        /// Despite its comment, this holds an ID and is stored in the ContractID column. The 0/1
        /// contract flag is kept separately in _hasContract.
        /// </summary>
        private Guid _contractid; //是否填写合同
        /// <summary>
        /// Holds an ID and is stored in the CertificateID column. The 0/1 certificate flag is kept
        /// separately in _hasCertificate.
        /// </summary>
        private Guid _certificateid; //是否获得证书
        private int _requiretimes;//应出勤次数
        private int _realtimes;//实际出勤次数
        private DateTime _startdate;//开课日期
        private DateTime _enddate;//结课日期
        private DateTime _writedate;//编制日期
        private Guid _traintype;   //课程类别
        private Guid _classtype;   //课程性质
        private Decimal _exampoint;    //考核分数
        private string _examcode;   //考核等级
        private decimal _classhours;    //课程课时
        private Guid _channelid;    //培训渠道
        private Guid _teacherid;    //讲师
        private string _trainplace; //培训地点
        private decimal _teachercost;   //讲师费用
        private decimal _materialcost;   //教材验费用
        private decimal _machinecost;   //器材费用
        private decimal _placecost;    //场地费用
        private decimal _stationerycost;   //文具费
        private decimal _businesscost;   //差旅费用
        private decimal _eaterycost;    //食宿费
        private decimal _othercost; //其它费用
        private string _exampapername;
        private int _isPass; //是否通过 -1：未考试 1：已通过 2：未通过
        private int _hasContract; //是否有合同 0：没有 1：有
        private int _hasCertificate; //是否有证书 0：没有 1：有

        /// <summary>
        /// 结课日期
        /// </summary>
        public DateTime EndDate
        {
            get { return _enddate; }
            set { _enddate = value; }
        }
        /// <summary>
        /// 课程类别
        /// </summary>
        public Guid TrainType
        {
            get { return _traintype; }
            set { _traintype = value; }
        }        
        /// <summary>
        /// 课程性质
        /// </summary>
        public Guid ClassType
        {
            get { return _classtype; }
            set { _classtype = value; }
        }
        /// <summary>
        /// 开课日期
        /// </summary>
        public DateTime StartDate
        {
            get { return _startdate; }
            set { _startdate = value; }
        }
        /// <summary>
        /// 编制日期
        /// </summary>
        public DateTime WriteDate
        {
            get { return _writedate; }
            set { _writedate = value; }
        }
        /// <summary>
        /// 实际出勤次数
        /// </summary>
        public int RealTimes
        {
            get { return _realtimes; }
            set { _realtimes = value; }
        }
        /// <summary>
        /// 应出勤次数
        /// </summary>
        public int RequireTimes
        {
            get { return _requiretimes; }
            set { _requiretimes = value; }
        }
        #endregion	
		#region Constructors

        /// <summary>
        /// Loads nothing and leaves _valueCache null, so the first Save inserts. No ID is generated
        /// here; the caller must set ID before saving, as InsertTrainNote does with Guid.NewGuid.
        /// </summary>
        public EmpTrainNote()
        {
            _isNullInstance = true;
        }

        /// <summary>
        /// Fetches the record by ID at once. If no row matches, Initialize(Guid) throws
        /// ArgumentNullException, so callers must expect an exception rather than an empty object.
        /// </summary>
        public EmpTrainNote(Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }

        /// <summary>
        /// Keeps a reference to the caller's row instead of a copy. A later Save writes the field
        /// values into that same row. The row must contain every column Initialize reads, or the
        /// DataRow indexer throws ArgumentException.
        /// </summary>
        public EmpTrainNote(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }


		#endregion
		#region Loading

        /// <summary>
        /// The ID is passed as a string. Only the first returned row is used, which assumes ID
        /// identifies at most one note.
        /// </summary>
        private void Initialize(Guid ID)
        {
            DataTable table = EmpTrainNoteDB.Instance.GetEntityData(ID.ToString());
            if (table.Rows.Count == 0)
            {
                // An empty result is reported as ArgumentNullException, not as a not-found type,
                // so catch blocks must match that type.
                throw new ArgumentNullException();
            }
            _valueCache = table.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// Each column goes through a DbUtils getter that converts the stored value to the field's
        /// type. CopyTo writes the same set of columns, so any column added here must also be added
        /// there, or a save would not carry it.
        /// </summary>
        private void Initialize(DataRow row)
        {
            _classid = DbUtils.GetGuidValue(row["ClassID"]);
            _id = DbUtils.GetGuidValue(row["ID"]);
            _employeeid = DbUtils.GetGuidValue(row["EmployeeID"]);
            _activityid = DbUtils.GetGuidValue(row["ActivityID"]);

            _remark = DbUtils.GetStringValue(row["Remark"]);
            _abilityAppraisal = DbUtils.GetStringValue(row["AbilityAppraisal"]);
            _note = DbUtils.GetStringValue(row["Note"]);
            _attendrecord = DbUtils.GetStringValue(row["AttendRecord"]);
            _attendmemo = DbUtils.GetStringValue(row["AttendMemo"]);
            _notelogdate = DbUtils.GetDateTimeValue(row["NoteLogDate"]);
            _createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
            _hasattended = DbUtils.GetInt32Value(row["HasAttended"]);
            _traincost = DbUtils.GetDecimalValue(row["TrainCost"]);
            _examclassid = DbUtils.GetGuidValue(row["ExamClassID"]);
            _onbusiness = DbUtils.GetInt32Value(row["OnBusiness"]);
            _notestatus=DbUtils.GetInt32Value(row["NoteStatus"]);
            _certificateid = DbUtils.GetGuidValue(row["CertificateID"]);
            _contractid = DbUtils.GetGuidValue(row["ContractID"]);
            _requiretimes = DbUtils.GetInt32Value(row["RequireTimes"]);
            _realtimes = DbUtils.GetInt32Value(row["RealTimes"]);
            _startdate = DbUtils.GetDateTimeValue(row["StartDate"]);
            _writedate = DbUtils.GetDateTimeValue(row["WriteDate"]);
            _enddate = DbUtils.GetDateTimeValue(row["EndDate"]);
            // ClassType and TrainType cross over to the columns BaseTypeID and BaseTrainClassID.
            // CopyTo uses the same pairing, so changing only one side would swap the two values on
            // the next load or save.
            _classtype = DbUtils.GetGuidValue(row["BaseTypeID"]);
            _traintype = DbUtils.GetGuidValue(row["BaseTrainClassID"]);
            _examcode = DbUtils.GetStringValue(row["ExamCode"]);
            _exampoint = DbUtils.GetDecimalValue(row["ExamPoint"]);
            _classhours = DbUtils.GetDecimalValue(row["ClassHours"]);
            _channelid = DbUtils.GetGuidValue(row["ChannelID"]);
            _teacherid = DbUtils.GetGuidValue(row["TeacherID"]);
            _trainplace = DbUtils.GetStringValue(row["TrainPlace"]);
            _teachercost = DbUtils.GetDecimalValue(row["TeacherCost"]);
            _materialcost = DbUtils.GetDecimalValue(row["MaterialCost"]);
            _machinecost = DbUtils.GetDecimalValue(row["MachineCost"]);
            _placecost = DbUtils.GetDecimalValue(row["PlaceCost"]);
            _stationerycost = DbUtils.GetDecimalValue(row["StationeryCost"]);
            _businesscost = DbUtils.GetDecimalValue(row["BusinessCost"]);
            _eaterycost = DbUtils.GetDecimalValue(row["EateryCost"]);
            _othercost = DbUtils.GetDecimalValue(row["OtherCost"]);
            _exampapername = DbUtils.GetStringValue(row["ExamPaperName"]);
            // The three flags live in columns with an F prefix. FIsPass uses the codes given on
            // _isPass; the other two use 0 or 1.
            _isPass = DbUtils.GetInt32Value(row["FIsPass"]);
            _hasContract = DbUtils.GetInt32Value(row["FIsClassHasContract"]);
            _hasCertificate = DbUtils.GetInt32Value(row["FIsClassHasCertificate"]);
        }
        /// <summary>
        /// 考卷名称
        /// </summary>
        public string ExamPaperName
        {
            get { return _exampapername; }
            set { _exampapername = value; }
        }

        /// <summary>
        /// 课程ID
        /// </summary>
        public Guid ClassID
        {
            get { return _classid; }
            set { _classid = value; }
        }
        /// <summary>
        /// 是否有合同
        /// </summary>
        public Guid ContractID
        {
            get { return _contractid; }
            set { _contractid = value; }
        }
        /// <summary>
        /// 是否有证书
        /// </summary>
        public Guid CertificateID
        {
            get { return _certificateid; }
            set { _certificateid = value; }
        }
        /// <summary>
        /// 考试ID
        /// </summary>
        public Guid ExamClassID
        {
            get { return _examclassid; }
            set { _examclassid = value; }
        }
        /// <summary>
        /// An int copied to and from the OnBusiness column without any conversion or range check.
        /// </summary>
        public int OnBusiness
        {
            get { return _onbusiness; }
            set { _onbusiness = value; }
        }
        /// <summary>
        /// 记录状态
        /// </summary>
        public int NoteStatus
        {
            // Set in bulk by UpdateNoteStatus for a whole activity, and per note by
            // InsertTrainNote. GetTrainNoteStatusList returns the list of status values.
            get { return _notestatus; }
            set { _notestatus = value; }
        }
        /// <summary>
        /// ID
        /// </summary>
        public Guid ID
        {
            // Both the insert row and the key used by Delete come from this value. Changing it on
            // a loaded instance changes which record DoDelete targets.
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 员工ID
        /// </summary>
        public Guid EmployeeID
        {
            get { return _employeeid; }
            set { _employeeid = value; }
        }
        /// <summary>
        /// 活动ID
        /// </summary>
        public Guid ActivityID
        {
            get { return _activityid; }
            set { _activityid = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// 课程考核评定
        /// </summary>
        public string AbilityAppraisal
        {
            get { return _abilityAppraisal; }
            set { _abilityAppraisal = value; }
        }
        /// <summary>
        /// 课程内容
        /// </summary>
        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }
        /// <summary>
        /// 出勤记录
        /// </summary>
        public string AttendRecord
        {
            get { return _attendrecord; }
            set { _attendrecord = value; }
        }
        /// <summary>
        /// 出勤备注
        /// </summary>
        public string AttendMemo
        {
            get { return _attendmemo; }
            set { _attendmemo = value; }
        }

        /// <summary>
        /// 记录日期
        /// </summary>
        public DateTime NoteLogDate
        {
            get { return _notelogdate; }
            set { _notelogdate = value; }
        }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }
        /// <summary>
        /// 是否参加
        /// </summary>
        public int HasAttended
        {
            // InsertTrainNote starts each note at 0. UpdateEmpAttendence writes this column
            // directly as a bit parameter, so the database stores it as a bit.
            get { return _hasattended; }
            set { _hasattended = value; }
        }
        /// <summary>
        /// 分摊费用
        /// </summary>
        public decimal TrainCost
        {
            // The static UpdateTrianCost and UpdateNoteCost change costs in the database directly.
            // An instance that is already loaded does not see those changes.
            get { return _traincost; }
            set { _traincost = value; }
        }        
        /// <summary>
        /// 课程考核分数
        /// </summary>
        public decimal ExamPoint
        {
            get { return _exampoint; }
            set { _exampoint = value; }
        }
        /// <summary>
        /// 课程评定等级
        /// </summary>
        public string ExamCode
        {
            get { return _examcode; }
            set { _examcode = value; }
        }
        /// <summary>
        /// 课时
        /// </summary>
        public decimal ClassHours
        {
            get { return _classhours; }
            set { _classhours = value; }
        }
        /// <summary>
        /// 培训渠道
        /// </summary>
        public Guid ChannelID
        {
            get { return _channelid; }
            set { _channelid = value; }
        }
        /// <summary>
        /// 讲师
        /// </summary>
        public Guid TeacherID
        {
            get { return _teacherid; }
            set { _teacherid = value; }
        }
        /// <summary>
        /// 培训地点
        /// </summary>
        public string TrainPlace
        {
            get { return _trainplace; }
            set { _trainplace = value; }
        }
        /// <summary>
        /// 讲师费
        /// </summary>
        public decimal TeacherCost
        {
            get { return _teachercost; }
            set { _teachercost = value; }
        }
        /// <summary>
        /// 教具费
        /// </summary>
        public decimal MaterialCost
        {
            get { return _materialcost; }
            set { _materialcost = value; }
        }
        /// <summary>
        /// 仪器费
        /// </summary>
        public decimal MachineCost
        {
            get { return _machinecost; }
            set { _machinecost = value; }
        }        
        /// <summary>
        /// 场地费
        /// </summary>
        public decimal PlaceCost
        {
            get { return _placecost; }
            set { _placecost = value; }
        }        
        /// <summary>
        /// 文具费
        /// </summary>
        public decimal StationeryCost
        {
            get { return _stationerycost; }
            set { _stationerycost = value; }
        }
        /// <summary>
        /// 差旅费
        /// </summary>
        public decimal BusinessCost
        {
            get { return _businesscost; }
            set { _businesscost = value; }
        }        
        /// <summary>
        /// 食宿费
        /// </summary>
        public decimal EateryCost
        {
            get { return _eaterycost; }
            set { _eaterycost = value; }
        }
        /// <summary>
        /// 其它费用
        /// </summary>
        public decimal OtherCost
        {
            get { return _othercost; }
            set { _othercost = value; }
        }        

        /// <summary>
        /// 是否通过考试
        /// </summary>
        public int IsPass
        {
            // Uses the codes documented on _isPass: -1 for not examined, 1 for passed, 2 for
            // failed. InsertTrainNote starts each note at -1.
            get { return _isPass; }
            set { _isPass = value; }
        }
        /// <summary>
        /// 是否有合同	 0：没有 1：有
        /// </summary>
        public int HasContract
        {
            get { return _hasContract; }
            set { _hasContract = value; }
        }
        /// <summary>
        /// 是否有证书 0：没有 1：有
        /// </summary>
        public int HasCertificate
        {
            get { return _hasCertificate; }
            set { _hasCertificate = value; }
        }
        #endregion
		#region Persistence

        /// <summary>
        /// Trace: new EmpTrainNote(), set ID and other properties, then Save() inserts and caches
        /// the new row. A second Save() on the same object updates that cached row instead of
        /// inserting a duplicate.
        /// </summary>
        public void Save()
        {
            // The choice between insert and update depends on the constructor used and any earlier
            // insert, never on whether ID exists in the database. A new instance given the ID of an
            // existing record still goes down the insert path.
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
        /// DoDelete is not called directly; it is wrapped in a RunInTransactionDelegate and passed
        /// to RunInTransaction.Run, so both of its deletions go through that runner.
        /// </summary>
        public void Delete()
        {
            RunInTransaction process = new RunInTransaction();
            RunInTransactionDelegate callback = new RunInTransactionDelegate(DoDelete);
            process.Run(callback);
        }


        /// <summary>
        /// Starts from EmpTrainNoteDB's EmptyTable so the new row has the table's column schema
        /// before CopyTo fills it.
        /// </summary>
        private void DoInsert()
        {
            DataTable table = EmpTrainNoteDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            CopyTo(row);
            table.Rows.Add(row);
            EmpTrainNoteDB.Instance.Save(table);
            // The row is cached and the flag cleared only after Save returns. If Save throws, the
            // instance stays new and a retry takes the insert path again.
            _valueCache = row;
            _isNullInstance = false;
        }

        /// <summary>
        /// Needs _valueCache, which both loading constructors and DoInsert set. It passes the whole
        /// table that owns the cached row, not just the row. For an instance built from a caller's
        /// DataRow, that is the caller's table.
        /// </summary>
        private void DoUpdate()
        {
            CopyTo(_valueCache);
            EmpTrainNoteDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            // Reads ID at the moment of deletion. DeleteTrainNoteEx runs first and the entity
            // Delete second, both keyed by the same ID string.
            Guid id = this.ID;
            EmpTrainNoteDB.DeleteTrainNoteEx(id.ToString());
            EmpTrainNoteDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// A null row throws ArgumentNullException. Every column that Initialize reads is written
        /// here, each value passed through DbUtils.GetNullValue, so a load followed by a save
        /// carries all fields back.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            row["ClassID"] = DbUtils.GetNullValue(ClassID);
            row["ID"] = DbUtils.GetNullValue(ID);
            row["EmployeeID"] = DbUtils.GetNullValue(EmployeeID);
            row["ActivityID"] = DbUtils.GetNullValue(ActivityID);

            row["Remark"] = DbUtils.GetNullValue(Remark);
            row["AbilityAppraisal"] = DbUtils.GetNullValue(_abilityAppraisal);
            row["Note"] = DbUtils.GetNullValue(Note);
            row["AttendRecord"] = DbUtils.GetNullValue(AttendRecord);
            row["AttendMemo"] = DbUtils.GetNullValue(AttendMemo);
            row["NoteLogDate"] = DbUtils.GetNullValue(NoteLogDate);
            row["CreateDate"] = DbUtils.GetNullValue(CreateDate);
            row["HasAttended"] = DbUtils.GetNullValue(HasAttended);
            row["TrainCost"] = DbUtils.GetNullValue(TrainCost);
            row["ExamClassID"] = DbUtils.GetNullValue(ExamClassID);
            row["OnBusiness"] = DbUtils.GetNullValue(OnBusiness);
            row["NoteStatus"]=DbUtils.GetNullValue(NoteStatus);
            row["ContractID"] = DbUtils.GetNullValue(ContractID);
            row["CertificateID"] = DbUtils.GetNullValue(CertificateID);
            // These lower-case names differ in case from the ones Initialize reads. They still
            // resolve because DataRow column lookup by name falls back to a case-insensitive match
            // when no exact-case column exists.
            row["requiretimes"] = DbUtils.GetNullValue(RequireTimes);
            row["realtimes"] = DbUtils.GetNullValue(RealTimes);
            row["startdate"] = DbUtils.GetNullValue(StartDate);
            row["WriteDate"] = DbUtils.GetNullValue(WriteDate);
            row["enddate"] = DbUtils.GetNullValue(EndDate);
            row["BaseTrainClassID"] = DbUtils.GetNullValue(TrainType);
            row["BaseTypeID"] = DbUtils.GetNullValue(ClassType);
            row["ExamPoint"] = DbUtils.GetNullValue(ExamPoint);
            row["ExamCode"] = DbUtils.GetNullValue(ExamCode);
            row["ClassHours"] = DbUtils.GetNullValue(ClassHours);
            row["ChannelID"] = DbUtils.GetNullValue(ChannelID);
            row["TeacherID"] = DbUtils.GetNullValue(TeacherID);
            row["TeacherCost"] = DbUtils.GetNullValue(TeacherCost);
            row["MaterialCost"] = DbUtils.GetNullValue(MaterialCost);
            row["MachineCost"] = DbUtils.GetNullValue(MachineCost);
            row["PlaceCost"] = DbUtils.GetNullValue(PlaceCost);
            row["StationeryCost"] = DbUtils.GetNullValue(StationeryCost);
            row["BusinessCost"] = DbUtils.GetNullValue(BusinessCost);
            row["EateryCost"] = DbUtils.GetNullValue(EateryCost);
            row["OtherCost"] = DbUtils.GetNullValue(OtherCost);
            row["TrainPlace"] = DbUtils.GetNullValue(TrainPlace);
            row["ExamPaperName"] = DbUtils.GetNullValue(ExamPaperName);
            row["FIsPass"] = DbUtils.GetNullValue(IsPass);
            row["FIsClassHasContract"] = DbUtils.GetNullValue(HasContract);
            row["FIsClassHasCertificate"] = DbUtils.GetNullValue(HasCertificate);
        }

        #endregion
		#region Static method

        /// <summary>
        /// The static members from here on work on stored records rather than on an instance. Most
        /// pass their arguments unchanged to EmpTrainNoteDB; the ones that build SQL here use
        /// positional ? placeholders.
        /// </summary>
        public static DataTable GetEmpTrainNoteList(String[] codes, String condition, String sort)
        {
            return EmpTrainNoteDB.GetEmpTrainList(codes, condition, sort);
        }
        /// <summary>
        /// 获取单据
        /// </summary>
        public static DataTable GetEmpTrainNote(Guid noteid)
        {
            return EmpTrainNoteDB.GetEmpTrainNote(noteid);
        }
        /// <summary>
        /// 获取批量单据
        /// </summary>
        public static DataTable GetEmpTrainBatchNote(string noteids)
        {
            return EmpTrainNoteDB.GetEmpTrainBatchNote(noteids);
        }

        /// <summary>
        /// 获取员工的所有培训记录
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public static DataTable GetEmployeeAllTrainNote(Guid employeeId)
        {
            return EmpTrainNoteDB.GetEmployeeAllTrainNote(employeeId);
        }
        /// <summary>
        /// 根据活动ID,课程ID,员工ID获取该课程的培训记录
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="classId"></param>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public static EmpTrainNote GetEmpTrainNote(Guid activityId, Guid classId, Guid employeeId)
        {
            // When several rows match the activity, class and employee, only the first is used.
            // Its id is parsed into a Guid and reloaded through the ID constructor, which costs a
            // second query. When no row matches, null is returned instead.
            DataTable table = EmpTrainNoteDB.GetEmpTrainNote(activityId, classId, employeeId);
            if (table.Rows.Count > 0)
            {
                return new EmpTrainNote(new Guid(table.Rows[0]["id"].ToString()));
            }
            return null;
        }


        /// <summary>
        /// 根据培训记录ID 来维护出勤记录
        /// </summary>
        /// <param name="noteid">培训记录ID</param>
        /// <param name="isattend">出勤记录</param>
        /// <param name="remark">出勤备注</param>
        public static void UpdateEmpAttendence(Guid noteid, byte isattend, string remark)
        {
            // The ? placeholders are positional, so the parameter array must list HasAttended,
            // Remark and id in exactly this order. The remark goes to the Remark column, whereas
            // UpdateEmpAttenRecord writes AttendMemo.
            string sql = "update hr_tr_EmpTrainNote set HasAttended=?,Remark=? where id=?";
            IDbDataParameter[] param = 
			{
                DbUtils.MakeBitInParam("@HasAttended", isattend),
                
			    DbUtils.MakeVarCharInParam("@Remark", remark, 1000),
				DbUtils.MakeGuidInParam("@id", noteid)
			};

            // Used for an UPDATE, so the scalar result is ignored.
            Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand(sql, param);
        }

        public static void UpdateTrianCost(Guid activityId)
        {
            EmpTrainNoteDB.UpdateTrianCost(activityId);
        }


        public static EmpTrainNote GetEmpTrainNote(Guid empid, Guid classid, DateTime classstratdate, DateTime classenddate)
        {

            // Same pattern as the three-ID overload: the first matching row's id is reloaded
            // through the ID constructor, and null is returned when nothing matches the employee,
            // class and date range.
            DataTable table = EmpTrainNoteDB.GetEmpTrainNote(empid, classid, classstratdate, classenddate);
            if (table.Rows.Count > 0)
            {
                return new EmpTrainNote(new Guid(table.Rows[0]["id"].ToString()));
            }
            return null;

        }

        /// <summary>
        /// 判断该员工是否已经记录了该课程产生的记录
        /// </summary>
        /// <param name="empid">员工ID</param>
        /// <param name="classid">课程ID</param>
        /// <returns></returns>
        public static bool IsEmpHasClassNote(Guid empid, Guid classid)
        {
            return EmpTrainNoteDB.IsEmpHasClassNote(empid, classid);
        }   
     
        public static void UpdateEmpAttenRecord(Guid noteid,string attenrecord,string attenmark)
        {
            // Placeholders are positional: AttendRecord, AttendMemo, then id. Both text parameters
            // are declared with a length of 1000.
            string sql = "update hr_tr_EmpTrainNote set AttendRecord=?,AttendMemo=? where id=?";
            IDbDataParameter[] param = 
                {
                   
                    DbUtils.MakeVarCharInParam("@AttendRecord", attenrecord, 1000),
                    DbUtils.MakeVarCharInParam("@AttendMemo", attenmark, 1000),
                    DbUtils.MakeGuidInParam("@id", noteid)

                };

            Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand(sql, param);

        }

        /// <summary>
        /// 更新培训记录的考试ID
        /// </summary>
        /// <param name="activityid">活动ID</param>
        /// <param name="classid">课程ID</param>
        /// <param name="empid">员工ID</param>
        /// <param name="examclassid">考试ID</param>
        public static void SetEmpTrainNoteExamClassid(Guid activityid, Guid classid, Guid empid, Guid examclassid)
        {
            // Updates every note that matches the activity, class and employee, not just one.
            // UpdateExamPoint and UpdateExamCode below take an exam class ID as their key.
            string sql = "update hr_tr_emptrainnote set examclassid=? where activityid=? and classid=? and employeeid=?";
            IDbDataParameter[] param = 
            {
                DbUtils.MakeGuidInParam("@examclassid",examclassid),
                DbUtils.MakeGuidInParam("@activityid",activityid),
                DbUtils.MakeGuidInParam("@classid",classid),
                DbUtils.MakeGuidInParam("@employeeid",empid)                
            };
            DbUtils.RunScalarCommand(sql, param);
        }
        /// <summary>
        /// 设置考卷名称
        /// </summary>
        /// <param name="activityid"></param>
        /// <param name="classid"></param>
        /// <param name="empid"></param>
        /// <param name="examPaperName"></param>
        public static void SetEmpTrainNoteExamPaperName(Guid activityid,Guid classid,Guid empid,String examPaperName)
        {
            EmpTrainNoteDB.SetEmpTrainNoteExamPaperName(activityid, classid, empid, examPaperName);
        }
        /// <summary>
        /// 根据活动ID删除培训记录
        /// </summary>
        /// <param name="activityID"></param>
        public static void DeleteEmpTrainNoteByActivityID(Guid activityID)
        {
            EmpTrainNoteDB.DeleteEmpTrainNoteByActivityID(activityID);
        }
        /// <summary>
        /// 记录状态列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTrainNoteStatusList()
        {
            return EmpTrainNoteDB.GetTrainNoteStatusList();
        }
        /// <summary>
        /// 是否上传了培训协议
        /// </summary>
        /// <param name="noteid"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public static Boolean IsTrainNoteHasContract(Guid noteid, int flag)
        {
            return EmpTrainNoteDB.IsTrainClassHasContract(noteid, flag);
        }
        /// <summary>
        /// 多人课程添加课程综合查询记录
        /// </summary>
        /// <param name="empids"></param>
        /// <param name="classid"></param>
        /// <param name="trainType"></param>
        /// <param name="classType"></param>
        /// <param name="noteStatus"></param>
        public static void InsertTrainNote(ArrayList empids, Guid classid, Guid trainType, Guid classType, int noteStatus)
        {
            // An empty list inserts nothing. Each element is turned into a Guid through ToString,
            // so an element that is not a Guid string throws FormatException.
            for (int i = 0; i < empids.Count; i++)
            {
                EmpTrainNote note = new EmpTrainNote();
                // Each note gets a fresh ID because the parameterless constructor does not create
                // one. ActivityID, dates other than CreateDate, and the costs stay at their
                // defaults.
                note.ID = Guid.NewGuid();
                note.ClassID = classid;
                note.EmployeeID = new Guid(empids[i].ToString());
                // Date drops the time of day, so all notes inserted on one day share the same
                // CreateDate.
                note.CreateDate = DateTime.Now.Date;
                note.HasAttended = 0;
                note.TrainType = trainType;
                note.ClassType = classType;
                note.NoteStatus = noteStatus;
                note.IsPass = -1;
                // The same class is loaded again on every pass. Its certificate and contract flags
                // are copied into each note as they stand at that moment.
                TrainClass obj= new TrainClass(classid);
                note.HasCertificate = obj.HasCertificate;
                note.HasContract = obj.HasContract;
                // The note comes from the parameterless constructor, so this Save inserts a new
                // row. Each employee's note is saved by its own call.
                note.Save();
            }

        }
        /// <summary>
        /// 判断该员工是否已经记录了该课程产生的记录
        /// </summary>
        /// <param name="noteId">培训记录ID</param>
        /// <param name="empid">员工ID</param>
        /// <param name="classid">课程ID</param>
        /// <returns></returns>
        public static bool IsEmpHasClassNote(Guid noteId, Guid empid, Guid classid, DateTime classstratdate, DateTime classenddate)
        {
            return EmpTrainNoteDB.IsEmpHasClassNote(noteId,empid, classid, classstratdate, classenddate);
        }

        /// <summary>
        /// 批量修改费用，让后刷新主页面总费用
        /// </summary>
        /// <param name="cost">导入修改的费用</param>
        public static void UpdateNoteCost(String activityId,String classId, decimal cost)
        {
            EmpTrainNoteDB.UpdateNoteCost(activityId,classId,cost);
        }

        /// <summary>
        /// 批量更新课程综合查询记录的记录状态
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="noteStatus"></param>
        public static void UpdateNoteStatus(Guid activityId, int noteStatus)
        {
            EmpTrainNoteDB.UpdateNoteStatus(activityId, noteStatus);
        }
        /// <summary>
        /// 批量更新课程综合查询记录开结课时间
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="classId"></param>
        public static void UpdateStartAndEndDate(Guid activityId, Guid classId, DateTime start, DateTime end)
        {
            EmpTrainNoteDB.UpdateStartAndEndDateDB(activityId, classId, start, end);
        }
        /// <summary>
        /// 批量查询课程综合查询记录
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="classId"></param>
        public static DataTable GetList(String activityId, String classId)
        {
            return EmpTrainNoteDB.GetList(activityId, classId);
        }
        /// <summary>
        /// 获取课程类别表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTrainTypeList()
        {
            return EmpTrainNoteDB.GetTrainTypeList();
        }
        /// <summary>
        /// 获取课程性质表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetClassTypeList()
        {
            return EmpTrainNoteDB.GetClassTypeList();
        }
        /// <summary>
        /// 批量更新分数
        /// </summary>
        /// <param name="examClassID"></param>
        /// <param name="point"></param>
        public static void UpdateExamPoint(String examClassID, decimal point)
        {
            EmpTrainNoteDB.UpdateExamPoint(examClassID,point);
        }
        /// <summary>
        /// 批量更新考核等级
        /// </summary>
        /// <param name="examClassID"></param>
        /// <param name="code"></param>
        public static void UpdateExamCode(String examClassID, String code)
        {
            EmpTrainNoteDB.UpdateExamCode(examClassID, code);
        }
        /// <summary>
        /// 获取报表打印列表
        /// </summary>
        /// <param name="empid"></param>
        /// <returns></returns>
        public static DataTable GetPersonalTrainingNoteList(String empid)
        {
            // Column aliases come from HRResource.GetResource, so the result's column headers
            // follow the current UI language. Each segment ends with a comma, which lets the
            // language-specific block below be left out without breaking the select list.
            string sql = @"
						SELECT v_HR_EmpTrainNoteReport.Id,
						v_HR_EmpTrainNoteReport.EmployeeID,
						v_HR_EmpTrainNoteReport.ClassCategoryName AS [" + HRResource.GetResource("课程类型名称", "009004026808") + @"],v_HR_EmpTrainNoteReport.ClassCode AS [" + HRResource.GetResource("课程编号", "009004026809") + @"],v_HR_EmpTrainNoteReport.ClassName AS [" + HRResource.GetResource("课程名称", "009004026810") + @"],v_HR_EmpTrainNoteReport.NoteStatus AS [" + HRResource.GetResource("培训记录状态", "009004026811") + @"],v_HR_EmpTrainNoteReport.Mark AS [" + HRResource.GetResource("考试分数", "009004026812") + @"],v_HR_EmpTrainNoteReport.TrainCost AS [" + HRResource.GetResource("培训费用合计", "009004026813") + @"],v_HR_EmpTrainNoteReport.IsContract AS [" + HRResource.GetResource("是否有合同", "009004026814") + @"],";
            // Only exact lower-cased culture names match. Example: "zh-CHS" becomes "zh-chs" and
            // takes the first branch. "en-US" becomes "en-us", which matches no branch, so the
            // class-type and train-type columns are left out of the result.
            string language = HRResource.GetCultureInfo().Name.ToLower();
            if (language == "zh-chs")
            {
                sql += @"v_HR_EmpTrainNoteReport.ClassTypeName AS [" + HRResource.GetResource("课程性质", "009004026815") + @"],v_HR_EmpTrainNoteReport.TrainTypeName AS [" + HRResource.GetResource("培训类别", "009004026816") + @"],";
            }
            else if (language == "zh-cht")
            {
                sql += @"v_HR_EmpTrainNoteReport.ClassTypeName_CHT AS [" + HRResource.GetResource("课程性质", "009004026815") + @"],v_HR_EmpTrainNoteReport.TrainTypeName_CHT AS [" + HRResource.GetResource("培训类别", "009004026816") + @"],";
            }
            else if (language == "en")
            {
                sql += @"v_HR_EmpTrainNoteReport.ClassTypeName_EN AS [" + HRResource.GetResource("课程性质", "009004026815") + @"],v_HR_EmpTrainNoteReport.TrainTypeName_EN AS [" + HRResource.GetResource("培训类别", "009004026816") + @"],";
            }

            // The closing bracket of the last alias sits directly before FROM, which is valid SQL
            // without a space. The single ? is bound to the employee parameter.
            sql += @"v_HR_EmpTrainNoteReport.ClassHours AS [" + HRResource.GetResource("课时", "009004026817") + @"],v_HR_EmpTrainNoteReport.IsPass AS [" + HRResource.GetResource("是否通过", "009004026818") + @"],v_HR_EmpTrainNoteReport.ExamDescription AS [" + HRResource.GetResource("考分等级", "009004026819") + @"],v_HR_EmpTrainNoteReport.StartDate AS [" + HRResource.GetResource("实际开课时间", "009004026820") + @"],v_HR_EmpTrainNoteReport.EndDate AS [" + HRResource.GetResource("实际结课时间", "009004026821") + @"],v_HR_EmpTrainNoteReport.PlanStartDate AS [" + HRResource.GetResource("计划开课时间", "009004026822") + @"],v_HR_EmpTrainNoteReport.PlanEndDate AS [" + HRResource.GetResource("计划结课时间", "009004026823") + @"],v_HR_EmpTrainNoteReport.TeacherCode AS [" + HRResource.GetResource("讲师编号", "009004026824") + @"],v_HR_EmpTrainNoteReport.TeacherName AS [" + HRResource.GetResource("讲师姓名", "009004026825") + @"],v_HR_EmpTrainNoteReport.ChannelName AS [" + HRResource.GetResource("渠道名称", "009004026826") + @"],v_HR_EmpTrainNoteReport.ChannelTypeName AS [" + HRResource.GetResource("渠道类型", "009004026827") + @"],v_HR_EmpTrainNoteReport.trainplace AS [" + HRResource.GetResource("培训地点", "009004026828") + @"],v_HR_EmpTrainNoteReport.ActivityName AS [" + HRResource.GetResource("培训活动名称", "009004026829") + @"],v_HR_EmpTrainNoteReport.ActivityStatus AS [" + HRResource.GetResource("培训活动状态", "009004026830") + @"],v_HR_EmpTrainNoteReport.HasAttended AS [" + HRResource.GetResource("是否请假", "009004026831") + @"],v_HR_EmpTrainNoteReport.RequireTimes AS [" + HRResource.GetResource("应出勤次数", "009004026832") + @"],v_HR_EmpTrainNoteReport.RealTimes AS [" + HRResource.GetResource("实际出勤次数", "009004026833") + @"],v_HR_EmpTrainNoteReport.AttendanceRate AS [" + HRResource.GetResource("出勤率", "009004026834") + @"],v_HR_EmpTrainNoteReport.IsCertificate AS [" + HRResource.GetResource("是否有证书", "009004026835") + @"],v_HR_EmpTrainNoteReport.TeacherCost AS [" + HRResource.GetResource("讲师费用", "009004026836") + @"],v_HR_EmpTrainNoteReport.MaterialCost AS [" + HRResource.GetResource("教材费用", "009004026837") + @"],v_HR_EmpTrainNoteReport.PlaceCost AS [" + HRResource.GetResource("场地费用", "009004026838") + @"],v_HR_EmpTrainNoteReport.MachineCost AS [" + HRResource.GetResource("器材费用", "009004026839") + @"],v_HR_EmpTrainNoteReport.StationeryCost AS [" + HRResource.GetResource("文具費用", "009004026840") + @"],v_HR_EmpTrainNoteReport.BusinessCost AS [" + HRResource.GetResource("差旅费用", "009004026841") + @"],v_HR_EmpTrainNoteReport.EateryCost AS [" + HRResource.GetResource("食宿费用", "009004026842") + @"],v_HR_EmpTrainNoteReport.OtherCost AS [" + HRResource.GetResource("其他费用", "009004026843") + @"]FROM v_HR_EmpTrainNoteReport 
						WHERE v_HR_EmpTrainNoteReport.EM_ID=?";
            // A null empid is bound as an empty string, with a declared length of 50.
            IDbDataParameter[] param = 
            {
                DbUtils.MakeVarCharInParam("@EM_ID", empid == null ? string.Empty : empid, 50)
            };

            DataTable dt;
            // Runs under read-uncommitted isolation, so the report can include changes that other
            // transactions have not yet committed.
            Data.DbUtils.RunSelectCommand(sql, Data.Isolation.ReadUnCommitted, out dt, param);
            return dt;
        }
		#endregion
	}
}
