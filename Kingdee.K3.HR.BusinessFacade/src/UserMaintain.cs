/*
 * Handles login checks and session user data for the HR system, doing its database reads and
 * writes through a new UserDB each time. CheckUserPwdAvailabled checks the password through
 * CheckUser, which uses the HR hash, the encoded K3 value, an active card or the SSO mode from app
 * settings. It records failures, may lock the account, unlocks expired failure locks and rejects
 * stopped accounts. CheckPwdExpiryStatus reports expiry from per-user or system parameters.
 * GetLoginUserInfo builds the Employee with its permission unit codes and a SQL LIKE filter made
 * from them. As a MarshalByRefObject it can be called by reference across application domain
 * boundaries.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common.Configuration;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Security;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.ServerCommon;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.DataAccess.Public;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class UserMaintain : MarshalByRefObject, IUserMaintain
    {
        public UserMaintain() {
        }
	public bool CheckUserNameValid(string userName)
	{
		bool isValid = true;
		if (((userName == null) || (userName.Length == 0)))
		{
			isValid = false;
		}
		UserDB userDB = new UserDB();
		// The returned result is whatever UserDB.CheckUserNameValid reports for the name.
		isValid = userDB.CheckUserNameValid(userName);
		return isValid;
	}
	
	public bool CheckUserUsed(string userName)
	{
		UserDB userDB = new UserDB();
		return userDB.CheckUserUsed(userName);
	}
	
	public bool CheckUserRelateEmp(string userName)
	{
		UserDB userDB = new UserDB();
		return userDB.CheckUserRelateEmp(userName);
	}
	
	public void LinkUserAndEmp(Guid empID)
	{
		UserDB userDB = new UserDB();
		// Records the current client's HRUserID from ClientGroup.GetCurrent() as the user who made
		// the link, so a current client context must exist.
		userDB.LinkUserAndEmp(empID, ClientGroup.GetCurrent().HRUser.HRUserID);
	}
	
	public string GetUserAccount(Guid empID)
	{
		UserDB userDB = new UserDB();
		return userDB.GetUserAccount(empID);
	}
	
	public int GetK3UserIDByAccount(string userAccount)
	{
		UserDB userDB = new UserDB();
		return userDB.GetK3UserIDByAccount(userAccount);
	}
	
	public void SetLoginMustEditPWD(string userName, bool flag)
	{
		UserDB db = new UserDB();
		db.SetLoginMustEditPWD(userName, flag);
	}
	
	public bool IsLoginMustEditPWD()
	{
		string setIndex = HrSystemProfileUtils.GetSystemParameter("GenPWDMethod");
		// Only the parameter values "1" and "2" force a password change at login; any other value,
		// including null, returns false.
		if ((((setIndex == "1") 
					|| (setIndex == "2")) 
					== true))
		{
			return true;
		}
		return false;
	}
	
	public bool IsSendPasswordMail()
	{
		string setIndex = HrSystemProfileUtils.GetSystemParameter("MailPWD");
		if ((setIndex == "1"))
		{
			return true;
		}
		return false;
	}
	
	public void SetK3Password(string userName, string k3Password)
	{
		UserDB db = new UserDB();
		db.SetK3Password(userName, k3Password);
	}
	
	#region 检查用户是否可用
	
	public void CheckUserPwdAvailabled(string userAccount, string userPassword)
	{
		// Plain login: the password is checked directly, with no SSO mode and no activation
		// password.
		this.CheckUserPwdAvailabled(userAccount, userPassword, true, null, false);
	}

	/// <summary>
	/// Order matters: the password is checked first, so a wrong password on a locked account
	/// reports a password error, not the lock. The stop state is tested only after a possible
	/// auto-unlock. A success clears the account's failure log.
	/// </summary>
	public void CheckUserPwdAvailabled(string userAccount, string userPassword, bool isNormalLogin, string actPassword, bool fromOtherSystem)
	{
		DataTable tb = null;
		UserDB db = new UserDB();
		tb = db.GetUserForLogin(userAccount);
		if (((tb == null) 
					|| (tb.Rows.Count <= 0)))
		{
			throw new Exception(ResManager.LoadKDString("用户不存在", "005035000016", ResourceProxy.Language, SubSystemType.HR));
		}
		int iStop = DbUtils.GetInt32Value(tb.Rows[0]["IsStop"]);
		int userType = DbUtils.GetInt32Value(tb.Rows[0]["IsAdmin"]);
		DateTime lockTime = DbUtils.GetDateTimeValue(tb.Rows[0]["FLockTime"]);
		this.CheckUser(tb.Rows[0], userAccount, userPassword, isNormalLogin, actPassword, fromOtherSystem);
		// An exact, case-sensitive match, so only this spelling skips the lock and stop checks.
		if ((userAccount != "administrator"))
		{
			this.AutoUnLockUser(userAccount, lockTime, ref iStop);
			if ((iStop != 0))
			{
				// IsStop meanings as used here: 0 normal, 2 stopped by import, 3 locked after too
				// many failures, any other non-zero value locked by the administrator.
				if ((iStop == 2))
				{
					throw new Exception(ResManager.LoadKDString("该用户现在为“导入停用”状态，请联系系统管理员改为“正常使用”状态。", "005036054838", ResourceProxy.Language, SubSystemType.HR));
				}
				if ((iStop == 3))
				{
					throw new Exception(ResManager.LoadKDString("您输入登录密码错误超过系统允许的次数，登录用户被系统锁定！请联系系统管理员处理。", "005036054839", ResourceProxy.Language, SubSystemType.HR));
				}
				throw new Exception(ResManager.LoadKDString("登录用户被系统管理员锁定，请联系系统管理员处理。", "005036054840", ResourceProxy.Language, SubSystemType.HR));
			}
		}
		db.ClearAccountLogFailInfo(userAccount);
	}

	private void CheckUser(DataRow row, string userAccount, string userPassword, bool IsNormalLogin, string actPassword, bool fromOtherSystem)
	{
		bool isPass = false;
			int iStop = DbUtils.GetInt32Value(row["IsStop"]);
			int userType = DbUtils.GetInt32Value(row["IsAdmin"]);
			// A normal login coming from another system skips password checks entirely and returns
			// as passed.
			if (IsNormalLogin)
			{
				if ((fromOtherSystem == true))
				{
					return;
				}
				isPass = this.CheckUserPwd(row, userPassword);
			}
			else
			{
				// An unlisted SSOMode value leaves isPass false, so every login in that mode fails
				// as a wrong password.
				string ssoMode = AppConfiguration.GetAppSettingValue("SSOMode");
				switch (ssoMode)
				{
					case null:
					case "":
					case "LoginUserPwd":
						isPass = this.CheckUserPwd(row, userPassword);
						break;
					case "LoginStraight":
						isPass = true;
						break;
					case "LoginRandomPwd":
						isPass = this.CheckUserActPwd(row, actPassword);
						break;
					case "LoginBothPwd":
						isPass = this.CheckUserActPwd(row, actPassword);
						// Both checks are always evaluated, and both must pass.
						isPass = this.CheckUserPwd(row, userPassword) && isPass;
						break;
			}
		}
		if ((isPass == false))
		{
			this.AutoLockUserLoginWrongLog(userAccount, iStop, userType);
			throw new Exception(ResManager.LoadKDString("密码错误", "005035000008", ResourceProxy.Language, SubSystemType.HR));
		}
	}

	private bool CheckUserPwd(DataRow row, string userPassword)
	{
		// Passes if either the HR-side check or the K3-side check accepts the password.
		return (this.ChecHRNormalPassword(row, userPassword) 
					|| this.CheckK3NormalPassword(row, userPassword));
	}

	private bool ChecHRNormalPassword(DataRow row, string userPassword)
	{
		bool isPass = true;
		// With a stored hash, the Base64 form of its bytes is compared to the MD5 value of the
		// input, falling back to the encoded value in FSID. Without a hash, FSID alone decides,
		// and with neither column set the check fails.
		if ((row["PasswordHashValue"] != DBNull.Value))
		{
			string encryptPasswordString = Cryptography.GetMD5HashValue(userPassword);
			byte[] hashValues = ((byte[])(row["PasswordHashValue"]));
			if ((Convert.ToBase64String(hashValues) != encryptPasswordString))
			{
				string encryptK3Password = Cryptography.Encode(userPassword);
				if ((row["FSID"] == DBNull.Value || encryptK3Password != row["FSID"].ToString()))
				{
					isPass = false;
				}
			}
		}
		else if ((row["FSID"] != DBNull.Value))
		{
			string encryptK3Password = Cryptography.Encode(userPassword);
			if ((encryptK3Password != row["FSID"].ToString()))
			{
				isPass = false;
			}
		}
		else
		{
			isPass = false;
		}
		return isPass;
	}
	
	private bool CheckK3NormalPassword(DataRow row, string userPassword)
	{
		// Builds the connection descriptor passed to LoginLib, with the K3 account, K3 user id and
		// current language as its fields.
		StringBuilder AConnectString = new StringBuilder();
		AConnectString.Append(("ConnectString={Provider=SQLOLEDB.1;" 
						+ (ConnectionString.SqlConnectionString + "};")));
		AConnectString.AppendFormat("UserName={0};", ((row["account"] != DBNull.Value) ? row["account"].ToString() : ""));
		AConnectString.AppendFormat("UserID={0};", ((row["FUserid"] != DBNull.Value) ? row["FUserid"].ToString() : ""));
		AConnectString.Append("DBMS Name=Microsoft SQL Server;DBMS Version=2000/2005;AcctType=;");
		AConnectString.AppendFormat("SubID={0};", "");
		AConnectString.AppendFormat("Language={0};", ResourceProxy.Language);
		bool isPass = false;
		// fsafemode 1 sends the check to LoginLib.CheckActiveCard, where an empty error message
		// means success; int.Parse throws if the column holds a non-integer.
		if (((row["fsafemode"] != DBNull.Value) 
					&& (int.Parse(row["fsafemode"].ToString()) == 1)))
		{
			string errmsg = LoginLib.CheckActiveCard(AConnectString.ToString(), row["account"].ToString(), userPassword, "", ResourceProxy.Language);
			if ((errmsg == string.Empty))
			{
				isPass = true;
			}
		}
		else if (((row["FSID"] != DBNull.Value) 
					&& (Cryptography.Encode(userPassword) == row["FSID"].ToString())))
		{
			isPass = true;
		}
		return isPass;
	}
	
	private bool CheckUserActPwd(DataRow row, string actPassword)
	{
		// The activation password is compared as plain text with FinfoPwd; a null column always
		// fails.
		return ((row["FinfoPwd"] != DBNull.Value) 
					&& (actPassword == row["FinfoPwd"].ToString()));
	}
	#endregion
	
	#region 检查密码的有效期
    /// <summary>
    /// Returns {status, days}: 0 valid, 3 expiring within the alert window with the days left in
    /// the second slot, 2 expired but login allowed, 1 expired and change required. The per-user
    /// period takes precedence over the system setting, and if neither is enabled the result stays
    /// {0, 0}.
    /// </summary>
    public int[] CheckPwdExpiryStatus(string userAccount, string userPassword) 
    {
		// 当提示或者强制修改过密码之后就会出现进入系统时不检查密码的有效期，所以每次都必须检查密码的有效期
		DataTable tb = null;
		UserDB db = new UserDB();
		tb = db.GetUserForLogin(userAccount);
		int[] pwdExpiryStatus = new int[2];
		// 这个方法的实现要通过判断条件，基本思路如下：
		// 首先判断是独立设置密码的有效期，还是和系统设置一样的；
		// 如果是独立设置的，就按照独立设置的来判断；
		// 如果是和系统设置一样的，就按照参数里面的设置和密码编辑日期来判断。
		// 如果密码有效，就返回主界面；
		// 如果密码过期，就继续判断用户是否允许过期登陆系统。
		// 允许，就返回主界面登陆系统，不允许就跳出界面强制修改
		bool userPermitconfirm = DbUtils.GetBooleanValue(tb.Rows[0]["IsUsePeriod"], false);
		DateTime passwordEditDate, passwordDeadDate;
		bool isUserAllowLoginExpired;
		bool sysPermitConfirm;
		passwordEditDate = (DateTime)(DbUtils.GetDateTimeValue(tb.Rows[0]["PasswordEditDate"])).Date;				// 用户的密码最新编辑日期
		passwordDeadDate = (DateTime)DbUtils.GetDateTimeValue(tb.Rows[0]["PasswordDeadDate"]).Date;					// 用户密码的截止日期
		// A null column counts as allowing login after expiry.
		isUserAllowLoginExpired = (bool)DbUtils.GetBooleanValue(tb.Rows[0]["FisAllowLoginExpired"], true);				// 用户是否允许密码过期登陆系统
		sysPermitConfirm = DbUtils.GetBooleanValue(DataAccess.Public.HrSystemProfileUtils.GetSystemParameter("EnablePWDExpiry"));		// 系统管理员是否允许检查密码的有效期
		if (userPermitconfirm)
		{
			this.ConfirmExpiredByUserPara(passwordDeadDate, isUserAllowLoginExpired, ref pwdExpiryStatus);
		}
		else if (sysPermitConfirm)
		{
			this.ConfirmExpiredBySysPara(passwordEditDate, ref pwdExpiryStatus);
		}
        return pwdExpiryStatus;
    }
	#endregion
	
	public Employee GetLoginUserInfo(string userAccount, string userPassword)
	{
		DataTable tb = null;
		Employee hrUser = null;
		bool isAdmin = false;
		UserDB userDB = new UserDB();
		tb = userDB.GetPosUnitInfobyAccount(userAccount);
		hrUser = new Employee(userAccount, false);
		isAdmin = DbUtils.GetBooleanValue(tb.Rows[0]["IsAdmin"], false);
		// Admin accounts return early with only UserID and IsAdmin set, so they carry no position,
		// unit or permission codes.
		if (isAdmin) 
		{
			if ((userAccount.ToLower() == "administrator")) // 特别处理
			{
				hrUser.UserID = 16394;
                hrUser.HRUserID = new Guid("A3BD5182-CA00-4584-94F7-7DD54E82B7A6");
			}
			hrUser.UserID = DbUtils.GetInt32Value(tb.Rows[0]["UserID"]);
			hrUser.IsAdmin = isAdmin;
			return hrUser;
		}
		if ((tb.Rows[0]["UserID"] == DBNull.Value))
		{
			throw new Exception(ResManager.LoadKDString("该用户没有K3用户ID!", "005035014979", ResourceProxy.Language, SubSystemType.HR));
		}
		if ((tb.Rows[0]["EM_ID"] == DBNull.Value))
		{
			throw new Exception(ResManager.LoadKDString("当前用户没有对应的K/3HR系统职员，无法访问HR 客户端平台！", "005035014980", ResourceProxy.Language, SubSystemType.HR));
		}
		hrUser.UserID = DbUtils.GetInt32Value(tb.Rows[0]["UserID"]);
		hrUser.HRUserID = DbUtils.GetGuidValue(tb.Rows[0]["HRUserID"]);
		hrUser.EM_ID = DbUtils.GetGuidValue(tb.Rows[0]["EM_ID"]);
		if ((tb.Rows[0]["Name"] != DBNull.Value))
		{
			hrUser.Name = DbUtils.GetStringValue(tb.Rows[0]["Name"]);
		}
		if ((tb.Rows[0]["Code"] != DBNull.Value))
		{
			hrUser.Code = DbUtils.GetStringValue(tb.Rows[0]["Code"]);
		}
		hrUser.PositionID = DbUtils.GetGuidValue(tb.Rows[0]["PositionID"]);
		hrUser.PositionName = DbUtils.GetStringValue(tb.Rows[0]["PositonName"]);
		hrUser.UnitID = DbUtils.GetGuidValue(tb.Rows[0]["UnitID"]);
		hrUser.UnitName = DbUtils.GetStringValue(tb.Rows[0]["UnitName"]);
		hrUser.FullUnitName = DbUtils.GetStringValue(tb.Rows[0]["UnitFullName"]);
		hrUser.UnitCode = DbUtils.GetStringValue(tb.Rows[0]["UnitCode"]);
		// The codes are collapsed to their top-level prefixes first, and the filter fragment is
		// then built from that reduced list.
		hrUser.PermissionUnitCodes = this.GetRights(hrUser.UserID);
		hrUser.PermissionUnitCode = this.GetRightCode(hrUser.PermissionUnitCodes);
		hrUser.IsAdmin = isAdmin;
		return hrUser;
	}

	#region 自动锁定或解锁
	private void AutoLockUserLoginWrongLog(string userAccount, int iStop, int userType)
	{
			// Failures are logged and counted only while the account is in normal state, so an
			// already locked or stopped account never gets re-locked here.
			if ((iStop == 0))
			{
				System.Guid operatorID = new Guid("FF1FDC24-4B91-48BD-820D-411D82BDA783");
				// 错误日志
				string comments = ResManager.LoadKDString("登录密码错误。", "005036054841", ResourceProxy.Language, SubSystemType.HR);
				string evtItemName = ResManager.LoadKDString("登录", "005036054842", ResourceProxy.Language, SubSystemType.HR);
				UserDB userDB = new UserDB();
				// 记录系统密码错误日志
				userDB.InsertAccountLogInfo(userAccount, operatorID, 16, comments, evtItemName);
				// Lockout applies to non-admin users (type 0) and to admin users other than
				// "administrator", matched case-insensitively.
				if (((userType == 0) || ((userType == 1) && (userAccount.ToLower() != "administrator"))))
				{
					// 检查所有的密码错误日志,看登录者是否违规超限
					if (this.CheckLoginFailure(userAccount) == true)
					{
						// Sets state 3 and clears the failure log, so counting starts again from
						// zero after an unlock.
						userDB.SetAccountStop(userAccount, 3);
						userDB.ClearAccountLogFailInfo(userAccount);
					}
				}
			}
	}
	
	private bool CheckLoginFailure(string userAccount)
	{
		// With LockWhenHack off, no number of failures locks the account.
		bool lockFlag = DbUtils.GetBooleanValue(HrSystemProfileUtils.GetSystemParameter("LockWhenHack"));
		if (!(lockFlag))
		{
			return false;
		}
		int lockTestTime = Kingdee.K3.HR.ServerCommon.Data.DbUtils.GetInt32Value(HrSystemProfileUtils.GetSystemParameter("LockTestTime"));
		int tryCount = Kingdee.K3.HR.ServerCommon.Data.DbUtils.GetInt32Value(HrSystemProfileUtils.GetSystemParameter("LockErrorCount"));
		int Valsym = Kingdee.K3.HR.ServerCommon.Data.DbUtils.GetInt32Value(HrSystemProfileUtils.GetSystemParameter("LockTestSymbol"));
		string di;
		// Window unit: 1 minute, 2 hour, 3 second, and anything else falls back to minute.
		if (Valsym == 1)
		{
			di = "minute";
		}
		else if (Valsym == 2)
		{
			di = "hour";
		}
		else if (Valsym == 3)
		{
			di = "second";
		}
		else
		{
			di = "minute";
		}
		int errorCount = 0;
		UserDB userDB = new UserDB();
		errorCount = userDB.GetAccountLogFailInfo(userAccount, di, lockTestTime);
		// For example, LockTestTime 10, symbol 1 and LockErrorCount 5 pass "minute" and 10 to the
		// count query, and the account locks once it returns 5 or more; a LockErrorCount of 0
		// makes any count meet the limit.
		return (errorCount >= tryCount);
	}
	
	private void AutoUnLockUser(string userAccount, DateTime lockTime, ref int iStop)
	{
		// Only the failure lock (3) can unlock itself by time; import stops and administrator
		// locks need manual action.
		if ((iStop == 3))
		{
			// 自动解锁
			this.CheckUnlockAutomatism(userAccount, lockTime, ref iStop);
		}
	}
	
	private void CheckUnlockAutomatism(string userAccount, DateTime lockTime, ref int iStop)
	{
		bool ResumeFlag = DbUtils.GetBooleanValue(HrSystemProfileUtils.GetSystemParameter("resumeByTime"));
		if (ResumeFlag)
		{
			int ResumeTestTime = DbUtils.GetInt32Value(HrSystemProfileUtils.GetSystemParameter("ResumeTestTime"));
			int ResumeValsym = DbUtils.GetInt32Value(HrSystemProfileUtils.GetSystemParameter("ResumeTestSymbol"));
			DateTime unlockTime = System.DateTime.Now;
			TimeSpan ts = (TimeSpan)(unlockTime - lockTime);
			bool isUnlock = false;
			// Unit 1 compares minutes, 2 hours, 3 whole days (ts.Days truncates), and any other
			// value compares minutes. Example: locked 45 minutes ago with ResumeTestTime 30 and
			// unit 1 gives 45 >= 30, so the account unlocks.
			if ((ResumeValsym == 1))
			{
				if ((ts.TotalMinutes >= ResumeTestTime))
				{
					isUnlock = true;
				}
			}
			else if ((ResumeValsym == 2))
			{
				if ((ts.TotalHours >= ResumeTestTime))
				{
					isUnlock = true;
				}
			}
			else if ((ResumeValsym == 3))
			{
				if ((ts.Days >= ResumeTestTime))
				{
					isUnlock = true;
				}
			}
			else if ((ts.TotalMinutes >= ResumeTestTime))
			{
				isUnlock = true;
			}
			if ((isUnlock == true))
			{
				UserDB userDB = new UserDB();
				userDB.SetAccountStop(userAccount, 0);
				// Updates the caller's copy as well, so CheckUserPwdAvailabled lets the login
				// through in the same call.
				iStop = 0;
			}
		}
	}

	#endregion
	
	#region 确认用户的密码是否有效
	private void ConfirmExpiredByUserPara(DateTime passwordDeadDate, bool isUserAllowLoginExpired, ref int[] pwdExpiryStatus)
	{
		DateTime today = System.DateTime.Today.Date;//当前系统日期
		bool alertFlag = DbUtils.GetBooleanValue(HrSystemProfileUtils.GetSystemParameter("EnablePWDExpiryAlertNum")); // 启用用户密码过期前提示
		int days = DbUtils.GetInt32Value(HrSystemProfileUtils.GetSystemParameter("PWDExpiryAlertNum")); // 过期前几天提示
		// The deadline is inclusive: a deadline of today still counts as valid, with 0 days left.
		// Example: a deadline three days ahead and PWDExpiryAlertNum 5 gives 3 <= 5, so the result
		// is {3, 3}.
		if ((passwordDeadDate >= today))
		{
			if ((alertFlag == true))
			{
				TimeSpan t1 = (TimeSpan)(passwordDeadDate - today);
				int DaysToExpire = t1.Days;//密码截止日期与当前系统日期的相差天数
				if ((DaysToExpire <= days))
				{
					pwdExpiryStatus[0] = 3; // 提示密码修改，给用户反映是否修改的权利
					pwdExpiryStatus[1] = DaysToExpire; // 还有多少天过期
					return;
				}
				else
				{
					pwdExpiryStatus[0] = 0;
					pwdExpiryStatus[1] = 0; // 正常
					return;
				}
			}
			else
			{
				pwdExpiryStatus[0] = 0;
				pwdExpiryStatus[1] = 0; // 正常
				return;
			}
		}
		else if (isUserAllowLoginExpired)
		{
			pwdExpiryStatus[0] = 2; // 允许登陆继续使用
			pwdExpiryStatus[1] = 0;
			return;
		}
		else
		{
			pwdExpiryStatus[0] = 1; // 强制修改
			pwdExpiryStatus[1] = 0;
			return;
		}
	}
	
	private void ConfirmExpiredBySysPara(DateTime passwordEditDate, ref int[] pwdExpiryStatus)
	{
		DateTime today = System.DateTime.Today.Date;
		DateTime expiredDo = default(DateTime);
		TimeSpan t1;
		// 从参数表里面取各参数
		bool alertFlag = DbUtils.GetBooleanValue(HrSystemProfileUtils.GetSystemParameter("EnablePWDExpiryAlertNum")); // 启用用户密码过期前提示
		int days = DbUtils.GetInt32Value(HrSystemProfileUtils.GetSystemParameter("PWDExpiryAlertNum")); // 过期前几天提示
		int pwdExpiryNum = DbUtils.GetInt32Value(HrSystemProfileUtils.GetSystemParameter("PWDExpiryNum")); // 过期时间
		int expiryUnit = DbUtils.GetInt32Value(HrSystemProfileUtils.GetSystemParameter("PWDExpiryPeriodUnit")); // 密码过期时间类型
		bool isAllowLogin = DbUtils.GetBooleanValue(HrSystemProfileUtils.GetSystemParameter("IsAllowLoginAfterExpired")); // 是否允许过期后登陆
		// Expiry is the edit date plus N units: 1 days, 2 months, 3 quarters (N * 3 months), 4
		// years. Adding months to a 31st lands on the last day of a shorter month. An unlisted
		// unit leaves DateTime.MinValue, which is before today, so the password counts as expired.
		switch (expiryUnit)
		{
				case 1:
				expiredDo = passwordEditDate.AddDays(pwdExpiryNum);
				break;
				case 2:
				expiredDo = passwordEditDate.AddMonths(pwdExpiryNum);
				break;
				case 3:
				expiredDo = passwordEditDate.AddMonths((pwdExpiryNum * 3));
				break;
				case 4:
				expiredDo = passwordEditDate.AddYears(pwdExpiryNum);
				break;
		}
		if ((expiredDo >= today))
		{
			if ((alertFlag == true))
			{
				// Both dates are whole dates, so Days is an exact day count; for example, expiry
				// two days ahead with a 7-day alert window gives {3, 2}.
				t1 = (TimeSpan)(expiredDo - today);
				int DaysToExpire = t1.Days; //密码截止日期与当前系统日期的相差天数
				if ((DaysToExpire <= days))
				{
					pwdExpiryStatus[0] = 3; // 提示密码修改，给用户反映是否修改的权利
					pwdExpiryStatus[1] = DaysToExpire; // 还有多少天过期
					return;
				}
				else
				{
					pwdExpiryStatus[0] = 0;
					pwdExpiryStatus[1] = 0; // 正常
					return;
				}
			}
			else
			{
				pwdExpiryStatus[0] = 0;
				pwdExpiryStatus[1] = 0; // 正常
				return;
			}
		}
		else if (isAllowLogin)
		{
			pwdExpiryStatus[0] = 2; // 允许登陆继续使用
			pwdExpiryStatus[1] = 0;
			return;
		}
		else
		{
			pwdExpiryStatus[0] = 1; // 强制修改
			pwdExpiryStatus[1] = 0;
			return;
		}
	}
	#endregion
	
	#region 得到权限
	private string[] GetRights(int userID)
	{
		UserDB userDB = new UserDB();
		List<string> list = userDB.GetAllRight(userID);
		List<string> result = new List<string>();
		bool isAddUnit;
		// Keeps a code only if no code kept so far is its prefix, so the result depends on list
		// order. For example, ["01", "0102", "02"] becomes ["01", "02"], while "0102" listed
		// before "01" keeps both.
		foreach (string code in list) {
		    isAddUnit = true;
		    foreach (string setCode in result) {
		        if (code.IndexOf(setCode, 0) == 0) {
		            isAddUnit = false;
		            break;
		        }
		    }
		    if (isAddUnit) {
		        result.Add(code);
		    }
		}
		return result.ToArray();
	}
	
	private string GetRightCode(string[] codes)
	{
		if (((codes == null) 
					|| (codes.Length == 0)))
		{
			return string.Empty;
		}
		StringBuilder b = new StringBuilder();
		b.Append(" AND ( ");
		foreach (string code in codes)
		{
			// {0} is left as a literal placeholder for a column name, so the result is a format
			// pattern, not finished SQL; single quotes in codes are doubled.
			b.Append("{0} like '");
			b.Append(code.Replace("'", "''"));
			b.Append("%' OR ");
		}
		// Drops the trailing "OR ", so ["01", "02"] yields " AND ( {0} like '01%' OR {0} like
		// '02%'  )".
		b.Remove((b.Length - 3), 3);
		b.Append(" )");
		return b.ToString();
	}
	#endregion

	public int GetFUserIDByTUser(Guid userID)
	{
		UserDB userDB = new UserDB();
		return userDB.GetFUserIDByTUser(userID);
	}
	
	public bool HasRightByDeletedUnit(Guid unitID)
	{
		UserDB userDB = new UserDB();
		// The check is filtered by the current client's permission fragment for the Org_Unit.Code
		// column.
		return userDB.HasRightByDeletedUnit(unitID, ClientGroup.GetCurrentPermissionUnitCode("Org_Unit.Code"));
	}
	
	public string[] GetRightUnitID(string[] unitIDs)
	{
		UserDB userDB = new UserDB();
		// Passes the IDs on together with the same Org_Unit.Code permission filter as
		// HasRightByDeletedUnit.
		return userDB.GetRightUnitID(unitIDs, ClientGroup.GetCurrentPermissionUnitCode("Org_Unit.Code"));
	}

    }
}
