/*
 * Links HR user accounts to single sign-on directory accounts. The directory server name comes
 * from the login profile. Directory users are listed through UserMgrClass into a two-column table,
 * and the SSO name is stored in HRMS_Users.FUserName and checked there. Encoding and password
 * checks are delegated to ParamDecoderClass and UserMgrClass. No state is held between calls. The
 * output of GetSSOUserList feeds IsUserInSSOServer, and GetHrUserList feeds the two-argument
 * IsSSOUser.
 */
using System;
using System.Data;
using KDEASMGRLib;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessRules.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;


namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
	#region 查找
	public class SSOUserInfo
	{
		#region Construct
		public SSOUserInfo()
		{
		}
		#endregion

		#region Method
		// 从登陆表中获得AD域控制器名称
		private string GetADServer()
		{
			// An empty string is passed as the default value; GetSSOUserList treats an empty
			// result as "not configured".
			string ADServer = LoginLib.GetProfile("SSOServerName", "Base", "");
			return ADServer;
		}

		// 定义存储符合SSO的HR用户表
		private DataTable CreateSSOUserTable()
		{
			// The UserName column name must match the filter expression used by IsUserInSSOServer.
			DataTable dtSSOUsers = new DataTable();
			DataColumn dc = new DataColumn();
			
			dc.DataType	= System.Type.GetType("System.String");	
			dc.ColumnName = "UserName";		
			dtSSOUsers.Columns.Add(dc);

			dc = new DataColumn();				
			dc.DataType	= System.Type.GetType("System.String");	
			dc.ColumnName = "Description";		
			dtSSOUsers.Columns.Add(dc);
			return dtSSOUsers;
		}

		//获取EAS参数解密后的值
		public string GetDecodeParam(string encodeParam, int algID)
		{
			ParamDecoderClass paramDecoder = new ParamDecoderClass();
			string easParam = paramDecoder.GetPlainParamList(encodeParam, algID);

			return easParam;
		}

        //获取EAS参数加密后的值
        public string GetEncodeParam(string easParam)
        {
            ParamDecoderClass paramDecoder = new ParamDecoderClass();
            // The algorithm id is fixed at 2 here, while GetDecodeParam takes it from the caller.
            string encodeParam = paramDecoder.GetCipherText(easParam, 2);
            return encodeParam;
        }

		// 获取账套名称
		public string GetHrDbName(int accId)
		{
			string accName = LoginLib.GetAccountName(accId);
			return accName;
		}

		// 获取SSO用户表
		public DataTable GetSSOUserList()
		{
			UserMgrClass userManager = new UserMgrClass();
			 
			string lDAPHost = this.GetADServer();
            if (lDAPHost == "")
            {
                // An empty server name throws before any directory call is made.
                throw new Exception( HRResource.GetResource("Activity Directory Server未设置！","009004026761"));
            }
            userManager.SetAdServer(lDAPHost);

			DataTable dtSSOUsers = CreateSSOUserTable();
            
			// SetAdServer must run before this enumeration, since the enumeration reads users from
			// that server.
			foreach (IUserInfo userInfo in userManager)
			{
				DataRow drSSOUser = dtSSOUsers.NewRow();
				drSSOUser["UserName"] = userInfo.Username;
				drSSOUser["Description"] = userInfo.UserDescription;
				dtSSOUsers.Rows.Add(drSSOUser);
			}

			return dtSSOUsers;
		}

		// 判断SSO用户是否已经存储在HR用户表中
		public bool ExistSSOUser(string userSSOName)
		{
			const string sql = @"
						SELECT COUNT(*)
							FROM HRMS_Users
						WHERE FUserName = ?
					";
			
			DbInfo dbInfo = new DbInfo();
			object existValue = dbInfo.RunScalarCommand(sql,
				DbUtils.MakeNVarCharInParam("@FUserName", userSSOName, 255));

			// The cast assumes COUNT(*) comes back as an int. Any count above zero means an HR
			// user already holds this SSO name.
			if ((int)existValue > 0)
			{
				return true;
			}

			return false;
		}

		// 判断HR用户是否在SSO用户表的Name中
		public bool IsUserInSSOServer(string userName, DataTable ssoUserList)
		{
			// Single quotes are doubled so the value stays inside the filter literal; for example
			// a'b becomes 'a''b'. A null name is treated as empty.
			string expr = "UserName = '" + (userName ?? "").Replace("'", "''") + "'";
			DataRow[] targetSSOUserRow = ssoUserList.Select(expr);

			if (targetSSOUserRow.Length > 0)
			{
				return true;
			}
			
			return false;
		}

		// 判断是否是SSO用户
		public bool IsSSOUser(string hrUserName)
		{
			// Only accounts with Isadmin other than 3 and with a non-empty FUserName are counted.
			const string sql = @"
						SELECT COUNT(*)
							FROM HRMS_Users
						WHERE Account = ? and Isadmin <> 3
							AND (FUserName IS NOT NULL AND FUserName <> '')
					";
			
			DbInfo dbInfo = new DbInfo();
			object existValue = dbInfo.RunScalarCommand(sql,
				DbUtils.MakeNVarCharInParam("@Account", hrUserName, 50));

			if ((int)existValue > 0)
			{
				return true;
			}

			return false;
		}
		
		// 判断是否是SSO用户
		public bool IsSSOUser(string hrUserName, DataTable userList)
		{
			// The name is matched against FUserName, not Account, so userList must contain that
			// column, as GetHrUserList's result does.
			string expr = "FUserName = '" + (hrUserName ?? "").Replace("'", "''") + "'";
			DataRow[] targetRow = userList.Select(expr);

			if (targetRow.Length > 0)
			{
				return true;
			}

			return false;
		}

		// 功能：获取HR用户表的列表
		public DataTable GetHrUserList()
		{
			const string sql = @"
						SELECT Account, FUserName
							FROM HRMS_Users
					";
			
			DbInfo dbInfo = new DbInfo();
			DataTable userList;
			
			dbInfo.RunSelectCommand(sql, out userList);
			return userList;
		}

		// 获取SSO用户名
		public string GetSSOUserName(Guid userId)
		{
			const string sql = @"
						SELECT TOP 1 FUserName
							FROM HRMS_Users
						WHERE ID = ?
					";
			
			DbInfo dbInfo = new DbInfo();
			object existValue = dbInfo.RunScalarCommand(sql, DbUtils.MakeGuidInParam("@ID", userId));

			// When no row is found, the result falls back to the empty-string default passed here.
			return DbUtils.GetStringValue(existValue, "");
		}

		// 获取SSO用户名
		public string GetSSOUserName(string userName)
		{
			const string sql = @"
						SELECT TOP 1 FUserName
							FROM HRMS_Users
						WHERE Account = ?
					";
			
			DbInfo dbInfo = new DbInfo();
			object existValue = dbInfo.RunScalarCommand(sql,
				DbUtils.MakeNVarCharInParam("@Account", userName, 50));

			return DbUtils.GetStringValue(existValue, "");
		}

		// 验证SSO密码
		public bool CheckEASPassword(string ssoUserName, string easPwd)
		{
			UserMgrClass userManager = new UserMgrClass();
			string ADServer = GetADServer();
			// The check runs against the configured server; only a result of 0 returns true.
			tagEAS_AUTH_RESULT bytResult = userManager.CheckEASPwd(ssoUserName, easPwd, ADServer);

			// 0-验证通过
			if (bytResult == 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		// 将用户存储为SSO用户
		public void SetSSOUser(Guid userId, string userSSOName)
		{
			// FSafeMode is reset to '0' together with the SSO name. The parameters are bound in
			// marker order: name first, then user id.
			const string sql = @"
						UPDATE HRMS_Users
							SET FUserName = ?, FSafeMode = '0'
						WHERE ID = ?
					";
		    
			DbUpdate dbUpdate = new DbUpdate();
			dbUpdate.RunCommand( sql, DbUtils.MakeNVarCharInParam("@FUserName", userSSOName, 255),
				DbUtils.MakeGuidInParam("@UserId", userId) );
		}

		// 根据存储的SSO用户名，获取不带域控名的用户名称
		public string GetUserAccount(string ssoName)
		{
			const string sql = @"
						SELECT Account
							FROM HRMS_Users
						WHERE FUserName = ?
					";
			
			DbInfo dbInfo = new DbInfo();
			object existValue = dbInfo.RunScalarCommand(sql, DbUtils.MakeNVarCharInParam("@FUserName", ssoName, 255));

			return DbUtils.GetStringValue(existValue, String.Empty);
		}
		#endregion
	}
	#endregion

}
