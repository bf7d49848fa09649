/*
 * Maps one row of the HRMS_TRN_TrainActivity table to a training-activity object and saves it back
 * through TrainActivityDB. An instance can start empty, in which case a later Save inserts it. It
 * can also be loaded by ID, which fetches the row, or built from a caller's DataRow. Both loading
 * paths fill the fields through Initialize(DataRow) and keep that row in _valueCache, which
 * DoUpdate writes back into. Delete and the status transitions run inside RunInTransaction, so the
 * activity row and the enrolment-note updates commit together. The static members are thin
 * pass-throughs to TrainActivityDB, ClassChannel and ClassTeacher, plus helpers that pick the
 * first class, channel or teacher of an activity.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// Table HRMS_TRN_TrainActivity
    /// </summary>
    [Serializable]
    public class TrainActivity
    {
        /// <summary>
        /// 列缓存，辅助提高对象初始化的效率
        /// </summary>
        [NonSerialized]
        private DataRow _valueCache;

        /// <summary>
        /// True only while the object has no backing row. Save reads it to choose insert over
        /// update, and DoInsert clears it after the first successful insert.
        /// </summary>
        private bool _isNullInstance;

        private System.Guid _id;
        private System.Guid _unitid;
        private string _code;
        private string _name;
        private int _runstatus;
        private decimal _budget;
        private System.DateTime _approvedate;
        private System.DateTime _startdate;
        private System.DateTime _enddate;
        private System.DateTime _createdate;
        private System.DateTime _apprivaldate;
        private string _apprivalCode;
        private string _executeCode;

        private string _customspan;
        private string _content;
        private System.Guid _principal;
        private System.Guid _approver;

        [NonSerialized]
        private string _sObjectName = "TrainActivity";

        /// <summary>
        /// 构造培训项目空实例
        /// </summary>
        public TrainActivity()
        {
            // No row is loaded, so every field keeps its default (Guid.Empty, null, 0,
            // DateTime.MinValue) until the caller sets properties before calling Save.
            _isNullInstance = true;
        }

        /// <summary>
        /// 构造培训项目对象
        /// </summary>
        /// <param name="ID">培训项目标识</param>
        public TrainActivity(System.Guid ID)
        {
            _isNullInstance = false;

            Initialize(ID);
        }

        public TrainActivity(DataRow row)
        {
            _isNullInstance = false;

            // The caller's row is kept, not copied, so later saves write into that same row and
            // save the whole table it belongs to.
            _valueCache = row;

            Initialize(_valueCache);
        }

        /// <summary>
        /// 初始化培训项目对象
        /// </summary>
        /// <param name="ID">培训项目标识</param>
        private void Initialize(System.Guid ID)
        {
            // GetEntityData looks the row up by the ID's string form; only the first returned row
            // is used.
            DataTable dataTable = ((BaseDB)TrainActivityDB.Instance).GetEntityData(ID.ToString());
            // A missing ID raises ArgumentNullException rather than producing an empty instance.
            if (dataTable.Rows.Count == 0)
                throw new ArgumentNullException();

            _valueCache = dataTable.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// Reads every column by name through DbUtils converters. A column missing from the row's
        /// table makes the indexer throw, so a DataRow given to the constructor must carry all
        /// seventeen columns.
        /// </summary>
        private void Initialize(DataRow row)
        {
            _id = DbUtils.GetGuidValue(row["ID"]);
            _unitid = DbUtils.GetGuidValue(row["UnitID"]);
            _name = DbUtils.GetStringValue(row["Name"]);
            _code = DbUtils.GetStringValue(row["Code"]);
            _runstatus = DbUtils.GetInt32Value(row["RunStatus"]);
            _budget = DbUtils.GetDecimalValue(row["Budget"]);
            _approvedate = DbUtils.GetDateTimeValue(row["ApproveDate"]);
            _startdate = DbUtils.GetDateTimeValue(row["StartDate"]);
            _enddate = DbUtils.GetDateTimeValue(row["EndDate"]);
            _apprivaldate = DbUtils.GetDateTimeValue(row["ApprivalDate"]);
            _apprivalCode = DbUtils.GetStringValue(row["ApprivalCode"]);
            _executeCode = DbUtils.GetStringValue(row["ExecuteCode"]);
            _createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
            _customspan = DbUtils.GetStringValue(row["CustomSpan"]);
            _content = DbUtils.GetStringValue(row["Content"]);
            _approver = DbUtils.GetGuidValue(row["Approver"]);
            _principal = DbUtils.GetGuidValue(row["Principal"]);
        }

        /// <summary>
        /// 标识属性
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 用于标识实体的名称
        /// </summary>
        public String ObjectName
        {
            get
            {
                // Because _sObjectName is NonSerialized and field initializers do not run on
                // deserialization, a deserialized instance returns null here.
                return _sObjectName;
            }
        }

        /// <summary>
        /// 单位属性
        /// </summary>
        public Guid UnitID
        {
            get { return _unitid; }
            set { _unitid = value; }
        }

        /// <summary>
        /// 编码属性
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// 名称属性
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 活动状态（RunStatus 的取值：0 未提交，1 审批中，2 审批通过，3 审批未通过，4 活动开始，5 活动结束，6 反审核退回）
        /// </summary>
        public enum RunStatusEnum
        {
            /// <summary>
            /// There is no member for 4; DoActivityStartUpdateNote writes the raw value 4 into
            /// RunStatus.
            /// </summary>
            UnExecuted = 0,
            Executing = 1,
            Executed = 2,
            ExecutedReject = 3,
            Ended = 5,
            RunBack = 6
        }

        /// <summary>
        /// 活动状态属性
        /// </summary>
        public int RunStatus
        {
            // Stored as a plain int, so values outside RunStatusEnum are accepted without any
            // check.
            get { return _runstatus; }
            set { _runstatus = value; }
        }

        /// <summary>
        /// Budget属性
        /// </summary>
        public decimal Budget
        {
            get { return _budget; }
            set { _budget = value; }
        }

        /// <summary>
        /// ApproveDate属性
        /// </summary>
        public DateTime ApproveDate
        {
            get { return _approvedate; }
            set { _approvedate = value; }
        }

        /// <summary>
        /// StartDate属性
        /// </summary>
        public DateTime StartDate
        {
            get { return _startdate; }
            set { _startdate = value; }
        }

        /// <summary>
        /// EndDate属性
        /// </summary>
        public DateTime EndDate
        {
            get { return _enddate; }
            set { _enddate = value; }
        }

        /// <summary>
        /// ApprivalDate属性
        /// </summary>
        public DateTime ApprivalDate
        {
            get { return _apprivaldate; }
            set { _apprivaldate = value; }
        }

        /// <summary>
        /// ApprivalCode属性
        /// </summary>
        public string ApprivalCode
        {
            get { return _apprivalCode; }
            set { _apprivalCode = value; }
        }

        /// <summary>
        /// ExecuteCode属性
        /// </summary>
        public string ExecuteCode
        {
            get { return _executeCode; }
            set { _executeCode = value; }
        }

        /// <summary>
        /// CreateDate属性
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }

        /// <summary>
        /// CustomSpan属性
        /// </summary>
        public string CustomSpan
        {
            get { return _customspan; }
            set { _customspan = value; }
        }

        /// <summary>
        /// Content属性
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Approver属性
        /// </summary>
        public System.Guid Approver
        {
            get { return _approver; }
            set { _approver = value; }
        }

        /// <summary>
        /// Principal属性
        /// </summary>
        public System.Guid Principal
        {
            get { return _principal; }
            set { _principal = value; }
        }
        #region 公共方法

        public void Save()
        {
            // An instance from the parameterless constructor inserts once. After that, or when it
            // was loaded by ID or row, Save updates the cached row. Unlike Delete, Save does not
            // run inside RunInTransaction.
            if (_isNullInstance)
                DoInsert();
            else
                DoUpdate();
        }

        public void Delete()
        {
            // The delete by ID runs inside a RunInTransaction scope through the DoDelete delegate.
            RunInTransaction transactionScope = new RunInTransaction();
            RunInTransactionDelegate transactionDele = new RunInTransactionDelegate(DoDelete);
            transactionScope.Run(transactionDele);
        }

        private void DoInsert()
        {
            // EmptyTable supplies a table with the entity's schema, so the new row has every
            // column that CopyTo writes.
            DataTable dataTable = ((BaseDB)TrainActivityDB.Instance).EmptyTable;
            DataRow row = dataTable.NewRow();
            CopyTo(row);
            dataTable.Rows.Add(row);

            ((BaseDB)TrainActivityDB.Instance).Save(dataTable);
            _valueCache = row;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // Writes the properties into the cached row and saves its whole table, so other
            // changed rows in a caller-supplied table are saved too. After deserialization
            // _valueCache is null (it is NonSerialized), and CopyTo then throws
            // ArgumentNullException.
            CopyTo(_valueCache);
            ((BaseDB)TrainActivityDB.Instance).Save(_valueCache.Table);
        }

        private void DoDelete()
        {
            ((BaseDB)TrainActivityDB.Instance).Delete(ID.ToString());
        }
        /// <summary>
        /// 活动开始：更新培训的报名状态
        /// </summary>
        private void DoActivityStartUpdateNote()
        {
            // Sets status 4 and saves the activity row first, then gives this activity's enrolment
            // notes status 1. Both steps run inside the transaction opened by
            // ActivityStartUpdateNote.
            this.RunStatus = 4;
            DoUpdate();
            EmpTrainNoteDB.UpdateNoteStatus(this.ID, 1);
        }
        

        /// <summary>
        /// 将类的属性值赋给传入的数据行对象
        /// </summary>
        /// <param name="row">需要被赋值的数据行</param>
        private void CopyTo(DataRow row)
        {
            // Reached from DoUpdate when no row is cached.
            if (row == null)
            {
                throw new ArgumentNullException();
            }

            // Each value passes through DbUtils.GetNullValue before assignment. This column list
            // must stay in step with Initialize(DataRow), or a property is read but never saved,
            // or saved but never read back.
            row["ID"] = DbUtils.GetNullValue(ID);
            row["UnitID"] = DbUtils.GetNullValue(UnitID);
            row["Name"] = DbUtils.GetNullValue(Name);
            row["Code"] = DbUtils.GetNullValue(Code);
            row["RunStatus"] = DbUtils.GetNullValue(RunStatus);
            row["Budget"] = DbUtils.GetNullValue(Budget);
            row["ApproveDate"] = DbUtils.GetNullValue(ApproveDate);
            row["StartDate"] = DbUtils.GetNullValue(StartDate);
            row["EndDate"] = DbUtils.GetNullValue(EndDate);
            row["ApprivalDate"] = DbUtils.GetNullValue(ApprivalDate);
            row["ApprivalCode"] = DbUtils.GetNullValue(ApprivalCode);
            row["ExecuteCode"] = DbUtils.GetNullValue(ExecuteCode);
            row["CreateDate"] = DbUtils.GetNullValue(CreateDate);
            row["CustomSpan"] = DbUtils.GetNullValue(CustomSpan);
            row["Content"] = DbUtils.GetNullValue(Content);
            row["Approver"] = DbUtils.GetNullValue(Approver);
            row["Principal"] = DbUtils.GetNullValue(Principal);
        }
        public static void DeleteAllAboutActivity(Guid activityId)
        {
            TrainActivityDB.DeleteAllAboutActivity(activityId);
        }

        public static DataTable GetItemList(string[] codes, string conditions)
        {
            return TrainActivityDB.GetItemList(codes, conditions);
        }

        public static bool IsExistTrainActivity(string id,string name, string code)
        {
            return TrainActivityDB.IsExistTrainActivity(id,name, code);
        }

        public static DataTable GetActivityListByStatus(string[] codes, int status)
        {
            return TrainActivityDB.GetActivityListByStatus(codes, status);
        }

        public static DataTable GetActivityEmpList(Guid activityid, Guid classid)
        {
            return TrainActivityDB.GetActivityEmpList(activityid, classid);
        }

        public static DataTable GetActivityClassList(Guid activityid)
        {
            return TrainActivityDB.GetActivityClassList(activityid);
        }
        /// <summary>
        /// 设置所有报名表为“已培训”
        /// </summary>
        public void ActivityStartUpdateNote()
        {
            RunInTransaction transactionScope = new RunInTransaction();
            RunInTransactionDelegate transactionDele = new RunInTransactionDelegate(DoActivityStartUpdateNote);
            transactionScope.Run(transactionDele);
        }

        /// <summary>
        /// 活动结束：更新培训的报名状态
        /// </summary>
        public void ActivityEndUpdateNote()
        {
            RunInTransaction transactionScope = new RunInTransaction();
            RunInTransactionDelegate transactionDele = new RunInTransactionDelegate(DoActivityEndUpdateNote);
            transactionScope.Run(transactionDele);
        }
        /// <summary>
        /// Only the notes change, to status 2; the activity's RunStatus is neither changed nor
        /// saved here.
        /// </summary>
        private void DoActivityEndUpdateNote()
        {
            EmpTrainNoteDB.UpdateNoteStatus(this.ID, 2);
        }

        public static string GetRefPlanClassIds(string activityId)
        {
            // Joins the PlanId of each returned row with commas and no trailing separator. For
            // example, rows p1 and p2 give "p1,p2", and no rows give an empty string.
            string result = string.Empty;

            DataTable dt = TrainActivityDB.GetRefPlanClassIds(activityId);
            foreach (DataRow dr in dt.Rows)
            {
                if (result != string.Empty)
                    result += ",";
                result += dr["PlanId"].ToString();
            }

            return result;
        }

        public static DataTable GetProcessInstanceList(string condition)
        {
            return TrainActivityDB.GetProcessInstanceList(condition);
        }

        /// <summary>
        /// 获取所有的培训方式
        /// </summary>
        public static DataTable GetAllTrainStyle()
        {
            return TrainActivityDB.GetTrainStyle();
        }
        
        /// <summary>
        /// 获取所有的考核方式
        /// </summary>
        public static DataTable GetAllExamStyle()
        {
            return TrainActivityDB.GetExamStyle();
        }

        public static void SaveStyle(string sql)
        {
            TrainActivityDB.SaveStyle(sql);
        }

        /// <summary>
        /// 根据活动Id查找活动的训练方式
        /// </summary>
        public DataTable GetTrainStyle()
        {
            return TrainActivityDB.GetTrainStyle(this.ID);
        }

        public void DeleteTrainStyle()
        {
            TrainActivityDB.DeleteTrainStyle(this.ID);
        }
        /// <summary>
        /// 根据活动Id查找活动的考核方式
        /// </summary>
        public DataTable GetExamStyle()
        {
            return TrainActivityDB.GetExamStyle(this.ID);
        }

        public void DeleteExamStyle()
        {
            TrainActivityDB.DeleteExamStyle(this.ID);
        }

        public static Guid GetFirstChanelId(Guid activityId, int status)
        {
            // Uses only the first row of the activity's class list, so with several classes the
            // channel is looked up in that class alone. Any step that finds nothing yields
            // Guid.Empty.
            Guid classId = TrainActivity.GetFirstClassId(activityId);
            if (classId == Guid.Empty)
                return Guid.Empty;

            DataTable dt = ClassChannel.GetChannelListByActivityClass(classId.ToString(), status);
            if (dt.Rows.Count > 0)
            {
                // The ID column is cast directly, so a DBNull value there throws
                // InvalidCastException.
                Guid chanelId =(Guid)dt.Rows[0]["ID"];
                return chanelId;
            }
            return Guid.Empty;
        }

        public static Guid GetFirstTeacherId(Guid activityId, int status)
        {
            // Same two-step lookup as GetFirstChanelId, run against the class's teacher list
            // instead.
            Guid classId = TrainActivity.GetFirstClassId(activityId);
            if (classId == Guid.Empty)
                return Guid.Empty;

            DataTable dt = ClassTeacher.GetTeacherListByActivityClass(classId.ToString(), status);
            if (dt.Rows.Count > 0)
            {
                Guid teacherId = (Guid)dt.Rows[0]["ID"];
                return teacherId;
            }
            return Guid.Empty;
        }

        public static Guid GetTheChanelId(Guid activityClassId, int status)
        {
            // An empty class ID returns Guid.Empty without running a query.
            if (activityClassId == Guid.Empty)
                return Guid.Empty;

            DataTable dt = ClassChannel.GetChannelListByActivityClass(activityClassId.ToString(), status);
            if (dt.Rows.Count > 0)
            {
                Guid chanelId = (Guid)dt.Rows[0]["ID"];
                return chanelId;
            }
            return Guid.Empty;
        }

        public static Guid GetTheTeacherId(Guid activityClassId, int status)
        {
            // An empty class ID returns Guid.Empty without running a query.
            if (activityClassId == Guid.Empty)
                return Guid.Empty;

            DataTable dt = ClassTeacher.GetTeacherListByActivityClass(activityClassId.ToString(), status);
            if (dt.Rows.Count > 0)
            {
                Guid teacherId = (Guid)dt.Rows[0]["ID"];                
                return teacherId;
            }
            return Guid.Empty;
        }

        public static Guid GetFirstClassId(Guid activityId)
        {
            // Reads the classId column of the first row. Which class counts as first depends on
            // the row order GetActivityClassList returns.
            DataTable dt = TrainActivity.GetActivityClassList(activityId);

            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                Guid classId = (Guid)dr["classId"];
                return classId;
            }
            return Guid.Empty;
        }

        #endregion  公共方法

    }
}
