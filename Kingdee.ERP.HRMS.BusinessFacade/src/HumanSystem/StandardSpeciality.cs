/*
 * Represents a speciality identified by its code string, whose name and category come from
 * HM_EM_Speciality_Code joined to HM_EM_Speciality_Category. A row can be supplied at
 * construction; otherwise Load fetches it the first time a property needs it and caches it in
 * RowCache. Two-character codes count as categories, and SubItems finds the codes that begin with
 * this one. Grant records this code against an employee in HM_EM_Speciality_Employee, updating the
 * employee's row if one exists and inserting one otherwise.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	public class StandardSpeciality:ISpeciality
	{
		/// <summary>
		/// Null until a constructor supplies a row or Load runs; the properties check it to decide
		/// whether a query is still needed.
		/// </summary>
		protected DataRow RowCache;
		private string m_code;
		public StandardSpeciality(string code)
		{
			m_code = code;
		}
		public StandardSpeciality(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			RowCache = row;
			m_code = DbUtils.GetStringValue(RowCache["Code"]);
		}
		#region ISpecialty 成员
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

		public string CategoryName
		{
			get
			{
				// Checking for the column as well as for null lets a row from a narrower query be
				// replaced by the joined row on demand.
				if(RowCache == null || !RowCache.Table.Columns.Contains("CategoryName"))
				{
					Load(m_code);
				}
				return DbUtils.GetStringValue(RowCache["CategoryName"]);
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
				// Both queries in this class select NULL as Description; the "" argument is passed
				// as the default.
				return DbUtils.GetStringValue(RowCache["Description"],"");
			}
		}
		public string Code
		{
			get
			{
				return m_code;
			}
		}
		public bool IsCatrgory
		{
			get
			{
				// Only the length decides: code "01" gives true, "0101" gives false.
				if(m_code.Length == 2)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		public ArrayList SubItems
		{
			get
			{
				// Runs a fresh query on every read. The LIKE prefix plus the <> condition returns
				// each longer code starting with this one, in code order: for "01" that could be
				// "0101" and "0102" but never "01" itself.
				ArrayList specialityList = new ArrayList();
				DataTable dt;
				string strSQL = @"SELECT TOP 100 PERCENT dbo.HM_EM_Speciality_Code.ID AS Code, 
					dbo.HM_EM_Speciality_Code.Name AS Name, NULL AS Description, 
					dbo.HM_EM_Speciality_Category.Name AS CategoryName
				FROM dbo.HM_EM_Speciality_Category INNER JOIN
					dbo.HM_EM_Speciality_Code ON 
					dbo.HM_EM_Speciality_Category.ID = dbo.HM_EM_Speciality_Code.CategoryID
				WHERE dbo.HM_EM_Speciality_Code.ID like '"+EscapeSql(m_code)+"%' and dbo.HM_EM_Speciality_Code.ID <> '" + EscapeSql(m_code) + "' ORDER BY dbo.HM_EM_Speciality_Code.ID";
				DbUtils.RunSelectCommand(strSQL,out dt);
				foreach(DataRow row in dt.Rows)
				{
					specialityList.Add(new StandardSpeciality(row));
				}
				return specialityList;
			
			}
		}
		#endregion

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. a'b becomes
		/// a''b; null stays null and concatenates as empty text.
		/// </summary>
		private static string EscapeSql(string value)
		{
			if(value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Fetches the joined row for the code and caches the first match. An unknown code throws
		/// with a localized message naming the code and leaves RowCache as it was.
		/// </summary>
		protected void Load(string code)
		{
			DataTable dt;
			string strSQL = @"SELECT TOP 100 PERCENT dbo.HM_EM_Speciality_Code.ID AS Code, 
					dbo.HM_EM_Speciality_Code.Name AS Name, NULL AS Description, 
					dbo.HM_EM_Speciality_Category.Name AS CategoryName
				FROM dbo.HM_EM_Speciality_Category INNER JOIN
					dbo.HM_EM_Speciality_Code ON 
					dbo.HM_EM_Speciality_Category.ID = dbo.HM_EM_Speciality_Code.CategoryID
				WHERE (dbo.HM_EM_Speciality_Code.ID = '" + EscapeSql(code.ToString()) + "')ORDER BY dbo.HM_EM_Speciality_Code.ID";
			DbUtils.RunSelectCommand(strSQL,out dt);
			if(dt.Rows.Count == 0)
			{
				throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前code：","009004027275") + code.ToString() + Kingdee.ERP.HRMS.Common.HRResource.GetResource("在表HM_EM_Speciality_Code中已不存在","009004027388"));
			}
			RowCache = dt.Rows[0];
		}
		/// <summary>
		/// 赋与一个员工某特长编号
		/// </summary>
		/// <param name="connectionString">数据库连接字符串</param>
		/// <param name="emID">员工ID</param>
		public void Grant(string connectionString,Guid emID)
		{

			// The count decides between insert and update, so each employee keeps one code and a
			// second grant overwrites the first.
			string strSQL ="Select count(*) From HM_EM_Speciality_Employee Where ID = '"+emID.ToString()+"'";
			int count = (int)DbHelper.ExecuteScalar(connectionString,strSQL);
			if(count<=0)
			{
				strSQL="Insert Into HM_EM_Speciality_Employee(ID,Code) Values('"+emID.ToString()+"','"+EscapeSql(m_code)+"')";
				DbHelper.RunCommand(connectionString,strSQL);
			}
			else
			{
				strSQL="Update HM_EM_Speciality_Employee Set Code = '"+EscapeSql(m_code)+"' where ID = '"+emID.ToString()+"'";
				DbHelper.RunCommand(connectionString,strSQL);
			}

		}
		/// <summary>
		/// 赋与一个员工某特长编号
		/// </summary>
		/// <param name="emID">员工ID</param>
		public void Grant(Guid emID)
		{
			// Same insert-or-update rule on the default connection, detecting an existing row by
			// fetching it instead of counting.
			DataTable dt;
			string strSQL = "Select * From HM_EM_Speciality_Employee Where ID = '"+emID.ToString()+"'";
			DbUtils.RunSelectCommand(strSQL,out dt);
			if(dt.Rows.Count<=0)
			{
				strSQL="Insert Into HM_EM_Speciality_Employee(ID,Code) Values('"+emID.ToString()+"','"+EscapeSql(m_code)+"')";
				DbUtils.RunCommand(strSQL);
			}
			else
			{
				strSQL="Update HM_EM_Speciality_Employee Set Code = '"+EscapeSql(m_code)+"' where ID = '"+emID.ToString()+"'";
				DbUtils.RunCommand(strSQL);
			}
		}


		/// <summary>
		/// Lists codes without a category name, so CategoryName on these items loads the full row
		/// on first read.
		/// </summary>
		public static ArrayList List()
		{
			ArrayList specialityList = new ArrayList();
            
			DataTable dt;
			string strSQL ="Select ID As Code,Name,NULL As Description From HM_EM_Speciality_Code Order by ID";
			DbUtils.RunSelectCommand(strSQL,out dt);
			foreach(DataRow row in dt.Rows)
			{
				specialityList.Add(new StandardSpeciality(row));
			}
			return specialityList;
		}

	}
}
