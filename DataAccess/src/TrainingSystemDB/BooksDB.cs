using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_Books, TR_BookLender：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class BooksDBInfo : ItemDB
	{
		public DateTime GetPublishTime(Guid id)
		{
			return GetDateTime("TR_Books", id, "PublishTime");
		}

		public string GetAuthor(Guid id)
		{
			return GetString("TR_Books", id, "Author");
		}

		public decimal GetPrice(Guid id)
		{
			return GetDecimal("TR_Books", id, "Price");
		}

		public int GetQuantity(Guid id)
		{
			return GetInt("TR_Books", id, "Quantity");
		}

		public string GetBookName(Guid id)
		{
			return GetString("TR_Books", id, "BookName");
		}

		public string GetCode(Guid id)
		{
			return GetString("TR_Books", id, "Code");
		}

		public string GetContent(Guid id)
		{
			return GetString("TR_Books", id, "Content");
		}

		public Guid GetCategoryID(Guid id)
		{
			return GetGuid("TR_Books", id, "CategoryID");
		}

		public string GetPublishRoom(Guid id)
		{
			return GetString("TR_Books", id, "PublishRoom");
		}

		public Guid GetEmpID(Guid id)
		{
			return GetGuid("TR_BookLender", id, "EmpID");
		}

		public DateTime GetLendTime(Guid id)
		{
			return GetDateTime("TR_BookLender", id, "LendTime");
		}

		public int GetNumber(Guid id)
		{
			return GetInt("TR_BookLender", id, "Number");
		}

		/// <summary>按图书编码取 ID。</summary>
		public Guid GetBookID(string code)
		{
			return FirstID("SELECT ID FROM TR_Books WHERE Code = ?", code);
		}

		/// <summary>借阅记录的图书。</summary>
		public Guid GetBookID(Guid lenderid)
		{
			return GetGuid("TR_BookLender", lenderid, "BookID");
		}

		public DataTable GetBookList(string code)
		{
			return Select("SELECT ID FROM TR_Books WHERE CompanyCode = ? ORDER BY Code", code);
		}

		public bool HasBookCategory(Guid itemid)
		{
			return Exists("SELECT COUNT(*) FROM TR_Books WHERE CategoryID = ?", itemid);
		}

		public bool HasBookCode(string code, string companycode)
		{
			return Exists("SELECT COUNT(*) FROM TR_Books WHERE Code = ? AND CompanyCode = ?", code, companycode);
		}

		public DataTable GetLenders()
		{
			return Select("SELECT ID FROM TR_BookLender ORDER BY LendTime");
		}

		public DataTable GetLenders(Guid bookid)
		{
			return Select("SELECT ID FROM TR_BookLender WHERE BookID = ? ORDER BY LendTime", bookid);
		}
	}

	/// <summary>
	/// 更新 TR_Books, TR_BookLender：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class BooksDBUpdate : ItemDB
	{
		public void SetPublishRoom(Guid id, string value)
		{
			SetValue("TR_Books", id, "PublishRoom", value);
		}

		public void SetPublishTime(Guid id, DateTime value)
		{
			SetValue("TR_Books", id, "PublishTime", value);
		}

		public void SetAuthor(Guid id, string value)
		{
			SetValue("TR_Books", id, "Author", value);
		}

		public void SetPrice(Guid id, decimal value)
		{
			SetValue("TR_Books", id, "Price", value);
		}

		public void SetQuantity(Guid id, int value)
		{
			SetValue("TR_Books", id, "Quantity", value);
		}

		public void SetBookName(Guid id, string value)
		{
			SetValue("TR_Books", id, "BookName", value);
		}

		public void SetCode(Guid id, string value)
		{
			SetValue("TR_Books", id, "Code", value);
		}

		public void SetContent(Guid id, string value)
		{
			SetValue("TR_Books", id, "Content", value);
		}

		public void SetCategoryID(Guid id, Guid value)
		{
			SetValue("TR_Books", id, "CategoryID", value);
		}

		public void SetEmpID(Guid id, Guid value)
		{
			SetValue("TR_BookLender", id, "EmpID", value);
		}

		public void SetLendTime(Guid id, DateTime value)
		{
			SetValue("TR_BookLender", id, "LendTime", value);
		}

		public void SetNumber(Guid id, int value)
		{
			SetValue("TR_BookLender", id, "Number", value);
		}

		public Guid AddBook(string bookname, string code)
		{
			return Insert("TR_Books", "BookName", bookname, "CompanyCode", code);
		}

		public void DeleteBook(Guid id)
		{
			Run("DELETE FROM TR_BookLender WHERE BookID = ?", id);
			Delete("TR_Books", id);
		}

		public Guid AddLender(Guid bookid, Guid empid)
		{
			return Insert("TR_BookLender", "BookID", bookid, "EmpID", empid, "LendTime", DateTime.Now);
		}

		public void DeleteLender(Guid id)
		{
			Delete("TR_BookLender", id);
		}
	}
}
