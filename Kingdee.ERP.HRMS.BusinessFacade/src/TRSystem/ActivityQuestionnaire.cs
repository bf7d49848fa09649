/*
 * Maps one row of the activity-to-questionnaire relation onto an object. A constructor takes the
 * values from a given row or fetches the row by key, and Initialize copies its nine columns into
 * fields. Properties hold edits until Save. Save writes the fields back through CopyTo, either
 * into the cached row or into a new row that it inserts. _isNullInstance and _valueCache are the
 * shared state that chooses insert or update. Static methods pass queries straight to the data
 * layer. The collection builds one object per key, and each object costs its own fetch.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 课程调查问卷关系表
    /// </summary>
    [System.SerializableAttribute()]
    public class ActivityQuestionnaire { 
        /// <summary>
        /// The row this object was loaded from or last inserted. DoUpdate writes into it and saves
        /// its whole Table, so it must stay attached to a table.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// True only while no row backs the object; Save reads it to pick insert over update.
        /// </summary>
        private bool _isNullInstance;
        /// <summary>
        /// 基本构造函数
        /// </summary>
        public ActivityQuestionnaire()
        {
            _isNullInstance = true;
        }
        //----------------------------------------------------
        #region 第5种Initialize
        /// <summary>
        /// 根据主键初始化
        /// </summary>
        /// <param name="ID"></param>
        public ActivityQuestionnaire(Guid ID)
        {
            _isNullInstance = false;
            // Fetches the row by key; a key with no row throws, so a constructed object always has
            // a backing row.
            Initialize(ID);
        }
        /// <summary>
        /// 根据传入的DataRow构造对象
        /// </summary>
        /// <param name="row"></param>
        public ActivityQuestionnaire(DataRow row)
        {
            _isNullInstance = false;
            // The caller's own row is kept, not copied, so a later Save writes the property values
            // into the caller's table. A null row fails in Initialize with a
            // NullReferenceException.
            _valueCache = row;
            Initialize(_valueCache);
        }

        private void Initialize(Guid ID)
        {
            DataTable dtbl = DataAccess.TRSystemDB.ActivityQuestionnaireDB.Instance.GetEntityData(ID.ToString());
            // An empty result throws ArgumentNullException instead of producing an empty object.
            if (dtbl.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            _valueCache = dtbl.Rows[0];
            Initialize(_valueCache);
        }

        private void Initialize(DataRow row)
        {
            // The column names read here must match the ones CopyTo writes. A new column needs an
            // entry in both methods, or it is lost on the next update.
            this._sourceid = Data.DbUtils.GetGuidValue(row["SourceID"]);
            this._id = Data.DbUtils.GetGuidValue(row["ID"]);
            this._activityid = Data.DbUtils.GetGuidValue(row["ActivityID"]);
            this._questionnaireid = Data.DbUtils.GetGuidValue(row["QuestionnaireID"]);
            this._surveytype = Data.DbUtils.GetInt32Value(row["SurveyType"]);
            this._surveyresult = Data.DbUtils.GetDecimalValue(row["SurveyResult"]);
            this._createdate = Data.DbUtils.GetDateTimeValue(row["CreateDate"]);
            this._enddate = Data.DbUtils.GetDateTimeValue(row["EndDate"]);
            this._qninstanceid = Data.DbUtils.GetGuidValue(row["QnInstanceID"]);
        }
        #endregion
        //----------------------------------------------------
        #region 属性
        private Guid _sourceid;
        public Guid SourceID
        {
            get
            {
                return this._sourceid;
            }
            set
            {
                this._sourceid = value;
            }
        }
        private DateTime _createdate;
        public DateTime CreateDate
        {
            get
            {
                return this._createdate;
            }
            set
            {
                this._createdate = value;
            }
        }
        private DateTime _enddate;
        public DateTime EndDate
        {
            get
            {
                return this._enddate;
            }
            set
            {
                this._enddate = value;
            }
        }
        private Guid _id;
        public Guid ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
        private Guid _activityid;
        public Guid ActivityID
        {
            get
            {
                return this._activityid;
            }
            set
            {
                this._activityid = value;
            }
        }
        private Guid _questionnaireid;
        public Guid QuestionnaireID
        {
            get
            {
                return this._questionnaireid;
            }
            set
            {
                this._questionnaireid = value;
            }
        }
        private int _surveytype;
        public int SurveyType
        {
            get
            {
                return this._surveytype;
            }
            set
            {
                this._surveytype = value;
            }
        }
        private decimal _surveyresult;
        public decimal SurveyResult
        {
            get
            {
                return this._surveyresult;
            }
            set
            {
                this._surveyresult = value;
            }
        }

        private Guid _qninstanceid;
        public Guid QnInstanceID
        {
            get
            {
                return this._qninstanceid;
            }
            set
            {
                this._qninstanceid = value;
            }
        }
        #endregion
        //----------------------------------------------------
        #region 方法
        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            // Insert or update depends on which constructor was used and on any earlier insert. An
            // object from the default constructor inserts on its first Save only.
            if (this._isNullInstance)
            {
                DoInsert();
            }
            else
            {
                // Reached by objects built from a key or row and by objects already inserted, so
                // _valueCache is set on this path.
                DoUpdate();
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        public void Delete()
        {
            // The delete runs inside the transaction helper through a delegate. The object itself
            // keeps its fields and _isNullInstance, so a Save after Delete still takes the update
            // path.
            Common.RunInTransaction runInTransaction = new Common.RunInTransaction();
            Common.RunInTransactionDelegate runInTransactionDelegate = new Common.RunInTransactionDelegate(DoDelete);
            runInTransaction.Run(runInTransactionDelegate);
        }

        private void DoInsert()
        {
            // The data layer's empty table supplies the column schema that NewRow and CopyTo rely
            // on.
            DataTable dataTable = DataAccess.TRSystemDB.ActivityQuestionnaireDB.Instance.EmptyTable;
            DataRow newRow = dataTable.NewRow();
            CopyTo(newRow);
            dataTable.Rows.Add(newRow);
            DataAccess.TRSystemDB.ActivityQuestionnaireDB.Instance.Save(dataTable);
            // Keeping the inserted row and clearing the flag makes every later Save update this
            // same row rather than insert again.
            _valueCache = newRow;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // All nine columns are overwritten from the properties. Then the whole table holding
            // the row is passed to Save, so other pending rows in that table go with it.
            CopyTo(this._valueCache);
            DataAccess.TRSystemDB.ActivityQuestionnaireDB.Instance.Save(this._valueCache.Table);
        }

        private void DoDelete()
        {
            // Only ID is used, so ID must be set before Delete; a default ID targets the empty
            // Guid's key.
            DataAccess.TRSystemDB.ActivityQuestionnaireDB.Instance.Delete(this.ID.ToString());
        }

        private void CopyTo(DataRow row)
        {
            // Guards direct misuse; on both paths through Save the row is already non-null.
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // Each property passes through GetNullValue before it is stored, in the same column
            // set Initialize reads.
            row["SourceID"] = Data.DbUtils.GetNullValue(this.SourceID);
            row["ID"] = Data.DbUtils.GetNullValue(this.ID);
            row["ActivityID"] = Data.DbUtils.GetNullValue(this.ActivityID);
            row["QuestionnaireID"] = Data.DbUtils.GetNullValue(this.QuestionnaireID);
            row["SurveyType"] = Data.DbUtils.GetNullValue(this.SurveyType);
            row["SurveyResult"] = Data.DbUtils.GetNullValue(this.SurveyResult);
            row["CreateDate"] = Data.DbUtils.GetNullValue(this.CreateDate);
            row["EndDate"] = Data.DbUtils.GetNullValue(this.EndDate);
            row["QnInstanceID"] = Data.DbUtils.GetNullValue(this.QnInstanceID);
        }
#endregion

        //获取指定条件的活动和调查问卷对应关系列表
        public static DataTable GetActivityQuestionnaireList(string[] codes, string condition, string sort)
        {
            // This and the other static members are thin pass-throughs to the data layer; they
            // need no instance and ignore instance state.
            return DataAccess.TRSystemDB.ActivityQuestionnaireDB.GetActivityQuestionnaireList(codes, condition, sort);
        }
        //获取课程和分类对应的调查问卷ID
        public static Guid GetActivityQuestionnaireID(Guid activityid, Guid classid)
        {
            return DataAccess.TRSystemDB.ActivityQuestionnaireDB.GetActivityQuestionnaireID(activityid,classid);
        }
        //判断课程分类是否维护了对应的调查问卷
        public static bool IsHasQuestionnaire(Guid activityid, Guid classid)
        {
            return DataAccess.TRSystemDB.ActivityQuestionnaireDB.IsHasQuestionnaire(activityid, classid);
        }
        //判断课程是否维护了调查问卷
        public static bool IsHasQuestionnaire(Guid activityid)
        {
            return DataAccess.TRSystemDB.ActivityQuestionnaireDB.IsHasQuestionnaire(activityid);
        }

    }
    #region ActivityQuestionnaireCollection
    /// <summary>
    /// 课程调查问卷关系表集合
    /// </summary>
    [Serializable()]
    public class ActivityQuestionnaireCollection : System.Collections.ICollection
    {

        /// <summary>
        /// Untyped list. Add accepts only ActivityQuestionnaire, so the indexer's cast holds for
        /// items added through this class.
        /// </summary>
        private System.Collections.ArrayList _arrayList;

        /// <summary>
        /// 由数据读取器构造对象集合
        /// </summary>
        /// <param name="datareader">数据读取器</param>
        public ActivityQuestionnaireCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            this._arrayList = new System.Collections.ArrayList();
            while (datareader.Read())
            {
                // The first column of each reader row must be the key. Each key triggers a
                // separate load that throws if the row has gone.
                Guid id = datareader.GetGuid(0);
                this.Add(new ActivityQuestionnaire(id));
            }
            // The collection closes the reader itself once every row is read, so callers must not
            // reuse it.
            datareader.Close();
        }

        /// <summary>
        /// 构造一个无内容的对象
        /// </summary>
        public ActivityQuestionnaireCollection()
        {
            this._arrayList = new System.Collections.ArrayList();
        }

        /// <summary>
        /// 由DataTable对象构造集合
        /// </summary>
        /// <param name="dataTable"></param>
        public ActivityQuestionnaireCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            // Capacity is preset to the row count, since exactly one item is added per row.
            this._arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // The unboxing cast needs a real Guid in the first column; a DBNull or string
                // value throws InvalidCastException.
                Guid id = (Guid)dataTable.Rows[i][0];
                this.Add(new ActivityQuestionnaire(id));
            }
        }
        #region 属性

        /// <summary>
        /// 得到数量
        /// </summary>
        public int Count
        {
            get
            {
                return this._arrayList.Count;
            }
        }

        /// <summary>
        /// 实现接口
        /// </summary>
        public bool IsSynchronized
        {
            get { return this._arrayList.IsSynchronized; }
        }

        /// <summary>
        /// 实现接口
        /// </summary>
        public object SyncRoot
        {
            get { return this._arrayList.SyncRoot; }
        }
        #endregion
        #region 方法

        /// <summary>
        /// 实现接口
        /// </summary>
        public void CopyTo(System.Array array, int index)
        {
            this._arrayList.CopyTo(array, index);
        }

        /// <summary>
        /// 实现接口
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Items come back typed as object, so callers must cast each one.
            return this._arrayList.GetEnumerator();
        }

        /// <summary>
        /// 获取集合元素
        /// </summary>
        public ActivityQuestionnaire this[int index]
        {
            get
            {
                return (ActivityQuestionnaire)this._arrayList[index];
            }
        }

        /// <summary>
        /// 添加对象到集合中
        /// </summary>
        /// <param name="item">对象实例</param>
        public int Add(ActivityQuestionnaire item)
        {
            // Returns the new item's zero-based position, as ArrayList.Add does.
            return this._arrayList.Add(item);
        }

        /// <summary>
        /// 从可排序集合中移除节点
        /// </summary>
        /// <param name="index">节点索引</param>
        public void RemoveAt(int index)
        {
            this._arrayList.RemoveAt(index);
        }
        public void Remove(ActivityQuestionnaire item)
        {
            // Matches with Equals, which this class does not override, so only the same instance
            // is removed; an absent item is ignored.
            this._arrayList.Remove(item);
        }
#endregion
    }
#endregion
}
