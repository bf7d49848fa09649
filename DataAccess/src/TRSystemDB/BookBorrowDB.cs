using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 图书借阅（HR_TR_BookBorrow：ID, BookID, EmpID, BorrowAmount, BorrowDate；归还即删除）。
	/// </summary>
	public class BookBorrowDB : BaseDB
	{
		private static BookBorrowDB s_instance;

		private BookBorrowDB() : base("HR_TR_BookBorrow")
		{
		}

		public static BookBorrowDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new BookBorrowDB();
				return s_instance;
			}
		}

		/// <summary>管理范围内（图书所属单位编码在范围内或其下级）的借阅：ID, BookID, EmpID, EmpName, BorrowDate, BorrowAmount, BookNumber, BookName。</summary>
		public static DataTable GetList(string[] unitCodes, string condition, string sort)
		{
			ArrayList prams = new ArrayList();
			string sql = @"SELECT HR_TR_BookBorrow.ID, HR_TR_BookBorrow.BookID, HR_TR_BookBorrow.EmpID, HM_Employees.Name AS EmpName,
					HR_TR_BookBorrow.BorrowDate, HR_TR_BookBorrow.BorrowAmount, HR_TR_Book.Number AS BookNumber, HR_TR_Book.Name AS BookName
					FROM HR_TR_BookBorrow INNER JOIN HR_TR_Book ON HR_TR_Book.ID = HR_TR_BookBorrow.BookID
					LEFT OUTER JOIN HM_Employees ON HM_Employees.EM_ID = HR_TR_BookBorrow.EmpID
					LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_Book.UnitID WHERE 1 = 1"
				+ RangeCondition("ORG_Unit.Code", unitCodes, prams) + ConditionAndSort(condition, sort, "HR_TR_BookBorrow.BorrowDate DESC");
			return Select(sql, prams);
		}
	}
}
