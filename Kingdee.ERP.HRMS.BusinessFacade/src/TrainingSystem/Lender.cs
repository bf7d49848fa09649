/*
 * Represents one book-lending record through its key alone. Every property reads or writes that
 * record through a fresh BooksDBInfo or BooksDBUpdate object, so nothing is cached and each access
 * is a separate data-layer call. Objects come only from the static factories, which also list, add
 * and delete lending records.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    /// <summary>
    /// 借阅人
    /// </summary>
    public class Lender
    {
        private Guid m_id;
        /// <summary>
        /// The constructor is private, so instances are made through GetLender, which turns
        /// Guid.Empty into null.
        /// </summary>
        private Lender(Guid id)
        {
            m_id = id;
        }
        /// <summary>
        /// 记录主键
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_id;
            }
        }
        /// <summary>
        /// 相关图书
        /// </summary>
        public Books Book
        {
            get
            {
                BooksDBInfo dbInfo = new BooksDBInfo();
                // Two lookups per read: first the book ID stored on this record, then the Books
                // object for that ID.
                return Books.GetBooks(dbInfo.GetBookID(m_id));
            }
        }
        /// <summary>
        /// 员工姓名
        /// </summary>
        public string EmpLender
        {
            get
            {
                BooksDBInfo dbInfo = new BooksDBInfo();
                // Builds an Employee from the stored employee ID only to read its Name, and every
                // read repeats both steps.
                return new HumanSystem.Employee(dbInfo.GetEmpID(m_id)).Name;
            }
        }
        /// <summary>
        /// 员工ID
        /// </summary>
        public Guid EmpLenderID
        {
            get
            {
                BooksDBInfo dbInfo = new BooksDBInfo();
                return dbInfo.GetEmpID(m_id);
            }
            set
            {
                // Setters write straight to the store, with no separate Save step; the new value
                // is stored as soon as the assignment returns.
                BooksDBUpdate dbUpdate = new BooksDBUpdate();
                dbUpdate.SetEmpID(m_id, value);
            }
        }
        /// <summary>
        /// 借阅时间
        /// </summary>
        public DateTime LendTime
        {
            get
            {
                BooksDBInfo dbInfo = new BooksDBInfo();
                return dbInfo.GetLendTime(m_id);
            }
            set
            {
                BooksDBUpdate dbUpdate = new BooksDBUpdate();
                dbUpdate.SetLendTime(m_id, value);
            }
        }
        /// <summary>
        /// 借阅数量
        /// </summary>
        public Int32 Number
        {
            get
            {
                BooksDBInfo dbInfo = new BooksDBInfo();
                return dbInfo.GetNumber(m_id);
            }
            set
            {
                BooksDBUpdate dbUpdate = new BooksDBUpdate();
                dbUpdate.SetNumber(m_id, value);
            }
        }

        #region 静态方法
        public static Lender GetLender(Guid id)
        {
            if (id == Guid.Empty)
                return null;
            return new Lender(id);
        }
        /// <summary>
        /// 借阅人列表
        /// </summary>
        /// <returns></returns>
        public static LenderCollection GetLenders()
        {
            BooksDBInfo dbInfo = new BooksDBInfo();
            // Each call queries the data layer again and wraps the result in a new
            // LenderCollection.
            return new LenderCollection(dbInfo.GetLenders());
        }
        /// <summary>
        /// 借阅人列表
        /// </summary>
        public static LenderCollection GetLenders(Guid bookid)
        {
            BooksDBInfo dbInfo = new BooksDBInfo();
            return new LenderCollection(dbInfo.GetLenders(bookid));
        }
        /// <summary>
        /// 增加借阅人
        /// </summary>
        public static Lender AddLender(Guid bookid, Guid empid)
        {
            BooksDBUpdate dbUpdate = new BooksDBUpdate();
            // The key returned by AddLender is passed through GetLender, so if the data layer
            // returns Guid.Empty the caller gets null.
            return Lender.GetLender( dbUpdate.AddLender(bookid, empid));
        }
        /// <summary>
        /// 删除一条借阅记录
        /// </summary>
        public static void DeleteLender(Guid id)
        {
            BooksDBUpdate dbUpdate = new BooksDBUpdate();
            // Static and keyed by ID alone; any Lender object already holding that key is left
            // untouched.
            dbUpdate.DeleteLender(id);
        }
        #endregion
    }
    
}
