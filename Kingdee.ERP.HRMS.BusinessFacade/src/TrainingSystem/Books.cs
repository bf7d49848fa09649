/*
 * Represents a training book as a lightweight handle that holds only its id. Every property read
 * goes to BooksDBInfo and every write goes to BooksDBUpdate, so no value is cached and each access
 * is a separate data-access call. Static factories build handles from an id or a code, add and
 * delete books, and wrap query results in BooksCollection. LeaveQuantity combines the stored
 * quantity with the counts of the book's lenders.
 */
using System;

using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    public class Books
    {
        /// <summary>
        /// This id is the only state and keys every lookup and update for the book.
        /// </summary>
        private Guid m_id;

        /// <summary>
        /// The constructor is private, so callers must go through GetBooks or AddBook, which never
        /// wrap Guid.Empty.
        /// </summary>
        private Books(Guid id)
        {
            this.m_id = id;
        }

        public Guid ID
        {
            get { return this.m_id; }
        }

        public LenderCollection Lenders
        {
            get { return Lender.GetLenders(this.m_id); }
        }

        /// <summary>
        /// Each getter creates a fresh BooksDBInfo and each setter a fresh BooksDBUpdate. A setter
        /// writes at once, so assigning several properties makes several separate update calls with
        /// nothing grouping them here.
        /// </summary>
        public string BookName
        {
            get
            {
                BooksDBInfo info = new BooksDBInfo();
                return info.GetBookName(m_id);
            }
            set
            {
                BooksDBUpdate update = new BooksDBUpdate();
                update.SetBookName(m_id, value);
            }
        }

        public string Code
        {
            get
            {
                BooksDBInfo info = new BooksDBInfo();
                return info.GetCode(m_id);
            }
            set
            {
                BooksDBUpdate update = new BooksDBUpdate();
                update.SetCode(m_id, value);
            }
        }

        public string Content
        {
            get
            {
                BooksDBInfo info = new BooksDBInfo();
                return info.GetContent(m_id);
            }
            set
            {
                BooksDBUpdate update = new BooksDBUpdate();
                update.SetContent(m_id, value);
            }
        }

        public Guid CategoryID
        {
            get
            {
                BooksDBInfo info = new BooksDBInfo();
                return info.GetCategoryID(m_id);
            }
            set
            {
                BooksDBUpdate update = new BooksDBUpdate();
                update.SetCategoryID(m_id, value);
            }
        }

        /// <summary>
        /// The category id is read from the store first, then resolved through ProjectCategory to
        /// its name, so each read costs two lookups.
        /// </summary>
        public string Category
        {
            get
            {
                return ProjectCategory.GetProjectCategory(this.CategoryID).Category;
            }
        }

        public string PublishRoom
        {
            get
            {
                BooksDBInfo info = new BooksDBInfo();
                return info.GetPublishRoom(m_id);
            }
            set
            {
                BooksDBUpdate update = new BooksDBUpdate();
                update.SetPublishRoom(m_id, value);
            }
        }

        public DateTime PublishTime
        {
            get
            {
                BooksDBInfo info = new BooksDBInfo();
                return info.GetPublishTime(m_id);
            }
            set
            {
                BooksDBUpdate update = new BooksDBUpdate();
                update.SetPublishTime(m_id, value);
            }
        }

        public string Author
        {
            get
            {
                BooksDBInfo info = new BooksDBInfo();
                return info.GetAuthor(m_id);
            }
            set
            {
                BooksDBUpdate update = new BooksDBUpdate();
                update.SetAuthor(m_id, value);
            }
        }

        public decimal Price
        {
            get
            {
                BooksDBInfo info = new BooksDBInfo();
                return info.GetPrice(m_id);
            }
            set
            {
                BooksDBUpdate update = new BooksDBUpdate();
                update.SetPrice(m_id, value);
            }
        }

        public int Quantity
        {
            get
            {
                BooksDBInfo info = new BooksDBInfo();
                return info.GetQuantity(m_id);
            }
            set
            {
                BooksDBUpdate update = new BooksDBUpdate();
                update.SetQuantity(m_id, value);
            }
        }

        /// <summary>
        /// The result is Quantity minus the sum of Number over all lenders. For example, a quantity
        /// of 10 with lenders holding 3 and 2 gives 5. With no lenders the result is Quantity
        /// itself, and nothing here stops it going below zero.
        /// </summary>
        public int LeaveQuantity
        {
            get
            {
                int totalNumber = 0;
                // Quantity and Lenders are two separate reads, so the result reflects the store at
                // the time of each read.
                int left = Quantity;
                foreach (Lender ls in Lenders)
                {
                    totalNumber += ls.Number;
                }

                return left - totalNumber;
            }
        }

        /// <summary>
        /// Only Guid.Empty is turned into null. Any other id yields a handle without checking that
        /// the book exists.
        /// </summary>
        public static Books GetBooks(Guid id)
        {
            if (id == Guid.Empty)
            {
                return null;
            }

            return new Books(id);
        }

        /// <summary>
        /// The code is resolved to an id first. If that id is Guid.Empty, the overload above
        /// returns null.
        /// </summary>
        public static Books GetBooks(string code)
        {
            BooksDBInfo info = new BooksDBInfo();
            return GetBooks(info.GetBookID(code));
        }

        public static BooksCollection GetBookList(string code)
        {
            BooksDBInfo info = new BooksDBInfo();
            return new BooksCollection(info.GetBookList(code));
        }

        /// <summary>
        /// The given SQL text is passed to ActivityBaseDBInfo.GetDtItems, and the returned rows are
        /// wrapped as a book collection.
        /// </summary>
        public static BooksCollection GetSqlBookList(string sql)
        {
            ActivityBaseDBInfo info = new ActivityBaseDBInfo();
            return new BooksCollection(info.GetDtItems(sql));
        }

        /// <summary>
        /// A handle is returned for the id the insert produced, or null if that id is Guid.Empty.
        /// </summary>
        public static Books AddBook(string bookname, string code)
        {
            BooksDBUpdate update = new BooksDBUpdate();
            return GetBooks(update.AddBook(bookname, code));
        }

        /// <summary>
        /// Handles already created for this id hold only the id, so this call does not change them.
        /// </summary>
        public static void DeleteBook(Guid id)
        {
            BooksDBUpdate update = new BooksDBUpdate();
            update.DeleteBook(id);
        }

        public static bool HasBookCategory(Guid itemid)
        {
            BooksDBInfo info = new BooksDBInfo();
            return info.HasBookCategory(itemid);
        }

        /// <summary>
        /// Both the code and the company code are forwarded to the data layer, which makes the
        /// check.
        /// </summary>
        public static bool HasBookCode(string code, string companycode)
        {
            BooksDBInfo info = new BooksDBInfo();
            return info.HasBookCode(code, companycode);
        }
    }
}
