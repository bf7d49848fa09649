/*
 * Maps one book record between a database row and typed fields, and forwards list and lookup
 * queries to BookDB. A constructor either marks the instance as new or loads a row: by ID through
 * BookDB's entity lookup, or from a row the caller supplies. The private Initialize(DataRow) then
 * copies each column into a field. Property setters only change fields; Save later copies them
 * back through CopyTo into the cached row, or into a fresh row from BookDB's empty table, and
 * hands that table to BookDB to persist. Delete runs the removal by ID inside RunInTransaction,
 * and the static methods return tables, Book objects loaded one ID at a time, or yes/no checks.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    ///<summary>
    ///类BOOK的实现.
    ///</summary>
    public class Book
    {
        /// <summary>
        /// 缓存实体数据行对像的私有变量
        /// </summary>
        private DataRow _valueCache;
        
        /// <summary>
        /// 标志该实例是否是初始化时为空实例对象
        /// </summary>
        private bool _isNullInstance;
        // 声明变量
        private string _author;
        // 声明变量
        private string _name;
        // 声明变量
        private string _content;
        // 声明变量
        private string _number;
        // 声明变量
        private string _publishhourse;
        // 声明变量
        private System.Guid _id;
        // 声明变量
        private System.Guid _categoryid;
        // 声明变量
        private System.Guid _unitid;
        // 声明变量
        private int _totalamount;
        // 声明变量
        private int _currentamount;
        // 声明变量
        private decimal _price;
        // 声明变量
        private System.DateTime _publishdate;

        /// <summary>
        /// Book 的构造函数，创建一个空实例.
        /// 所有属性注有英文的表示该属性为自定义属性
        /// </summary>
        /// <remarks>
        /// 自动生成，请勿调用此方法，使用new关键字创建实例如： Book Book = new Book();
        /// </remarks>
        public Book()
        {
            // Only this constructor marks the instance as new, so its first Save inserts; every
            // field keeps its default until the caller sets it, and ID starts as Guid.Empty.
            _isNullInstance = true;
        }

        /// <summary>
        /// 初始化一有主键值的对象
        /// </summary>
        /// <param name="ID">主键</param>
        /// <remarks>
        /// 自动生成，请勿调用此方法，使用new关键字创建实例如： Book Book = new Book(ID);
        /// </remarks>
        public Book(System.Guid ID)
        {
            _isNullInstance = false;
            // The database is read here rather than lazily, and an ID with no matching row throws
            // ArgumentNullException out of the constructor.
            Initialize(ID);
        }

        /// <summary>
        /// 初始化一空数据的对象
        /// </summary>
        /// <param name="row">数据行</param>
        /// <remarks>
        /// 自动生成，请勿调用此方法，使用new关键字创建实例如： Book Book = new Book(row);
        /// </remarks>
        public Book(DataRow row)
        {
            _isNullInstance = false;
            // The caller's row becomes the cache, so a later Save writes into this same row object
            // and saves the table it belongs to.
            _valueCache = row;
            // The row must carry every column Initialize reads, or the column indexer throws
            // before the object is usable.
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
                // The entity lookup is reached through the BaseDB cast and is given the ID in
                // string form; only the first returned row is used.
                DataTable valuePair = ((BaseDB)BookDB.Instance).GetEntityData(ID.ToString());
                if (valuePair.Rows.Count == 0)
                {
                    // No match is reported as ArgumentNullException rather than as a null result,
                    // so GetBook, GetBookArrayList and BookCollection all see this exception.
                    throw new ArgumentNullException();
                }
                // Keeping the row lets DoUpdate write changes back into it later instead of
                // building a new one.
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
                    // Each column goes through the DbUtils converter for the field's type; these
                    // column names must match the ones CopyTo writes, because loading and saving
                    // both rely on them.
                    _author = DbUtils.GetStringValue(row["Author"]);
                    _name = DbUtils.GetStringValue(row["Name"]);
                    _content = DbUtils.GetStringValue(row["Content"]);
                    _number = DbUtils.GetStringValue(row["Number"]);
                    _publishhourse = DbUtils.GetStringValue(row["PublishHourse"]);
                    _id = DbUtils.GetGuidValue(row["ID"]);
                    _categoryid = DbUtils.GetGuidValue(row["CategoryID"]);
                    _unitid = DbUtils.GetGuidValue(row["UnitID"]);
                    _totalamount = DbUtils.GetInt32Value(row["TotalAmount"]);
                    _currentamount = DbUtils.GetInt32Value(row["CurrentAmount"]);
                    _price = DbUtils.GetDecimalValue(row["Price"]);
                    _publishdate = DbUtils.GetDateTimeValue(row["PublishDate"]);
                        }

        // 声明
        ///<summary>
        ///属性Author.
        ///<value>string</value>
        ///</summary>
        public string Author
        {
            get
            {
                return _author;
            }
            set
            {
                _author = value;
            }
        }
        // 声明
        ///<summary>
        ///属性Name.
        ///<value>string</value>
        ///</summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        // 声明
        ///<summary>
        ///属性Content.
        ///<value>string</value>
        ///</summary>
        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }
        // 声明
        ///<summary>
        ///属性Number.
        ///<value>string</value>
        ///</summary>
        public string Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }
        // 声明
        ///<summary>
        ///属性PublishHourse.
        ///<value>string</value>
        ///</summary>
        public string PublishHourse
        {
            get
            {
                return _publishhourse;
            }
            set
            {
                _publishhourse = value;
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
        ///属性CategoryID.
        ///<value>System.Guid</value>
        ///</summary>
        public System.Guid CategoryID
        {
            get
            {
                return _categoryid;
            }
            set
            {
                _categoryid = value;
            }
        }
        // 声明
        ///<summary>
        ///属性UnitID.
        ///<value>System.Guid</value>
        ///</summary>
        public System.Guid UnitID
        {
            get
            {
                return _unitid;
            }
            set
            {
                _unitid = value;
            }
        }
        // 声明
        ///<summary>
        ///属性TotalAmount.
        ///<value>int</value>
        ///</summary>
        public int TotalAmount
        {
            get
            {
                return _totalamount;
            }
            set
            {
                _totalamount = value;
            }
        }
        // 声明
        ///<summary>
        ///属性CurrentAmount.
        ///<value>int</value>
        ///</summary>
        public int CurrentAmount
        {
            get
            {
                return _currentamount;
            }
            set
            {
                _currentamount = value;
            }
        }
        // 声明
        ///<summary>
        ///属性Price.
        ///<value>decimal</value>
		///<decimaldigits>n2</decimaldigits>
        ///</summary>
        public decimal Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
            }
        }
        // 声明
        ///<summary>
        ///属性PublishDate.
        ///<value>System.DateTime</value>
        ///</summary>
        public System.DateTime PublishDate
        {
            get
            {
                return _publishdate;
            }
            set
            {
                _publishdate = value;
            }
        }
        /// <summary>
        /// 获取已被借用的图书总数
        /// </summary>
        public int BorrowedTotal
        {
            get
            {
                // Not cached: every read asks BookDB again with the current ID, so changing ID
                // changes which book is counted.
                return BookDB.BorrowedTotal(ID);
            }
        }
        /// <summary>
        /// 获取图书借阅信息.
        /// </summary>
        public DataTable Borrower
        {
            get
            { 
                // Also queried fresh on each read and keyed by the current ID.
                return BookDB.Borrower(ID); 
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
            // Insert or update depends on the constructor used and on an earlier insert; Book has
            // no transactional save variant.
            if (_isNullInstance)
            {
                DoInsert();
            }
            else
            {
                // The update path needs _valueCache, which both loading constructors and DoInsert
                // set.
                DoUpdate();
            }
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
            // DoDelete is wrapped in a delegate so that RunInTransaction runs it inside its
            // transaction; the fields, the cached row and the new-instance flag are left unchanged
            // afterwards.
            RunInTransactionDelegate doWork = new RunInTransactionDelegate(DoDelete);
            inTrans.Run(doWork);
        }
                #region 类方法
        /// <summary>
        /// 插入当前对象所对应的数据行到数据库.
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        private void DoInsert()
        {
            // EmptyTable supplies a table with the entity's columns, so the new row has every
            // column that CopyTo writes.
            DataTable valuePair = ((BaseDB)BookDB.Instance).EmptyTable;
            DataRow row = valuePair.NewRow();
            // Fields are copied before the row is added, so the table holds a complete row when it
            // is saved.
            CopyTo(row);
            valuePair.Rows.Add(row);
            ((BaseDB)BookDB.Instance).Save(valuePair);
            // Caching the inserted row and clearing the flag turn the next Save into an update of
            // this same row; if the save above throws, neither line runs and the object stays new.
            _valueCache = row;
            _isNullInstance = false;
        }
        /// <summary>
        /// 更新当前对象所对应的数据行到数据库.
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        private void DoUpdate()
        {
            // Changes go into the cached row first, and then the row's whole owning table is
            // handed to Save.
            CopyTo(_valueCache);
            ((BaseDB)BookDB.Instance).Save(_valueCache.Table);
        }
        /// <summary>
        /// 将数据从数据库中删除.
        /// </summary>
        /// <remarks>
        /// [自动生成，请勿修改此方法，此方法可能会自动更新,否则有风险]
        /// </remarks>
        private void DoDelete()
        {
            ((BaseDB)BookDB.Instance).Delete(ID.ToString());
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
            // Every field is written, ID included, so the key stored comes from the ID property; a
            // changed ID is written into the row as well.
            row["Author"] = DbUtils.GetNullValue(Author);
            row["Name"] = DbUtils.GetNullValue(Name);
            row["Content"] = DbUtils.GetNullValue(Content);
            row["Number"] = DbUtils.GetNullValue(Number);
            row["PublishHourse"] = DbUtils.GetNullValue(PublishHourse);
            row["ID"] = DbUtils.GetNullValue(ID);
            row["CategoryID"] = DbUtils.GetNullValue(CategoryID);
            row["UnitID"] = DbUtils.GetNullValue(UnitID);
            row["TotalAmount"] = DbUtils.GetNullValue(TotalAmount);
            row["CurrentAmount"] = DbUtils.GetNullValue(CurrentAmount);
            row["Price"] = DbUtils.GetNullValue(Price);
            row["PublishDate"] = DbUtils.GetNullValue(PublishDate);
        }

        
        #endregion 类方法
        #region 扩展方法
        /// <summary>
        /// 获取图书列表
        /// </summary>
        /// <param name="unitCodes">单位编码</param>
        /// <param name="condition">过滤条件</param>
        /// <param name="sort">排序字段</param>
        /// <returns></returns>
        public static DataTable GetBookList(string[] unitCodes, string condition, string sort)
        {
            // The filter and sort strings are passed straight through, and the result is the raw
            // table from BookDB.
            return BookDB.GetBookList(unitCodes, condition, sort);
        }
        /// <summary>
        /// 取得一本图书
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static Book GetBook(string code)
        {
            // The book is found by code and then reloaded by ID, so a found book costs two
            // queries.
            DataTable table = BookDB.GetBook(code);
            if (table.Rows.Count > 0)
            {
                // The ID column is read as text and parsed, so a value that is not a Guid string
                // throws FormatException.
                return new Book(new Guid(table.Rows[0]["ID"].ToString()));
            }
            // A code with no rows gives null, not an exception.
            return null;
        }
        /// <summary>
        /// 取得图书列表
        /// </summary>
        /// <param name="unitCodes"></param>
        /// <param name="condition">过滤条件</param>
        /// <param name="sort">排序方式</param>
        /// <returns></returns>
        public static ArrayList GetBookArrayList(string[] unitCodes, string condition, string sort)
        {
            // Same query as GetBookList, but each row is turned into a full Book.
            DataTable table = BookDB.GetBookList(unitCodes, condition, sort);
            ArrayList list = new ArrayList();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // Each Book constructor queries the database again by ID, so n rows cost n further
                // queries; a row that is gone by then throws ArgumentNullException.
                list.Add(new Book(new Guid(table.Rows[i]["ID"].ToString())));
            }
            return list;
        }
        /// <summary>
        /// 图书号是否存在
        /// </summary>
        /// <returns></returns>
        public static bool IsExistBook(string code)
        {
            return BookDB.IsExistBook(code);
        }
        /// <summary>
        /// 图书是否被引用
        /// </summary>
        /// <returns></returns>
        public static bool IsExistBookBorrowRef(Guid id)
        {
            // Reports whether any borrow record refers to the given book ID; Delete itself does
            // not call this check.
            return BookDB.IsExistBookBorrowRef(id);
        }
        #endregion 扩展方法

    }

}
