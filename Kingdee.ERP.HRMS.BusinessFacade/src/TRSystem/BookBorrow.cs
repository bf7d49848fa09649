using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    ///<summary>
    ///图书借阅（借书时新建，还清时删除）.
    ///</summary>
    public class BookBorrow
    {
        private DataRow _valueCache;
        private bool _isNullInstance;
        private System.Guid _id;
        private System.Guid _bookid;
        private System.Guid _empid;
        private int _borrowamount;
        private System.DateTime _borrowdate;

        /// <summary>
        /// 创建一个空实例（Save 时插入）.
        /// </summary>
        public BookBorrow()
        {
            _isNullInstance = true;
        }

        /// <summary>
        /// 初始化一有主键值的对象
        /// </summary>
        public BookBorrow(System.Guid ID)
        {
            DataTable valuePair = ((BaseDB)BookBorrowDB.Instance).GetEntityData(ID.ToString());
            if (valuePair.Rows.Count == 0)
            {
                throw new ArgumentNullException();
            }
            _valueCache = valuePair.Rows[0];
            _id = DbUtils.GetGuidValue(_valueCache["ID"]);
            _bookid = DbUtils.GetGuidValue(_valueCache["BookID"]);
            _empid = DbUtils.GetGuidValue(_valueCache["EmpID"]);
            _borrowamount = DbUtils.GetInt32Value(_valueCache["BorrowAmount"]);
            _borrowdate = DbUtils.GetDateTimeValue(_valueCache["BorrowDate"]);
        }

        #region 属性
        public System.Guid ID { get { return _id; } set { _id = value; } }
        /// <summary>图书</summary>
        public System.Guid BookID { get { return _bookid; } set { _bookid = value; } }
        /// <summary>借书人</summary>
        public System.Guid EmpID { get { return _empid; } set { _empid = value; } }
        /// <summary>借书数量</summary>
        public int BorrowAmount { get { return _borrowamount; } set { _borrowamount = value; } }
        /// <summary>借书时间</summary>
        public System.DateTime BorrowDate { get { return _borrowdate; } set { _borrowdate = value; } }
        #endregion

        /// <summary>
        /// 保存当前对象.
        /// </summary>
        public void Save()
        {
            DataTable table;
            DataRow row;
            if (_isNullInstance)
            {
                table = ((BaseDB)BookBorrowDB.Instance).EmptyTable;
                row = table.NewRow();
                table.Rows.Add(row);
            }
            else
            {
                row = _valueCache;
                table = row.Table;
            }
            row["ID"] = DbUtils.GetNullValue(ID);
            row["BookID"] = DbUtils.GetNullValue(BookID);
            row["EmpID"] = DbUtils.GetNullValue(EmpID);
            row["BorrowAmount"] = DbUtils.GetNullValue(BorrowAmount);
            row["BorrowDate"] = DbUtils.GetNullValue(BorrowDate);
            ((BaseDB)BookBorrowDB.Instance).Save(table);
            _valueCache = row;
            _isNullInstance = false;
        }

        /// <summary>
        /// 删除借阅记录（还清）.
        /// </summary>
        public void Delete()
        {
            ((BaseDB)BookBorrowDB.Instance).Delete(ID.ToString());
        }

        /// <summary>
        /// 管理范围内的借阅列表：ID, BookID, EmpID, EmpName, BorrowDate, BorrowAmount, BookNumber, BookName.
        /// </summary>
        public static DataTable GetList(string[] unitCodes, string condition, string sort)
        {
            return BookBorrowDB.GetList(unitCodes, condition, sort);
        }
    }
}
