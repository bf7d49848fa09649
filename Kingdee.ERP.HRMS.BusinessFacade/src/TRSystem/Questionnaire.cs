/*
 * Wraps one questionnaire row as an object and offers static queries over questionnaires and their
 * items. An instance is either empty, when built with no arguments, or bound to a DataRow that was
 * read from the database by ID or passed in. Initialize copies the row's columns into fields, the
 * properties edit those fields, and CopyTo writes them back into a row before QuestionnaireDB
 * saves that row's table. Save picks insert or update from _isNullInstance, while Delete hands
 * DoDelete to RunInTransaction. The static helpers run their own selects on
 * hr_tr_questionnaireitem and hr_tr_questionnaire, and the list methods build one object per
 * returned ID.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
using Kingdee.ERP.HRMS.Data;


namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem

{
    /// <summary>
    /// 问卷 
    /// </summary>
    public class Questionnaire
    {
        // 使用 DataRow 类实例做为对象缓存
        private DataRow _valueCache;

        // 创建类的空实例
        public Questionnaire()
        {
            // An empty instance has no cached row, so its first Save inserts a new row instead of
            // updating one.
            _isNullInstance = true;
        }
        // 初始化该对象实例的新实例
        public Questionnaire(Guid ID)
        {
            _isNullInstance = false;
            // Loads the row at once, so this constructor throws when no questionnaire has this ID.
            Initialize(ID);
        }

        //根据 DataRow 创建该类的实例
        public Questionnaire(DataRow row)
        {
            _isNullInstance = false;
            // The passed row itself becomes the cache, so a later Save writes the edits into that
            // row and saves the table that owns it.
            _valueCache = row;
            Initialize(_valueCache);
        }
        // 根据 ID 查询数据库来创建该类的实例
        private void Initialize(Guid ID)
        {
            DataTable dt = QuestionnaireDB.Instance.GetEntityData(ID.ToString());
            // When no row matches, the error is raised as ArgumentNullException rather than a
            // not-found error, so callers must catch this type.
            if (dt.Rows.Count == 0) { throw new ArgumentNullException(); }
            // Only the first returned row is used; the lookup is made with the ID's string form.
            _valueCache = dt.Rows[0];
            Initialize(_valueCache);
        }
        // 根据 DataRow 的记录初始化对象实例
        // <param name="row">数据源</param>
        private void Initialize(DataRow row)
        {


            // Each column goes through a DbUtils converter into the field's type; these column
            // names must match the ones CopyTo writes, or a load-then-save round trip would lose
            // values.
            _name = DbUtils.GetStringValue(row["Name"]);

            _id = DbUtils.GetGuidValue(row["ID"]);

            _unitid = DbUtils.GetGuidValue(row["UnitID"]);

            _itemamount = DbUtils.GetInt32Value(row["ItemAmount"]);

            _isused = DbUtils.GetInt32Value(row["IsUsed"]);

            _createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);

            _totalScore = DbUtils.GetDecimalValue(row["TotalScore"]);

            _origin = DbUtils.GetInt32Value(row["Origin"]);

        }
        //实体声明

        /// <summary>
        /// 指明对象是否为空值，即为不反映实际实体的空对象
        /// </summary>
        private bool _isNullInstance;

        /// <summary>
        /// 问卷名称
        /// </summary>
        private string _name;

        /// <summary>
        /// 内码
        /// </summary>
        private Guid _id;

        /// <summary>
        /// 组织内码
        /// </summary>
        private Guid _unitid;

        /// <summary>
        /// 问卷项序号(问卷项数)
        /// </summary>
        private Int32 _itemamount;

        /// <summary>
        /// 是否启用
        /// </summary>
        private Int32 _isused;

        /// <summary>
        /// 录入日期
        /// </summary>
        private DateTime _createdate;
        //装问卷总分
        private decimal _totalScore;

        /// <summary>
        /// Integer code for the questionnaire's source, read from and written to the Origin column
        /// like the other fields.
        /// </summary>
        private Int32 _origin;
        //实体属性

        // 属性名称：问卷来源，属性ID：Origin
        public Int32 Origin
        {
            get { return _origin; }

            set { _origin = value; }
        }


        //属性名称：名称，属性ID：Name  类型：VarChar(100)，必录：不是

        public string Name
        {
            get { return _name; }

            set { _name = value; }
        }

        // 属性名称：内码，属性ID：ID，必录：是
        public Guid ID
        {
            get { return _id; }

            set { _id = value; }
        }
        public Guid UnitID
        {
            get { return _unitid; }

            set { _unitid = value; }
        }
        //属性名称：总项数，属性ID：ItemAmount  类型：Int(4)，必录：不是
        public Int32 ItemAmount
        {
            get { return _itemamount; }

            set { _itemamount = value; }

        }

        //属性名称：是否启用，属性ID：IsUsed  类型：Int(4)，必录：不是
        public Int32 IsUsed
        {
            get { return _isused; }

            set { _isused = value; }

        }


        //属性名称：创建日期，属性ID：CreateDate  类型：SmallDateTime(4)，必录：不是
        public DateTime CreateDate
        {
            get { return _createdate; }

            set { _createdate = value; }

        }
        public decimal TotalScore
        {
            get { return _totalScore; }

            set { _totalScore = value; }
        }


        //方法
        // 保存
        public void Save()
        {
            // Unlike Delete, saving runs without a transaction; an inserted instance has
            // _isNullInstance cleared, so a second Save updates it.
            if (_isNullInstance)
            {
                DoInsert();

            }
            else
            {
                // DoUpdate relies on _valueCache, which every non-empty constructor and DoInsert
                // set.
                DoUpdate();
            }
        }
        //方法（需事务处理）
        public void Delete()
        {
            // DoDelete is handed to RunInTransaction as a delegate; it uses only ID, so no other
            // field needs to be current.
            RunInTransaction runInTransaction = new RunInTransaction();
            RunInTransactionDelegate method = new RunInTransactionDelegate(DoDelete);
            runInTransaction.Run(method);
        }
        //根据dataTable创建一个问卷的ArrayList
        private static ArrayList GetList(DataTable dt)
        {
            // Column 0 of every row must hold a Guid, and the cast throws on DBNull or any other
            // type. Each Questionnaire(id) re-reads its own row, so n rows cost n further queries;
            // an empty table gives an empty list.
            ArrayList list = new ArrayList(dt.Rows.Count);
            Guid id;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                id = (Guid)dt.Rows[i][0];

                list.Add(new Questionnaire(id));
            }
            return list;

        }

    

        //根据输入查询条件和排序字段,得到组织部门问卷列表
        public static ArrayList GetQuestionnaireList(string[] unitCodes, string condition, string sort)
        {

            // Returns Questionnaire objects; the overload below that takes only unitCodes returns
            // the raw DataTable instead.
            return GetList(QuestionnaireDB.GetQuestionnaireList(unitCodes, condition, sort));
        }
        //根据组织编码得到该组织下的问卷列表数据
        public static DataTable GetQuestionnireList(string[] unitCodes)
        {
            return QuestionnaireDB.GetQuestionnaireList(unitCodes);
        }

        /// <summary>
        /// 根据问卷内码得到问卷各个问题的集合
        /// </summary>
        /// <param name="qID">问卷ID</param>
        /// <returns></returns>
        public static ArrayList GetItemList(Guid qID)
        {
            ArrayList tList;
            // Follows the same pattern as GetList: column 0 is read as a Guid and one
            // QuestionnaireItem is built per row, in the order the query returns them.
            DataTable tDT = QuestionnaireDB.GetItemList(qID);
            tList = new ArrayList(tDT.Rows.Count);

            Guid tID;
            for (int i = 0; i < tDT.Rows.Count; i++)
            {
                tID = (Guid)tDT.Rows[i][0];

                tList.Add(new QuestionnaireItem(tID));
            }

            return tList;
        }
        /// <summary>
        /// 查询最大的问答项序号
        /// </summary>
        /// <param name="qid">问卷主体的ID</param>
        /// <returns></returns>
        public static int GetItemAmount(Guid qid)
        {
            int number;
            // max over no rows still yields one row holding NULL, which is why the first row is
            // read below without a count check.
            string sql = "select max(number) from hr_tr_questionnaireitem where qnid=?";
            System.Data.DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("@qnid", qid));
            // For a questionnaire with no items this returns 0; otherwise it returns the next free
            // number, max + 1. For example, items numbered 0, 1 and 3 give 4, so the result is a
            // next number and not an item count.
            if (dt.Rows[0][0] is DBNull)
            {
                number = 0;
            }
            else
                number = int.Parse(dt.Rows[0][0].ToString()) + 1;

            return number;
        }
        /// <summary>
        /// 问卷问答项编号是否已被使用
        /// </summary>
        /// <param name="qid">问卷ID</param>
        /// <param name="number">问答编号</param>
        /// <returns></returns>
        public static bool IsExistNumber(Guid qid,int number)
        {
            // The parameters are passed in the same order as the ? markers: questionnaire first,
            // then number.
            string sql = "select * from hr_tr_questionnaireitem where qnid=? and number=?";
            System.Data.DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt,
                DbUtils.MakeGuidInParam("@qnid", qid),
                DbUtils.MakeInt32InParam("@number", number));
            // True when any item of this questionnaire already uses the number, which is the check
            // for a new item.
            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 修改问卷问题时的序号验证
        /// </summary>
        /// <param name="qid">问卷ID</param>
        /// <param name="qiid">问题ID</param>
        /// <param name="number">问题序号</param>
        /// <returns></returns>
        public static bool IsExistNumber2(Guid qid, Guid qiid, int number)
        {
            // The id<>? term excludes the item being edited, so keeping its own number is not
            // counted as a clash.
            string sql = "select * from hr_tr_questionnaireitem where qnid=? and id<>? and number=?";
            System.Data.DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt,
                DbUtils.MakeGuidInParam("@qnid", qid),
                DbUtils.MakeGuidInParam("@id", qiid),
                DbUtils.MakeInt32InParam("@number", number));
            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }


        // 执行添加操作
        private void DoInsert()
        {
            // EmptyTable supplies a table with the entity's columns; the new row is filled by
            // CopyTo before it is added and saved.
            DataTable dt = QuestionnaireDB.Instance.EmptyTable;
            DataRow row = dt.NewRow();
            CopyTo(row);
            dt.Rows.Add(row);
            QuestionnaireDB.Instance.Save(dt);
            // Keeping the inserted row as the cache and clearing the flag makes the next Save an
            // update of this row.
            _valueCache = row;
            _isNullInstance = false;
        }
        // 执行更新操作
        private void DoUpdate()
        {
            CopyTo(_valueCache);
            // Passes the table that owns the cached row; for an instance loaded by ID, that is the
            // table returned by GetEntityData.
            QuestionnaireDB.Instance.Save(this._valueCache.Table);

        }
        //执行删除操作
        private void DoDelete()
        {
            QuestionnaireDB.Instance.Delete(this.ID.ToString());
        }

        // 属性值复制到 DataRow 实例中
        // <param name="row">目标 DataRow</param>
        private void CopyTo(DataRow row)
        {
            // A null target is rejected; DoUpdate only reaches this when _valueCache was never
            // set.
            if (row == null) { throw new ArgumentNullException(); }
            // GetNullValue converts each property for storage, and the column names mirror
            // Initialize so every field survives a round trip.
            row["Name"] = DbUtils.GetNullValue(Name);
            row["ID"] = DbUtils.GetNullValue(ID);
            row["UnitID"] = DbUtils.GetNullValue(UnitID);
            row["ItemAmount"] = DbUtils.GetNullValue(ItemAmount);
            row["IsUsed"] = DbUtils.GetNullValue(IsUsed);
            row["CreateDate"] = DbUtils.GetNullValue(CreateDate);
            row["TotalScore"] = DbUtils.GetNullValue(TotalScore);
            row["Origin"] = DbUtils.GetNullValue(Origin);
        }
        /// <summary>
        /// 判断是否已下发本公司的标准问卷库中的此问卷
        /// </summary>
        /// <param name="qname">问卷名称</param>
        /// <param name="unitid">公司ID</param>
        /// <returns>返回true则问卷已存在，返回false则不存在相同的问卷</returns>
        public static bool IsHasExportToUnit(string qname, Guid unitid)
        {
            // Matches the exact name within the given unit, and any match returns true, so the
            // method answers whether a same-named questionnaire already exists there.
            string sql = "select *  from hr_tr_questionnaire where name=? and unitid=?";
            System.Data.DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt,
                DbUtils.MakeVarCharInParam("@name", qname, 100),
                DbUtils.MakeGuidInParam("@unitid", unitid));
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
                return false;
        }

    }
}
