using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 员工基本信息的代码表（HumanSystem.CodeConverter）：每张表一列 ID、一列名称，员工表存代码的 ID
	/// （HM_Employees.Nationality = HM_EM_Nation_Code.ID …）。
	/// </summary>
	internal static class CodeTable
	{
		public static DataTable List(string table, string nameColumn)
		{
			DataTable dt;
			DbUtils.RunSelectCommand("SELECT ID, " + nameColumn + " FROM " + table + " ORDER BY ID", out dt);
			return dt;
		}

		/// <summary>
		/// 代码的名称；没有时为空串。
		/// </summary>
		public static string Name(string table, string nameColumn, IDbDataParameter id)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT " + nameColumn + " FROM " + table + " WHERE ID = ?", id));
		}

		/// <summary>
		/// 名称对应的代码；没有时为 null。
		/// </summary>
		public static object ID(string table, string nameColumn, string name)
		{
			object id = DbUtils.RunScalarCommand("SELECT ID FROM " + table + " WHERE " + nameColumn + " = ?",
				DbUtils.MakeNVarCharInParam(nameColumn, name ?? string.Empty, 100));
			return Convert.IsDBNull(id) ? null : id;
		}

		public static string StringID(string table, string nameColumn, string name)
		{
			object id = ID(table, nameColumn, name);
			return id == null ? string.Empty : id.ToString();
		}

		public static IDbDataParameter Key(string id)
		{
			return DbUtils.MakeNVarCharInParam("ID", id ?? string.Empty, 50);
		}
	}

	/// <summary>民族（HM_EM_Nation_Code：ID、NationName）</summary>
	public static class NationDB
	{
		public static DataTable GetNationList() { return CodeTable.List("HM_EM_Nation_Code", "NationName"); }
		public static string GetNationName(string id) { return CodeTable.Name("HM_EM_Nation_Code", "NationName", CodeTable.Key(id)); }
		public static string GetNationID(string nation) { return CodeTable.StringID("HM_EM_Nation_Code", "NationName", nation); }
	}

	/// <summary>健康状况（HM_EM_Health_Code：ID、Health）</summary>
	public static class HealthDB
	{
		public static DataTable GetHealthList() { return CodeTable.List("HM_EM_Health_Code", "Health"); }
		public static string GetHealth(string id) { return CodeTable.Name("HM_EM_Health_Code", "Health", CodeTable.Key(id)); }
		public static string GetHealthId(string health) { return CodeTable.StringID("HM_EM_Health_Code", "Health", health); }
	}

	/// <summary>家庭出身（HM_EM_FamilyOrigin_Code：ID、FamilyOrigin）</summary>
	public static class FamilyOriginDB
	{
		public static DataTable GetFamilyOriginList() { return CodeTable.List("HM_EM_FamilyOrigin_Code", "FamilyOrigin"); }
		public static string GetFamilyOriginName(string id) { return CodeTable.Name("HM_EM_FamilyOrigin_Code", "FamilyOrigin", CodeTable.Key(id)); }
		public static string GetFamilyOriginID(string origin) { return CodeTable.StringID("HM_EM_FamilyOrigin_Code", "FamilyOrigin", origin); }
	}

	/// <summary>个人成分（HM_EM_PersonIngredient_Code：ID、PersonalIngredient）</summary>
	public static class PersonIngredientDB
	{
		public static DataTable GetPersonIngredientList() { return CodeTable.List("HM_EM_PersonIngredient_Code", "PersonalIngredient"); }
		public static string GetPersonIngredient(string id) { return CodeTable.Name("HM_EM_PersonIngredient_Code", "PersonalIngredient", CodeTable.Key(id)); }
		public static string GetPersonIngredientId(string name) { return CodeTable.StringID("HM_EM_PersonIngredient_Code", "PersonalIngredient", name); }
	}

	/// <summary>政治面貌（HM_EM_PoliticsStatus_Code：ID、PoliticsStatus）</summary>
	public static class PoliticsStatusDB
	{
		public static DataTable GetPoliticsStatusList() { return CodeTable.List("HM_EM_PoliticsStatus_Code", "PoliticsStatus"); }
		public static string GetPoliticsStatusName(string id) { return CodeTable.Name("HM_EM_PoliticsStatus_Code", "PoliticsStatus", CodeTable.Key(id)); }
		public static string GetPoliticsStatusID(string status) { return CodeTable.StringID("HM_EM_PoliticsStatus_Code", "PoliticsStatus", status); }
	}

	/// <summary>专业（HM_EM_Speciality_Code：ID、Name）</summary>
	public static class SpecialityCodeDB
	{
		public static DataTable SpecialityCodeList() { return CodeTable.List("HM_EM_Speciality_Code", "Name"); }
		public static string GetSpecialityType(string id) { return CodeTable.Name("HM_EM_Speciality_Code", "Name", CodeTable.Key(id)); }
		public static string GetSpecialityID(string name) { return CodeTable.StringID("HM_EM_Speciality_Code", "Name", name); }
	}

	/// <summary>婚姻状况（HM_EM_MarriedStatus_Code：ID、MarridStatus），ID 为整数；名称不存在时代码为 -1。</summary>
	public static class MarriedStatusDB
	{
		public static DataTable GetMarriedStatusDBList() { return CodeTable.List("HM_EM_MarriedStatus_Code", "MarridStatus"); }
		public static string GetMarriedStatusDB(int id) { return CodeTable.Name("HM_EM_MarriedStatus_Code", "MarridStatus", DbUtils.MakeInt32InParam("ID", id)); }
		public static int GetMarriedStatusDBId(string name)
		{
			object id = CodeTable.ID("HM_EM_MarriedStatus_Code", "MarridStatus", name);
			return id == null ? -1 : Convert.ToInt32(id);
		}
	}

	/// <summary>性别（HM_EM_Sex_Code：ID、SexType），ID 为整数；名称不存在时代码为 -1。</summary>
	public static class SexTypeDB
	{
		public static DataTable GetSexTypeList() { return CodeTable.List("HM_EM_Sex_Code", "SexType"); }
		public static string GetSexType(int id) { return CodeTable.Name("HM_EM_Sex_Code", "SexType", DbUtils.MakeInt32InParam("ID", id)); }
		public static int GetSexTypeId(string name)
		{
			object id = CodeTable.ID("HM_EM_Sex_Code", "SexType", name);
			return id == null ? -1 : Convert.ToInt32(id);
		}
	}

	/// <summary>
	/// 家庭关系（HM_EM_FamilyRelation_Code：ID、Name）与语言（REC_App_Language：Code、Description）代码。
	/// </summary>
	public class CodeDBInfo
	{
		public CodeDBInfo()
		{
		}

		public DataTable GetFamilyRelationList()
		{
			DataTable dt;
			DbUtils.RunSelectCommand("SELECT ID, Name FROM HM_EM_FamilyRelation_Code ORDER BY ID", out dt);
			return dt;
		}

		public DataTable GetLanguageList()
		{
			DataTable dt;
			DbUtils.RunSelectCommand("SELECT * FROM REC_App_Language ORDER BY Code", out dt);
			return dt;
		}
	}
}
