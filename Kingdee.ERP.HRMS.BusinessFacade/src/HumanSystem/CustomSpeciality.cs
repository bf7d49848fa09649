/*
 * Reads and maintains a two-level list of custom specialities in HM_EM_Custom_Speciality, where
 * four-character codes are types and a type code followed by a dot and four digits is an item
 * under it. It also records which speciality each employee holds. An instance built from a code
 * loads Name and Description on first access, while one built from a row uses that row as it is.
 * New codes come from the highest existing code at the level plus one, and all statements are
 * literal SQL with text values passed through EscapeSql.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	using System;
	using System.Data;
	using System.Data.SqlClient;

	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
	using Kingdee.ERP.HRMS.BusinessFacade.Base;

	public class CustomSpeciality:ISpeciality
	{
		/// <summary>
		/// Row with Code, Name and Description columns; stays null for code-only instances until
		/// the first Name or Description read.
		/// </summary>
		protected DataRow RowCache;
		private string m_code;
		
		public CustomSpeciality(string code)
		{
			m_code = code;
		}
		public CustomSpeciality(DataRow row)
		{
			if(row == null) 
			{
				throw new  ArgumentNullException();
			}
			RowCache = row;
			m_code   = DbUtils.GetStringValue(RowCache["Code"]);
		}
		/// <summary>
		/// Doubles each single quote so the value fits inside a quoted SQL literal; null comes back
		/// as null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}
		public string Name
		{
			get
			{
				if(RowCache == null) 
				{
					Load(m_code);
				}
				return DbUtils.GetStringValue(RowCache["Name"]);
			}
		}
		public string Description
		{
			get
			{
				if(RowCache == null) 
				{
					Load(m_code);
				}
				return DbUtils.GetStringValue(RowCache["Description"],"");
			}
		}
		public string Code
		{
			get{ return m_code; }
		}
		public bool IsCatrgory
		{
			get
			{
				// A code of exactly four characters is a type; item codes are nine.
				if(m_code.Length == 4)
				{
					return true;
				}
				return false;
			}
		}
		public System.Collections.ArrayList SubItems
		{
			get
			{
				System.Collections.ArrayList results = new System.Collections.ArrayList();
				// Prefix match on the code that leaves out the code itself; for type 0003 this
				// returns items such as 0003.0001.
				string strSql = "Select Code,Title As Name,Description From HM_EM_Custom_Speciality Where Code Like '"+ EscapeSql(m_code) +"%' And Code <> '"+ EscapeSql(m_code) +"' Order by Code";
				DataTable dt;
				DbUtils.RunSelectCommand(strSql,out dt);
				foreach(DataRow dr in dt.Rows)
				{
					results.Add(new CustomSpeciality(dr));
				}
				return results;
			}
		}
		protected void Load(string code)
		{
			DataTable dt;
			// Title is aliased to Name so this row has the same columns as rows passed to the row
			// constructor.
			string strSql = "Select Code,Title As Name,Description From HM_EM_Custom_Speciality Where Code='" + EscapeSql(code.ToString()) + "'";

			DbUtils.RunSelectCommand(strSql,out dt);	
			if(dt.Rows.Count == 0) 
			{
				throw new Exception(Common.HRResource.GetResource("当前code：","009004027275") + code.ToString() + Common.HRResource.GetResource("在表HM_EM_Custom_Speciality中已不存在","009004027276"));
			}
			RowCache = dt.Rows[0];
		}
		public static void Create(string name,string desc,string parentcode)
		{
			parentcode = parentcode.Trim();
			DataTable dt;
			// Child codes are fixed width and zero-padded, so text order equals numeric order and
			// the last row holds the highest number.
			string strsql = "Select Code From HM_EM_Custom_Speciality Where Len(Code) = 9 And Code like '"+ EscapeSql(parentcode) +"%' Order By Code";
			DbUtils.RunSelectCommand(strsql,out dt);
			if(dt.Rows.Count <= 0)
			{
				// First child of a type: parent 0003 gives 0003.0001.
				string code = parentcode.Trim() + ".0001";
				strsql = "Insert Into HM_EM_Custom_Speciality Values('"+ EscapeSql(code) +"','"+ EscapeSql(name) +"','"+ EscapeSql(desc) +"')";
				DbUtils.RunCommand(strsql);
				return;
			}
			string tempcode = DbUtils.GetStringValue(dt.Rows[dt.Rows.Count - 1]["Code"]);
			// Characters 5 to 8 are the four digits after the dot. For example, a last code of
			// 0003.0012 gives 12, and the new code is 0003.0013; past 9999 the format yields five
			// digits.
			int t = int.Parse(tempcode.Substring(5,4));
			tempcode = parentcode + "."+ (t+1).ToString("0000");
			strsql = "Insert Into HM_EM_Custom_Speciality Values('"+ EscapeSql(tempcode) +"','"+ EscapeSql(name) +"','"+ EscapeSql(desc) +"')";
			DbUtils.RunCommand(strsql);
		}
		public static void CreateType(string name)
		{
			DataTable dt;
			string strsql = @"Select Code
							From HM_EM_Custom_Speciality 
							Where Len(Code) = 4 
								Order By Code";
			DbUtils.RunSelectCommand(strsql,out dt);
			if(dt.Rows.Count <= 0)
			{
				// Values are supplied positionally, so the table's column order must be Code,
				// Title, Description.
				strsql = "Insert Into HM_EM_Custom_Speciality Values('0001','"+ EscapeSql(name) +"','')";
				DbUtils.RunCommand(strsql);
				return;
			}
			string code = DbUtils.GetStringValue(dt.Rows[dt.Rows.Count - 1]["Code"]);
			// Type codes are all digits; for example, a highest code of 0007 parses to 7 and the
			// new type is 0008.
			int t = int.Parse(code);
			code = (t+1).ToString("0000");
			strsql = "Insert Into HM_EM_Custom_Speciality Values('"+ code +"','"+ EscapeSql(name) +"','')";
			DbUtils.RunCommand(strsql);
		}
		public static void Update(string code,string name,string desc)
		{
			string sql = "Update HM_EM_Custom_Speciality Set Title='"+ EscapeSql(name) +"',Description='"+ EscapeSql(desc) +"' Where Code = '"+ EscapeSql(code) +"'";
			DbUtils.RunCommand(sql);	
		}
		public static void UpdateType(string code,string name)
		{
			string sql = "Update HM_EM_Custom_Speciality Set Title='"+ EscapeSql(name) +"' Where Code = '"+ EscapeSql(code) +"'";
			DbUtils.RunCommand(sql);	
		}
		public static void Delete(string code)
		{
			SpecialityCodeDBUpdate spedb = new SpecialityCodeDBUpdate();
			spedb.DeleteCustomSpeciality(code);
		}
		public static bool HasRefer(string code)
		{
			// Only references from employees with Status 1 are counted.
			string sql = "Select Count(*) From HM_EM_Speciality_Employee A Inner Join HM_Employees B On A.ID=B.EM_ID Where B.Status=1 And A.Code = '"+ EscapeSql(code) +"'";
			int i = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql));
			if(i > 0)
			{
				return true;
			}
			return false;

		}
		public static System.Collections.ArrayList List()
		{
			System.Collections.ArrayList results = new System.Collections.ArrayList();
			string strSql = "Select Code,Title As Name,Description From HM_EM_Custom_Speciality Order by Code";
			DataTable dt;
			DbUtils.RunSelectCommand(strSql,out dt);
			foreach(DataRow dr in dt.Rows)
			{
				results.Add(new CustomSpeciality(dr));
			}
			return results;
		}
		public static System.Collections.ArrayList TypeList()
		{
			System.Collections.ArrayList results = new System.Collections.ArrayList();
			string strSql = @"Select Code,Title As Name,Description From HM_EM_Custom_Speciality
						Where Len(Code) = 4
							Order by Code";
			DataTable dt;
			DbUtils.RunSelectCommand(strSql,out dt);
			foreach(DataRow dr in dt.Rows)
			{
				results.Add(new CustomSpeciality(dr));
			}
			return results;
		}
		/// <summary>
		/// Keeps one speciality row per employee ID: updates it if it exists and inserts it
		/// otherwise.
		/// </summary>
		public void Grant(System.Guid emID)
		{
			DataTable dt;
			string sql = "Select * From HM_EM_Speciality_Employee Where ID = '"+ emID.ToString() +"'";
			DbUtils.RunSelectCommand(sql,out dt);
			if(dt.Rows.Count <= 0)
			{
				sql = "Insert Into HM_EM_Speciality_Employee(ID,Code) Values('"+ emID.ToString() +"','"+EscapeSql(m_code)+"')";
				DbUtils.RunCommand(sql);
				return;
			}
			sql = "Update HM_EM_Speciality_Employee Set Code = '"+ EscapeSql(m_code) +"' where ID = '"+ emID.ToString() +"'";
			DbUtils.RunCommand(sql);
		}
		/// <summary>
		/// Same insert-or-update as Grant(Guid), but it counts and writes through DbHelper on the
		/// given connection string.
		/// </summary>
		public void Grant(string connectionString, System.Guid emID)
		{
			string sql = "Select Count(*) From HM_EM_Speciality_Employee Where ID = '" + emID.ToString() + "'";
			if ((int)DbHelper.ExecuteScalar(connectionString, sql) <= 0)
			{
				sql = "Insert Into HM_EM_Speciality_Employee(ID,Code) Values('" + emID.ToString() + "','" + EscapeSql(m_code) + "')";
				DbHelper.RunCommand(connectionString, sql);
				return;
			}
			sql = "Update HM_EM_Speciality_Employee Set Code = '" + EscapeSql(m_code) + "' where ID = '" + emID.ToString() + "'";
			DbHelper.RunCommand(connectionString, sql);
		}
		public string GetTypeName()
		{
			// The first four characters are the type code, and a code shorter than four characters
			// makes Substring throw. Reading Name then loads the type row with one query.
			string typecode = m_code.Substring(0,4);
			CustomSpeciality cs = new CustomSpeciality(typecode);
			return cs.Name;
		}
	}
}
