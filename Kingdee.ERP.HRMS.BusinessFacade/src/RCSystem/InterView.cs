/*
 * Loads, edits and saves interview records for recruitment and sends interview notices to the
 * people involved. Each `InterView` holds one record's columns in fields. It is filled from a
 * `DataRow`, either passed in or fetched by ID through `InterViewDB`, and `Save` writes the fields
 * back through `CopyTo`, inserting or updating. Static helpers wrap `InterViewDB` and
 * `InterViewDBUpdate` queries and turn their rows into `InterView` lists. The messaging helpers
 * collect receivers (the HR user, the unit principal and the interviewers) and pass them to
 * `Message`. `InterViewCollection` holds interviews loaded one by one from IDs in a reader or
 * table.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{/// <summary>
    /// 面试信息
    /// </summary>

    public class InterView
    {
        // cache for column values
        private DataRow _valueCache;
        /// <summary>
        /// Chooses insert or update in Save: true for the parameterless constructor, false once
        /// loaded from the database or a row, and cleared after the first insert.
        /// </summary>
        private bool _isNullInstance = true;
        /// <summary>
        /// Primary key of the record; CopyTo writes it to the "ID" column and DoDelete, CheckNames
        /// and the Status setter use it as the lookup key.
        /// </summary>
        private Guid _id;
        /// <summary>
        /// 管理单元
        /// </summary>
        public Guid OrgUnitID
        {
            get { return _OrgUnitID; }
            set { _OrgUnitID = value; }
        }
        /// <summary>
        /// 是否已删除
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }
        /// <summary>
        /// 候选人ID
        /// </summary>
        public Guid HRID
        {
            get { return _hrid; }
            set { _hrid = value; }
        }
        private Guid _applicantid;
        /// <summary>
        /// 人员编号
        /// </summary>
        public Guid ApplicantID
        {
            get { return _applicantid; }
            set { _applicantid = value; }
        }
        private Guid _positionid;
        /// <summary>
        /// 职位ID
        /// </summary>
        public Guid PositionID
        {
            get { return _positionid; }
            set { _positionid = value; }
        }
        private Guid _hrid;
        private Guid _OrgUnitID;
        /// <summary>
        /// 面试地点
        /// </summary>
        public string ViewPlace
        {
            get { return _viewplace; }
            set { _viewplace = value; }
        }
        private string _viewplace;
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile
        {
            // Read-only; Initialize sets it from the optional "Mobile" column, or to "" when the
            // row has no such column, and CopyTo never writes it back.
            get { return _mobile; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return _status; }
            // Setting 4 first calls InterViewDB.CanBeViewed with the current ID, so ID must
            // already be assigned; any other value is only stored. Initialize writes _status
            // directly, so loading a record never triggers this call.
            set 
            {
                if (value == 4)
                {
                    InterViewDB.CanBeViewed(this.ID.ToString());
                }
                _status = value; 
            }
        }
        private int _status;
        /// <summary>
        /// 记录初始化时间
        /// </summary>
        public DateTime StartDate
        {
            get { return _startdate; }
            set { _startdate = value; }
        }
        /// <summary>
        /// 实际面试时间
        /// </summary>
        public DateTime ViewTime
        {
            get { return _viewtime; }
            set { _viewtime = value; }
        }
        private DateTime _startdate;
        /// <summary>
        /// 记录关闭时间
        /// </summary>
        public DateTime CloseDate
        {
            get { return _closedate; }
            set { _closedate = value; }
        }
        /// <summary>
        /// 计划面试时间
        /// </summary>
        public DateTime ToPositionDate
        {
            get { return _topositiondate; }
            set { _topositiondate = value; }
        }
        private DateTime _viewtime;
        private DateTime _closedate;
        private DateTime _topositiondate;
        private string _applicantName;
        private string _positionName;
        private string _unitName;
        private string _sex;
        private string _email;
        private Guid _unitid;
        private int _age;
        private int _sourcetype;
        private Guid _activityid;
        private DateTime _applicantdate;
        private DateTime _hiredate;
        private int _identitytypecode;
        private int _personalcategory;
        private decimal _penscore;
        private decimal _interviewscore;
        private Guid _appraiseid;
        private string _comment;
        private string _mobile;

        /// <summary>
        /// Leaves every field at its default and _valueCache null, so the first Save goes to
        /// DoInsert.
        /// </summary>
        public InterView()
        {
            _isNullInstance = true;
        }
        /// <summary>
        /// Fetches the record by ID; Initialize(Guid) throws ArgumentNullException when no row
        /// matches.
        /// </summary>
        public InterView(Guid ID)
        {
            _isNullInstance = false;
            Initialize(ID);
        }
        /// <summary>
        /// Keeps the given row as the cache, so Save later writes the changes into this same row
        /// and saves the table it belongs to.
        /// </summary>
        public InterView(DataRow row)
        {
            _isNullInstance = false;
            _valueCache = row;
            Initialize(_valueCache);
        }
        private void Initialize(Guid ID)
        {
            // Expects at most one row for the ID; only the first row is used.
            DataTable dt = InterViewDB.Instance.GetEntityData(ID.ToString());
            if (dt.Rows.Count == 0)
            {
                // not found
                throw new ArgumentNullException();
            }
            else
            {
                // initialize our properties with database values
                _valueCache = dt.Rows[0];
                Initialize(_valueCache);
            }
        }
        private void Initialize(DataRow row)
        {
            // Every column read here without a Contains check must exist in the row's table,
            // because the DataRow string indexer throws ArgumentException for an unknown column.
            // Rows from other queries need all of these columns.
            this._id = DbUtils.GetGuidValue(row["ID"]);
            this._applicantid = DbUtils.GetGuidValue(row["ApplicantID"]);
            this._positionid = DbUtils.GetGuidValue(row["PositionID"]);
            this._hrid = DbUtils.GetGuidValue(row["HRID"]);
            this._OrgUnitID = DbUtils.GetGuidValue(row["OrgUnitID"]);
            this._status = DbUtils.GetInt32Value(row["Status"]);

            this._startdate = DbUtils.GetDateTimeValue(row["StartDate"]);
            this._viewtime = DbUtils.GetDateTimeValue(row["ViewTime"]);
            this._viewplace = DbUtils.GetStringValue(row["ViewPlace"]);
            this._closedate = DbUtils.GetDateTimeValue(row["CloseDate"]);
            this._topositiondate = DbUtils.GetDateTimeValue(row["ToPositionDate"]);
            this._applicantName = DbUtils.GetStringValue(row["ApplicantName"]);
            this._positionName = DbUtils.GetStringValue(row["PositionName"]);
            this._unitName = DbUtils.GetStringValue(row["UnitName"]);
            this._sex = DbUtils.GetStringValue(row["Sex"]);
            this._email = DbUtils.GetStringValue(row["Email"]);
            this._unitid = DbUtils.GetGuidValue(row["UnitID"]);
            this._age = DbUtils.GetInt32Value(row["Age"]);
            this._sourcetype = DbUtils.GetInt32Value(row["SourceType"]);
            this._activityid = DbUtils.GetGuidValue(row["ActivityID"]);
            this._applicantdate = DbUtils.GetDateTimeValue(row["ApplicantDate"]);
            this._hiredate = DbUtils.GetDateTimeValue(row["HireDate"]);
            this._identitytypecode = DbUtils.GetInt32Value(row["IdentityTypeCode"]);
            this._personalcategory = DbUtils.GetInt32Value(row["PersonalCategory"]);
            this._penscore = DbUtils.GetDecimalValue(row["PenScore"]);
            this._interviewscore = DbUtils.GetDecimalValue(row["InterviewScore"]);
            this._appraiseid = DbUtils.GetGuidValue(row["InterviewAppraise"]);
            this._comment = DbUtils.GetStringValue(row["synappraise"]);
            // FIsDelete and FEmploymentWorkflowStatus are optional; when a column is absent, the
            // field keeps its default (false, or the enum's zero value).
            if (row.Table.Columns.Contains("FIsDelete"))
            {
                this._isDeleted = DbUtils.GetBooleanValue(row["FIsDelete"]);
            }
            if (row.Table.Columns.Contains("FEmploymentWorkflowStatus"))
            {
                this._employmentWorkflowStatus = (EmploymentWorkflowStatus)DbUtils.GetInt32Value(row["FEmploymentWorkflowStatus"]);
            }
            // This line runs after the Contains check above and overwrites _isDeleted when the
            // column is present. DataRow column lookup ignores case when names differ only in case,
            // so "fisdelete" resolves to the same column as "FIsDelete". A row without that column
            // skips it.
            if (row.Table.Columns.Contains("fisdelete"))
                this._isDeleted = DbUtils.GetBooleanValue(row["fisdelete"],false);

            if (row.Table.Columns.Contains("Mobile"))
                this._mobile = DbUtils.GetStringValue(row["Mobile"]);    
            else
                this._mobile = "";  
        }

        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 应聘者姓名
        /// </summary>
        public string ApplicantName
        {
            get { return _applicantName; }
            set { _applicantName = value; }
        }
        /// <summary>
        /// 职位名称
        /// </summary>
        public string PositionName
        {
            get { return _positionName; }
            set { _positionName = value; }
        }
        /// <summary>
        /// 单元名称
        /// </summary>
        public string UnitName
        {
            get { return _unitName; }
            set { _unitName = value; }
        }
        /// <summary>
        /// 性别
        /// </summary>
        public string Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        /// <summary>
        /// 单元ID
        /// </summary>
        public Guid UnitId
        {
            get { return _unitid; }
            set { _unitid = value; }
        }
        /// <summary>
        /// 年龄
        /// </summary>
        public int Age
        {
            get { return _age; }
            set { _age = value; }
        }
        /// <summary>
        /// 来源类型
        /// </summary>
        public int SourceType
        {
            get { return _sourcetype; }
            set { _sourcetype = value; }
        }
        /// <summary>
        /// 面试官姓名
        /// </summary>
        public string CheckNames
        {
            // Runs a fresh query through InterViewProcess on every read; the value is not cached
            // on the instance.
            get { return InterViewProcess.GetCheckNames(_id.ToString()); }
        }
        /// <summary>
        /// 招聘活动ID
        /// </summary>
        public Guid ActivityID
        {
            get { return _activityid; }
            set { _activityid = value; }
        }
        /// <summary>
        /// 申请时间
        /// </summary>
        public DateTime ApplicantDate
        {
            get { return _applicantdate; }
            set { _applicantdate = value; }
        }
        /// <summary>
        /// 招聘入职时间
        /// </summary>
        public DateTime HireDate
        {
            get { return _hiredate; }
            set { _hiredate = value; }
        }
        /// <summary>
        /// 证件类型
        /// </summary>
        public int IdentityTypeCode
        {
            get { return _identitytypecode; }
            set { _identitytypecode = value; }
        }
        /// <summary>
        /// 人员类型
        /// </summary>
        public int PersonalCategory
        {
            get { return _personalcategory; }
            set { _personalcategory = value; }
        }
        /// <summary>
        /// 笔试成绩
        /// </summary>
        public decimal PenScore
        {
            get { return _penscore; }
            set { _penscore = value; }
        }
        /// <summary>
        /// 面试成绩
        /// </summary>
        public decimal InterviewScore
        {
            get { return _interviewscore; }
            set { _interviewscore = value; }
        }
        /// <summary>
        /// 面试评语ID
        /// </summary>
        public Guid AppraiseID
        {
            get { return _appraiseid; }
            set { _appraiseid = value; }
        }
        /// <summary>
        /// 评语
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        /// <summary>
        /// The choice between insert and update depends on the constructor used and any earlier
        /// insert, not on whether ID is set. An instance built with new InterView() inserts on its
        /// first Save, even after ID has been assigned.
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
        /// 人力资源入职管理工作流状态
        /// </summary>
        private EmploymentWorkflowStatus _employmentWorkflowStatus;
        public EmploymentWorkflowStatus EmploymentWorkflowStatus
        {
            get { return _employmentWorkflowStatus; }
            set { _employmentWorkflowStatus = value; }
        }

        /// <summary>
        /// 是否已删除
        /// </summary>
        private bool _isDeleted = false;
        /// <summary>
        /// Runs DoDelete inside a RunInTransaction, deleting by the current ID. The instance's
        /// fields, including _isDeleted, are not changed.
        /// </summary>
        public void Delete()
        {
            RunInTransaction t = new RunInTransaction();
            RunInTransactionDelegate d = new RunInTransactionDelegate(DoDelete);
            t.Run(d);
        }

        private void DoInsert()
        {
            // Builds the new row from the table schema InterViewDB.EmptyTable supplies, so the row
            // has the columns CopyTo writes to.
            DataTable t = InterViewDB.Instance.EmptyTable;

            DataRow row = t.NewRow();
            CopyTo(row);
            t.Rows.Add(row);

            // save the database
            InterViewDB.Instance.Save(t);
            // Keeping the inserted row and clearing the flag makes the next Save call DoUpdate on
            // this row instead of inserting a second record.
            _valueCache = row;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // Overwrites only the columns CopyTo sets, so joined display columns such as
            // ApplicantName stay as they were loaded. The whole table that owns the cached row is
            // passed to Save.
            CopyTo(_valueCache);
            InterViewDB.Instance.Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            // delete it from database, delete the interview with given ID
            InterViewDB.Instance.Delete(this.ID.ToString());
        }

        /// <summary>
        /// Writes 20 columns from the properties. ApplicantName, PositionName, UnitName, Sex,
        /// Email, UnitId, Age, SourceType, IdentityTypeCode, PersonalCategory and Mobile are not
        /// written back.
        /// </summary>
        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            row["ID"] = DbUtils.GetNullValue(this.ID);
            row["ApplicantID"] = DbUtils.GetNullValue(this.ApplicantID);
            row["PositionID"] = DbUtils.GetNullValue(this.PositionID);
            row["HRID"] = DbUtils.GetNullValue(this.HRID);
            row["OrgUnitID"] = DbUtils.GetNullValue(this.OrgUnitID);
            row["ViewPlace"] = DbUtils.GetNullValue(this.ViewPlace);
            row["ViewTime"] = DbUtils.GetNullValue(this.ViewTime);
            row["Status"] = DbUtils.GetNullValue(this.Status);
            row["StartDate"] = DbUtils.GetNullValue(this.StartDate);
            row["CloseDate"] = DbUtils.GetNullValue(this.CloseDate);
            row["ToPositionDate"] = DbUtils.GetNullValue(this.ToPositionDate);
            row["ActivityID"] = DbUtils.GetNullValue(this.ActivityID);
            row["ApplicantDate"] = DbUtils.GetNullValue(this.ApplicantDate);
            row["HireDate"] = DbUtils.GetNullValue(this.HireDate);
            row["penscore"] = DbUtils.GetNullValue(this.PenScore);
            row["interviewscore"] = DbUtils.GetNullValue(this.InterviewScore);
            row["synappraise"] = DbUtils.GetNullValue(this.Comment);
            row["InterviewAppraise"] = DbUtils.GetNullValue(this.AppraiseID);
            row["FEmploymentWorkflowStatus"] = DbUtils.GetNullValue(this.EmploymentWorkflowStatus);
            // The column name is written "Fisdelete" here; DataRow name lookup falls back to a
            // case-insensitive match, so it reaches the same column that Initialize reads as
            // FIsDelete or fisdelete.
            row["Fisdelete"] = DbUtils.GetNullValue(this._isDeleted);
        }
        /// <summary>
        /// Wraps each returned row in an InterView that shares the result table, so a later Save on
        /// any item passes that whole table to InterViewDB.Save.
        /// </summary>
        public static ArrayList GetList(string[] codes, int status, string condition, string sort)
        {
            DataTable dt = InterViewDB.GetList(codes, status, condition, sort);
            ArrayList list = new ArrayList(dt.Rows.Count);
            foreach (DataRow row in dt.Rows)
            {
                InterView value = new InterView(row);
                list.Add(value);
            }
            return list;
        }

        /// <summary>
        /// Runs the same query as GetList with these arguments but returns the raw table without
        /// wrapping its rows.
        /// </summary>
        public static DataTable GetTableList(string[] codes, int status, string condition, string sort)
        {
            return InterViewDB.GetList(codes, status, condition, sort);
        }

        #region 保存笔试成绩

        /// <summary>
        /// 保存笔试成绩
        /// </summary>
        /// <param name="ids">编号</param>
        /// <param name="scores">得分</param>
        public static void SavePenScore(string[] ids, string[] scores)
        {
            // ids and scores go to the update object as given; pairing them is left to
            // InterViewDBUpdate.SavePenScore.
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.SavePenScore(ids, scores);
            update.Dispose();
        }
        #endregion

        #region 获取通过笔试的人员
        public static ArrayList GetPassedList()
        {
            DataTable dt = InterViewDB.GetPassedList();
            ArrayList list = new ArrayList(dt.Rows.Count);
            foreach (DataRow row in dt.Rows)
            {
                InterView value = new InterView(row);
                list.Add(value);
            }
            return list;
        }
        #endregion

        #region 获取面试通知列表
        public static DataTable GetToBeHireApplicant(string condition, string sort, string rangs)
        {
            return InterViewDB.GetToBeHireApplicant(condition, sort, rangs);
        }
        #endregion

        #region 获取面试通知
        public static Guid GetInterViewId(Guid applicantId, Guid positionId)
        {
            return InterViewDB.GetInterViewId(applicantId, positionId);
        }
        #endregion
        #region 列表
        public static ArrayList GetList(string[] codes)
        {
            DataTable dt = InterViewDB.GetList(codes);
            ArrayList list = new ArrayList(dt.Rows.Count);
            foreach (DataRow row in dt.Rows)
            {
                InterView value = new InterView(row);
                list.Add(value);
            }

            return list;
        }
        public static ArrayList GetList(string id)
        {
            DataTable dt = InterViewDB.GetList(id);
            ArrayList list = new ArrayList(dt.Rows.Count);
            foreach (DataRow row in dt.Rows)
            {
                InterView value = new InterView(row);
                list.Add(value);
            }

            return list;
        }
        /// <summary>
        #endregion
        /// 进行复试需要，根据进行复试的面试对象复制一条记录出来，其中statusOfbeCopyInterview不等于负数，则
        /// 给beCopyInterviewID对应的面试记录设置状态，statusOfNewCopy不等于负数，则
        /// 给返回的新面试记录设置状态,IsSaveNewInterviewToDB==true则保存到数据库中
        /// </summary>
        /// <param name="beCopyInterviewID"></param>
        /// <param name="statusOfbeCopyInterview">给beCopyInterviewID对应的面试记录设置状态（数据库状态）</param>
        /// <param name="statusOfNewCopy">给返回的新面试记录设置状态（界面查询状态）</param>
        /// <param name="IsSaveNewInterviewToDB"></param>
        /// <returns></returns>
        public static object CopyRecordAndSetStatus(Guid beCopyInterviewID, int statusOfbeCopyInterview, int statusOfNewCopy, bool IsSaveNewInterviewToDB)
        {
            object objCopyOfbeCopyInterview = null;//被复制的面试记录新复制的记录

            // Both statuses must be zero or more and the ID non-empty, otherwise an exception with
            // a localized message is thrown. The "not negative" conditions in the summary are
            // therefore always met by the time the copy is made.
            if (beCopyInterviewID == Guid.Empty || statusOfbeCopyInterview < 0 || statusOfNewCopy < 0)
            {
                throw new Exception("CopyRecordAndSetStatus():" + HRResource.GetResource("参数错误！", "009004027186"));
            }

            if (beCopyInterviewID != Guid.Empty)
            {
                // Loading by ID throws ArgumentNullException when the record does not exist, so
                // the null checks below always pass for a loaded record.
                InterView view = new InterView(beCopyInterviewID);

                if (view != null)
                {
                    objCopyOfbeCopyInterview = GetCopyRecord(view);

                    if (objCopyOfbeCopyInterview != null)
                    {
                        InterView newCopy = (InterView)objCopyOfbeCopyInterview;
                        // Goes through the Status setter, so a value of 4 calls CanBeViewed with
                        // the copy's new ID before the copy is saved.
                        newCopy.Status = statusOfNewCopy;
                        if (IsSaveNewInterviewToDB)
                        {
                            newCopy.Save();
                        }
                    }

                    // The original is updated after the copy has been handled. Example:
                    // statusOfbeCopyInterview 3 and statusOfNewCopy 1 with saving on: a new record
                    // with status 1 is inserted, then the original is saved with status 3.
                    view.Status = statusOfbeCopyInterview;
                    view.Save();
                }
            }
            return objCopyOfbeCopyInterview;
        }

        public static bool CheckRecommand(Guid applicantId, Guid orgUnitId, Guid positionId)
        {
            return InterViewDB.CheckRecommand(applicantId, orgUnitId, positionId);
        }

        /// <summary>
        /// 返回正在处理数据库记录的实例，若其定义主键一样，就相当于面试记录
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public static object GetCopyRecord(InterView view)
        {
            // Returns null for a null input; otherwise a new unsaved instance built with the
            // parameterless constructor, so its first Save inserts.
            InterView temp = null;
            if (view != null)
            {
                temp = new InterView();
                // Gets a fresh ID so the copy is a separate record; scores, comment, appraise ID,
                // workflow status, delete flag and display names are not copied.
                temp.ID = Guid.NewGuid();
                temp.ApplicantID = view.ApplicantID;
                temp.ActivityID = view.ActivityID;
                temp.PositionID = view.PositionID;
                temp.OrgUnitID = view.OrgUnitID;
                temp.StartDate = view.StartDate;
                temp.CloseDate = view.CloseDate;
                // Copies through the Status setter, so a source status of 4 calls CanBeViewed with
                // the new ID here as well.
                temp.Status = view.Status;
                temp.HRID = view.HRID;
                temp.ViewPlace = view.ViewPlace;
                temp.ViewTime = view.ViewTime;
                temp.ApplicantDate = view.ApplicantDate;
            }
            return temp;
        }

        public static string GetInterviewHRID(string viewID)
        {
            string HRID = InterViewDB.GetInterviewHRID(viewID);
            return HRID;
        }
        /// <summary>
        /// 传入面试记录ID，得到该面试的职位负责人ID
        /// </summary>
        /// <param name="viewID"></param>
        /// <returns></returns>
        public static Guid GetUnitPrincipalIdByPositionID(string viewID)
        {
            // viewID must parse as a GUID (FormatException otherwise) and name an existing record
            // (ArgumentNullException otherwise).
            InterView interview = new InterView(new Guid(viewID));
            // Looks up the unit by the record's UnitId field.
            OrganizationalUnit Unit = OrganizationalUnit.GetOrganizationalUnit(interview.UnitId);
            // Returns Guid.Empty when the unit has no principals, which is what the callers test
            // before adding the principal as a receiver.
            if (Unit.Principals.Count == 0)
            {
                return Guid.Empty;
            }
            // Takes the first user of the unit's Principal.
            Guid[] userIDs = Unit.Principal.userIDs;
            return userIDs[0];
        }

        /// <summary>
        /// 传入面试记录ID，得到该面试的组织单元负责人ID
        /// </summary>
        /// <param name="viewID"></param>
        /// <returns></returns>
        public static Guid GetUnitPrincipalIdByOrgUnitID(string viewID)
        {
            InterView interview = new InterView(new Guid(viewID));
            // Uses OrgUnitID rather than UnitId, and reads the first principal user without the
            // empty-principal check made in GetUnitPrincipalIdByPositionID.
            OrganizationalUnit Unit = OrganizationalUnit.GetOrganizationalUnit(interview.OrgUnitID);
            Guid[] userIDs = Unit.Principal.userIDs;
            return userIDs[0];
        }

        /// <summary>
        /// 发送通知消息
        /// </summary>
        /// <param name="interviewID">面试ID</param>
        /// <param name="sendToHR">是否发送给HR，一道复试（判断限行）时在方法内部发送给HR，唯一的决定条件</param>
        /// <param name="senderIsSystemUser">是否以系统用户发送，取消面试通知时以系统用户发送</param>
        /// <param name="SenderID">senderIsSystemUser==false时指明发送者（用户）ID</param>
        public static void SendMsgToAllReceiver(Guid interviewID, bool sendToHR, bool senderIsSystemUser, string title, string msgBody, Guid SenderID)
        {

            // Receivers are added in order: HR, position principal, then each interviewer;
            // duplicates are not removed.
            ArrayList arrayList = new ArrayList();
            //================发送给招聘员（HR）=====================
            string HRID;
            Guid guidHRID;
            if (sendToHR)
            {
                HRID = GetInterviewHRID(interviewID.ToString());

                // A GUID in text form is 36 characters, so an HRID string of 10 characters or
                // fewer is treated as no HR user and skipped.
                if (HRID.Length > 10)
                {
                    guidHRID = new Guid(HRID);
                    arrayList.Add(guidHRID);
                }
            }
            // Added even when sendToHR is false; an empty result means the unit has no principal.
            Guid positionPrincipalID = GetUnitPrincipalIdByPositionID(interviewID.ToString());
            if (positionPrincipalID != Guid.Empty)
            {
                arrayList.Add(positionPrincipalID);
            }
            // One row per interview process step; each non-empty Interviewer becomes a receiver.
            DataTable dt = InterViewProcess.GetTableList(interviewID.ToString());
            Guid guidInviewer;
            foreach (DataRow dr in dt.Rows)
            {
                guidInviewer = (Guid)dr["Interviewer"];
                if (guidInviewer != Guid.Empty)
                {
                    arrayList.Add(guidInviewer);
                }
            }
            // When sending as the system user, the SenderID argument is ignored and replaced.
            if (senderIsSystemUser)
            {
                SenderID = User.SystemUser.ID;
            }
            Message.SendMessages(arrayList, SenderID,
                title,
                msgBody);
        }
        public static void sendMessageToNextInterviewer(string viewID, int sequence,int viewStatus)
        {
            DataTable currentUserInterviewers = InterViewProcess.GetTableList(viewID);
            // Only steps whose Sequence is greater than the given one are notified. Example: with
            // sequence 2 and steps numbered 1 to 4, rows 3 and 4 each get their own cancellation
            // message.
            string condition = "Sequence > " + Convert.ToString(sequence);
            DataRow[] laterInterviewers = currentUserInterviewers.Select(condition);
            if (laterInterviewers.Length > 0)
            {
                string title = HRResource.GetResource("取消面试安排的通知！","009004027187");
                string msgBody;
                Guid nextInterviewUser;
                string processInfor;
                ArrayList msgReceiver;
                foreach (DataRow tempRow in laterInterviewers)
                {
                    // The body is rebuilt for each later step, so each message describes only its
                    // own process step.
                    msgBody = "";
                    msgBody += "<br><br>" + HRResource.GetResource("请注意下面的面试已经取消！", "009004027188") + "<br><br>";
                    // The process row's ID is the key for both the notice text and that step's
                    // receiver list.
                    nextInterviewUser = (Guid)tempRow["ID"];
                    processInfor = InterViewProcess.GetProcessInforForSendNotice(nextInterviewUser);
                    msgBody += processInfor;
                    msgReceiver = new ArrayList();
                    // The receiver list comes from the process step; the position principal is
                    // then appended to it.
                    msgReceiver = InterViewProcess.GetReceiverListByProcessID(nextInterviewUser);
                    // The principal lookup sits inside the loop, so the interview and its unit are
                    // loaded again for each later step.
                    Guid principalID = GetUnitPrincipalIdByPositionID(viewID);
                    if (principalID != Guid.Empty)
                    {
                        msgReceiver.Add(principalID);
                    }
                    // Always sent as the system user; the viewStatus argument is not used in this
                    // method.
                    Message.SendMessages(msgReceiver, User.SystemUser.ID,
                        title, msgBody);
                }
            }
        }
        /// <summary>
        ///发送给HR和职位协助人（Principal）消息 
        /// </summary>
        /// <param name="viewID">面试ID</param>
        public static void sendMessageToHrAndPrincipal(string viewID,int sequence,Guid senderID,string title,string msgBody,bool sendToProcessInterviewer)
        {
            ArrayList receivers = new ArrayList();
            string HRID = GetInterviewHRID(viewID);
            // Same length test as SendMsgToAllReceiver: an HRID string of 10 characters or fewer
            // adds no HR receiver.
            if (HRID.Length > 10)
            {
                Guid guidHRID = new Guid(HRID);
                receivers.Add(guidHRID);
            }
            Guid principalID = GetUnitPrincipalIdByPositionID(viewID);
            if (principalID != Guid.Empty)
            {
                receivers.Add(principalID);
            }
            if (sendToProcessInterviewer)
            {
                // When asked, the interviewer of the step at the given sequence is added if that
                // step has one.
                InterViewProcess processInfor = InterViewProcess.GetInterViewProcess(viewID, sequence);
                if (processInfor.Interviewer != Guid.Empty)
                {
                    receivers.Add(processInfor.Interviewer);
                }
            }
            Message.SendMessages(receivers, senderID,title, msgBody);
        }
        public static void UpdateHRID(string id, string HRID)
        {
            InterViewDB.UpdateHRID(id, HRID);
        }
        /// <summary>
        /// 进行另一复试时需要设置当前复试的状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        public static void UpdateStatus(string id, int status)
        {
            InterViewDB.UpdateStatus(id, status);
        }
        public static void UpdateStatus(string id, int status, DateTime interviewTime)
        {
            InterViewDB.UpdateStatus(id, status, interviewTime);
        }
        //只有当前的status等於oldStatus才更新
        public static void UpdateStatus(string id, int status, int oldStatus)
        {
            // t is declared outside try so finally can dispose it even when the constructor or Run
            // throws.
            RunInTransaction t = null;
            try
            {
                t = new RunInTransaction();
                RunInTransactionWithParamsDelegate d = new RunInTransactionWithParamsDelegate(UpdateStatusEx);
                // The argument order id, status, oldStatus must match the indexes UpdateStatusEx
                // reads.
                t.Run(d,new object[] {id,status,oldStatus});
            }
            finally
            {
                if (t != null) t.Dispose();
            }
        }

        public static void UpdateStatusEx(params object[] list)
        {
            // Expects exactly a string-convertible id, then two boxed ints; any other types fail
            // at the casts.
            InterViewDB.UpdateStatus(list[0].ToString(), (int)list[1], (int)list[2]);
        }
        public static bool HaveNeedViewPersons()
        {
            return InterViewDB.HaveNeedViewPersons();
        }
        public static bool IsApplicantViewed(string applicantId)
        {
            return InterViewDB.IsApplicantViewed(applicantId);
        }
        /// <summary>
        /// 转入员工档案库
        /// </summary>
        /// <param name="account">帐号</param>
        /// <param name="pwdByte">密码</param>
        public void ExportToEmployee(string account, byte[] pwdByte)
        {
            // The DB call returns the new user's ID, which becomes the receiver of the welcome
            // message.
            Guid userId = InterViewDB.ExportToEmployee(account, pwdByte, this._id, this._positionid, this.ApplicantID);
            //发送消息
            string reTitle = HRResource.GetResource("新员工入职指南", "009004027114");
            // Built from localized resource strings and includes a link to the new-employee guide
            // page.
            string reMsg = HRResource.GetResource("本公司欢迎您的到来！", "009004027184") + "<br>" + HRResource.GetResource("点击查看可以进入新员式入职指南，那里有关于本企业的一些基本情况、制度、规范，可以助您尽快进入角色。", "009004027185") + "<br><a href='../HumanManage/ViewGuide.aspx'>" + HRResource.GetResource("查看", "009004025669") + "</a>";
            Message.SendMessageForSingle(userId, User.SystemUser.ID, reTitle, reMsg);
        }
        public static int IsApplicantedPosition(string applicantId, string positionId)
        {
            return InterViewDB.IsApplicantedPosition(applicantId, positionId);
        }
        /// <summary>
        /// Passes the applicant, position, activity and apply date on to InterViewDBUpdate, then
        /// disposes the update object.
        /// </summary>
        public static void InterviewUpdate(Guid applicantid, Guid positionid, string activityid, DateTime applydate)
        {
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.InterviewUpdate(applicantid, positionid, activityid, applydate);
            update.Dispose();
        }
        /// <summary>
        /// 转出人才库时删除
        /// </summary>
        /// <param name="applicantid"></param>
        /// <param name="positionid"></param>
        public static void InterviewDelete(Guid applicantid, Guid positionid)
        {
            // Removes the record for this applicant and position through InterViewDBUpdate, then
            // disposes it.
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.InterviewDelete(applicantid, positionid);
            update.Dispose();
        }

        /// <summary>
        /// 除面试不参加（状态为0），其它所有情况都返回TRUE
        /// </summary>
        /// <param name="applicantid"></param>
        /// <param name="positionid"></param>
        /// <returns></returns>
        public static bool IsHasOperation(string applicantid, string positionid)
        {
            string sql;
            bool isBool = false;
            DbInfo db = new DbInfo();
            DataTable table;
            // Both IDs are parsed as GUIDs first, so a malformed value throws FormatException
            // before any query runs. Example: one row with status 0 and one with status 2 gives
            // true; only status 0 rows gives false.
            sql = "select * from rec_interview where applicantid='" + ToGuidText(applicantid) + "' and positionid='" + ToGuidText(positionid) + "' and status !='0'";

            db.RunSelectCommand(sql, out table);
            if (table.Rows.Count > 0)
            {
                isBool = true;
            }
            return isBool;
        }
        /// <summary>
        /// Parses and re-formats the value, giving the standard hyphenated lowercase GUID text;
        /// non-GUID input throws.
        /// </summary>
        private static string ToGuidText(string value)
        {
            return new Guid(value).ToString();
        }
        /// <summary>
        /// 是否已转为正式员工
        /// </summary>
        /// <param name="appId"></param>
        /// <returns></returns>
        public static string GetAppIdentity(string appId)
        {
            return InterViewDB.GetAppIdentity(appId);
        }
        public static void SaveHireType()
        {

        }
        public static void SaveScore(Guid appId, Guid activityId, Guid posId, string penScore, string interviewScore)
        {
            // The scores are passed on as strings; parsing them is left to
            // InterViewDBUpdate.SaveScore.
            InterViewDBUpdate update = new InterViewDBUpdate();
            update.SaveScore(appId, activityId, posId, penScore, interviewScore);
            update.Dispose();
        }

        /// <summary>
        /// Processes each ID independently: a failure is recorded and the loop continues. Example:
        /// with three IDs of which one is not a GUID, the result is 2 and errorMsg holds that one
        /// exception message. Messages from several failures are appended with no separator.
        /// </summary>
        public static int NotDisplayInterView(string[] args,out string errorMsg)
        {            
            int successCount = 0;

            InterViewDBUpdate update = new InterViewDBUpdate();
            System.Text.StringBuilder sErrorMsg = new System.Text.StringBuilder();
            foreach (string tempID in args)
            {
                try
                {
                    update.DoNotDisplayInterview(new Guid(tempID));
                    successCount++;
                }
                catch (Exception e)
                {
                    sErrorMsg.Append(e.Message);
                }
            }
            errorMsg = sErrorMsg.ToString();
            return successCount;
        }

    }
    /// <summary>
    /// Each interview is loaded separately by ID through the InterView(Guid) constructor, so
    /// building the collection runs one lookup per ID. A missing record throws
    /// ArgumentNullException.
    /// </summary>
    public class InterViewCollection : ICollection
    {
        //collection容器
        ArrayList _arrayList;

        /// <summary>
        /// 构造函数，使用数据集构造集合
        /// </summary>
        /// <param name="datareader">数据集</param>
        public InterViewCollection(IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }

            _arrayList = new ArrayList();
            // Column 0 of every reader row must be a GUID. The reader is closed after the loop has
            // read all rows.
            while (datareader.Read())
            {
                //构造
                Guid id = datareader.GetGuid(0);

                //插入集合
                this.Add(new InterView(id));
            }
            //关闭datareader
            datareader.Close();
        }

        /// <summary>
        /// （空）构造函数
        /// </summary>
        public InterViewCollection()
        {
            _arrayList = new ArrayList();
        }

        /// <summary>
        /// 构造函数，使用数据表构造集合
        /// </summary>
        /// <param name="dataTable">数据表</param>
        public InterViewCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            // Column 0 of each row is cast to Guid, so a DBNull or non-GUID value throws
            // InvalidCastException.
            _arrayList = new ArrayList(dataTable.Rows.Count);

            //遍历构造
            foreach (DataRow row in dataTable.Rows)
            {
                //构造
                Guid id = (Guid)row[0];

                //插入集合
                this.Add(new InterView(id));
            }
        }

        /// <summary>
        /// 获取元素个数
        /// </summary>
        public int Count
        {
            get { return _arrayList.Count; }
        }

        public bool IsSynchronized
        {
            get { return _arrayList.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return _arrayList.SyncRoot; }
        }

        public void CopyTo(Array array, int index)
        {
            _arrayList.CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return _arrayList.GetEnumerator();
        }

        /// <summary>
        /// 访问指定下标元素
        /// </summary>
        public InterView this[int index]
        {
            // Casts the stored item, which only Add puts in, so every item is an InterView.
            get { return (InterView)_arrayList[index]; }
        }

        /// <summary>
        /// 添加元素
        /// </summary>
        public int Add(InterView item)
        {
            return _arrayList.Add(item);
        }

        /// <summary>
        /// 删除指定下标的元素
        /// </summary>
        public void RemoveAt(int index)
        {
            _arrayList.RemoveAt(index);
        }

        /// <summary>
        /// 删除指定元素
        /// </summary>
        public void Remove(InterView item)
        {
            _arrayList.Remove(item);
        }
    }
}
