using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_Suggestion：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class SuggestionDBInfo : ItemDB
	{
		public string GetTitle(Guid id)
		{
			return GetString("TR_Suggestion", id, "Title");
		}

		public string GetContent(Guid id)
		{
			return GetString("TR_Suggestion", id, "Content");
		}

		public Guid GetSuggestiveEmpID(Guid id)
		{
			return GetGuid("TR_Suggestion", id, "SuggestiveEmpID");
		}

		public DateTime GetSuggestiveTime(Guid id)
		{
			return GetDateTime("TR_Suggestion", id, "SuggestiveTime");
		}

		public DataTable GetSuggestions(string code)
		{
			return Select("SELECT ID FROM TR_Suggestion WHERE CompanyCode = ? ORDER BY SuggestiveTime DESC", code);
		}
	}

	/// <summary>
	/// 更新 TR_Suggestion：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class SuggestionDBUpdate : ItemDB
	{
		public void SetTitle(Guid id, string value)
		{
			SetValue("TR_Suggestion", id, "Title", value);
		}

		public void SetContent(Guid id, string value)
		{
			SetValue("TR_Suggestion", id, "Content", value);
		}

		public void SetSuggestiveEmpID(Guid id, Guid value)
		{
			SetValue("TR_Suggestion", id, "SuggestiveEmpID", value);
		}

		public void SetSuggestiveTime(Guid id, DateTime value)
		{
			SetValue("TR_Suggestion", id, "SuggestiveTime", value);
		}

		public Guid AddSuggestion(string title, string code)
		{
			return Insert("TR_Suggestion", "Title", title, "CompanyCode", code, "SuggestiveTime", DateTime.Now);
		}

		public void DeleteSuggestion(Guid id)
		{
			Delete("TR_Suggestion", id);
		}
	}
}
