/*
 * Static pass-through facade over the code-table data classes, with no state of its own. Most code
 * sets have three methods: a list returned as a DataTable, a name looked up by ID, and an ID
 * looked up by name. Each forwards directly to the matching *DB class without extra logic, so
 * empty or unknown input is handled by that class. Marital status and sex type use int IDs and the
 * other code sets use string IDs. Family relation and language offer only a list, read through a
 * new CodeDBInfo instance on each call.
 */
#region Using Directives

using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Data;

#endregion Using Directives

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// CodeConverter 的摘要说明。
	/// </summary>
	public class CodeConverter
	{
		/// <summary>
		/// 默认的构造函数
		/// </summary>
		public CodeConverter()
		{
		}

		#region
		/// <summary>
		///FamilyOrigin 相关
		/// </summary>		
		/// <History>
		/// <Date>2008-01-10</Date>
		/// </History>
		/// <returns></returns>

		public static DataTable GetFamilyOriginList()
		{
            // The table comes back from FamilyOriginDB unchanged, so its columns are whatever that
            // class selects.
            return FamilyOriginDB.GetFamilyOriginList();
		}
		public static string GetFamilyOriginName(string id)
		{
            // Turns a stored family-origin ID into its display name.
            return FamilyOriginDB .GetFamilyOriginName(id);			
		}
		public static string GetFamilyOriginID(string nation)
		{
            // Reverse lookup from display text to ID; the parameter is called nation but is passed
            // to FamilyOriginDB.
            return FamilyOriginDB.GetFamilyOriginID(nation);
		}

		#endregion FamilyOrigin

		#region Health
		/// <summary>
		/// Health 相关
		/// </summary>		
		/// <History>
		/// <Date>2008-01-08</Date>
		/// </History>		
		/// <returns></returns>
		public static DataTable GetHealthList()
		{
            return HealthDB.GetHealthList();
		}
		public static string GetHealthName(string id)
		{
            // The name lookup forwards to HealthDB.GetHealth, and the ID lookup below forwards to
            // HealthDB.GetHealthId.
            return HealthDB.GetHealth(id);
		}
		public static string GetHealthID(string health)
		{
            return HealthDB.GetHealthId(health);
		}
		#endregion Health
		#region MarriedStatus
		/// <summary>
		/// MarriedStatus 相关。
		/// </summary>		
		/// <History>
		/// <Date>2008-01-09</Date>
		/// </History>		
		/// <returns></returns>
		public static DataTable GetMarriedStatusList()
		{
            return MarriedStatusDB.GetMarriedStatusDBList();
		}
		public static string GetMarriedStatusName(int id)
		{
            // Marital status IDs are ints, unlike most other code sets here.
            return MarriedStatusDB.GetMarriedStatusDB(id);
		}
		public static int GetMarriedStatusID(string ms)
		{
            // Returns an int ID; the result for text that matches no status is decided by
            // MarriedStatusDB.
            return MarriedStatusDB.GetMarriedStatusDBId(ms);
		}
		#endregion

		#region
		/// <summary>
		/// 人员成分相关。
		/// </summary>		
		/// <History>
		/// <Date>2008-01-09</Date>
		/// </History>		
		/// <returns></returns>
		public static DataTable GetPerInList()
		{
            return PersonIngredientDB.GetPersonIngredientList();
		}
		public static string GetPerInName(string id)
		{
            return PersonIngredientDB.GetPersonIngredient(id);
		}
		/// <summary>
		/// Unlike its neighbours this lookup is an instance method, so callers need a CodeConverter
		/// object to use it.
		/// </summary>
		public string GetPerInID(string PerIn)
		{
            return PersonIngredientDB.GetPersonIngredientId(PerIn);
		}
		#endregion

		#region 
		/// <summary>
		///政治面貌相关。
		/// </summary>		
		/// <History>
		/// <Date>2008-01-09</Date>
		/// </History>		
		/// <returns></returns>
		public static DataTable GetPoliticsStatusList()
		{
            return PoliticsStatusDB.GetPoliticsStatusList();
		}
		public static string GetPoliticsStatusName(string id)
		{
            return PoliticsStatusDB.GetPoliticsStatusName(id);
		}
		public static string GetPoliticsStatusID(string ps)
		{
            return PoliticsStatusDB.GetPoliticsStatusID(ps);
		}
		#endregion
		#region SexType
		/// <summary>
		/// SexType 相关。
		/// </summary>		
		/// <History>
		/// <Date>2008-01-09</Date>
		/// </History>		
		public static DataTable GetSexTypeList()
		{
            return SexTypeDB.GetSexTypeList();
		}
		public static string GetSexType(int id)
		{
            // Despite its name, this returns the sex-type text for an int ID; GetSexTypeId does
            // the reverse.
            return SexTypeDB.GetSexType(id);
		}
		public static int GetSexTypeId(string st)
		{
            return SexTypeDB.GetSexTypeId(st);
		}
		#endregion
		#region
		/// <summary>
		/// SpecialityCode 相关。
		/// </summary>		
		/// <History>
		/// <Date>2008-01-09</Date>
		/// </History>		
		/// <returns></returns>
		public static DataTable GetSpecialityList()
		{
            // The list comes from SpecialityCodeDB.SpecialityCodeList.
            return SpecialityCodeDB.SpecialityCodeList();
		}

		public static string GetSpecialityName(string id)
		{
            // The name lookup forwards to SpecialityCodeDB.GetSpecialityType.
            return SpecialityCodeDB.GetSpecialityType(id);
		}

		public static string GetSpecialityID(string spec)
		{
            return SpecialityCodeDB.GetSpecialityID(spec);
		}
		#endregion

		#region
		/// <summary>
		/// Nation 相关。
		/// </summary>		
		/// <History>
		/// <Date>2008-01-09</Date>
		/// </History>		
		/// <returns></returns>
		public static DataTable GetNationList()
		{
            return NationDB.GetNationList();
		}
		public static string GetNationName(string id)
		{
            return NationDB.GetNationName(id);
		}
		public static string GetNationID(string nation)
		{
            // Maps nation text back to its string ID through NationDB.
            return NationDB.GetNationID(nation);
		}
		#endregion
		#region
		
			/// <summary>
			/// FamilyRelation 相关。</summary>
		/// <returns></returns>
		public static DataTable GetFamilyRelationList()
		{
			// A new CodeDBInfo is created on each call, so nothing is kept between calls.
			CodeDBInfo dbinfo=new CodeDBInfo();
			return dbinfo.GetFamilyRelationList();
		}
		#endregion
		#region
		
			/// <summary>
		/// Language 相关。
		/// </summary>
		/// <returns></returns>
		public static DataTable GetLanguageList()
		{
			CodeDBInfo dbinfo=new CodeDBInfo();
			// Same pattern as GetFamilyRelationList, for the language list.
			return dbinfo.GetLanguageList();
		}
		#endregion
	}
}
