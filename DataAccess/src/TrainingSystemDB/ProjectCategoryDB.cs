using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_ProjectCategory：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class ProjectCategoryDBInfo : ItemDB
	{
		/// <summary>类别类型：0 培训项目类别，1 图书类别。</summary>
		public short GetType(Guid id)
		{
			return GetShort("TR_ProjectCategory", id, "Type");
		}

		public string GetCategory(Guid id)
		{
			return GetString("TR_ProjectCategory", id, "Category");
		}

		/// <summary>公司内同名培训项目类别（Type 0）的 ID。</summary>
		public Guid HasCategory(string category, string code)
		{
			return HasCategory(category, code, 0);
		}

		public Guid HasCategory(string category, string code, short type)
		{
			return FirstID("SELECT ID FROM TR_ProjectCategory WHERE Category = ? AND CompanyCode = ? AND Type = ?", category, code, type);
		}

		/// <summary>图书类别为 Type 1。</summary>
		public Guid HasBookCategory(string category, string code)
		{
			return HasCategory(category, code, 1);
		}

		public DataTable GetCategorys(string code)
		{
			return Select("SELECT ID FROM TR_ProjectCategory WHERE CompanyCode = ? AND Type = 0 ORDER BY Category", code);
		}

		public DataTable GetBookCategorys(string code)
		{
			return Select("SELECT ID FROM TR_ProjectCategory WHERE CompanyCode = ? AND Type = 1 ORDER BY Category", code);
		}
	}

	/// <summary>
	/// 更新 TR_ProjectCategory：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class ProjectCategoryDBUpdate : ItemDB
	{
		public void SetCategoy(Guid id, string value)
		{
			SetValue("TR_ProjectCategory", id, "Category", value);
		}

		public Guid AddCategory(string category, string code)
		{
			return Insert("TR_ProjectCategory", "Category", category, "CompanyCode", code, "Type", (short)0);
		}

		public Guid AddBookCategory(string category, string code)
		{
			return Insert("TR_ProjectCategory", "Category", category, "CompanyCode", code, "Type", (short)1);
		}

		public void DeleteCategory(Guid id)
		{
			Delete("TR_ProjectCategory", id);
		}
	}
}
