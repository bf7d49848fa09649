using System;
using System.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 图书类别（HR_TR_BookCategory：ID, Name, Index_）。
	/// </summary>
	public class BookCategoryDB : BaseDB
	{
		private static BookCategoryDB s_instance;

		private BookCategoryDB() : base("HR_TR_BookCategory")
		{
		}

		public static BookCategoryDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new BookCategoryDB();
				return s_instance;
			}
		}

		public static DataTable GetList()
		{
			return Select("SELECT * FROM HR_TR_BookCategory ORDER BY Index_, Name");
		}

		public static bool IsExistBookCategory(string name)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_BookCategory WHERE Name = ?", P("Name", name)) > 0;
		}

		/// <summary>是否有图书属于该类别。</summary>
		public static bool IsExistBookRef(Guid id)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_Book WHERE CategoryID = ?", P("CategoryID", id)) > 0;
		}
	}
}
