/*
 * Maps one notice-processing record, which links a notice to an organisational unit with a status,
 * a number and a submit date, between a database row and typed fields. Loading works as in the
 * book entity: it runs by ID through NoticeProcessDB or from a given row, and Initialize(DataRow)
 * fills the fields. Save and SaveWithTrans pick DoInsert or DoUpdate from the new-instance flag,
 * the second inside RunInTransaction, and both write the fields through CopyTo. Static members
 * check existence by field values, update a status row directly, or return a filtered list for one
 * notice.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    ///<summary>
    ///类NoticeProcess的实现.
    ///</summary>
    public class NoticeProcess
    {
        /// <summary>
        /// 单位处理通知的状态（Status）：发送时为已分派（Assign），提交需求后由 UpdateStatus 写入
        /// </summary>
        public sealed class NoticeStatuses
        {
            /// <summary>
            /// The private constructor stops instances; the class only carries constants.
            /// </summary>
            private NoticeStatuses() { }
            /// <summary>已分派</summary>
            public const int Assign = 0;
        }

        /// <summary>
        /// 缓存实体数据行对像的私有变量
        /// </summary>
        private DataRow _valueCache;
        
        /// <summary>
        /// 标志该实例是否是初始化时为空实例对象
        /// </summary>
        private bool _isNullInstance;
        // 声明变量
        private System.Guid _dutyemployee;
        // 声明变量
        private System.Guid _id;
        // 声明变量
        private System.Guid _noticeid;
        // 声明变量
        private System.Guid _orgunitid;
        // 声明变量
        private int _status;
        // 声明变量
        private int _num;
        // 声明变量
        private System.DateTime _submitdate;

        /// <summary>
        /// NoticeProcess 的构造函数，创建一个空实例.
        /// 所有属性注有英文的表示该属性为自定义属性
        /// </summary>
        /// <remarks>
        /// 自动生成，请勿调用此方法，使用new关键字创建实例如： NoticeProcess NoticeProcess = new NoticeProcess();
        /// </remarks>
        public NoticeProcess()
        {
            // A new instance inserts on Save; ID and the other Guid fields stay Guid.Empty until
            // set.
            _isNullInstance = true;
        }

        /// <summary>
        /// 初始化一有主键值的对象
        /// </summary>
        /// <param name="ID">主键</param>
        /// <remarks>
        /// 自动生成，请勿调用此方法，使用new关键字创建实例如： NoticeProcess NoticeProcess = new NoticeProcess(ID);
        /// </remarks>
        public NoticeProcess(System.Guid ID)
        {
            _isNullInstance = false;
            // Reads the row immediately; an ID with no row throws ArgumentNullException from the
            // constructor.
            Initialize(ID);
        }

        /// <summary>
        /// 初始化一空数据的对象
        /// </summary>
        /// <param name="row">数据行</param>
        /// <remarks>
        /// 自动生成，请勿调用此方法，使用new关键字创建实例如： NoticeProcess NoticeProcess = new NoticeProcess(row);
        /// </remarks>
        public NoticeProcess(DataRow row)
        {
            _isNullInstance = false;
            // The supplied row is cached, so updates are written into it and its owning table is
            // saved.
            _valueCache = row;
            Initialize(_valueCache);
        }

        /// <summary>
        /// 根据字典值初始化对象
        /// </summary>
        /// <param name="ID">主键值</param>
        /// <remarks>
        /// 自动生成，请勿修改对象初始化的方法，此方法可能会自动更新,非常危险，尽量不要修改。
        /// </remarks>
        private void Initialize(System.Guid ID)
        {
                // The entity lookup goes through the BaseDB cast using the ID's string form, and
                // only the first row is kept.
                DataTable valuePair = ((BaseDB)NoticeProcessDB.Instance).GetEntityData(ID.ToString());
                if (valuePair.Rows.Count == 0)
                {
                    // An absent record surfaces as ArgumentNullException rather than a null
                    // object.
                    throw new ArgumentNullException();
                }
                _valueCache = valuePair.Rows[0];
            Initialize(_valueCache);
        }

        /// <summary>
        /// 根据数据行初始化对象
        /// </summary>
        /// <param name="row">数据行</param>
        /// <remarks>
        /// 自动生成，请勿修改对象初始化的方法，此方法可能会自动更新
        /// </remarks>
        private void Initialize(DataRow row)
        {
                    // Column names here must match those CopyTo writes, because loading and saving
                    // both use them.
                    _dutyemployee = DbUtils.GetGuidValue(row["DutyEmployee"]);
                    _id = DbUtils.GetGuidValue(row["ID"]);
                    _noticeid = DbUtils.GetGuidValue(row["NoticeID"]);
                    _orgunitid = DbUtils.GetGuidValue(row["OrgUnitID"]);
                    _status = DbUtils.GetInt32Value(row["Status"]);
                    _num = DbUtils.GetInt32Value(row["Num"]);
                    _submitdate = DbUtils.GetDateTimeValue(row["SubmitDate"]);
                        }

        // 声明
        ///<summary>
        ///属性DutyEmployee.
        ///<value>System.Guid</value>
        ///</summary>
        public System.Guid DutyEmployee
        {
            get
            {
                return _dutyemployee;
            }
            set
            {
                _dutyemployee = value;
            }
        }
        // 声明
        ///<summary>
        ///属性ID.
        ///<value>System.Guid</value>
        ///</summary>
        public System.Guid ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        // 声明
        ///<summary>
        ///属性NoticeID.
        ///<value>System.Guid</value>
        ///</summary>
        public System.Guid NoticeID
        {
            get
            {
                return _noticeid;
            }
            set
            {
                _noticeid = value;
            }
        }
        // 声明
        ///<summary>
        ///属性OrgUnitID.
        ///<value>System.Guid</value>
        ///</summary>
        public System.Guid OrgUnitID
        {
            get
            {
                return _orgunitid;
            }
            set
            {
                _orgunitid = value;
            }
        }
        // 声明
        ///<summary>
        ///属性Status.
        ///<value>int</value>
        ///</summary>
        public int Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
        // 声明
        ///<summary>
        ///属性Num.
        ///<value>int</value>
        ///</summary>
        public int Num
        {
            get
            {
                return _num;
            }
            set
            {
                _num = value;
            }
        }
        // 声明
        ///<summary>
        ///属性SubmitDate.
        ///<value>System.DateTime</value>
        ///</summary>
        public System.DateTime SubmitDate
        {
            get
            {
                return _submitdate;
            }
            set
            {
                _submitdate = value;
            }
        }

        /// <summary>
        /// 保存当前对象.
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public void Save()
        {
            // New instances insert and loaded ones update; this runs outside any transaction.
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
        /// 保存当前对象，事务处理.
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public void SaveWithTrans()
        {
            RunInTransaction inTrans = new RunInTransaction();
            RunInTransactionDelegate doWork;
            if (_isNullInstance)
            {
                // Only the delegate differs between the two branches; the chosen method runs
                // inside the transaction started by Run.
                doWork = new RunInTransactionDelegate(DoInsert);
            }
            else
            {
                doWork = new RunInTransactionDelegate(DoUpdate);
            }

            inTrans.Run(doWork);
        }
        /// <summary>
        /// 该对象对应的数据行从数据库中删除,事务处理.
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public void Delete()
        {
            RunInTransaction inTrans = new RunInTransaction();
            // The removal runs by the current ID inside a transaction; the object's fields and
            // cached row are left unchanged.
            RunInTransactionDelegate doWork = new RunInTransactionDelegate(DoDelete);
            inTrans.Run(doWork);
        }
                #region 类方法

        /// <summary>
        /// 根据一个字段名和值检查该条数据是否存在，如果存在返回true,否则返回false.
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldValue">值</param>
        /// <returns>true:存在    false：不存在</returns>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public static bool Exist(string fieldName, string fieldValue)
        {
            // Passes the field name and its value through to the generic existence check of
            // NoticeProcessDB.
            return ((BaseDB)NoticeProcessDB.Instance).Exist(fieldName, fieldValue);
        }

        /// <summary>
        /// 根据多个字段名和值检查该条数据是否存在，如果存在返回true,否则返回false.
        /// </summary>
        /// <param name="fieldNames">字段名字符串数组</param>
        /// <param name="fieldValues">值字符串数组</param>
        /// <returns>true:存在    false：不存在</returns>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        public static bool Exist(string[] fieldNames, string[] fieldValues)
        {
            // The two arrays are passed through together, so each name is paired with the value at
            // the same index.
            return ((BaseDB)NoticeProcessDB.Instance).Exist(fieldNames, fieldValues);
        }

        /// <summary>
        /// 插入当前对象所对应的数据行到数据库.
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        private void DoInsert()
        {
            // The empty table gives a row with every column CopyTo writes.
            DataTable valuePair = ((BaseDB)NoticeProcessDB.Instance).EmptyTable;
            DataRow row = valuePair.NewRow();
            CopyTo(row);
            // Unlike Book's insert, the new row is not cached and _isNullInstance stays true, so a
            // second Save or SaveWithTrans on this instance runs DoInsert again.
            valuePair.Rows.Add(row);
            ((BaseDB)NoticeProcessDB.Instance).Save(valuePair);
        }
        /// <summary>
        /// 更新当前对象所对应的数据行到数据库.
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        private void DoUpdate()
        {
            // Only the ID and row constructors set _valueCache; an instance made with the empty
            // constructor never gets here, because its flag stays true.
            CopyTo(_valueCache);
            ((BaseDB)NoticeProcessDB.Instance).Save(_valueCache.Table);
        }
        /// <summary>
        /// 将数据从数据库中删除.
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        private void DoDelete()
        {
            ((BaseDB)NoticeProcessDB.Instance).Delete(ID.ToString());
        }
        /// <summary>
        /// 将本对象的各字段值拷贝到指定数据行.
        /// </summary>
        /// <param name="row">指定的数据行</param>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        private void CopyTo(DataRow row)
        {
            // A null row throws ArgumentNullException before any column is written.
            if (row == null)
            {
                throw new ArgumentNullException();
            }
            // Every field is written, including ID, so the row's key follows the ID property.
            row["DutyEmployee"] = DbUtils.GetNullValue(DutyEmployee);
            row["ID"] = DbUtils.GetNullValue(ID);
            row["NoticeID"] = DbUtils.GetNullValue(NoticeID);
            row["OrgUnitID"] = DbUtils.GetNullValue(OrgUnitID);
            row["Status"] = DbUtils.GetNullValue(Status);
            row["Num"] = DbUtils.GetNullValue(Num);
            row["SubmitDate"] = DbUtils.GetNullValue(SubmitDate);
        }

        #endregion 类方法
        #region 类方法...
        /// <summary>
        /// 更新状态.
        /// </summary>
        public static void UpdateStatus(string noticeId,string id, int status,int num)
        {
            // Writes the status and number straight through NoticeProcessDB without loading an
            // object, so any NoticeProcess instance already in memory keeps its old Status and
            // Num.
            NoticeProcessDB.UpdateStatus(noticeId,id, status, num);
        }
        /// <summary>
        /// 取得列表数据集.
        /// </summary>
        /// <returns>返回数据集</returns>
        public static DataTable GetList(string condition, string sort, string noticeId)
        {
            // Returns the raw table for the given notice ID, filter and sort.
            return NoticeProcessDB.GetList(condition, sort, noticeId);
        }

        #endregion 类方法...

    }

}
