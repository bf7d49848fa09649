/*
 * Represents one training application row and keeps it in step with the database through
 * TrainApplicationDB, together with the requirement classes linked to it. Instances are either
 * empty (new) or bound to a cached DataRow that was loaded by ID or passed in. Initialize reads
 * the columns into fields, properties change them, and CopyTo writes them back. Save stores only
 * the application row, without a transaction. SaveWithTrans runs DoInsert or DoUpdate through
 * RunInTransaction, and both of those also rewrite the linked RequirementClass records from the
 * XML held in Classes. Delete removes the linked classes and then the application in one
 * RunInTransaction call, and the static members forward straight to the data layer.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 培训申请
    /// </summary>
    public class TrainApplication
    {
        /// <summary>
        /// 使用 DataRow 类实例做为对象缓存
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// 指明对象是否为空值，即为不反映实际实体的空对象
        /// </summary> 
        private bool _isNullInstance;

        #region 实体属性声明
        /// <summary>
        /// 联系方式 
        /// </summary>
        private string _contactway;

        /// <summary>
        /// 备注 
        /// </summary>
        private string _remark;

        /// <summary>
        /// 地点 
        /// </summary>
        private string _address;

        /// <summary>
        /// 建议渠道 
        /// </summary>
        private string _advicechannel;

        /// <summary>
        /// 建议老师 
        /// </summary>
        private string _adviceteacher;

        /// <summary>
        /// 班级名称 
        /// </summary>
        private string _classname;

        /// <summary>
        /// 培训名称 
        /// </summary>
        private string _name;

        /// <summary>
        /// 受训的内容 
        /// </summary>
        private string _content;

        /// <summary>
        /// 培训目的 
        /// </summary>
        private string _aim;

        /// <summary>
        /// 内码 
        /// </summary>
        private Guid _id;

        /// <summary>
        /// 培训类型ID 
        /// </summary>
        private Guid _classtype;

        /// <summary>
        /// 申请人 
        /// </summary>
        private Guid _sender;

        /// <summary>
        /// 状态 
        /// </summary>
        private Int32 _status;

        /// <summary>
        /// 费用 
        /// </summary>
        private Decimal _cost;

        /// <summary>
        /// 参训总时数 
        /// </summary>
        private Decimal _planhours;

        /// <summary>
        /// 开始时间 
        /// </summary>
        private DateTime _startdate;

        /// <summary>
        /// 结束日期 
        /// </summary>
        private DateTime _enddate;
        /// <summary>
        /// 是否已经开班
        /// </summary>
        private Int32 _isclassbuilded;

        /// <summary>
        /// 申请日期 
        /// </summary>
        private DateTime _applydate;

        /// <summary>
        /// 操作人
        /// </summary> 
        private Guid _operaterid;  // OperaterID

        //-----------------------------
        // HR_TrainApplication <- HR_RequirementClass
        private Guid _advicedClassId;   // hr_trainapplication.FTrainClassID
        /// <summary>
        /// Not a column: Initialize never sets it and CopyTo never writes it; it only feeds
        /// SaveClass.
        /// </summary>
        private string _classes;
        #endregion

        /// <summary>
        /// Fixed entity name, returned unchanged by ObjectName.
        /// </summary>
        private string _sObjectName = "TrainApplication";    //实体名

        //-----------------------------------------
        #region 构造函数
        /// <summary>
        /// 创建类的空实例
        /// </summary>
        public TrainApplication()
        {
            // An empty instance has no cached row, so Save and SaveWithTrans insert a new row.
            _isNullInstance = true;
        }

        /// <summary>
        /// 初始化该对象实例的新实例
        /// </summary>
        /// <param name="ID">对象ID</param>
        public TrainApplication(Guid ID)
        {
            _isNullInstance = false;
            // Throws when no application has this ID.
            Initialize(ID);
        }

        /// <summary>
        /// 根据 DataRow 创建该类的实例
        /// </summary>
        /// <param name="row">初始化类型的参数</param>
        public TrainApplication(DataRow row)
        {
            _isNullInstance = false;
            // The given row becomes the cache, so later saves write into it and save the table
            // that owns it.
            _valueCache = row;
            Initialize(_valueCache);
        }

        /// <summary>
        /// 根据 ID 查询数据库来创建该类的实例
        /// </summary>
        /// <param name="ID">对象内码</param>
        private void Initialize(Guid ID)
        {
            DataTable dt = TrainApplicationDB.Instance.GetEntityData(ID.ToString());
            // When no row matches, the error is raised as ArgumentNullException.
            if (dt.Rows.Count==0) { throw new ArgumentNullException(); }
            _valueCache = dt.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// 根据 DataRow 的记录初始化对象实例
        /// </summary>
        /// <param name="row">数据源</param>
        private void Initialize(DataRow row)
        {
            // These column names must match CopyTo; FTrainClassID is the column behind
            // AdvicedClassID.
            _contactway = DbUtils.GetStringValue(row["ContactWay"]);
            _remark = DbUtils.GetStringValue(row["Remark"]);
            _address = DbUtils.GetStringValue(row["Address"]);
            _advicechannel = DbUtils.GetStringValue(row["AdviceChannel"]);
            _adviceteacher = DbUtils.GetStringValue(row["AdviceTeacher"]);
            _classname = DbUtils.GetStringValue(row["ClassName"]);
            _name = DbUtils.GetStringValue(row["Name"]);
            _content = DbUtils.GetStringValue(row["Content"]);
            _aim = DbUtils.GetStringValue(row["Aim"]);
            _id = DbUtils.GetGuidValue(row["ID"]);
            _operaterid = DbUtils.GetGuidValue(row["OperaterID"]);
            _classtype = DbUtils.GetGuidValue(row["ClassType"]);
            _sender = DbUtils.GetGuidValue(row["Sender"]);
            _status = DbUtils.GetInt32Value(row["Status"]);
            _cost = DbUtils.GetDecimalValue(row["Cost"]);
            _planhours = DbUtils.GetDecimalValue(row["PlanHours"]);
            _startdate = DbUtils.GetDateTimeValue(row["StartDate"]);
            _enddate = DbUtils.GetDateTimeValue(row["EndDate"]);
            _applydate = DbUtils.GetDateTimeValue(row["ApplyDate"]);
            _isclassbuilded = DbUtils.GetInt32Value(row["IsClassBuilded"]);
            //----------------------------
            _advicedClassId = DbUtils.GetGuidValue(row["FTrainClassID"]);
        }
        #endregion

        #region 实体属性

        /// <summary>
        /// 联系方式 
        /// </summary>
        public string ContactWay
        {
            set { _contactway = value; }
            get { return _contactway; }
        }

        /// <summary>
        /// 备注 
        /// </summary>
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        /// <summary>
        /// 地点 
        /// </summary>
        public string Address
        {
            set { _address = value; }
            get { return _address; }
        }
        /// <summary>
        /// 是否已经开班(0未开班1自动开班2手动开班)
        /// </summary>
        public Int32 IsClassBuilded
        {
            // The values 0, 1 and 2 are those named in the summary; nothing here checks the range.
            get { return _isclassbuilded; }
            set { _isclassbuilded = value; }
        }

        /// <summary>
        /// 建议渠道 
        /// </summary>
        public string AdviceChannel
        {
            set { _advicechannel = value; }
            get { return _advicechannel; }
        }

        /// <summary>
        /// 建议老师 
        /// </summary>
        public string AdviceTeacher
        {
            set { _adviceteacher = value; }
            get { return _adviceteacher; }
        }

        /// <summary>
        /// 班级名称 
        /// </summary>
        public string ClassName
        {
            set { _classname = value; }
            get { return _classname; }
        }

        /// <summary>
        /// 培训名称 
        /// </summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        /// <summary>
        /// 受训的内容 
        /// </summary>
        public string Content
        {
            set { _content = value; }
            get { return _content; }
        }

        /// <summary>
        /// 培训目的 
        /// </summary>
        public string Aim
        {
            set { _aim = value; }
            get { return _aim; }
        }

        /// <summary>
        /// 内码 
        /// </summary>
        public Guid ID
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>
        /// Read-only; always returns _sObjectName.
        /// </summary>
        public string ObjectName
        {
            get { return _sObjectName; }
        }

        /// <summary>
        /// 操作人
        /// </summary> 
        public Guid OperaterID
        {
            set { _operaterid = value; }
            get { return _operaterid; }
        }

        /// <summary>
        /// 培训类型ID 
        /// </summary>
        public Guid ClassType
        {
            set { _classtype = value; }
            get { return _classtype; }
        }

        /// <summary>
        /// 申请人 
        /// </summary>
        public Guid Sender
        {
            set { _sender = value; }
            get { return _sender; }
        }

        /// <summary>
        /// 状态 
        /// </summary>
        public Int32 Status
        {
            set { _status = value; }
            get { return _status; }
        }

        /// <summary>
        /// 费用 
        /// </summary>
        public Decimal Cost
        {
            set { _cost = value; }
            get { return _cost; }
        }

        /// <summary>
        /// 参训总时数 
        /// </summary>
        public Decimal PlanHours
        {
            set { _planhours = value; }
            get { return _planhours; }
        }

        /// <summary>
        /// 开始时间 
        /// </summary>
        public DateTime StartDate
        {
            set { _startdate = value; }
            get { return _startdate; }
        }

        /// <summary>
        /// 结束日期 
        /// </summary>
        public DateTime EndDate
        {
            set { _enddate = value; }
            get { return _enddate; }
        }

        /// <summary>
        /// 申请日期 
        /// </summary>
        public DateTime ApplyDate
        {
            set { _applydate = value; }
            get { return _applydate; }
        }

        /// <summary>
        /// HR_TrainApplication <- HR_RequirementClass
        /// </summary>
        public Guid AdvicedClassID
        {
            set { _advicedClassId = value; }
            get { return _advicedClassId; }
        }

        /// <summary>
        /// 当前选择的要修改的班级，以逗号分隔
        /// </summary>
        public string Classes
        {
            // SaveClass parses this value as XML in which each DATA/ROWGROUP/ROW element describes
            // one class. It must therefore hold such XML before SaveWithTrans, while plain Save
            // ignores it.
            set { _classes = value; }
            get { return _classes; }
        }
        #endregion

        /// <summary>
        /// 直接保存不启用事务
        /// </summary>
        public void Save()
        {
            // Makes the same insert-or-update split as SaveWithTrans, but leaves the requirement
            // classes untouched, because SaveClass is not called.
            if (_isNullInstance)
            {
                DataTable dt = TrainApplicationDB.Instance.EmptyTable;
                DataRow row = dt.NewRow();
                CopyTo(row);
                dt.Rows.Add(row);
                TrainApplicationDB.Instance.Save((DataTable)dt);
                _valueCache = row;
                // Clearing the flag makes the next save an update of the cached row.
                _isNullInstance = false;

            }
            else
            {
                CopyTo(_valueCache);
                TrainApplicationDB.Instance.Save(this._valueCache.Table);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void SaveWithTrans()
        {
            RunInTransaction runInTransaction = new RunInTransaction();
            RunInTransactionDelegate method;
            // The choice between insert and update is made from _isNullInstance before the
            // transaction runs.
            if (_isNullInstance)
            {
                method = new RunInTransactionDelegate(DoInsert);
            }
            else
            {
                method = new RunInTransactionDelegate(DoUpdate);
            }
            runInTransaction.Run(method);
        }

        /// <summary>
        /// 方法（需事务处理）
        /// </summary>
        public void Delete()
        {
            // DoDelete is passed to RunInTransaction so both of its deletes run within one call.
            RunInTransaction runInTransaction = new RunInTransaction();
            RunInTransactionDelegate method = new RunInTransactionDelegate(DoDelete);
            runInTransaction.Run(method);
        }

        /// <summary>
        /// 判断数据是否存在 
        /// </summary>
        /// <param name="fieldName">列名</param>
        /// <param name="fieldValue">值</param>
        /// <returns>是否存在，为true是，其他为否</returns>
        public static bool Exist(string fieldName, string fieldValue)
        {
            // Forwards to the data layer; fieldName names a column and fieldValue is passed as a
            // string.
            return TrainApplicationDB.Instance.Exist(fieldName, fieldValue);
        }

        /// <summary>
        /// 判断数据是否存在
        /// </summary>
        /// <param name="fieldNames">列名数组</param>
        /// <param name="fieldValues">值数组</param>
        /// <returns>是否存在，为true是，其他为否</returns>
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            // The arrays are handed over as pairs, name i with value i, so their order must match.
            return TrainApplicationDB.Instance.Exist(fieldNames, fieldValues);
        }

        private void SaveClass()
        {
            // 从Classes中获取班级id
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // XML.
            xmlDoc.XmlResolver = null;
            // LoadXml throws on an empty or malformed Classes string, which leaves SaveClass
            // before any class is saved.
            xmlDoc.LoadXml(Classes);

            // Only ROW elements under a root DATA and its ROWGROUP are read; XML of any other
            // shape yields no rows and therefore no classes.
            System.Xml.XmlNodeList itemNodes = xmlDoc.SelectNodes("DATA/ROWGROUP/ROW");

            if (itemNodes != null)
            {
                // One RequirementClass object is reused for every row; each pass overwrites its
                // fields and gives it a new ID before Save.
                RequirementClass requirementClass = new RequirementClass();

                foreach (System.Xml.XmlNode rowNode in itemNodes)
                {
                    System.Xml.XmlNodeList dataNodes = rowNode.ChildNodes;

                    requirementClass.ID = Guid.NewGuid();
                    requirementClass.ApplicantID = this.ID;
                    // Within a ROW, child 0 carries the class ID in its value attribute and child
                    // 3 carries the advice date in its text attribute. A missing attribute or a
                    // value that does not parse as a Guid or date throws.
                    requirementClass.ClassID = new Guid(dataNodes[0].Attributes["value"].Value);
                    requirementClass.AdviceDate = DateTime.Parse(dataNodes[3].Attributes["text"].Value);
                    // Every class saved here starts with Type 0 and Status 0.
                    requirementClass.Type = 0;
                    requirementClass.Status = 0;
                    requirementClass.Save();
                }
            }
        }

        /// <summary>
        /// { RunInTransaction } DoInsert
        /// </summary>
        private void DoInsert()
        {
            // The application row is written first so that its ID is stored before SaveClass links
            // classes to it through ApplicantID.
            DataTable dt = TrainApplicationDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            CopyTo(row);
            dt.Rows.Add(row);
            TrainApplicationDB.Instance.Save((DataTable)dt);
            _valueCache = row;
            _isNullInstance = false;

            // Runs after the flag is cleared, within the same RunInTransaction call as the insert.
            SaveClass();
        }

        /// <summary>
        /// { RunInTransaction } DoUpdate
        /// </summary>
        private void DoUpdate()
        {
            // Updates the cached row first, then replaces the linked classes.
            CopyTo(_valueCache);
            TrainApplicationDB.Instance.Save(this._valueCache.Table);

            //clear train classes
            RequirementClassDB.DeleteClassByApplication(this.ID.ToString());

            // All classes of this application were deleted just above, so the XML in Classes
            // becomes the complete new set, and XML with no rows leaves none.
            SaveClass();
        }

        /// <summary>
        /// { RunInTransaction } DoDelete
        /// </summary>
        private void DoDelete()
        {
            //clear train classes
            Guid id = this.ID;
            // The linked classes are removed before the application row, the reverse of the order
            // in which DoInsert creates them.
            RequirementClassDB.DeleteClassByApplication(id.ToString());

            TrainApplicationDB.Instance.Delete(this.ID.ToString());
        }

        /// <summary>
        /// 属性值复制到 DataRow 实例中
        /// </summary>
        /// <param name="row">目标 DataRow</param>
        private void CopyTo(DataRow row)
        {
            // A null row is rejected; the update path reaches this only when no row was cached.
            if (row == null) { throw new ArgumentNullException(); }
            // These columns go through GetNullValue for storage, while FTrainClassID below is
            // written with GetGuidValue.
            row["ContactWay"] = DbUtils.GetNullValue(ContactWay);
            row["Remark"] = DbUtils.GetNullValue(Remark);
            row["Address"] = DbUtils.GetNullValue(Address);
            row["AdviceChannel"] = DbUtils.GetNullValue(AdviceChannel);
            row["AdviceTeacher"] = DbUtils.GetNullValue(AdviceTeacher);
            row["ClassName"] = DbUtils.GetNullValue(ClassName);
            row["Name"] = DbUtils.GetNullValue(Name);
            row["Content"] = DbUtils.GetNullValue(Content);
            row["Aim"] = DbUtils.GetNullValue(Aim);
            row["ID"] = DbUtils.GetNullValue(ID);
            row["OperaterID"] = DbUtils.GetNullValue(OperaterID);
            row["ClassType"] = DbUtils.GetNullValue(ClassType);
            row["Sender"] = DbUtils.GetNullValue(Sender);
            row["Status"] = DbUtils.GetNullValue(Status);
            row["Cost"] = DbUtils.GetNullValue(Cost);
            row["PlanHours"] = DbUtils.GetNullValue(PlanHours);
            row["StartDate"] = DbUtils.GetNullValue(StartDate);
            row["EndDate"] = DbUtils.GetNullValue(EndDate);
            row["ApplyDate"] = DbUtils.GetNullValue(ApplyDate);
            row["IsClassBuilded"] = DbUtils.GetNullValue(IsClassBuilded);
            //--------------------------
            row["FTrainClassID"] = DbUtils.GetGuidValue(AdvicedClassID);
        }

        /// <summary>
        /// 根据输入查询条件和排序字段得到数据列表
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sort">排序字段</param>
        /// <returns>查询列表</returns>
        public static DataTable GetList(string empId, string condition, string sort)
        {
            // empId, condition and sort are passed through unchanged, and the result is raw rows,
            // not TrainApplication objects.
            return TrainApplicationDB.GetList(empId, condition, sort);
        }

        /// <summary>
        /// 培训计划管理--申请入列--修改状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        public static void UpdateStatus(string id, int status)
        {
            // Works on the ID string alone without loading an instance, so an already loaded
            // TrainApplication keeps its old Status until it is reloaded.
            TrainApplicationDB.UpdateStatus(id, status);
        }

        /// <summary>
        /// Sets the IsClassBuilded value by ID; see that property for the values 0, 1 and 2.
        /// </summary>
        public static void UpdateIsClassBuilded(string id,int status)
        {
            TrainApplicationDB.UpdateIsClassBuilded(id, status);
        }

        /// <summary>
        /// Overload that also passes an advised class ID along with the status.
        /// </summary>
        public static void UpdateIsClassBuilded(string id, int status, System.Guid AdviceClassId)
        {
            TrainApplicationDB.UpdateIsClassBuilded(id, status, AdviceClassId);
        }

        /// <summary>
        /// 根据申请表ID删除申请的某项培训
        /// </summary>
        /// <param name="applicationId">申请表ID</param>
        /// <param name="classId">培训班ID</param>
        public static void DeleteClassByApplication(string applicationId, string classId)
        {
            // Removes one class from one application, unlike DoUpdate and DoDelete, which remove
            // all classes of the application.
            RequirementClassDB.DeleteClassByApplication(applicationId, classId);
        }
    }
}
