/*
 * Static facade for the user's desktop of functions: writes go to MyK3FunctionRuleService and
 * reads go to MyK3FunctionFactory.Instance. The DataRow constructor fills one private field per
 * column of a stored desktop entry. SetSelectedFunction resolves the current web user by name
 * before inserting, so it needs an HttpContext with an authenticated user. GetUserFunctionList
 * merges a user's selected and self-defined functions into one table. SetFunctionPosition,
 * DeleteUserFunction and UpdateUserFunction swallow every exception and return false instead.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.LibraryDB;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.K3.HR.Serv;
using System.Web;
using Kingdee.ERP.HRMS.BusinessRules.Library;

namespace Kingdee.ERP.HRMS.BusinessFacade.Library
{
	/// <summary>
	/// One function placed on a user's desktop grid, located by row and column.
	/// </summary>
	public class MyK3Function
	{
		/// <summary>
		/// Key of a placed function, read from FItemID. SetFunctionPosition, DeleteUserFunction and
		/// UpdateUserFunction take the same kind of key.
		/// </summary>
		private Guid		m_fItemID;
		private int m_fFunctionID;
		private int m_subSystemID;
		private string		m_fName;
		private string		m_fCode;
		private string		m_fIcon;
		private string		m_fUrl;
		private int		m_fUserDefined;
		/// <summary>
		/// Grid position as stored. SetSelectedFunction derives it with rows from 1 and columns 0
		/// to 5.
		/// </summary>
		private int		m_fRow;
		private int		m_fCol;

		public MyK3Function()
		{
		}
		
		public MyK3Function(DataRow dataRow)
		{
			DbUtils.GetValue(dataRow, "FItemID", out m_fItemID);
			DbUtils.GetValue(dataRow, "FFunctionID", out m_fFunctionID);
			DbUtils.GetValue(dataRow, "FSubSystem", out m_subSystemID);
			DbUtils.GetValue(dataRow, "FName", out m_fName);
			DbUtils.GetValue(dataRow, "FCode", out m_fCode);
			DbUtils.GetValue(dataRow, "FIcon", out m_fIcon);
			DbUtils.GetValue(dataRow, "FUrl", out m_fUrl);
			DbUtils.GetValue(dataRow, "FUserDefined", out m_fUserDefined);
			DbUtils.GetValue(dataRow, "FRow", out m_fRow);
			DbUtils.GetValue(dataRow, "FCol", out m_fCol);
		}
		#region 系统维护部分的方法
		public static void InsertFunction(int functionID, int subSystemID, string fName,string fCode, int fLevel, 
			int fParentID, string fDefaultIcon, string fUrl, string fDesc)
		{
			MyK3FunctionRuleService instance=new MyK3FunctionRuleService();
			instance.InsertFunction(functionID, subSystemID,fName, fCode, fLevel,fParentID, fDefaultIcon, fUrl, fDesc);
		}
		public static void DeleteFunction(int functionID)
		{
			MyK3FunctionRuleService instance=new MyK3FunctionRuleService();
			instance.DeleteFunction(functionID);
		}
		public static DataTable GetSysFunctionList()
		{
			return MyK3FunctionFactory.Instance.GetSysFunctionList();
		}
		public static DataTable GetUserSelfDefinedFunctionList(Guid userID)
		{
			return MyK3FunctionFactory.Instance.GetUserSelfDefinedFunctionList(userID);
		}
		public static string GetSubFunctionList(int functionID)
		{
			DataTable dataTable = new DataTable();
			dataTable = MyK3FunctionFactory.Instance.GetSubFunctionList(functionID);
			string rowsHtml = "";

			// Each sub-function becomes one table row whose attributes carry FunctionID, Icon,
			// Name and Code for client script, with every value HTML-encoded. A function with no
			// sub-functions gives an empty string.
			for(int i=0;i<dataTable.Rows.Count;i++)
				rowsHtml=rowsHtml+"<tr><td align='left' onclick='showInfo();' class='MenuUnSelected' onmouseout='OffSpan();' onmouseover='OnSpan();' FunctionID=\"" + HttpUtility.HtmlEncode(Convert.ToString(dataTable.Rows[i]["FFunctionID"]))+ 
				   "\" Icon=\"" + HttpUtility.HtmlEncode(Convert.ToString(dataTable.Rows[i]["FDefaultIcon"])) + "\" Name=\"" + HttpUtility.HtmlEncode(Convert.ToString(dataTable.Rows[i]["FName"])) + "\" Code=\"" + HttpUtility.HtmlEncode(Convert.ToString(dataTable.Rows[i]["FCode"])) + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + HttpUtility.HtmlEncode(Convert.ToString(dataTable.Rows[i]["FName"])) + "</td></tr>";
			return rowsHtml;
		}
		#endregion
		#region 桌面功能部分的方法
		/// <summary>
		/// fIndex is a zero-based position in the grid counted row by row. The Guid returned is
		/// whatever InsertSelectedFunction gives back.
		/// </summary>
		public static Guid SetSelectedFunction(int fFunctionID, string fName,string fCode,string fIcon, string fUrl,int FisUserDefined,int fIndex)
		{
            Guid userID;
            // Outside a web request HttpContext.Current is null, and this line throws before any
            // user lookup.
            string userName = HttpContext.Current.User.Identity.Name;
            // Identity.Name gives an empty string rather than null for anonymous users, so that
            // case reaches GetUser.
            if (userName == null)
            {
                throw new Exception(HRResource.GetResource("无法获得当前用户", "009004027241"));
            }
            userID = User.GetUser(userName).ID;
			
			// The desktop grid is six columns wide, rows start at 1 and columns at 0. For example,
			// index 13 gives row 3, column 1.
			int fRow  = fIndex / 6 + 1;
			int fCol = fIndex % 6;
			MyK3FunctionRuleService instance=new MyK3FunctionRuleService();
			return instance.InsertSelectedFunction(userID, fFunctionID, fName,fCode, fIcon, fUrl,FisUserDefined,fRow, fCol);
		}

		/// <summary>
		/// The returned table is the selected-functions table itself, with self-defined rows
		/// appended after all selected rows.
		/// </summary>
		public static DataTable GetUserFunctionList(Guid userID)
		{
			DataTable userSelectFucntion= new DataTable();
			DataTable selfDefinedFunction= new DataTable();
			userSelectFucntion = MyK3FunctionFactory.Instance.GetUserSelectedFunctionList(userID);
			selfDefinedFunction=MyK3FunctionFactory.Instance.GetUserSelfDefinedFunctionList(userID);
			for(int i=0;i<selfDefinedFunction.Rows.Count;i++)
			{
				DataRow newRow;
				DataRow tempRow;
				tempRow=selfDefinedFunction.Rows[i];
				// Columns are copied by position, so the column orders of both tables must line
				// up. Column 1 is set to 0 and column 10 to null for user-defined rows.
				newRow = userSelectFucntion.NewRow();
				newRow[0]=tempRow[0];
				newRow[1]=0;
				newRow[2]=tempRow[1];
				newRow[3]=tempRow[2];
				newRow[4]=tempRow[3];
				newRow[5]=tempRow[4];
				newRow[6]=tempRow[5];
				newRow[7]=tempRow[6];
				newRow[8]=tempRow[7];
				newRow[9]=tempRow[8];
				newRow[10]=System.DBNull.Value;
				userSelectFucntion.Rows.Add(newRow);
			}
			return userSelectFucntion;

		}
		
		/// <summary>
		/// Any failure is swallowed and reported only as false.
		/// </summary>
		public static bool SetFunctionPosition(Guid fItemID, int fRow, int fCol)
		{
			MyK3FunctionRuleService instance = new MyK3FunctionRuleService();
			try
			{
				instance.SetFunctionPosition(fItemID, fRow, fCol);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Like SetFunctionPosition, any failure here comes back only as false.
		/// </summary>
		public static bool DeleteUserFunction(Guid fItemID)
		{
			MyK3FunctionRuleService instance = new MyK3FunctionRuleService();
			try
			{
				instance.DeleteUserFunction( fItemID);
			}
			catch
			{
				return false;
			}
			return true;
		}

		public static bool UpdateUserFunction(Guid fItemID, string fName, string fCode, string fIcon, string fUrl)
		{
			MyK3FunctionRuleService instance = new MyK3FunctionRuleService();
			try
			{
				instance.UpdateUserFunction(fItemID, fName, fCode, fIcon, fUrl);
			}
			catch
			{
				return false;
			}
			return true;

		}
        /// <summary>
        /// 根据功能项ID得到权限Id
        /// </summary>
        public static Guid getPermIDByFunctionID(string FunctionID)
        {
            // Guid.Empty is the result for every failure: whitespace-only or non-numeric input, a
            // value outside the long range, or a stored value that is not a Guid.
            Guid permId = Guid.Empty;
            object permIdValue = new object();
            try
            {
                FunctionID = FunctionID.Trim();
                // long.Parse limits the input to a number before it goes into the SQL text.
                string strSql = "select ID from hrms_permissions where sequence =" + long.Parse(FunctionID);
                permIdValue = DbUtils.RunScalarCommand(strSql);

                // If the scalar comes back null, ToString throws, and the catch leaves permId as
                // Guid.Empty.
                permId = new Guid(permIdValue.ToString());
            }
            catch
            {
                
            }
            return permId;
        }
		#endregion
	}

}
