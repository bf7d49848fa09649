using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB
{
	/// <summary>
	/// 读取 TR_Paper, TR_OnlineExam, TR_EmpQuestionnaire：按主键取一列（见 ItemDB），及列表与存在判断。
	/// </summary>
	public class PaperDBInfo : ItemDB
	{
		public DateTime GetLogTime(Guid id)
		{
			return GetDateTime("TR_Paper", id, "LogTime");
		}

		public string GetCompanyCode(Guid id)
		{
			return GetString("TR_Paper", id, "CompanyCode");
		}

		public string GetFromCompanyCode(Guid id)
		{
			return GetString("TR_Paper", id, "FromCompanyCode");
		}

		public int GetTypes(Guid id)
		{
			return GetInt("TR_Paper", id, "Types");
		}

		public string GetCompanyCodeForCheck(Guid id)
		{
			return GetString("TR_Paper", id, "CompanyCodeForCheck");
		}

		public string GetName(Guid id)
		{
			return GetString("TR_Paper", id, "Name");
		}

		/// <summary>公司内同名试卷的 ID；没有时为 Guid.Empty。</summary>
		public Guid HasName(string name, string code)
		{
			return FirstID("SELECT ID FROM TR_Paper WHERE Name = ? AND CompanyCode = ? AND COALESCE(IsCheck, 0) = 0", name, code);
		}

		public Guid HasName(string name, string code, int types)
		{
			return FirstID("SELECT ID FROM TR_Paper WHERE Name = ? AND CompanyCode = ? AND COALESCE(IsCheck, 0) = 0 AND Types = ?", name, code, types);
		}

		/// <summary>考核表（IsCheck = 1）中同名的 ID。</summary>
		public Guid HasNameForCheck(string name, string code)
		{
			return FirstID("SELECT ID FROM TR_Paper WHERE Name = ? AND CompanyCode = ? AND IsCheck = 1", name, code);
		}

		public DataTable GetPaperList(string code)
		{
			return Select("SELECT ID FROM TR_Paper WHERE CompanyCode = ? AND COALESCE(IsCheck, 0) = 0 ORDER BY LogTime", code);
		}

		public DataTable GetPaperList(string code, int type)
		{
			return Select("SELECT ID FROM TR_Paper WHERE CompanyCode = ? AND COALESCE(IsCheck, 0) = 0 AND Types = ? ORDER BY LogTime", code, type);
		}

		public DataTable GetCheckList(string code)
		{
			return Select("SELECT ID FROM TR_Paper WHERE CompanyCode = ? AND IsCheck = 1 ORDER BY LogTime", code);
		}

		/// <summary>试卷是否已被考试引用。</summary>
		public bool HasUsed_Paper(Guid id)
		{
			return Exists("SELECT COUNT(*) FROM TR_OnlineExam WHERE PaperID = ?", id);
		}

		/// <summary>考核表是否已被问卷引用。</summary>
		public bool HasUsed_Check(Guid id)
		{
			return Exists("SELECT COUNT(*) FROM TR_EmpQuestionnaire WHERE PaperID = ?", id);
		}
	}

	/// <summary>
	/// 更新 TR_Paper, TR_OnlineExam, TR_EmpQuestionnaire：按主键写一列（见 ItemDB），及新增与删除。
	/// </summary>
	public class PaperDBUpdate : ItemDB
	{
		public void SetName(Guid id, string value)
		{
			SetValue("TR_Paper", id, "Name", value);
		}

		public Guid AddPaper(string name, string code)
		{
			return AddPaper(name, code, 0);
		}

		public Guid AddPaper(string name, string code, int type)
		{
			return Insert("TR_Paper", "Name", name, "CompanyCode", code, "Types", type, "IsCheck", 0, "LogTime", DateTime.Now);
		}

		public Guid AddPaperForCheck(string name, string code)
		{
			return Insert("TR_Paper", "Name", name, "CompanyCode", code, "Types", 0, "IsCheck", 1, "LogTime", DateTime.Now);
		}

		/// <summary>下发给下级公司的试卷副本（FromCompanyCode 为来源公司）。</summary>
		public Guid CopyPaper(string name, string code, int types, string fromcode)
		{
			return Insert("TR_Paper", "Name", name, "CompanyCode", code, "Types", types, "IsCheck", 0, "FromCompanyCode", fromcode, "LogTime", DateTime.Now);
		}

		public Guid CopyPaperForCheck(string name, string code, int types, string fromcode)
		{
			return Insert("TR_Paper", "Name", name, "CompanyCode", code, "Types", types, "IsCheck", 1, "FromCompanyCode", fromcode, "LogTime", DateTime.Now);
		}

		public void DeletePaper(Guid id)
		{
			Run("DELETE FROM TR_Question WHERE PaperID = ?", id);
			Delete("TR_Paper", id);
		}
	}
}
