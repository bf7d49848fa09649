/*
 * Static helpers for the web layer. They build and read query strings, select list-control items,
 * and resolve the login name (from the identity, else a session value) into a User or Employee.
 * They also compute the organisation unit codes a user may manage for a permission. The range
 * methods share one path: GetEmpRanges filters rights rows from the session "Permissions" table or
 * an employee's right ranges, and each uCode becomes a placeholder in a parameterised IN query
 * against ORG_Unit. The returned codes are then pruned so that no kept code starts with another
 * kept code. Other members turn collections, rows, tables and user lists into text, compare dates,
 * and check a permission id against session or employee permission tables; a second namespace
 * builds fixed sample tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data; 
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.WebUI
{
	/// <summary>
	/// WebUtils 的摘要说明。
	/// </summary>
	public class WebUtils
	{
		public WebUtils()
		{
		}

		/// <summary>
		/// Copies the current request's query string into a new collection, which callers can
		/// change without touching the request's read-only one.
		/// </summary>
		public static System.Collections.Specialized.NameValueCollection GetRequestItems()
		{
			System.Web.HttpRequest req = HttpContext.Current.Request;
			System.Collections.Specialized.NameValueCollection rv = new System.Collections.Specialized.NameValueCollection(req.QueryString);
			return rv;
		}

		/// <summary>
		/// 根据参数构造 url
		/// </summary>
		/// <param name="url"></param>
		/// <param name="prams"></param>
		/// <returns></returns>
		public static string MakeUrl(string url , System.Collections.Specialized.NameValueCollection prams)
		{
			// The first pair gets "?" and each later pair gets "&", with key and value
			// URL-encoded; "a.aspx" with {id=1, n="x y"} gives "a.aspx?id=1&n=x+y". A key with
			// several values is written once with the values joined by commas (encoded as %2c). An
			// empty collection returns url unchanged.
			for(int i = 0 ; i<prams.Count;i++)
			{
				if(i ==0)
				{
					url +="?";
				}
				else
				{
					url +="&";
				}

				url += HttpContext.Current.Server.UrlEncode(prams.GetKey(i));
				url +="=";
				url += HttpContext.Current.Server.UrlEncode(prams[i]);
			}
		
			return url;
		}
		
		/// <summary>
		/// Each piece between separators must parse as a Guid. Any failure aborts with an Exception
		/// whose message is the whole input, so "a,b," fails on its empty third piece.
		/// </summary>
		public static Guid[] MakeGuidArray( string arrayString , char seperator)
		{
			string[] array = arrayString.Split(seperator);
			Guid[] rtn = new Guid[array.Length];

			for ( int i = 0  ; i< rtn.Length ; i++)
			{
				try
				{
					rtn[i] = new Guid(array[i]);
				}
				catch
				{
					throw new Exception( arrayString);
				}
			}
			return rtn;
		}		

		/// <summary>
		/// When isNoCaseSensitive is false the call goes to the two-argument overload, which also
		/// lower-cases and trims both sides, so both branches match the same way. Only the first
		/// matching item is selected. When nothing matches, the existing selection is left as it
		/// was.
		/// </summary>
		public static void SetListControlSelectedItem ( System.Web.UI.WebControls.ListControl listControl , string itemValue , bool isNoCaseSensitive )
		{
			if(isNoCaseSensitive)
			{
				int i =0;
				// i counts items so SelectedIndex can be set to the match's position along with
				// its Selected flag.
				foreach( System.Web.UI.WebControls.ListItem item in listControl.Items)
				{
					if(item.Value.ToLower().Trim() == itemValue.ToLower().Trim())
					{
						listControl.ClearSelection();
						item.Selected = true;
						listControl.SelectedIndex = i;
						break;
					}
					i++;
				}
			}
			else
			{
				WebUtils.SetListControlSelectedItem(listControl,itemValue);
			}
		}
		
		/// <summary>
		/// Finds the first item whose lower-cased, trimmed value equals itemValue treated the same
		/// way. It clears the old selection and selects that item, and leaves the selection alone
		/// when nothing matches.
		/// </summary>
		public static void SetListControlSelectedItem ( System.Web.UI.WebControls.ListControl listControl , string itemValue )
		{
			int i=0;
			foreach( System.Web.UI.WebControls.ListItem item in listControl.Items)
			{
				if(item.Value.ToLower().Trim() == itemValue.ToLower().Trim())
				{
					listControl.ClearSelection();
					item.Selected = true;
					listControl.SelectedIndex = i;
					break;
				}
				i++;
			}
		}
		
		/// <summary>
		/// Each read runs a parameterised join of HRMS_Users to HM_Employees on the login account
		/// and builds an Employee from the first row, which also carries the user ID as Userid. The
		/// result is null when the account links to no employee.
		/// </summary>
		public static Employee CurrentEmployee
		{
			get
			{
				string sqlText = 
				@"SELECT B.*,A.ID AS Userid
									FROM HRMS_Users A
									Inner Join HM_Employees B On A.FEmpID = B.EM_ID
									Where A.Account = ?";
				
				string userName = GetCurrentUserName();

				IDbDataParameter[] paras = new IDbDataParameter[1];
				paras[0] = DbUtils.MakeNVarCharInParam("Account",userName , 50 ) ;

				DataTable dt ;
				DbUtils.RunSelectCommand( sqlText ,out dt, paras );
				if(dt.Rows.Count <=0 )
					return null;

				Employee emp = new Employee(dt.Rows[0]);
				return emp;
			}
		}

		/// <summary>
		/// 获得当前的请求用户名
		/// </summary>
		/// <returns></returns>
		public static string GetCurrentUserName()
		{
			// The identity name wins. The session value "UserNameForK3" is used only when that
			// name is empty, and the result stays empty when neither is set.
			string userName = HttpContext.Current.User.Identity.Name;
			if (userName.Length == 0 && HttpContext.Current.Session.Contents["UserNameForK3"] != null)
				userName = HttpContext.Current.Session.Contents["UserNameForK3"].ToString();

			return userName;
		}	
		
		/// <summary>
		/// 获取当前用户（User）
		/// </summary>
		public static User CurrentUser
		{
			// An empty name still reaches User.GetUser; only a null name from GetCurrentUserName
			// yields null here.
			get
			{
				string userName = GetCurrentUserName();
                
				if(userName != null)
					return User.GetUser(userName);
				else
				    return null;
			}
		}

		/// <summary>
		/// 从 source 中去掉 toSub 中同名参数所含的值
		/// </summary>
		/// <param name="source"></param>
		/// <param name="toSub"></param>
		/// <returns></returns>
		public static System.Collections.Specialized.NameValueCollection Sub(System.Collections.Specialized.NameValueCollection source, System.Collections.Specialized.NameValueCollection toSub)
		{
			// Works on a copy, so neither argument changes. For each key of toSub also present in
			// source, toSub's comma-separated values are removed from source's: a="1,2,3" minus
			// a="2" gives a="1,3", and minus a="1,2,3" removes key a. Keys missing from source are
			// ignored. Values are compared exactly, without trimming.
			System.Collections.Specialized.NameValueCollection rtn = new System.Collections.Specialized.NameValueCollection(source);
			for(int i = 0 ; i < toSub.AllKeys.Length ; i++)
			{
				string key = toSub.AllKeys[i];
				if(source[key] != null)
				{
					string[] values = Sub(source[key].Split(','), toSub[key].Split(','));
					string joined = string.Join(",", values);
					if(joined != null && joined.Trim() != string.Empty)
						rtn[key] = string.Join(",", values);
					else
						rtn.Remove(key);
				}
			}
			return rtn;
		}

		public static string[] Sub(string[] source, string[] toSub)
		{
			// Keeps source order and any duplicates, dropping only entries with an exact,
			// case-sensitive match in toSub.
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			for(int i = 0 ; i < source.Length ; i++)
			{
				if(!Contains(toSub, source[i]))
					list.Add(source[i]);
			}
			return (String[])list.ToArray( typeof(String) );
		}

		public static bool Contains(string[] source, string toTest)
		{
			for(int i = 0 ; i < source.Length ; i++)
			{
				if(source[i] == toTest)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Each key is written as "[key = value]," with no separator trimming, so {a=1, b=2} gives
		/// "[a = 1],[b = 2]," and an empty collection gives an empty string.
		/// </summary>
		public static string ToString(System.Collections.Specialized.NameValueCollection toString)
		{
			string rtn = string.Empty;
			for(int i = 0 ; i < toString.AllKeys.Length ; i++)
			{
				string key = toString.AllKeys[i];
				rtn += "[";
				rtn += key;
				rtn += " = ";
				rtn += toString[key];
				rtn += "],";
			}
			return rtn;
		}

		/// <summary>
		/// Every column is written as "(name = value) , " inside square brackets, followed by a
		/// newline; a DBNull value appends as an empty string.
		/// </summary>
		public static string GetDetailString(System.Data.DataRow row)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append('[');
			DataTable table = row.Table;
			foreach(DataColumn column in table.Columns)
			{
				sb.Append('(');
				sb.Append(column.ColumnName);
				sb.Append(" = ");
				sb.Append(row[column]);
				sb.Append(") , ");
			}
			sb.Append("]\n");
			return sb.ToString();
		}

		/// <summary>
		/// Wraps the row strings of every row, in table order, in braces.
		/// </summary>
		public static string GetDetailString(System.Data.DataTable table)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append('{');
			foreach(DataRow row in table.Rows)
			{
				sb.Append(GetDetailString(row));
			}
			sb.Append("}\n");
			return sb.ToString();
		}

		/// <summary>
		/// Throws ArgumentException with the given message for null or empty input; a string of
		/// spaces passes.
		/// </summary>
		public static void AssertExist(string param, string message)
		{
			if(param == null || param == string.Empty)
				throw new ArgumentException(message);
		}

		public static void Trace(string input)
		{
			// Opens or creates the file and seeks to its end, so earlier entries are kept. It then
			// writes a header line, the time and date, the input and a dashed separator. The input
			// has no newline of its own, so the dashes follow it on the same line. Closing the
			// writer also closes the stream.
			System.IO.FileStream fs = new System.IO.FileStream("e:\\log.txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
			System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
			writer.BaseStream.Seek(0, System.IO.SeekOrigin.End);
			writer.Write("日志项 : ");
			writer.WriteLine();
			writer.Write("{0} {1} ", System.DateTime.Now.ToLongTimeString(), System.DateTime.Now.ToLongDateString());
			writer.WriteLine();
			writer.Write(input);
			writer.Write("------------------------------------");
			writer.WriteLine();
			writer.Flush();
			writer.Close();
		}

		public static string FormatActors(UserCollection users)
		{
			// A null or empty collection yields an empty string. Otherwise each user adds an item
			// reading "Name (EmployeeName )" to an HTML ordered list.
			if(users == null || users.Count == 0)
				return string.Empty;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("<ol type=\"1\">");
			for(int i = 0 ; i < users.Count ; i++)
			{
				sb.Append("<li> ");
				sb.Append(users[i].Name);
				sb.Append(" (");
				sb.Append(users[i].EmployeeName);
				sb.Append(" )");
			}
			sb.Append("</ol>");
			return sb.ToString();
		}

		public static void WriterSessionStartLog()
		{
			// Runs the CurrentEmployee query and reads its Company property when an employee is
			// found.
			Employee emp = CurrentEmployee;
			if(emp != null)
			{
				Company company = emp.Company;
			}
		}

		/// <summary>
		/// 取得当前用户可管理的权限范围
		/// </summary>
		/// <param name="permissionId"></param>
		/// <returns></returns>
		public static string[]  GetUserPermissionRanges(Guid permissionId)
		{
			// Needs a User object in session key "User". Operation users skip the range lookup:
			// "administrator" in any case gets the fixed code, and others get
			// SysManager.GetUnitCode's code, or an empty string when it returns null. This branch
			// always returns exactly one element.
			if(((User)HttpContext.Current.Session.Contents["User"]).UserType==UserTypeEnum.Operation)
			{
				string[] rangeCodes=new String[1];
				string userName=GetCurrentUserName();
				if(userName.ToLower()=="administrator")
					rangeCodes[0]="KD01";
				else
				{
					string unitCode=SysManager.GetUnitCode(userName);
					if(unitCode==null)
						rangeCodes[0]=string.Empty;
					else
						rangeCodes[0]=unitCode;
				}

				return rangeCodes ;
			}

			string[] rtn = new String[0];

			string c = "";
			System.Collections.ArrayList paraList = new System.Collections.ArrayList();
			System.Data.DataRow[] rows = WebUtils.GetEmpRanges(permissionId,Guid.Empty);
			foreach( System.Data.DataRow row in rows)
			{
				// Each rights row adds one "?" and one parameter named uCode0, uCode1 and so on,
				// so three rows give "In (?,?,?)".
				if(row["uCode"]!=null)
				{
					if(c=="")
						c = "?";
					else
						c = c + ",?";
					paraList.Add(DbUtils.MakeNVarCharInParam("uCode" + paraList.Count.ToString(), row["uCode"].ToString(), 255));
				}
			}
			

			// With no rows the clause becomes "In (null)", which matches nothing, so the query
			// stays valid and returns no codes.
			if(c=="")
				c="null";

			// Only active units (StatusID = 1) of the fixed FrameworkID are returned, and only
			// their Code column is read below.
			string Sql ="SELECT Distinct A.Code,A.CategoryID,C.Code As oCode "
						+ "FROM ORG_Unit A LEFT OUTER JOIN ORG_Department B ON B.UnitID = A.ID LEFT OUTER JOIN ORG_Unit C ON B.UnitID = C.ID "
						+ "WHERE (A.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B') AND (A.StatusID = 1) AND A.Code In (" + c + ")";
			Sql += " ORDER BY A.Code";

			DataTable dt = new DataTable();
			DbUtils.RunSelectCommand(  Sql ,out dt, (IDbDataParameter[])paraList.ToArray(typeof(IDbDataParameter)) );
					
			System.Collections.ArrayList list =  new System.Collections.ArrayList();
			for(int i = 0 ; i<dt.Rows.Count;i++)
			{
				DataRow dr = dt.Rows[i];
				list.Add(dr["Code"].ToString());
			}

			//精简权限范围
			for(int i=0;i<list.Count;i++)
			{
				// Drops every code that starts with a different code in the list, keeping
				// ancestors: ["01","0101","0102","02"] becomes ["01","02"]. Equal codes are never
				// removed from each other. After a removal, j steps back to recheck the slot that
				// received the next element. When the removed element sat before i, i also steps
				// back so it keeps pointing at the same code.
				for(int j=0;j<list.Count;j++)
				{
					if(list[j].ToString().IndexOf(list[i].ToString(),0)==0 && list[j].ToString() != list[i].ToString())
					{
						list.Remove(list[j]);
						if(j<=i)
						{
							i--;
						}
						j--;
					}
				}
			}

			rtn = (String[])list.ToArray( typeof(String) );
			return rtn;	
		}

		#region 获得每项权限所对应的单位编码
		/// <summary>
		/// 获得每项权限所对应的单位编码
		/// </summary>
		/// <param name="permissionIds">权限ID</param>
		/// <returns>返回权限对应的公司编码</returns>
		public static string GetPermissionCode(params Guid[] permissionIds)
		{
			string s=string.Empty;
			//系统管理员
			string userName=GetCurrentUserName();
			// A non-null unit code from SysManager is returned at once. Otherwise s is null and
			// each permission's codes are appended below. If no permission yields any code, the
			// method returns null.
			s=SysManager.GetUnitCode(userName);
			if(s!=null)
				return s;

			//普通用户
			foreach( Guid permissionId in permissionIds)
			{
				string placeholders = "";
				System.Collections.ArrayList paraList = new System.Collections.ArrayList();
				// This resolves to the single-Guid overload, which is a better match than this
				// params method, so it returns the pruned unit codes for the session user.
				string[] rangeCodes = WebUtils.GetPermissionCode(permissionId);
				if(rangeCodes.Length > 0)
				{
					foreach(string rangeCode in rangeCodes)
					{
						// Each code adds "?," and the list is closed with "null", so two codes
						// give "In (?,?,null)" and none gives "In (null)".
						placeholders=placeholders+"?,";
						paraList.Add(DbUtils.MakeNVarCharInParam("Code" + paraList.Count.ToString(), rangeCode, 255));
					}
				}
				placeholders+="null";
			
			
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				string Sql ="SELECT Distinct A.Code,A.CategoryID,C.Code As oCode "
					+ "FROM ORG_Unit A LEFT OUTER JOIN ORG_Department B ON B.UnitID = A.ID LEFT OUTER JOIN ORG_Unit C ON B.CompanyID = C.ID "
					+ "WHERE (A.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B') AND (A.StatusID = 1) AND A.Code In (" + placeholders + ")";
				Sql += " ORDER BY A.Code";

				DataTable dt = new DataTable();
				DbUtils.RunSelectCommand(  Sql ,out dt, (IDbDataParameter[])paraList.ToArray(typeof(IDbDataParameter)) );
				for(int i = 0 ; i<dt.Rows.Count;i++)
				{
					DataRow dr = dt.Rows[i];
					list.Add(dr["Code"].ToString());
				}

				// Merges codes in one pass. A code that prefixes a kept code replaces it, a code
				// that starts with a kept code is dropped, and any other code is added.
				// ["0101","01","02"] ends as ["01","02"].
				System.Collections.ArrayList pre = new System.Collections.ArrayList();
				//精简权限范围
				for(int i=0;i< list.Count;i++)
				{
					bool isUnrelated = true;
					for(int j=0;j<pre.Count;j++)
					{
						if(pre[j].ToString().IndexOf(list[i].ToString()) == 0 ) //list[i]是pre[j]的父级
						{
							pre[j] = list[i];
							isUnrelated = false;
							break;
						}
						else if(list[i].ToString().IndexOf(pre[j].ToString())==0) //list[i]是pre[j]的子级
						{
							isUnrelated = false;
							break;
						}
					}
					if(isUnrelated)
					{
						pre.Add(list[i]);
					}
				}
				
				if(pre.Count>0)
				{
					// The codes of each permission are appended after those of the previous
					// one, with a comma between the two groups.
					if(s!=null && s.Length>0)
						s+=",";
					s+=pre[0].ToString();
					for(int i=1;i<pre.Count;i++)
					{
						s+=","+pre[i].ToString();
					}
				}
			}

			return s;

		}
		#endregion

		public static bool ValidatePermission( Guid permissionID  )
		{
			// Looks up the permission by RightID in the session "Permissions" table, and returns
			// false when that table is absent.
			DataTable dt = (DataTable)HttpContext.Current.Session.Contents["Permissions"];
			if( dt != null)
			{
				string filter = "RightID = '" + permissionID.ToString() + "'";
				DataRow[] rows = dt.Select(  filter );
                if(rows.Length > 0 )
                    return true;
			}
			return false;
		}

		public static bool HasPermission(Guid permissionID  )
		{
			// Returns false when the current user maps to no employee, because CurrentEmployee
			// returns null then.
			Employee emp = WebUtils.CurrentEmployee;
			if(emp == null)
				return false;
			// Matches the ID column of the employee's non-report permissions, unlike
			// ValidatePermission, which matches RightID in the session table.
			DataTable dt = emp.GetNoReportPermissions();
			if( dt != null)
			{
				string filter = "ID = '" + permissionID.ToString() + "'";
				DataRow[] rows = dt.Select(  filter );
				if(rows.Length > 0 )
					return true;
			}
			return false;
		}

		public static bool HasPermission(Guid permissionID,string userName)
		{
            
            // Does the same check as HasPermission(Guid) for a named account, and returns false
            // when that account has no linked employee row.
            string sqlText = 
				@"SELECT B.*
									FROM HRMS_Users A
									Inner Join HM_Employees B On A.FEmpID = B.EM_ID
									Where A.Account = ?";

			DataTable dt ;
            IDbDataParameter[] paras=new IDbDataParameter[]{DbUtils.MakeNVarCharInParam("Account",userName,50)};
            DbUtils.RunSelectCommand( sqlText ,out dt, paras );
			if(dt.Rows.Count <=0 )
				return false;
			Employee currentEmp = new Employee(dt.Rows[0]);
			dt = currentEmp.GetNoReportPermissions();
			if( dt != null)
			{
				string filter = "ID = '" + permissionID.ToString() + "'";
				DataRow[] rows = dt.Select(  filter );
				if(rows.Length > 0 )
					return true;
			}
			return false;
		}


		
		/// <summary>
		/// 取得当前用户可管理的权限范围
		/// </summary>
		/// <param name="permissionId"></param>
		/// <returns></returns>
		public static string[] GetPermissionCode(Guid permissionId, Guid empID)
		{
			string[] rangeCodes = new String[0];

			// Guid.Empty for empID means the session permissions are used; the resulting list is
			// copied into a string array in order.
			System.Collections.ArrayList list = GetUnitCodesOfUserManage(permissionId, empID);

			rangeCodes = new String[list.Count];
			for(int i = 0 ; i<list.Count;i++)
				rangeCodes[i] = list[i].ToString();

			return rangeCodes ;
		}		


		public static string[] GetPermissionCode(Guid permissionId)
		{
			return WebUtils.GetPermissionCode(permissionId, Guid.Empty);
		}

		public static string GetPermissionCodeString(Guid permissionId, Guid empID)
		{
			// "administrator" in any case gets the fixed code. Others get their pruned codes
			// joined by commas, or an empty string when there are none.
			string returnString="";
			
			//登陆的是系统管理员
			string userName=GetCurrentUserName();
			if(userName.ToLower() == "administrator")
				returnString="KD01";
			else
			{
				string[] ss = WebUtils.GetPermissionCode(permissionId, empID);
				returnString= MakeStringBySplitChar(ss, ",");
			}
			return returnString;

		}		

		public static string GetPermissionCodeString(Guid permissionId)
		{
			return WebUtils.GetPermissionCodeString(permissionId,Guid.Empty);			
		}
		#region 获得某项权限所对应的公司编码，去除重复的，去除小级的，保留父级的
		//获得某项权限所对应的公司编码，去除重复的，去除小级的，保留父级的
		public static string[] GetUserPermissionLayerRanges(Guid permissionId)
		{
			
			string[] rangeCodes = new String[0];

			// Takes the top-level company codes and turns each into a "Code Like 'code%'"
			// condition, so their descendants are found too. ["01"] matches 01, 0101, 0102 and so
			// on, limited to active units with CategoryID <= 2. No codes gives "1=0" and an empty
			// result.
			System.Collections.ArrayList list = GetCompanyCodesOfUserManage(permissionId);
			string c = "";
			System.Collections.ArrayList paraList = new System.Collections.ArrayList();
			foreach(object obj in list)
			{
				if(c=="")
					c = "Code Like ?";
				else
					c = c + " OR Code Like ?";
				paraList.Add(DbUtils.MakeNVarCharInParam("Code" + paraList.Count.ToString(), obj.ToString() + "%", 255));
			}

			if(c=="")
				c = "1=0";

			DataTable dt = new DataTable();

		    string SQL ="SELECT Code FROM ORG_Unit WHERE (FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B') AND (StatusID = 1 AND CategoryID <= 2) AND (" + c
		 		+ ") ORDER BY Code";
			DbUtils.RunSelectCommand(  SQL ,out dt, (IDbDataParameter[])paraList.ToArray(typeof(IDbDataParameter)) );

			rangeCodes = new String[dt.Rows.Count];
			for(int i = 0 ; i<dt.Rows.Count;i++)
				rangeCodes[i] = dt.Rows[i]["Code"].ToString();

			return rangeCodes ;
		}
		#endregion

		#region 获得当前员工的所有范围。
		public static string GetUserRangesCodeExitDefault(Guid emID, Guid permissionID)
		{
			// Returns the codes of units granted for this right through the employee's positions,
			// joined by commas in row order, or an empty string when there are none. Unlike the
			// other range methods, it does no pruning and no FrameworkID filter.
			string SqlText =
				@"Select U.Code from 
							HRMS_PositionRight_Range pr 
							Join ORG_Position_Employee pe On pr.PositionID=pe.PositionID And pe.EmID= ?
							Join ORG_Unit U On U.ID=pr.range
							Where pr.RightID= ? ";
			string s=""; 
			DataTable dt;   
			IDbDataParameter[] paras=new IDbDataParameter[]{DbUtils.MakeGuidInParam("EmID",emID),DbUtils.MakeGuidInParam("RightID",permissionID)};
			DbUtils.RunSelectCommand(  SqlText, Isolation.ReadCommitted, out dt, paras );
			if(dt!=null && dt.Rows.Count>0)
			{
				s+=dt.Rows[0][0].ToString();
				for(int i=1;i<dt.Rows.Count;i++)
					s+=","+dt.Rows[i][0].ToString();
			}
			return s ;
		}
		#endregion	
		private static System.Data.DataRow[] GetEmpRanges(Guid permissionId,Guid empID)
		{	
			System.Data.DataRow[] rows = new System.Data.DataRow[0];

			DataTable dt;
			// Guid.Empty selects the session "Permissions" table; any other id loads that
			// employee's ranges via Right.GetEmpRightRange. Rows are filtered by RightID, callers
			// read their uCode column, and an absent table gives an empty array.
			if( empID == Guid.Empty )
				dt  = (DataTable)HttpContext.Current.Session.Contents["Permissions"];
			else
				dt = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.Right.GetEmpRightRange(empID);
			if( dt != null)
			{
				string filter = "RightID = '" + permissionId.ToString() + "'";
				rows = dt.Select(  filter );
			}
			return rows;
		}
		/// <summary>
		/// 获取单位的Code
		/// </summary>
		/// <param name="permissionId"></param>
		/// <returns></returns>
		private static System.Collections.ArrayList GetUnitCodesOfUserManage(Guid permissionId,Guid empID)
		{
			string c = "";
			System.Collections.ArrayList paraList = new System.Collections.ArrayList();

			System.Data.DataRow[] rows = WebUtils.GetEmpRanges(permissionId,empID);
			foreach( System.Data.DataRow row in rows)
			{
				if(row["uCode"]!=null)
				{
					if(c=="")
						c = "?";
					else
						c = c + ",?";
					paraList.Add(DbUtils.MakeNVarCharInParam("uCode" + paraList.Count.ToString(), row["uCode"].ToString(), 255));
				}
			}
			

			if(c=="")
				c="null";

			// Unlike GetCompanyCodesOfUserManage, the C join here goes through B.CompanyID, so
			// oCode is the code of the department's company.
			string Sql ="SELECT Distinct A.Code,A.CategoryID,C.Code As oCode "
				+ "FROM ORG_Unit A LEFT OUTER JOIN ORG_Department B ON B.UnitID = A.ID LEFT OUTER JOIN ORG_Unit C ON B.CompanyID = C.ID "
				+ "WHERE (A.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B') AND (A.StatusID = 1) AND A.Code In (" + c + ")";
			Sql += " ORDER BY A.Code";

			DataTable dt = new DataTable();
            DbUtils.RunSelectCommand(  Sql ,out dt, (IDbDataParameter[])paraList.ToArray(typeof(IDbDataParameter)) );
					
			System.Collections.ArrayList list =  new System.Collections.ArrayList();
			for(int i = 0 ; i<dt.Rows.Count;i++)
			{
				DataRow dr = dt.Rows[i];
				// Rows with CategoryID 4 contribute oCode instead of their own code, and are
				// skipped when oCode is DBNull; all other rows contribute Code. A CategoryID that
				// isn't an integer makes int.Parse throw.
				if(int.Parse(dr["CategoryID"].ToString())==4)
				{
					if(dr["oCode"]!=System.DBNull.Value)
						list.Add(dr["oCode"].ToString());
				}
				else
				{
					list.Add(dr["Code"].ToString());
				}
			}
			
			//精简权限范围
			for(int i=0;i<list.Count;i++)
			{
				for(int j=0;j<list.Count;j++)
				{
					if(list[j].ToString().IndexOf(list[i].ToString(),0)==0 && list[j].ToString() != list[i].ToString())
					{
						list.Remove(list[j]);
						if(j<=i)
						{
							i--;
						}
						j--;
					}
				}
			}
			
			return list;
		}

		private static System.Collections.ArrayList GetCompanyCodesOfUserManage(Guid permissionId)
		{
			string c = "";
			System.Collections.ArrayList paraList = new System.Collections.ArrayList();

			// Always reads the session permissions, since Guid.Empty is passed.
			System.Data.DataRow[] rows = WebUtils.GetEmpRanges(permissionId,Guid.Empty);
			foreach( System.Data.DataRow row in rows)
			{
				if(row["uCode"]!=null)
				{
					if(c=="")
						c = "?";
					else
						c = c + ",?";
					paraList.Add(DbUtils.MakeNVarCharInParam("uCode" + paraList.Count.ToString(), row["uCode"].ToString(), 255));
				}
			}
			

			if(c=="")
				c="null";

			string Sql ="SELECT Distinct A.Code,A.CategoryID,C.Code As oCode "
				+ "FROM ORG_Unit A LEFT OUTER JOIN ORG_Department B ON B.UnitID = A.ID LEFT OUTER JOIN ORG_Unit C ON B.UnitID = C.ID "
				+ "WHERE (A.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B') AND (A.StatusID = 1) AND A.Code In (" + c + ")";
			Sql += " ORDER BY A.Code";


			DataTable dt = new DataTable();
			DbUtils.RunSelectCommand(  Sql ,out dt, (IDbDataParameter[])paraList.ToArray(typeof(IDbDataParameter)) );
					
			System.Collections.ArrayList list =  new System.Collections.ArrayList();
			for(int i = 0 ; i<dt.Rows.Count;i++)
			{
				DataRow dr = dt.Rows[i];
				// Rows with CategoryID 4 are left out entirely here rather than mapped to another
				// code.
				if(int.Parse(dr["CategoryID"].ToString())!=4)
				{
					list.Add(dr["Code"].ToString());
				}
			}
			
			
			// Applies the same ancestor-keeping prune as GetUnitCodesOfUserManage.
			for(int i=0;i<list.Count;i++)
			{
				for(int j=0;j<list.Count;j++)
				{
					if(list[j].ToString().IndexOf(list[i].ToString(),0)==0 && list[j].ToString() != list[i].ToString())
					{
						list.Remove(list[j]);
						if(j<=i)
						{
							i--;
						}
						j--;
					}
				}
			}
			return list;
		}
		#region 获得某项权限（如考勤权限）所对应的公司列表
		/// <summary>
		/// 获得某项权限（如考勤权限）所对应的公司列表
		/// 可以参照HRValues中的GetCodes函数生成codes参数
		/// </summary>
		/// <param name="codes">单位编码</param>
		/// <returns></returns>
		public static DataTable GetCompanyList(string[] codes)
		{
			string c = "";
			System.Collections.ArrayList paraList = new System.Collections.ArrayList();

			// Each code becomes a "Code Like ?" condition with "%" appended, joined by Or. With no
			// codes the condition is "1=0", and the returned table has ID and Name columns but no
			// rows.
			foreach(string s in codes)
			{
				if(c=="")
					c = "Code Like ?";
				else
					c = c + " Or Code Like ?";
				paraList.Add(DbUtils.MakeNVarCharInParam("Code" + paraList.Count.ToString(), s + "%", 255));
			}
			if(c=="")
				c="1=0";

			string sqlText="Select ID,Name From Org_Unit Where " + c + " And CategoryId <=2 And StatusID=1 Order By Code";
			DataTable dt = new DataTable();
			DbUtils.RunSelectCommand( sqlText ,out dt, (IDbDataParameter[])paraList.ToArray(typeof(IDbDataParameter)) );
			return dt;
		}
		#endregion


		/// <summary>  
		/// 根据分隔符，把字符数组合成一个以splitChar分隔的字符串。  
		/// </summary>  
		/// <param name="arrayString">准备以分隔符连接的字符串数组</param>  
		/// <param name="splitChar">分隔符</param>  
		/// <returns></returns>  
		public static string MakeStringBySplitChar(string[] arrayString, string splitChar)  
		{
			string result="";
			// A separator is added only once the result is non-empty, so leading empty strings
			// vanish: ["", "a"] gives "a", while ["a","","b"] gives "a,,b". An empty array gives
			// an empty string.
			if(arrayString.Length > 0)
			{
				string b = string.Empty;
				foreach(string s in arrayString)
				{
					if(b!=string.Empty)
					{
						b+=splitChar;
					}
					b+=s;
				}
				
				result=b;
			}
			return result;
		}
		/// <summary>
		/// 比较两个System.DateTime类型的变量的大小
		/// 参数选择[">" , "<" , "=" , ">=" , "<="]
		/// 必须注意的事，比较日期时会将时间也考虑进去，如果要比较精确到天的日期，必须把两个参数都转换成精确到天的Datetime类型。
		/// </summary>
		/// <param name="d1"></param>
		/// <param name="d2"></param>
		/// <param name="compareFlag"></param>
		/// <returns></returns>
		public static bool CompareDateTime(System.DateTime d1 , System.DateTime d2 , string compareFlag)
		{
			bool returnFlag=false;
			if(System.Convert.IsDBNull(d1) || System.Convert.IsDBNull(d2) || compareFlag == null || compareFlag.Length <1)
			{
				throw new Exception("Kingdee.ERP.HRMS.WebUI.WebUtils.CompareDateTime()异常：有参数为null！");
			}
			// The flag is trimmed, so ">= " works. A flag outside the five listed returns false
			// without error, and a null or empty flag throws.
			switch ( compareFlag.Trim())
			{
				case ">":
					if(d1 > d2)
					{
						returnFlag=true;
					}
					break;
				case "<":
					if(d1 < d2)
					{
						returnFlag=true;
					}
					break;
				case "=":
					if(d1 == d2)
					{
						returnFlag=true;
					}
					break;
				case ">=":
					if(d1 >= d2)
					{
						returnFlag=true;
					}
					break;
				case "<=":
					if(d1 <= d2)
					{
						returnFlag=true;
					}
					break;
			}
			return returnFlag;
		}
		public static bool CompareDateTime(string d1String, string d2String , string compareFlag)
		{
			bool returnFlag=false;
			if(d1String == null || d2String == null || compareFlag == null || compareFlag.Length <1)
			{
				throw new Exception("Kingdee.ERP.HRMS.WebUI.WebUtils.CompareDateTime()异常：有一个以上参数为null！");
			}
			// DateTime.Parse uses the current culture, and text it cannot parse throws before any
			// comparison is made.
			System.DateTime d1 = System.DateTime.Parse(d1String);
			System.DateTime d2 = System.DateTime.Parse(d2String);

			returnFlag = WebUtils.CompareDateTime(d1 , d2 , compareFlag);

			return returnFlag;
		}


		public static System.Data.DataTable GetPositionSubEmps(string pCode)
		{
			
			// Returns EMID and Name of active employees. It includes the current user's own
			// employee in the position coded pCode, plus anyone in a position whose code starts
			// with pCode followed by ".". For "01" that matches "01.02" and "01.02.03" but not
			// "0102". A null pCode is treated as empty, so the pattern becomes ".%".
			string CurrentUser = GetCurrentUserName();
			string code = pCode == null ? string.Empty : pCode;
				string sqlText =
					@"Select B.EM_ID As EMID,B.Name From ORG_Position_Employee A Left Outer Join HM_Employees B On A.EmID = B.EM_ID Left Outer Join HRMS_Users C On C.FEmpID = B.EM_ID Left Outer Join ORG_Position D On D.ID = A.PositionID Where B.Status=1 And ((D.Code = ? And C.Account = ?) Or (D.Code Like ?))";
			IDbDataParameter[] paras=new IDbDataParameter[]{DbUtils.MakeNVarCharInParam("Code",code,255),DbUtils.MakeNVarCharInParam("Account",CurrentUser,50),DbUtils.MakeNVarCharInParam("CodeLike",code + ".%",255)};

			System.Data.DataTable dt ;
			DbUtils.RunSelectCommand(  sqlText,out dt, paras );
			return dt;
		}

		private static bool CompareCode(string c,string[] aArray)
		{
			// Returns true when any element occurs anywhere in c, not only at the start. An empty
			// element always matches, and an empty array gives false.
			foreach(string a in aArray)
			{
				if(c.IndexOf(a,0)!= -1)
				{  
					return true;
				}
			}
			return false;
		}
	}
}

namespace Kingdee.ERP.HRMS.Web.Utils
{
	#region 调试
	/// <summary>
	/// Holds static builders of fixed in-memory tables whose columns are all strings.
	/// </summary>
	public abstract class TestWebUtils
	{
		public TestWebUtils()
		{
		}

		public static System.Data.DataTable CreateData()
		{
			System.Data.DataTable rtn = new System.Data.DataTable();
			rtn.Columns.Add(new System.Data.DataColumn("百分比",typeof(string)));
			rtn.Columns.Add(new System.Data.DataColumn("名称",typeof(string)));
			rtn.Columns.Add(new System.Data.DataColumn("价格",typeof(string)));

			// Builds 4000 rows with percent "0.0%", name "Item" plus i, and price 1.23*(i+1) as
			// text, so row 1 has price "2.46".
			for(int i=1; i <= 4000 ; i ++)
			{
				DataRow row = rtn.NewRow();
				row[0] = "0.0%";
				row[1] = "Item" + i.ToString();
				row[2] = ((double)(1.23 * (i + 1 ))).ToString();

				rtn.Rows.Add(row);

			}


			return rtn;
		}
		public static System.Data.DataTable CreatePrintData()
		{
			System.Data.DataTable rtn = new System.Data.DataTable();
			rtn.Columns.Add(new System.Data.DataColumn("Percent",typeof(string)));
			rtn.Columns.Add(new System.Data.DataColumn("Name",typeof(string)));
			rtn.Columns.Add(new System.Data.DataColumn("Price",typeof(string)));

			// Builds 3000 rows whose percent is 0.5*(i+1) followed by "%" ("1%" for i=1, "1.5%"
			// for i=2) and whose price follows CreateData's formula. The decimal separator follows
			// the current culture.
			for(int i=1; i <= 3000 ; i ++)
			{
				DataRow row = rtn.NewRow();
				row[0] = ((double)(0.5 * (i + 1))).ToString() + "%";
				row[1] = "Item" + i.ToString();
				row[2] = ((double)(1.23 * (i + 1 ))).ToString();

				rtn.Rows.Add(row);

			}


			return rtn;
		}

		public static System.Data.DataTable CreatChartData()
		{
			System.Data.DataTable rtn = new System.Data.DataTable();
			DataRow row;			
			rtn.Columns.Add(new System.Data.DataColumn("Sex",typeof(string)));
			rtn.Columns.Add(new System.Data.DataColumn("Count",typeof(string)));
			rtn.Columns.Add(new System.Data.DataColumn("Percent",typeof(string)));
			// The three counts total 400, and each percent is its share of that total: 250 is
			// 62.5%, 100 is 25% and 50 is 12.5%.
			row = rtn.NewRow();
			row[0] = "男";	row[1] = "250";	row[2] = "62.5%";
			rtn.Rows.Add(row);
			row = rtn.NewRow();
			row[0] = "女";	row[1] = "100";	row[2] = "25%";
			rtn.Rows.Add(row);
			row = rtn.NewRow();
			row[0] = "未知";	row[1] = "50";	row[2] = "12.5%";
			rtn.Rows.Add(row);
			return rtn;
		}
	}
	#endregion   
}
