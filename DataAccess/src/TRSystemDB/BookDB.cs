using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 图书资料（HR_TR_Book：ID, Number, Name, Author, PublishHourse, PublishDate, CategoryID, UnitID, TotalAmount,
	/// CurrentAmount, Price, Content）与借阅（HR_TR_BookBorrow：ID, BookID, EmpID, BorrowAmount, BorrowDate；归还即删除）。
	/// </summary>
	public class BookDB : BaseDB
	{
		private static BookDB s_instance;

		private BookDB() : base("HR_TR_Book")
		{
		}

		public static BookDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new BookDB();
				return s_instance;
			}
		}

		/// <summary>已借出的册数。</summary>
		public static int BorrowedTotal(Guid id)
		{
			return Count("SELECT COALESCE(SUM(BorrowAmount), 0) FROM HR_TR_BookBorrow WHERE BookID = ?", P("BookID", id));
		}

		/// <summary>借阅记录：BookBorrowID, EmpID, Name（借阅人）, BorrowAmount, BorrowDate。</summary>
		public static DataTable Borrower(Guid id)
		{
			return Select(@"SELECT B.ID AS BookBorrowID, B.EmpID, E.Name, B.BorrowAmount, B.BorrowDate FROM HR_TR_BookBorrow B
					LEFT OUTER JOIN HM_Employees E ON E.EM_ID = B.EmpID WHERE B.BookID = ? ORDER BY B.BorrowDate", P("BookID", id));
		}

		/// <summary>管理范围内（所属单位编码在范围内或其下级）的图书，带类别名、单位名。</summary>
		public static DataTable GetBookList(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			string sql = @"SELECT HR_TR_Book.*, HR_TR_BookCategory.Name AS CategoryName, ORG_Unit.Name AS UnitName FROM HR_TR_Book
					LEFT OUTER JOIN HR_TR_BookCategory ON HR_TR_BookCategory.ID = HR_TR_Book.CategoryID
					LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_Book.UnitID WHERE 1 = 1"
				+ RangeCondition("ORG_Unit.Code", unitCodes, prams) + ConditionAndSort(condition, sort, "HR_TR_Book.Number");
			return Select(sql, prams);
		}

		public static DataTable GetBook(string code)
		{
			return Select("SELECT * FROM HR_TR_Book WHERE Number = ?", P("Number", code));
		}

		public static bool IsExistBook(string code)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_Book WHERE Number = ?", P("Number", code)) > 0;
		}

		/// <summary>图书是否还有未归还的借阅。</summary>
		public static bool IsExistBookBorrowRef(Guid id)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_BookBorrow WHERE BookID = ?", P("BookID", id)) > 0;
		}
	}
}
