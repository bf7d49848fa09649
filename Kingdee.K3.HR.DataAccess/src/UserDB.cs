/*
 * Reads and updates HR user accounts and their links to K3 users and employees through DbUtils,
 * with one parameterised statement per method. Account checks and the FUserID lookup read
 * HR_Base_User, while the link, flag, SID and stop-state setters write HRMS_Users keyed by
 * Account. Only GetK3UserByPortalUser assigns the static connection string property, and no other
 * method here changes it. CreateUser relies on the private GetK3UserID to choose the next K3
 * numeric ID before inserting. InsertAccountLogInfo, GetAccountLogFailInfo and
 * ClearAccountLogFailInfo work together over HRMS_EventLogEntries to record, count and reset login
 * failures.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Resource;

#endregion

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// User数据库访问类
    /// </summary>
    public class UserDB
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserDB() { }

        /// <summary>
        /// 根据Portal用户名获取K3对应的用户ID
        /// </summary>
        /// <param name="connString">数据库连接字符串</param>
        /// <param name="portalUser">Portal用户名</param>
        /// <returns>返回K3用户ID与SID</returns>
        public DataTable GetK3UserByPortalUser(string connString, string portalUser)
        {
            // Returns the name and SID of every K3 user whose FPortUser matches, so more than one
            // row is possible; an unmatched name yields an empty table.
            string sqlStr = @"SELECT FName,FSID
							    FROM t_Base_User
									Where FPortUser = @FPortUser
				";

            // This is a static property, so the value assigned here stays in place for later calls
            // by methods that never assign it themselves.
            Kingdee.K3.HR.ServerCommon.Data.ConnectionString.SqlConnectionString = connString;
            return DbUtils.ExecuteDataTable(sqlStr, DbUtils.MakeNVarCharInParam("@FPortUser", portalUser, 200));
        }

        /// <summary>
        /// 检查用户名是否合法
        /// </summary>
        /// <param name="userName">用户名(account)</param>
        /// <returns>false:用户名是保留用户 true:合法用户名</returns>
        public bool CheckUserNameValid(string userName)
        {
            //保留用户：IsAdmin=1|2|3 Built_In=1 FUserID<=16394
            //IsAdmin = 1 超级用户
            //IsAdmin = 2 系统用户
            //IsAdmin = 3 管理员
            bool result = true;
            // A null or empty name ends as false whatever the query finds, because the later
            // branch can only set the result to false, never back to true.
            if (userName == null || userName.Length == 0)
            {
                result = false;
            }

            // An account counts as reserved when any of its rows is admin level 1, 2 or 3, is
            // built in, or has FUserID at or below 16394; COUNT folds all matches into one number.
            string sqlStr = @"SELECT COUNT(1) AS [FuserCount] FROM HR_Base_User
                    WHERE ACCOUNT = @Account AND (IsAdmin = 1 OR IsAdmin = 2 OR IsAdmin = 3 
                    OR Built_in = 1 OR FUserID <= 16394)";


            DataTable dt = DbUtils.ExecuteDataTable(sqlStr, DbUtils.MakeNVarCharInParam("@Account", userName, 50));
            // COUNT always yields one row, so this guards only an unexpected shape; a count of 2
            // gives false, while 0 keeps the earlier value.
            if (dt.Rows.Count == 1)
            {
                int count = int.Parse(dt.Rows[0]["FuserCount"].ToString());

                if (count > 0)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// 检查用户是否已经使用
        /// </summary>
        /// <param name="userName">用户名(account)</param>
        /// <returns>true:已经使用 false:未使用</returns>
        public bool CheckUserUsed(string userName)
        {
            //是否已经使用
            //In Use:(FEMPID IS NOT NULL) AND
            //1 = (SELECT COUNT(1) FROM HM_Employees WHERE HM_Employees.EM_ID=HR_BASE_USER.FEmpID)
            bool result = false;

            // Counts accounts whose FEmpID resolves to exactly one HM_Employees row; an FEmpID
            // pointing at a missing employee does not count as in use.
            string sqlStr = @"SELECT Count(1) AS [FuserCount] FROM HR_BASE_USER 
                            WHERE ACCOUNT=@Account AND FEMPID IS NOT NULL
                            AND 1=(SELECT COUNT(1) FROM HM_Employees WHERE HM_Employees.EM_ID=HR_BASE_USER.FEmpID)";

            DataTable dt = DbUtils.ExecuteDataTable(sqlStr, DbUtils.MakeNVarCharInParam("@Account", userName, 50));
            if (dt.Rows.Count == 1)
            {
                // Any count above zero means in use; an unknown account counts 0 and returns
                // false.
                int count = int.Parse(dt.Rows[0]["FuserCount"].ToString());

                if (count > 0)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// 检查用户与人员关联是否正确
        /// </summary>
        /// <param name="userName">Account</param>
        /// <returns>不正确返回true</returns>
        public bool CheckUserRelateEmp(string userName)
        {
            bool ret = false;

            // For an existing account this is the opposite of the CheckUserUsed condition: a null
            // FEmpID, or one with no matching employee row, counts as a wrong link.
            string sqlStr = @"SELECT COUNT(1)  AS [FuserCount] FROM HR_Base_User 
                        WHERE Account=@Account AND (FEmpID IS NULL OR
                        0=(SELECT COUNT(1) FROM HM_Employees WHERE HM_Employees.EM_ID=HR_BASE_USER.FEmpID))";

            DataTable dt = DbUtils.ExecuteDataTable(sqlStr, DbUtils.MakeNVarCharInParam("@Account", userName, 50));
            if (dt.Rows.Count == 1)
            {
                int count = int.Parse(dt.Rows[0]["FuserCount"].ToString());
                if (count > 0)
                {
                    // true here means the link is wrong; an account that does not exist counts 0
                    // and returns false.
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// 设置用户与人员的关系(代办Portal)
        /// </summary>
        /// <param name="userName">原Portal用户名</param>
        /// <param name="empID">选择的人员ID</param>
        public void SetUserLinkEmp(string userName, Guid empID)
        {
            // When no row has this account the update changes nothing and this method raises
            // nothing.
            string sqlStr = "UPDATE HRMS_USERS SET FEmpID=@empID WHERE Account=@userName ";

            DbUtils.ExecuteScalar(sqlStr, DbUtils.MakeGuidInParam("@empID", empID),
                DbUtils.MakeNVarCharInParam("@userName", userName, 50));
        }

        /// <summary>
        /// 新建HR用户并关联K3用户
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="empID">人员ID</param>
        public void CreateUser(string userName, byte[] password, Guid empID)
        {
            // The K3 ID is fetched first, so failing to get one throws before any row is inserted.
            int k3UserID = GetK3UserID();

            Guid userID = Guid.NewGuid();
            // Every new row is not deleted, not built in, not a system user and has an empty
            // description; the password bytes are stored as given in PasswordHashValue.
            string sqlStr = @"
					INSERT INTO HRMS_Users 
						(ID, Account, Deleted, PasswordHashValue,
								Built_in, SysUser, Description,FUserID,FEmpID) 
							VALUES 
						(@userID, @userName, @deleted, @password, @built_in, @sysuser, @description, @k3UserID,@empID)
						";

            DbUtils.ExecuteScalar(sqlStr,
                DbUtils.MakeGuidInParam("@userID", userID),
                DbUtils.MakeNVarCharInParam("@userName", userName, 50),
                DbUtils.MakeBitInParam("@deleted", false),
                DbUtils.MakeVarBinaryInParam("@password", password),
                DbUtils.MakeBitInParam("@built_in", false),
                DbUtils.MakeBitInParam("@sysuser", false),
                DbUtils.MakeNVarCharInParam("@description", "", 500),
                DbUtils.MakeInt32InParam("@k3UserID", k3UserID),
                DbUtils.MakeGuidInParam("@empID", empID));
        }

        /// <summary>
        /// 获取要新建的K3用户的ID
        /// </summary>
        /// <returns>要创建的K3用户的FuserID</returns>
        private int GetK3UserID()
        {
            // The next ID is one above the current maximum, e.g. a highest FUserID of 16400 gives
            // 16401; an empty table makes MAX return NULL.
            string sqlStr = "select NewUserID = Max(FUserID)+1 from t_Base_User";

            DataTable dt = DbUtils.ExecuteDataTable(sqlStr);
            if (dt != null && dt.Rows.Count == 1)
            {
                // A NULL from an empty t_Base_User reaches the else branch and throws the
                // localised message.
                if (dt.Rows[0]["NewUserID"] != DBNull.Value)
                {
                    return int.Parse(dt.Rows[0]["NewUserID"].ToString());
                }
                else
                {
                    throw new Exception(ResManager.LoadKDString("无法获得新建用户ID！", "005035014986", ResourceProxy.Language, SubSystemType.HR));
                }
            }
            else
            {
                // Reached when there is no table or not exactly one row; this message is used as
                // written, without a resource lookup.
                throw new Exception("无法获得新建用户ID！");
            }
        }

        /// <summary>
        /// 关联用户与员工
        /// </summary>
        /// <param name="empID">员工ID</param>
        /// <param name="userID">用户ID</param>
        public void LinkUserAndEmp(Guid empID, Guid userID)
        {
            // Sets UserID on the HRMS_Users row whose ID equals the UserID stored on the employee;
            // if that employee has no UserID, the subquery gives NULL and no row is updated.
            string sqlStr = @"Update HRMS_Users Set UserID=@userID 
                Where ID = (Select UserID From HM_Employees Where EM_ID = @empID)";
            DbUtils.ExecuteScalar(sqlStr, DbUtils.MakeGuidInParam("@userID", userID), DbUtils.MakeGuidInParam("@empID", empID));
        }

        #region 获取HR用户账号

        /// <summary>
        /// 获取HR用户账号
        /// </summary>
        /// <param name="empID">人员ID</param>
        /// <returns>返回HR用户账号</returns>
        public string GetUserAccount(Guid empID)
        {
            string sqlStr = "SELECT Account FROM HRMS_Users WHERE FEmpID=@empID ";
            DataTable dt = DbUtils.ExecuteDataTable(sqlStr, DbUtils.MakeGuidInParam("@empID", empID));
            // An empty string, never null, is returned when no user links to the employee or the
            // account is NULL; when several users link to it, only the first returned row is used.
            string empName = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow drUser = dt.Rows[0];
                empName = drUser["Account"] == DBNull.Value
                    ? "" : drUser["Account"].ToString();
            }

            return empName;
        }

        #endregion

        /// <summary>
        /// 根据HR用户账号获取FUserID
        /// </summary>
        /// <param name="userAccount">HR用户账号userAccount</param>
        /// <returns>用户FUserID</returns>
        public int GetK3UserIDByAccount(string userAccount)
        {
            // Reads HR_BASE_USER, while the setters in this class write HRMS_Users.
            string sqlStr = "SELECT FUserID FROM HR_BASE_USER WHERE Account=@userAccount ";
            DataTable dt = DbUtils.ExecuteDataTable(sqlStr, DbUtils.MakeNVarCharInParam("@userAccount", userAccount, 50));
            int userId = 0;
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow drUser = dt.Rows[0];
                // A missing account and a NULL FUserID throw the same message, so callers never
                // receive the starting value 0.
                if (drUser["FUserID"] == DBNull.Value)
                {
                    throw new Exception("该HR用户无对应K3用户！");
                }
                else
                {
                    userId = drUser["FUserID"] == DBNull.Value ? 0 : Convert.ToInt32(drUser["FUserID"].ToString());
                }
            }
            else
            {
                throw new Exception("该HR用户无对应K3用户！");
            }

            return userId;
        }

        /// <summary>
        /// 设置用户名是否在下次登录时要求用户修改密码
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="flag">true:下次登录必须修改 false:不需要修改</param>
        public void SetLoginMustEditPWD(string userName, bool flag)
        {
            // The flag is stored as an int: true becomes 1, false becomes 0.
            int iMustEdit = 0;
            if (flag)
            {
                iMustEdit = 1;
            }
            string sqlStr = @"UPDATE HRMS_Users set FLoginMustEditPWD=@result WHERE Account=@userName";
            DbUtils.ExecuteScalar(sqlStr, DbUtils.MakeInt32InParam("@result", iMustEdit), DbUtils.MakeNVarCharInParam("@userName", userName, 50));
        }

        /// <summary>
        /// 设置K3用户的SID
        /// </summary>
        /// <param name="userName">HR用户名</param>
        /// <param name="k3Password"> k3 password</param>
        public void SetK3Password(string userName, string k3Password)
        {
            string sqlStr = @"
					Update Hrms_Users
						SET FSID = @k3Password
							WHERE Account=@userName
						";
            // The SID is sent as varchar of up to 255 characters, the account as nvarchar of 50.
            DbUtils.ExecuteScalar(sqlStr, DbUtils.MakeVarCharInParam("@k3Password", k3Password, 255), DbUtils.MakeNVarCharInParam("@userName", userName, 50));
        }


        /// <summary>
        /// 获取登录用户信息
        /// </summary>
        /// <param name="account">用户账号</param>
        /// <returns>用户信息</returns>
        public System.Data.DataTable GetUserForLogin(string account)
        {
            // Returns every row for the account without filtering on Deleted or IsStop, so those
            // checks are left to the caller; an unknown account gives an empty table.
            String strsql = @"SELECT ID,FUserID,FSID, Account, Deleted, NTAccount, PasswordHashValue, FinfoPwd, 
                    FIsSecurityCtrl, LastLoginDateTime, Built_In, SysUser, FLoginMustEditPWD, FSafeMode, 
                    FLockTime,Description,IsUsePeriod,IsStop,IsEditPassword,Frequency,FrequencyValue,
                    PasswordEditDate,PasswordDeadDate,MobileAuthen,IsAdmin,FUserName,FisAllowLoginExpired
					FROM HRMS_Users
					Where Account = @Account";
            return DbUtils.ExecuteDataTable(strsql, DbUtils.MakeNVarCharInParam("@Account", account, 100));
        }

        /// <summary>
        /// 获取用户、部门和职位
        /// </summary>
        /// <param name="account">用户账号</param>
        /// <returns>用户、部门和职位</returns>
        public System.Data.DataTable GetPosUnitInfobyAccount(string account)
        {
            // The left joins keep the user row even when there is no employee, primary position or
            // unit, and those columns are then NULL; only positions with isprimary = 1 are joined.
            String strsql = @"SELECT HRMS_Users.fuserid as UserID,HRMS_Users.id as HRUserID,HM_Employees.em_id as EM_ID,
                               HM_Employees.name as Name,HM_Employees.code as Code,pos.id as PositionID,pos.name as PositonName,
                               unit.id as UnitID,unit.name as UnitName,unit.fullname as UnitFullName,
                               unit.Code as UnitCode,HRMS_Users.IsAdmin
                        FROM HRMS_Users                        
                        LEFT JOIN HM_Employees ON HM_Employees.em_id = HRMS_Users.FEmpID
                        LEFT JOIN ORG_Position_employee emp_pos ON emp_pos.emid = HM_Employees.em_id AND emp_pos.isprimary = 1
                        LEFT JOIN ORG_Position pos ON pos.id = emp_pos.positionid
                        LEFT JOIN ORG_Unit unit ON pos.unitid = unit.id
                        WHERE HRMS_Users.account = @Account";
            return DbUtils.ExecuteDataTable(strsql, DbUtils.MakeNVarCharInParam("@Account", account, 100));
        }

        /// <summary>
        /// 设置帐户状态（正常/锁定）
        /// </summary>
        /// <param name="userAccount">用户账号</param>
        /// <param name="iStop">1:正常 2:失效 3:锁定</param>
        public void SetAccountStop(string userAccount, int iStop)
        {
            // Only state 3 also stamps FLockTime with the server's local time; the other states
            // leave any earlier lock time unchanged.
            if (iStop == 3)
            {
                string sqlStr = "UPDATE HRMS_Users SET isStop = @isStop, FLockTime = @FLockTime WHERE Account = @Account";
                DbUtils.ExecuteNonQuery(sqlStr, DbUtils.MakeInt32InParam("@isStop", iStop),
                    DbUtils.MakeDateTimeInParam("@FLockTime", DateTime.Now), DbUtils.MakeNVarCharInParam("@Account", userAccount, 100));
            }
            else
            {
                string sqlStr = "UPDATE HRMS_Users SET isStop = @isStop WHERE Account = @Account";
                DbUtils.ExecuteNonQuery(sqlStr, DbUtils.MakeInt32InParam("@isStop", iStop), DbUtils.MakeNVarCharInParam("@Account", userAccount, 100));
            }
        }

        /// <summary>
        /// 获取用户的所有权限
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>有权限的单位编码</returns>
        public List<String> GetAllRight(int userID)
        {
            List<String> lst = new List<string>();
            // Collects the codes of units granted directly to the user or to any non-zero group
            // the user belongs to in t_Group, sorted by code; with no DISTINCT, a unit reached
            // both ways appears twice.
            string sql = @"select b.code from hrms_k3dataright a
                            left join org_unit b on a.funitid = b.id
                            where 
                            a.FUserID IN  
                            (Select FGroupID From t_Group Where FGroupID <> 0 
                             And FUserID=@userid) OR a.FUserID=@userid
                            order by b.code asc";
            System.Data.IDataReader reader = DbUtils.ExecuteReader(sql, DbUtils.MakeInt32InParam("@userid", userID));
            // The reader is disposed in finally, so it is released even if reading a row throws.
            try
            {
                while (reader.Read())
                {
                    lst.Add(reader.GetString(0));
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
            return lst;
        }

        /// <summary>
        /// 清除上次连续登录失败信息
        /// </summary>
        /// <param name="userAccount">帐号</param>
        public void ClearAccountLogFailInfo(string userAccount)
        {
            //清除上次登录失败日志
            string sqlStr = @"DELETE FROM HRMS_EventLogEntries  
				WHERE EntryType = 16 AND EventLogID='FF1FDC24-4B91-48BD-820D-411D82BDA783'
				AND UserAccount = @UserAccount";
            // Deletes rows with the same EntryType and EventLogID that GetAccountLogFailInfo
            // counts, so afterwards that account's failure count starts again from zero.
            DbUtils.ExecuteNonQuery(sqlStr, DbUtils.MakeNVarCharInParam("@UserAccount", userAccount, 100));
        }

        /// <summary>
        /// 插入帐户操作日志
        /// </summary>
        public void InsertAccountLogInfo(string userAccount, Guid eventLogID, int entryType, string message, string source)
        {
            string sql = @"INSERT INTO HRMS_EventLogEntries 
					    (ID, UserAccount, EventLogID, EntryType, Message, 
						    Source, TimeGenerated, TimeWritten) 
					    VALUES (@ID, @UserAccount, @EventLogID, @EntryType, @Message, 
						    @Source, @TimeGenerated, @TimeWritten) ";
            // A fresh ID is made for each entry, and both time columns take the current local
            // time, read separately for each.
            DbUtils.ExecuteNonQuery(sql, DbUtils.MakeGuidInParam("@ID", Guid.NewGuid()), DbUtils.MakeNVarCharInParam("@UserAccount", userAccount, 100),
                DbUtils.MakeGuidInParam("@EventLogID", eventLogID), DbUtils.MakeInt32InParam("@EntryType", entryType),
                DbUtils.MakeNVarCharInParam("@Message", message, 3000), DbUtils.MakeNVarCharInParam("@Source", source, 500),
                DbUtils.MakeDateTimeInParam("@TimeGenerated", DateTime.Now), DbUtils.MakeDateTimeInParam("@TimeWritten", DateTime.Now));
        }

        /// <summary>
        /// 获取连续登录失败次数
        /// </summary>
        public int GetAccountLogFailInfo(string userAccount, string unitString, int timeRange)
        {
            DateTime myTime = DateTime.Now;

            // The unit name is placed into the SQL text through string.Format, not as a parameter,
            // so it is limited to letters and any other character throws before the query runs;
            // null or empty skips this check.
            if (!string.IsNullOrEmpty(unitString))
            {
                foreach (char c in unitString)
                {
                    if (!char.IsLetter(c))
                    {
                        throw new ArgumentException("unitString");
                    }
                }
            }

            //获取最近登录失败数
            string sqlStr = @"SELECT COUNT(*) FROM HRMS_EventLogEntries  
				WHERE  EntryType = 16 AND EventLogID = 'FF1FDC24-4B91-48BD-820D-411D82BDA783'
				AND UserAccount= @UserAccount AND convert(datetime,TimeGenerated,120) <= @t1
				AND convert(datetime,TimeGenerated,120) >= DATEADD({0},@t2,@t3)";
            // Example: unitString "minute" with timeRange 30 builds DATEADD(minute,@t2,@t3) with
            // @t2 = -30, so failures from the last 30 minutes up to now are counted.
            string sql = string.Format(sqlStr, unitString);
            object myResult = DbUtils.ExecuteScalar(sql,
              DbUtils.MakeNVarCharInParam("@UserAccount", userAccount, 100), DbUtils.MakeDateTimeInParam("@t1", myTime),
                DbUtils.MakeInt64InParam("@t2", (timeRange * -1)), DbUtils.MakeDateTimeInParam("@t3", myTime));
            // A null or missing scalar maps to 0.
            return DbUtils.GetInt32Value(myResult, 0);
        }

        /// <summary>
        /// 根据系统用户取相应的K3的用户的ID
        /// </summary>
        /// <returns>用户ID</returns>
        public int GetFUserIDByTUser(Guid userID)
        {
            string sql = @"select FUserID from t_User where ID=@ID";
            DataTable dt = DbUtils.ExecuteDataTable(sql, DbUtils.MakeGuidInParam("@ID", userID));
            // Returns -1 when there is no row or FUserID is NULL, so callers can tell a missing
            // mapping apart from a real ID.
            if (dt != null && dt.Rows.Count > 0 && dt.Rows[0]["FUserID"] != DBNull.Value)
            {
                return int.Parse(dt.Rows[0]["FUserID"].ToString());
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 检验单位是否已删除并拥有权限
        /// </summary>
        /// <param name="unitID">单位ID</param>
        /// <returns>true:已删除且拥有权限</returns>
        public bool HasRightByDeletedUnit(Guid unitID, String permissionUnitCodeSql)
        {
            // The caller's permission fragment is appended as raw text after the ID filter, so it
            // has to continue the WHERE clause, for example by starting with AND.
            string sql = @"select 1 from Org_Unit where ID=@id " + permissionUnitCodeSql;
            object myScalar = DbUtils.ExecuteScalar(sql, DbUtils.MakeGuidInParam("@id", unitID));
            // A null scalar maps to -1, so only a returned 1 gives true and no matching row gives
            // false.
            return DbUtils.GetInt32Value(myScalar, -1) == 1;
        }

        /// <summary>
        /// Returns the IDs of units that pass the permission fragment, limited to the given IDs
        /// when any are supplied.
        /// </summary>
        public String[] GetRightUnitID(String[] unitIDs, String permissionUnitCodeSql)
        {
            // The 1=1 lets the permission fragment and the later ID filter both be appended with a
            // leading AND.
            String sql = String.Format(@"select ID from Org_Unit where 1=1 {0} ", permissionUnitCodeSql);
            if (unitIDs != null && unitIDs.Length > 0)
            {
                StringBuilder sbUintIDs = new StringBuilder();
                foreach (String unitID in unitIDs)
                {
                    // Each ID is wrapped in single quotes, with any quotes inside doubled; a null
                    // entry becomes an empty quoted string.
                    sbUintIDs.AppendFormat("'{0}',", unitID == null ? null : unitID.Replace("'", "''"));
                }
                String sbUintIDsStr = sbUintIDs.ToString();
                sbUintIDsStr += sbUintIDsStr.Substring(0, sbUintIDsStr.Length - 1);
                sql += String.Format(" and ID in ({0})", sbUintIDsStr);
            }
            // With null or empty unitIDs the query has no ID filter and returns every unit that
            // passes the permission fragment.
            DataTable dt = DbUtils.ExecuteDataTable(sql);
            // Stays null, not an empty array, when the query returns no rows, so callers have to
            // check for null.
            String[] idArr = null;
            if (dt != null && dt.Rows.Count > 0)
            {
                idArr = new String[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    idArr[i] = dt.Rows[i]["ID"].ToString();
                }
            }

            return idArr;
        }
    }
}
