/*
 * Maps one combined-satisfaction questionnaire row of four columns (ID, QnID, Sort, CreateDate)
 * onto an object, with the same load-edit-save cycle as the activity relation. Constructors fill
 * fields from a given row or a fetched one. Save then copies fields back through CopyTo, and
 * _isNullInstance and _valueCache decide whether it inserts or updates. The collection class turns
 * a reader or table of keys into loaded objects, one fetch per key.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 综合满意度问卷类
    /// </summary>
    [System.SerializableAttribute()]
    public class CombinQuestionnaire
    {
        /// <summary>
        /// Row that DoUpdate overwrites; its owning table is what gets saved.
        /// </summary>
        private DataRow _valueCache;
        /// <summary>
        /// Insert-or-update switch read by Save and cleared by DoInsert.
        /// </summary>
        private bool _isNullInstance;
        /// <summary>
        /// 基本构造函数
        /// </summary>
        public CombinQuestionnaire()
        {
            // Objects from this constructor have no loaded row, so Save inserts a new row first and
            // updates that row after it.
            _isNullInstance = true;
        }
        //----------------------------------------------------
        #region 第5种Initialize
        /// <summary>
        /// 根据主键初始化
        /// </summary>
        /// <param name="ID"></param>
        public CombinQuestionnaire(Guid ID)
        {
            _isNullInstance = false;
            // A key with no stored row throws from Initialize, so no half-loaded object results.
            Initialize(ID);
        }
        /// <summary>
        /// 根据传入的DataRow构造对象
        /// </summary>
        /// <param name="row"></param>
        public CombinQuestionnaire(DataRow row)
        {
            _isNullInstance = false;
            // Shares the caller's row, so updates land in the caller's DataTable.
            _valueCache = row;
            Initialize(_valueCache);
        }

        private void Initialize(Guid ID)
        {
            DataTable dtbl = DataAccess.TRSystemDB.CombinQuestionnaireDB.Instance.GetEntityData(ID.ToString());
            // An empty lookup is reported as ArgumentNullException.
            if (dtbl.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            _valueCache = dtbl.Rows[0];
            Initialize(_valueCache);
        }

        private void Initialize(DataRow row)
        {
            // These four columns must match the set that CopyTo writes back.
            this._id = Data.DbUtils.GetGuidValue(row["ID"]);
            this._qnid = Data.DbUtils.GetGuidValue(row["QnID"]);
            this._sort = Data.DbUtils.GetInt32Value(row["Sort"]);
            this._createdate = Data.DbUtils.GetDateTimeValue(row["CreateDate"]);
        }
        #endregion
        //----------------------------------------------------
        #region 属性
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
        private Guid _qnid;
        public Guid QnID
        {
            get
            {
                return this._qnid;
            }
            set
            {
                this._qnid = value;
            }
        }
        private int _sort;
        public int Sort
        {
            get
            {
                return this._sort;
            }
            set
            {
                this._sort = value;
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
        #endregion
        //----------------------------------------------------
        #region 方法
        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            // The choice between insert and update rests on how the object was constructed and on
            // any earlier insert, never on whether ID is set. An object built empty inserts once.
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
        /// 删除
        /// </summary>
        public void Delete()
        {
            // DoDelete runs through the transaction helper. The object's fields and flag stay as
            // they were, so Save afterwards goes to DoUpdate.
            Common.RunInTransaction runInTransaction = new Common.RunInTransaction();
            Common.RunInTransactionDelegate runInTransactionDelegate = new Common.RunInTransactionDelegate(DoDelete);
            runInTransaction.Run(runInTransactionDelegate);
        }

        private void DoInsert()
        {
            // A fresh row from the data layer's empty table carries the needed columns.
            DataTable dataTable = DataAccess.TRSystemDB.CombinQuestionnaireDB.Instance.EmptyTable;
            DataRow newRow = dataTable.NewRow();
            CopyTo(newRow);
            dataTable.Rows.Add(newRow);
            DataAccess.TRSystemDB.CombinQuestionnaireDB.Instance.Save(dataTable);
            // From here on the object behaves like a loaded one and updates this row.
            _valueCache = newRow;
            _isNullInstance = false;
        }

        private void DoUpdate()
        {
            // Every column is rewritten, and then the row's whole table is saved, including any
            // other changed rows in it.
            CopyTo(this._valueCache);
            DataAccess.TRSystemDB.CombinQuestionnaireDB.Instance.Save(this._valueCache.Table);
        }

        private void DoDelete()
        {
            // Deletes by the current ID property, which may differ from the key originally loaded
            // if ID was reassigned.
            DataAccess.TRSystemDB.CombinQuestionnaireDB.Instance.Delete(this.ID.ToString());
        }

        private void CopyTo(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // Column set mirrors Initialize; each value goes through GetNullValue before storage.
            row["ID"] = Data.DbUtils.GetNullValue(this.ID);
            row["QnID"] = Data.DbUtils.GetNullValue(this.QnID);
            row["Sort"] = Data.DbUtils.GetNullValue(this.Sort);
            row["CreateDate"] = Data.DbUtils.GetNullValue(this.CreateDate);
        }
#endregion
    }
    #region CombinQuestionnaireCollection
    /// <summary>
    /// 综合满意度问卷类集合
    /// </summary>
    [Serializable()]
    public class CombinQuestionnaireCollection : System.Collections.ICollection
    {

        /// <summary>
        /// Holds only CombinQuestionnaire items when filled through Add, which the typed indexer
        /// assumes.
        /// </summary>
        private System.Collections.ArrayList _arrayList;

        /// <summary>
        /// 由数据读取器构造对象集合
        /// </summary>
        /// <param name="datareader">数据读取器</param>
        public CombinQuestionnaireCollection(System.Data.IDataReader datareader)
        {
            if (datareader == null)
            {
                throw new ArgumentNullException("datareader");
            }
            this._arrayList = new System.Collections.ArrayList();
            while (datareader.Read())
            {
                // Reads the key from column 0 and loads each entity with its own query; a missing
                // row aborts construction.
                Guid id = datareader.GetGuid(0);
                this.Add(new CombinQuestionnaire(id));
            }
            // The reader is closed here after the loop, so it is single use.
            datareader.Close();
        }

        /// <summary>
        /// 构造一个无内容的对象
        /// </summary>
        public CombinQuestionnaireCollection()
        {
            this._arrayList = new System.Collections.ArrayList();
        }

        /// <summary>
        /// 由DataTable对象构造集合
        /// </summary>
        /// <param name="dataTable"></param>
        public CombinQuestionnaireCollection(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }
            this._arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Column 0 must hold a boxed Guid; any other type fails the cast.
                Guid id = (Guid)dataTable.Rows[i][0];
                this.Add(new CombinQuestionnaire(id));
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
            return this._arrayList.GetEnumerator();
        }

        /// <summary>
        /// 获取集合元素
        /// </summary>
        public CombinQuestionnaire this[int index]
        {
            get
            {
                return (CombinQuestionnaire)this._arrayList[index];
            }
        }

        /// <summary>
        /// 添加对象到集合中
        /// </summary>
        /// <param name="item">对象实例</param>
        public int Add(CombinQuestionnaire item)
        {
            // The list index of the appended item is returned.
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
        public void Remove(CombinQuestionnaire item)
        {
            // Reference match only, since Equals is not overridden; removing an absent item does
            // nothing.
            this._arrayList.Remove(item);
        }
#endregion
    }
#endregion
}
