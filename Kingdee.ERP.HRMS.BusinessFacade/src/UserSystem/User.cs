/*
 * Represents an application user backed by one row of HRMS_Users, and gathers the database work
 * around that row: loading, creating, updating, deleting, linking to an employee, password
 * handling and login. The constructor builds an instance from a DataRow whose columns match
 * SchemaTable and CopyTo. The loaded fields are a snapshot, because the methods that write to the
 * database do not update them, so a fresh GetUser call is needed to see a change. Login drives the
 * main control path: it checks the password, logs failures, may auto-lock the account through
 * CheckLoginFailure and setAccountStop, may auto-unlock it through CheckUnlockAutomatism, and then
 * vets the stop state and employee link. ConfirmPasswordDead judges password expiry separately and
 * fills PWDDeadStatus and PWDExpiredDays, while equality and hashing go by the ID field alone.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    #region
    using HumanSystem;
    using System;
    using System.Data;
    using System.Security.Principal;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.Security;
    using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using System.Web;
    using System.Text;
    using Kingdee.K3.HR.Common.Log;
    using System.Data.OleDb;
    using OleDbParameter = Stubs.OleDb.OleDbParameter;
    #endregion
    #region User
    /// <summary>
    /// Serializable user entity that implements IIdentity, so a loaded user can act as the identity
    /// of a principal, and IEntry, which GetEntry serves by wrapping a DataRow.
    /// </summary>
    [Serializable]
    public class User : IIdentity, IEntry
    {
        /// <summary>
        /// Copies each column listed in SchemaTable into a field, so the row must carry all 26 of
        /// them; DataRow's string indexer throws ArgumentException for a column the table lacks.
        /// IsAdmin and MobileAuthen fall back to 0 through the default argument, and FSafeMode is
        /// tested for DBNull here and becomes 0, so a user with no stored safe mode reads as
        /// SafeMode 0. Any column added here must also be added to SchemaTable, CopyTo and the
        /// select lists of GetUser, GetUserForLogin and GetUser(mobile, pwd).
        /// </summary>
        public User(System.Data.DataRow dataRow)
        {
            m_id = DbUtils.GetGuidValue(dataRow["ID"]);
            m_account = DbUtils.GetStringValue(dataRow["Account"]);
            m_userID = DbUtils.GetInt32Value(dataRow["FUserID"]);
            m_k3Pwd = DbUtils.GetStringValue(dataRow["FSID"]);
            m_deleted = DbUtils.GetBooleanValue(dataRow["Deleted"]);
            m_ntAccount = DbUtils.GetStringValue(dataRow["NTAccount"]);
            m_passwordHashBytes = (byte[])DbUtils.GetValue(dataRow["PasswordHashValue"]);
            m_lastLoginDateTime = DbUtils.GetDateTimeValue(dataRow["LastLoginDateTime"]);
            m_builtIn = DbUtils.GetBooleanValue(dataRow["Built_In"]);
            m_isSysUser = DbUtils.GetBooleanValue(dataRow["SysUser"]);
            m_desc = DbUtils.GetStringValue(dataRow["Description"]);
            m_IsSecurityCtrl = DbUtils.GetInt32Value(dataRow["FIsSecurityCtrl"]);
			m_isUsePeriod = DbUtils.GetInt32Value(dataRow["IsUsePeriod"]);
			m_isStop = DbUtils.GetInt32Value(dataRow["IsStop"]);
			m_isEditPassword = DbUtils.GetInt32Value(dataRow["IsEditPassword"]);
			m_frequency=DbUtils.GetInt32Value(dataRow["Frequency"]);
			m_frequencyValue=DbUtils.GetInt32Value(dataRow["FrequencyValue"]);
			m_passwordEditDate = DbUtils.GetDateTimeValue(dataRow["PasswordEditDate"]);
            m_passwordDeadDate = DbUtils.GetDateTimeValue(dataRow["PasswordDeadDate"]);
            m_isAdmin = (UserTypeEnum)DbUtils.GetInt32Value(dataRow["IsAdmin"],0);
            _entryType = (EntryTypeEnum)DbUtils.GetInt32Value(dataRow["MobileAuthen"],0);
            _userName = DbUtils.GetStringValue(dataRow["FUserName"]);
            _loginMustEditPWD = DbUtils.GetInt32Value(dataRow["FLoginMustEditPWD"]);
            _lockTime = DbUtils.GetDateTimeValue(dataRow["FLockTime"]);
            _safeMode = dataRow["FSafeMode"] != DBNull.Value? DbUtils.GetInt16Value(dataRow["FSafeMode"]):0 ;
            m_FisAllowLoginExpired = DbUtils.GetInt32Value(dataRow["FisAllowLoginExpired"]);

        }

        #region SchemaTable
     
        /// <summary>
        /// Cached column layout, built on the first read of SchemaTable and never handed out
        /// directly.
        /// </summary>
        static DataTable s_schemaTable;
      
        /// <summary>
        /// Returns an empty copy of the cached layout. Clone copies the columns but no rows, so
        /// each caller gets its own table to fill, and adding rows to it cannot alter the cache.
        /// Every column is typed object, so the table accepts whatever CopyTo writes, including
        /// DBNull and byte arrays.
        /// </summary>
        public static DataTable SchemaTable
        {
            get
            {
                if (s_schemaTable == null)
                {
                    s_schemaTable = new DataTable();
                    s_schemaTable.Columns.Add("ID", typeof(object));
                    s_schemaTable.Columns.Add("Account", typeof(object));
                    s_schemaTable.Columns.Add("FUserID", typeof(object));
                    s_schemaTable.Columns.Add("FSID", typeof(object));
                    s_schemaTable.Columns.Add("Deleted", typeof(object));
                    s_schemaTable.Columns.Add("NTAccount", typeof(object));
                    s_schemaTable.Columns.Add("PasswordHashValue", typeof(object));
                    s_schemaTable.Columns.Add("LastLoginDateTime", typeof(object));
                    s_schemaTable.Columns.Add("Built_In", typeof(object));
                    s_schemaTable.Columns.Add("SysUser", typeof(object));
                    s_schemaTable.Columns.Add("Description", typeof(object));
                    s_schemaTable.Columns.Add("IsUsePeriod", typeof(object));
                    s_schemaTable.Columns.Add("IsStop", typeof(object));
                    s_schemaTable.Columns.Add("IsEditPassword", typeof(object));
                    s_schemaTable.Columns.Add("Frequency", typeof(object));

                    s_schemaTable.Columns.Add("FrequencyValue", typeof(object));
                    s_schemaTable.Columns.Add("PasswordEditDate", typeof(object));
                    s_schemaTable.Columns.Add("PasswordDeadDate", typeof(object));
                    s_schemaTable.Columns.Add("MobileAuthen", typeof(object)); 
                    s_schemaTable.Columns.Add("FIsSecurityCtrl", typeof(object));

                    s_schemaTable.Columns.Add("IsAdmin", typeof(object));
                    s_schemaTable.Columns.Add("FUserName", typeof(object));
                    s_schemaTable.Columns.Add("FLoginMustEditPWD", typeof(object));
                    s_schemaTable.Columns.Add("FLockTime", typeof(object));
                    s_schemaTable.Columns.Add("FSafeMode", typeof(object));
                    s_schemaTable.Columns.Add("FisAllowLoginExpired", typeof(object));
                }
                return s_schemaTable.Clone();
            }
        }
        #endregion

        /// <summary>
        /// Writes the fields back under the same column names the constructor reads, so a row from
        /// SchemaTable.NewRow() filled here can be handed to the constructor again. The two enum
        /// fields are stored as their int values to match the int reads in the constructor.
        /// PWDDeadStatus and PWDExpiredDays are not written because they have no column.
        /// </summary>
        public void CopyTo(System.Data.DataRow dataRow)
        {
            dataRow["ID"] = m_id;
            dataRow["Account"] = m_account;
            dataRow["FUserID"] = m_userID;
            dataRow["FSID"] = m_k3Pwd;
            dataRow["Deleted"] = m_deleted;
            dataRow["NTAccount"] = m_ntAccount;
            if (m_passwordHashBytes != null)
                dataRow["PasswordHashValue"] = m_passwordHashBytes;
            else
                dataRow["PasswordHashValue"] = DBNull.Value;
            dataRow["LastLoginDateTime"] = m_lastLoginDateTime;
            dataRow["Built_In"] = m_builtIn;
            dataRow["SysUser"] = m_isSysUser;
            dataRow["Description"] = m_desc;
            dataRow["IsUsePeriod"] = m_isUsePeriod;
            dataRow["IsStop"] = m_isStop;
            dataRow["IsEditPassword"] = m_isEditPassword;
            dataRow["Frequency"] = m_frequency;

            dataRow["FrequencyValue"] = m_frequencyValue;
            dataRow["PasswordEditDate"] = m_passwordEditDate;
            dataRow["PasswordDeadDate"] = m_passwordDeadDate;
            dataRow["MobileAuthen"] = (int)_entryType;
            dataRow["FIsSecurityCtrl"] = m_IsSecurityCtrl;

            dataRow["IsAdmin"] = (int)m_isAdmin;
            dataRow["FUserName"] = _userName;
            dataRow["FLoginMustEditPWD"] = _loginMustEditPWD;
            dataRow["FLockTime"] = _lockTime;
            dataRow["FSafeMode"] = _safeMode;
            dataRow["FisAllowLoginExpired"] = m_FisAllowLoginExpired;
        }

        #region
        public Guid ID
        {
            get
            {
                return m_id;
            }
        }
        public string Account
        {
            get
            {
                return m_account;
            }
        }
        public int K3UserID
        {
            get
            {
                return m_userID;
            }
        }
        public string K3Password
        {
            get
            {
                return m_k3Pwd;
            }
        }

        public int IsSecurityCtrl
        {
            get 
            {
                return m_IsSecurityCtrl;
            }
        }
        public DateTime LockTime
        {
            get
            {
                return _lockTime;
            }
        }

        public bool BuiltIn
        {
            get
            {
                return m_builtIn;
            }
        }
        

        public bool IsAuthenticated
        {
            get
            {
                throw new Exception("To be supplied");
            }
        }

        public string AuthenticationType
        {
            get
            {
                throw new Exception("To be supplied");
            }
        }


        public Kingdee.ERP.HRMS.BusinessFacade.ReminderSystem.ReminderCollection Reminders
        {
            get
            {
                throw new Exception("To be supplied");               
            }
        }

        /// <summary>
        /// Looks up the account named System on every read; the result is null when no such row
        /// exists, as with GetUser(string).
        /// </summary>
        public static User SystemUser
        {
            get
            {
                return User.GetUser("System");
            }
        }

        public int SafeMode
        {
            get { return _safeMode; }
        }


        /// <summary>
        /// Each read runs the Owner query; when no employee is linked, the account is returned
        /// instead.
        /// </summary>
        public string EmployeeName
        {
            get
            {
                if (this.Owner != null)
                {
                    return this.Owner.Name;
                }
                else
                {
                    return this.Account;
                }
            }
        }

        /// <summary>
        /// Unlike the explicit IIdentity.Name, this returns the account even when ID is Guid.Empty;
        /// derived classes may override it.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return Account;
            }
        }

        /// <summary>
        /// Reads Owner twice, and each read is a separate database query; returns an empty string
        /// when no employee is linked.
        /// </summary>
        public string PositionFullName
        {
            get
            {
                if (this.Owner != null)
                {
                    return this.Owner.PrimaryPosition.FullName;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Explicit interface member: code that holds the object as IIdentity gets an empty string
        /// for a user whose ID is Guid.Empty, and the account otherwise.
        /// </summary>
        string System.Security.Principal.IIdentity.Name
        {
            get
            {
                if (m_id == Guid.Empty)
                    return string.Empty;
                return this.Account;
            }
        }

        /// <summary>
        /// Casts the stored int without checking it, so a stored value other than 0 or 1 comes back
        /// as an undeclared enum value.
        /// </summary>
        public LoginMustEditPWDType LoginMustEditPWD
        {
            get
            {
                return (LoginMustEditPWDType)_loginMustEditPWD;
            }
        }
        public enum LoginMustEditPWDType
        {
            Normal,
            Force,
            /// <summary>
            /// Force 的其他名称，用户与密码页面用它们（推断：FLoginMustEditPWD 为 1 即登录后须改密码）
            /// </summary>
            Yes = Force,
            WEB_LoginMustEditPWD = Force
        }
        /// <summary>
        /// 帐号状态（HRMS_Users.IsStop，值同 UserState）：0 正常使用，1 停用，2 导入停用（批量用户控制不改它）
        /// </summary>
        public enum AccountState
        {
            Normal = 0,
            Stop = 1,
            UnableChange = 2
        }
        /// <summary>
        /// Values that the setAccountStop overloads write into IsStop. Login gives 2 and 3 their
        /// own messages, treats any other nonzero value as a lock by an administrator, and
        /// CheckUnlockAutomatism is tried only for Auto.
        /// </summary>
        public enum UserState
        {
            Normal = 0,
            Admin = 1,
            Import = 2,
            Auto = 3
        }
        public string Description
        {
            get
            {
                return m_desc;
            }
        }
        /// <summary>
        /// Queries the linked employee through HRMS_Users.FEmpID on every read and does not cache
        /// it. Returns null when the user has no link or the employee row is missing, and otherwise
        /// builds an Employee from the first row. Callers that need it more than once keep the
        /// result in a local, as BreakLink and CompanyName do.
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee Owner
        {
            get
            {
                DataTable dataTable = null;
                string sqlSelect =
                @"select E.*,U.ID AS Userid from HM_Employees E
                                INNER JOIN HRMS_Users U
                                on U.FEmpID = E.EM_ID
                                WHERE U.ID=?";

                DbUtils.RunSelectCommand(sqlSelect, out dataTable, DbUtils.MakeGuidInParam("ID", m_id));

                if (dataTable.Rows.Count <= 0)
                    return null;
                else
                    return new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(dataTable.Rows[0]);
            }
        }

        public Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.MessageSystemSettings MessageSettings
        {
            get
            {
                throw new Exception("To be suplied");
            }

        }

        public int IsUsePeriod
        {
            get
            {
                return m_isUsePeriod;
            }
        }
        public int IsStop
        {
            get
            {
                return m_isStop;
            }
        }
        public int IsEditPassword
        {
            get
            {
                return m_isEditPassword;
            }
        }
        public int Frequency
        {
            get
            {
                return m_frequency;
            }
        }
        public int FrequencyValue
        {
            get
            {
                return m_frequencyValue;
            }
        }
        public DateTime PasswordEditDate
        {
            get
            {
                return m_passwordEditDate;
            }
        }
        public DateTime PasswordDeadDate
        {
            get
            {
                return m_passwordDeadDate;
            }
        }

        public EntryTypeEnum EntryType
        {
            get
            {
                return _entryType;
            }
        }
        public UserTypeEnum UserType
        {
            get
            {
                return m_isAdmin;
            }
        }
        public string UserName
        {
            get
            {
                return _userName;
            }
        }

        /// <summary>
        /// Resolves a company name in one of two ways. With a linked employee, it takes the unit of
        /// the employee's primary position. Without one, it falls back on data from the current web
        /// request.
        /// </summary>
        public string CompanyName
        {
            get
            {
                string result = string.Empty;
                HumanSystem.Employee emp = this.Owner;

                if (emp != null)
                {
                    // Only primary positions that are not deleted, in units with StatusID 1, are
                    // considered. An employee with no such position gives no rows and an empty
                    // result.
                    string sql = @"SELECT C.ID,C.CategoryID,C.Name,B.Name As PName
									FROM Org_Position_Employee A
									Inner Join Org_Position B On A.PositionID = B.ID
									Inner Join Org_Unit C On B.UnitID = C.ID
									Where A.IsPrimary = 1
									And B.IsDelete = 0
									And C.StatusID = 1																
									And A.EmID = ?
									";
                    DataTable dt;
                    DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("", emp.ID));
                    if (dt.Rows.Count <= 0)
                    {
                        result = string.Empty;
                    }
                    else if (dt.Rows[0]["ID"] == System.DBNull.Value)
                    {
                        result = string.Empty;
                    }
                    else
                    {
                        // For CategoryID 1 or 2 the unit's own name is returned. For any other
                        // category the unit is loaded and cast to Department to reach its Company,
                        // so such a unit must be a Department, or the cast throws
                        // InvalidCastException.
                        int nCategoryID = int.Parse(dt.Rows[0]["CategoryID"].ToString());
                        if (nCategoryID == 1 || nCategoryID == 2)
                        {
                            result = dt.Rows[0]["Name"].ToString();
                        }
                        else
                        {
                            result = ((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department)Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(new Guid(dt.Rows[0]["ID"].ToString()))).Company.Name;
                        }
                    }
                }                
                else 
                {
                    // This branch needs a live HTTP context. A CCUser reads the WebsiteName
                    // session value. Anyone else is looked up by the account of
                    // HttpContext.Current.User, not by this object's account.
                    if (this.UserType == UserTypeEnum.CCUser)
                    {
                        result = HttpContext.Current.Session["WebsiteName"].ToString();
                    }
                    else
                    {
                        string account = HttpContext.Current.User.Identity.Name;
                        string UnitCode = SysManager.GetUnitCode(account);
                        if (UnitCode != null)
                        {
                            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit unit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework.BaseFramework.ID, UnitCode);
                            result = unit.Name;
                        }
                        else
                        {
                            // With no unit code, the result is the localized resource whose
                            // default text means none.
                            result = HRResource.GetResource("无", "009004026779");
                        }
                    }
                }
                return result;
            }
        }

        public int FisAllowLoginExpired
        {
            get
            {
                return m_FisAllowLoginExpired;
            }
        }

        /// <summary>
        /// Not loaded from the database: it stays at the enum's default until ConfirmPasswordDead
        /// or a caller sets it.
        /// </summary>
        public PWDDeadEnum PWDDeadStatus
        {
            get
            {
                return m_PWDDeadStatus;
            }
            set
            {
                m_PWDDeadStatus = value;
            }
        }

        /// <summary>
        /// ConfirmPasswordDead sets this only together with PWDOKAndAlert; in every other outcome
        /// it keeps its previous value.
        /// </summary>
        public int PWDExpiredDays
        {
            get
            {
                return m_PWDExpiredDays;
            }
            set
            {
                m_PWDExpiredDays = value;
            }
        }
        #endregion
        #region

        private Guid m_id;
        private string m_account;
        private bool m_deleted;
        private string m_ntAccount;
        /// <summary>
        /// Hash loaded from PasswordHashValue; may be null, which CopyTo writes as DBNull.
        /// GetPasswordHashValue returns this same array.
        /// </summary>
        private byte[] m_passwordHashBytes;
        private DateTime m_lastLoginDateTime;
        private bool m_builtIn;
        private bool m_isSysUser;
        private string m_desc;
        private int m_isUsePeriod;
        private int m_isStop;
        private int m_isEditPassword;
        private int m_frequency;
        private int m_frequencyValue;
        private int m_IsSecurityCtrl;
        /// <summary>
        /// Loaded from FUserID; the two IsExistBusinessData methods use it as the value they look
        /// for in other tables.
        /// </summary>
        private int m_userID;
        private string m_k3Pwd;
        private DateTime m_passwordEditDate;
        private DateTime m_passwordDeadDate;

        /// <summary>
        /// Loaded from the IsAdmin column and exposed as UserType; Login and CompanyName compare it
        /// with UserTypeEnum.CCUser.
        /// </summary>
        UserTypeEnum m_isAdmin;
        /// <summary>
        /// Loaded from MobileAuthen. When it is 0, Login compares the password with
        /// PasswordHashValue; for any other value it compares with MobileLoginPassword.
        /// </summary>
        EntryTypeEnum _entryType;
        string _userName;
        int _loginMustEditPWD;
        /// <summary>
        /// Loaded from FLockTime. setAccountStop(UserState.Auto) stamps the database column, and
        /// CheckUnlockAutomatism measures elapsed time from this loaded copy.
        /// </summary>
        DateTime _lockTime;
        private int _safeMode;
        /// <summary>
        /// Loaded from FisAllowLoginExpired; ConfirmExpiredByUserPara allows login after expiry
        /// only when this is 1.
        /// </summary>
        private int m_FisAllowLoginExpired = 0;
        private PWDDeadEnum m_PWDDeadStatus;
        private int m_PWDExpiredDays;
        #endregion

        
        /// <summary>
        /// Writes the new account and description through UserRule, then logs. The log's first
        /// argument is this.Account, which still holds the old account because fields are not
        /// refreshed. Renaming a1 to b1 therefore formats the message with a1 and then b1 in
        /// parentheses.
        /// </summary>
        public void Update(string account, string description)
        {
            UserRule ur = new UserRule();
            ur.UpdateUserInfo(m_id, account, description);
            LogProxy.Info("HRC00076",
                                    string.Format(
                                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改用户：{0}({1})", "009004054883")
                                    , this.Account, account));
        }

        /// <summary>
        /// Keyed by the current account rather than by ID, and unlike both Update overloads it
        /// writes no log entry.
        /// </summary>
        public void UpdateCCUserInfo(string name, string description) 
        {
            UserRule ur = new UserRule();
            ur.UpdateCCUserInfo(this.Account, name, description);
        }
        
        /// <summary>
        /// Same as the two-argument Update, with the pay user ID also passed to UserRule.
        /// </summary>
        public void Update(string account, string description, int payuserid)
        {
            UserRule ur = new UserRule();
            ur.UpdateUserInfo(m_id, account, description, payuserid);
            LogProxy.Info("HRC00076",
                                    string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改用户：{0}({1})", "009004054883")
                                    , this.Account, account));
        }




        /// <summary>
        /// Passing null throws ArgumentNullException. If no row matches, the result is null rather
        /// than an exception; if several rows share the account, only the first is used. The select
        /// list holds exactly the columns the constructor reads.
        /// </summary>
        public static User GetUser(string account)
        {
            if (account == null)
                throw new ArgumentNullException("account");
            DataTable dtUser;
            DbInfo db = new DbInfo();                    
                 string sql = @"
				SELECT ID,FUserID,FSID, Account, Deleted, NTAccount, PasswordHashValue,  FIsSecurityCtrl,
					LastLoginDateTime, Built_In, SysUser, FSafeMode,FLoginMustEditPWD,FLockTime,Description,IsUsePeriod,IsStop,IsEditPassword,Frequency,FrequencyValue,PasswordEditDate,PasswordDeadDate,MobileAuthen,IsAdmin,FUserName,FisAllowLoginExpired
							FROM HRMS_Users
								Where Account = ?
				";

            db.RunSelectCommand(sql, out dtUser, DbUtils.MakeNVarCharInParam("Account", account, 50));
            if (dtUser != null && dtUser.Rows.Count != 0)
            {
                DataRow dataRow = dtUser.Rows[0];
                return new User(dataRow);
            }
            return null;
        }

        /// <summary>
        /// Unlinks by saving Guid.Empty with logging on. SaveAssociateEmp runs
        /// CheckEmployeeBreakLink first, so this throws when that check finds a blocking state.
        /// Nothing happens when no employee is linked.
        /// </summary>
        public void BreakLink()
        {
            Employee emp = this.Owner;
            if (emp != null)
            {
                SaveAssociateEmp(this.ID, Guid.Empty, emp.ID, emp.Name, this.Account,true);
            }
        }

        /// <summary>
        /// Returns FName from the first t_Base_User row whose FPortUser matches, or an empty string
        /// if none matches. Any failure, including a database error, is replaced by a localized
        /// exception that asks to check the account-set settings, and the original exception is not
        /// kept.
        /// </summary>
        public static string GetK3UserNameByPortal(string portalUserName)
        {
            DataTable dtUser;
            try
            {

                string sql = @"SELECT FName
							    FROM t_Base_User
									Where FPortUser = ?
				";
                DbUtils.RunSelectCommand(sql, out dtUser, DbUtils.MakeNVarCharInParam("FPortUser", portalUserName, 200));

                string k3UserName = "";
                if (dtUser.Rows.Count > 0)
                {
                    k3UserName = dtUser.Rows[0]["FName"].ToString();
                }
                return k3UserName;
            }
            catch 
            {
                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("无法正常获取门户用户对应的K/3用户，请检查账套设置是否正确！", "009004026802"));
            }
            
        }

        /// <summary>
        /// Reverse of GetK3UserNameByPortal: returns an empty string when no row matches. There is
        /// no try/catch here, so database errors reach the caller unchanged.
        /// </summary>
        public static string GetPortalUserNameByK3(string k3UserName)
        {
            DataTable dtUser;

            string sql = @"SELECT FPortUser
							    FROM t_Base_User
									Where FName = ?
				";            
            DbUtils.RunSelectCommand(sql, out dtUser, DbUtils.MakeNVarCharInParam("FName", k3UserName, 50));

            string portalUserName = "";
            if (dtUser.Rows.Count > 0)
            {
                portalUserName = dtUser.Rows[0]["FPortUser"].ToString();
            }
            return portalUserName;
        }


        /// <param name="account"></param>
        /// <param name="k3connect"></param>
        /// <returns></returns>
        public static User GetUserForLogin(string account, string k3connect)
        {
            // Same column list and result rules as GetUser(string), but the select runs on the
            // k3connect connection string instead of the default connection.
            if (account == null)
                throw new ArgumentNullException("account");
            DataTable dtUser;
            string sql = @"
				SELECT ID,FUserID,FSID, Account, Deleted, NTAccount, PasswordHashValue,  FIsSecurityCtrl,
					LastLoginDateTime, Built_In, SysUser, FLoginMustEditPWD,FSafeMode,FLockTime,Description,IsUsePeriod,IsStop,IsEditPassword,Frequency,FrequencyValue,PasswordEditDate,PasswordDeadDate,MobileAuthen,IsAdmin,FUserName,FisAllowLoginExpired
							FROM HRMS_Users
								Where Account = ?
				";
            DbUtils.RunSelectCommand(sql, k3connect, out dtUser, DbUtils.MakeNVarCharInParam("Account", account, 50));
            if (dtUser != null && dtUser.Rows.Count != 0)
            {
                DataRow dataRow = dtUser.Rows[0];
                return new User(dataRow);
            }
            return null;
        }


        /// <summary>
        /// Hashes the query password with the GetHashValue that SetMobileQueryPassword uses. It
        /// then looks for a user whose linked employee has this mobile number and whose stored
        /// MobileQueryPassword hash matches. Returns null for a null table or no match; if several
        /// users match, the first row wins.
        /// </summary>
        public static User GetUser(string mobile, string mobileQueryPwd)
        {
            DataTable dt;
            byte[] mobileQueryPwdInDb = SystemFrameworks.Security.Cryptography.GetHashValue(mobileQueryPwd);
            string sql = @"SELECT A.ID, FUserID,FSID,A.Account, A.Deleted, A.NTAccount, A.FLoginMustEditPWD,A.FLockTime,A.FsafeMode,A.PasswordHashValue,A.FIsSecurityCtrl,
					A.LastLoginDateTime, A.Built_In, A.SysUser, A.Description,A.IsUsePeriod,A.IsStop,A.IsEditPassword,A.Frequency,
					A.FrequencyValue,A.PasswordEditDate,A.PasswordDeadDate,A.MobileAuthen,A.IsAdmin,A.FUserName,A.FisAllowLoginExpired
						FROM HRMS_Users A 
						   INNER JOIN HM_EMPLOYEES B ON A.FEmpID=B.EMID
							Where B.MOBILE = ? AND A.MobileQueryPassword=?";
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("MOBILE", mobile, 100), DbUtils.MakeBinaryInParam("MobileQueryPassword", mobileQueryPwdInDb));
            if (dt == null)
            {
                return null;
            }
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            return new User(dt.Rows[0]);
        }

        /// <summary>
        /// Factory form of the constructor, with the same column requirements.
        /// </summary>
        public static User GetEntry(System.Data.DataRow dataRow)
        {
            return new User(dataRow);
        }

        public static User GetUser(Guid userId)
        {
            return UserFactory.Instance.GetUser(userId);
        }

        public static User[] GetUserbyEmpid(Guid empID)
        {
            return UserFactory.Instance.GetUserbyEmpid(empID);
        }

        /// <param name="userId"></param>
        /// <returns></returns>
        public static bool Exists(Guid userId)
        {
            // Guid.Empty is rejected with ArgumentNullException before any query runs. The count
            // is taken from hr_base_user, not from HRMS_Users.
            if (userId == Guid.Empty)
                throw new ArgumentNullException("userId");
            string sqlSelect =
            @"
					SELECT Count(*)
								FROM hr_base_user 
							    Where ID = ?
						";
            DbInfo dbInfo = new DbInfo();
            string sql = sqlSelect;
            return DbUtils.GetInt32Value(dbInfo.RunScalarCommand(sql, DbUtils.MakeGuidInParam("@ID", userId)))
                > 0;
        }

        /// <summary>
        /// True when at least one hr_base_user row has this account; passing null throws
        /// ArgumentNullException.
        /// </summary>
        public static bool Exists(string account)
        {
            if (account == null)
                throw new ArgumentNullException("account");
            string sqlSelect =
            @"
					SELECT Count(*)
								FROM hr_base_user  
										Where Account = ?
						";
            DbInfo dbInfo = new DbInfo();
            string sql = sqlSelect;
            return DbUtils.GetInt32Value(
                dbInfo.RunScalarCommand(sql,
                DbUtils.MakeNVarCharInParam("@Account", account, 50))) > 0;
        }

        /// <summary>
        /// True only when some other row already uses the account, because the row with the given
        /// ID is excluded. A user checking its own current account gets false, and checking an
        /// account held by a different user gets true.
        /// </summary>
        public static bool Exists(string account, Guid id)
        {
            if (account == null)
                throw new ArgumentNullException("account");

            string sqlSelect =
            @"
					SELECT Count(1)
								FROM hr_base_user 
							    Where Account = ? And ID <> ?
						";

            string sql = sqlSelect;

            return DbUtils.GetInt32Value(
                        DbUtils.RunScalarCommand(sql,
                        DbUtils.MakeNVarCharInParam("@Account", account, 50),
                        DbUtils.MakeGuidInParam("@ID", id))) > 0;

           
        }

        /// <param name="account"></param>
        /// <returns></returns>
        public static bool CheckAccountValid(string account)
        {
            // True when the account belongs to a row with IsAdmin 1, 2 or 3, with Built_in set, or
            // with FUserID at or below the fixed bound in the query. An ordinary row with IsAdmin
            // 0 above that bound, or an unknown account, gives false.
            if (account == null)
			{
				throw new ArgumentNullException("account");
			}
			string sql = @"SELECT COUNT(1) FROM HR_Base_User
                    WHERE ACCOUNT = ? AND (IsAdmin = 1 OR IsAdmin = 2 OR IsAdmin = 3 
                    OR Built_in = 1 OR FUserID <= 16394)";
            return DbUtils.GetInt32Value(
                DbUtils.RunScalarCommand(sql, DbUtils.MakeNVarCharInParam("@Account", account, 50))) > 0;
        }
        /// <summary>
        /// True when a row with this account exists and has no linked employee; an unknown account
        /// also gives false.
        /// </summary>
        public static bool CheckAccountRelateEmp(string account)
        {
            if (account == null)
            {
                throw new ArgumentNullException("account");
            }
            string sql = "SELECT COUNT(1) FROM HR_Base_User WHERE Account=? AND FEmpID IS NULL";
            return DbUtils.GetInt32Value(
                DbUtils.RunScalarCommand(sql, DbUtils.MakeNVarCharInParam("@Account", account, 50))) > 0;
        }

        /// <param name="account"></param>
        public static bool NewEmpCheckUser(string account)
        {
            // Opposite filter to CheckAccountRelateEmp: true when the account is already linked to
            // an employee.
            if (account == null)
                throw new ArgumentNullException("account");
            string sql = @"SELECT Count(1) FROM hr_base_user 
                            where account=? and fempid is not null";
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, DbUtils.MakeNVarCharInParam("@Account", account, 50))) > 0;
        }

        /// <summary>
        /// Reads a list of table and column pairs from t_base_objectinused and checks each table
        /// for a row whose column equals this user's K3UserID. It stops at the first hit and
        /// returns true; an empty list gives false.
        /// </summary>
        public static bool IsExistBusinessDataByUser(Guid userId)
        {
            bool isExistBusinessData = false;

            User objUser = User.GetUser(userId);
            int userID = objUser.K3UserID;

            DataTable dt;
            string strSql = @"SELECT FTable,FColumn,FDescription FROM t_base_objectinused 
                       WHERE FObjectType=-1 AND FItemClassID=0";

            DbUtils.RunSelectCommand(strSql, out dt);

            foreach (DataRow dr in dt.Rows)
            {
                // Table and column names come from the list rows and are spliced into the
                // statement text; only the user ID is passed as a parameter. Reassigning dt here
                // does not disturb the loop, because foreach already holds the Rows collection of
                // the first table.
                strSql = "select 1 from " + dr["FTable"] + " where " + dr["FColumn"] + "=?";
                DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeInt32InParam("", userID));
                if (dt.Rows.Count > 0)
                {
                    isExistBusinessData = true;
                    break;
                }
            }
            return isExistBusinessData;
        }

        /// <summary>
        /// Same probe as IsExistBusinessDataByUser, over a narrower list: FSystemType 1, with the
        /// one FORDER value in the query left out. CheckEmployeeBreakLink uses this variant.
        /// </summary>
        public static bool IsExistBusinessDataByUserInHR(Guid userId)
        {
            bool isExistBusinessData = false;

            User objUser = User.GetUser(userId);
            int userID = objUser.K3UserID;

            DataTable dt;
            string strSql = @"SELECT FTable,FColumn,FDescription FROM t_base_objectinused 
                    WHERE FObjectType=-1 AND FItemClassID=0 AND FSystemType=1 AND FORDER <> 2029";
            DbUtils.RunSelectCommand(strSql, out dt);

            foreach (DataRow dr in dt.Rows)
            {
                strSql = "select 1 from " + dr["FTable"] + " where " + dr["FColumn"] + "=?";
                DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeInt32InParam("", userID));
                if (dt.Rows.Count > 0)
                {
                    isExistBusinessData = true;
                    break;
                }
            }
            return isExistBusinessData;
        }

        /// <summary>
        /// Runs against the database behind strConnection and returns Account, Description and
        /// FOpenPwd for rows whose IsAdmin is 2.
        /// </summary>
        public static DataTable GetIntegrationUserInfo(string strConnection)
        {
            DataTable dt;
            
            DbUtils.RunSelectCommand("select Account,Description,FOpenPwd from HRMS_Users where IsAdmin='2'"
                , strConnection, out dt, null);
            return dt;
        }

        /// <summary>
        /// Returns the listed users that have no linked employee, ordered by account. An empty
        /// array throws, and a null array throws NullReferenceException at the Length check.
        /// Because the filter keeps only rows where FEmpID is null, the left join finds no
        /// employee, so the employee columns come back null.
        /// </summary>
        public static DataTable GetAssociateEmployeeList(string[] uids)
        {
            DataTable dt;

            StringBuilder sb = new StringBuilder();
            if (uids.Length == 0)
            {
                throw new Exception("uids does not allow null");
            }
            foreach (string id in uids)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                // new Guid throws FormatException for text that is not a Guid. The parsed value is
                // written back in its standard form inside quotes, so two IDs become 'id1','id2'
                // for the IN list.
                sb.Append(string.Format("'{0}'", new Guid(id)));
            }
            string sql_Select =
                @"SELECT A.id as userid,A.account as UserAccount,b.name as EmpName,b.em_id as OldEmpID,b.name as OldEmpName,b.em_id as EmpID,b.code as EmpCode from hrms_users A
                                        left join hm_employees B on A.fempid = b.em_id
                                        where a.id in ({0}) and A.FEmpID is null order by A.account";
            DbUtils.RunSelectCommand(string.Format(sql_Select, sb.ToString()), out dt);
                        
            return dt;
        }
        
        /// <summary>
        /// Writes FEmpID directly, with no checks or logging. Guid.Empty as the employee becomes
        /// SQL null, which unlinks the user; an empty user ID throws.
        /// </summary>
        private static void SaveAssociateEmp(Guid userid, Guid empId)
        {
            if (userid == Guid.Empty)
            {
                throw new Exception("userid does not allow null");
            }
            string sEmpId = "";
            if (empId == Guid.Empty)
            {
                sEmpId = "null";
            }
            else
            {
                sEmpId = string.Format("'{0}'", empId.ToString());
            }

            string sql_Update =
                @"update hrms_users set FEmpID = {0} where hrms_users.id = '{1}'";
            DbUtils.RunCommand(string.Format(sql_Update, sEmpId, userid.ToString()));
        }

        /// <summary>
        /// Order matters: CheckEmployeeBreakLink runs first and throws if unlinking from oldEmpID
        /// is blocked, so nothing is written in that case. On success it also returns the new
        /// employee's name for the log. The log, when islog is true, names the new employee for a
        /// link and oldEmpName for an unlink.
        /// </summary>
        public static void SaveAssociateEmp(Guid userid, Guid newEmpID, Guid oldEmpID, string oldEmpName,string account,bool islog)
        {
            string empname;
            CheckEmployeeBreakLink(userid, oldEmpID, newEmpID, oldEmpName, account, out empname);
            SaveAssociateEmp(userid, newEmpID);

            if (islog)
            {

                LogApp logApp;
                if ((newEmpID != Guid.Empty))
                {
                    logApp = new LogApp(LogType.Permission);
                    logApp.UserAccount = HttpContext.Current.User.Identity.Name;
                    logApp.Source = HRResource.GetResource("用户管理-关联设置", "009004026780");
                    logApp.Message = string.Format(HRResource.GetResource("用户关联设置。用户名：{0}；职员姓名：{1}。", "009004026796"), account, empname);
                    logApp.MessageType = EventLogEntryType.Information;
                    logApp.WriteEventLog();
                }
                else
                {
                    logApp = new LogApp(LogType.Permission);
                    logApp.UserAccount = HttpContext.Current.User.Identity.Name;
                    logApp.Source = HRResource.GetResource("用户管理-关联设置", "009004026780");
                    logApp.Message = string.Format(HRResource.GetResource("用户取消关联。用户名：{0}；职员姓名：{1}。", "009004026797"), account, oldEmpName);
                    logApp.MessageType = EventLogEntryType.Information;
                    logApp.WriteEventLog();
                }
            }
        }

        /// <param name="userID"></param>
        /// <param name="empID"></param>
        public static void ExchangeAssociateEmp(Guid userID, Guid empID, string account)
        {
            // Unlinks every user currently linked to the employee, then links the given user,
            // writing one combined log entry at the end. Each SaveAssociateEmp call writes
            // immediately, so if a later check throws, the links already removed stay removed and
            // no log is written.
            Employee emp = new Employee(empID);
            User[] users = emp.Users;
            StringBuilder sb = new System.Text.StringBuilder();
            if (users != null)
            {
                foreach (User u in users)
                {
                    User.SaveAssociateEmp(u.ID, Guid.Empty, empID, emp.Name, u.Account, false);
                    sb.AppendLine(string.Format(HRResource.GetResource("用户取消关联。用户名：{0}；职员姓名：{1}。", "009004026797"), u.Account, emp.Name));
                }
            }
            User.SaveAssociateEmp(userID, empID, Guid.Empty, "", account, false);
            sb.AppendLine(string.Format(HRResource.GetResource("用户关联设置。用户名：{0}；职员姓名：{1}。","009004026796"), account, emp.Name) );
            LogApp logApp = new LogApp(LogType.Permission);
            logApp.UserAccount = HttpContext.Current.User.Identity.Name;
            logApp.Source = HRResource.GetResource("用户管理-关联设置","009004026780");
            logApp.Message = sb.ToString();
            logApp.MessageType = EventLogEntryType.Information;
            logApp.WriteEventLog();
        }

        /// <param name="userid"></param>
        /// <param name="oldEmpID"></param>
        /// <param name="newEmpID"></param>
        /// <param name="oldEmpName"></param>
        /// <param name="account"></param>
        /// <param name="empName"></param>
        public static void CheckEmployeeBreakLink(Guid userid, Guid oldEmpID, Guid newEmpID, string oldEmpName, string account, out string empName)
        {
            // Decides whether a user may leave oldEmpID. It throws with a localized message when
            // it may not, and otherwise returns the new employee's name through empName. When
            // oldEmpID is empty no check is made, and when newEmpID is empty empName stays an
            // empty string.
            string returnvalue = "";
            empName = "";
            string type = "";
            try
            {
                if (oldEmpID != Guid.Empty)
                {
                    // The value -2 takes priority: if the user has HR business data, the
                    // employee's own state is not asked for.
                    if (User.IsExistBusinessDataByUserInHR(userid))
                        type = "-2";
                    else
                        type = Employee.IsEmployeeUsed(oldEmpID, true);
                }
                if (newEmpID != Guid.Empty)
                {
                    Employee Emp = new Employee(newEmpID);
                    empName = Emp.Name;
                }
            }
            catch (Exception ex)
            {
                // Any failure during the checks is rethrown as a plain Exception that keeps only
                // the message.
                throw new Exception(ex.Message);
            }
            // Maps the state code to a localized phrase. 1 to 9 cover states such as resignation,
            // dismissal, transfer, retirement, secondment and a job-level workflow; -1 and -2
            // cover existing business data. An empty or unlisted code leaves the phrase empty, and
            // the link change is allowed.
            switch (type)
            {
                case "1":
                    returnvalue = HRResource.GetResource("处于辞职", "009004026785"); break;
                case "2":
                    returnvalue = HRResource.GetResource("处于辞退", "009004026786"); break;
                case "3":
                    returnvalue = HRResource.GetResource("处于在职转不在职", "009004026787"); break;
                case "4":
                    returnvalue = HRResource.GetResource("处于异动", "009004026788"); break;
                case "5":
                    returnvalue = HRResource.GetResource("处于离退休", "009004026789"); break;
                case "6":
                    returnvalue = HRResource.GetResource("处于借调调回", "009004026790"); break;
                case "7":
                    returnvalue = HRResource.GetResource("处于借调调出", "009004026791"); break;
                case "8":
                    returnvalue = HRResource.GetResource("处理在职级变动工作流", "009004026792"); break;
                case "9":
                    returnvalue = HRResource.GetResource("在职转不在职", "009004026800"); break;
                case "-1":
                    returnvalue = HRResource.GetResource("发生业务数据", "009004026793"); break;
                case "-2":
                    returnvalue = HRResource.GetResource("发生业务数据", "009004026793"); break;
            }
            if (returnvalue.Length > 0)
            {
                // For -2 the inner message names the user, while every other code names the old
                // employee. Both are wrapped in the same outer text that forbids changing the
                // link.
                if (type == "-2")
                    throw new Exception(string.Format(HRResource.GetResource("[{0}]用户已与职员[{1}]关联，{2}，不可以改变关联关系", "009004026794")
                        , account, oldEmpName, string.Format(HRResource.GetResource("用户[{0}]{1}", "009004026801")
                        , account, returnvalue)));
                else
                    throw new Exception(
                        string.Format(HRResource.GetResource("[{0}]用户已与职员[{1}]关联，{2}，不可以改变关联关系", "009004026794"), account, oldEmpName
                        , string.Format(HRResource.GetResource("职员[{0}]{1}", "009004026795"), oldEmpName, returnvalue)));
            }
        }

        #region

        /// <param name="newpassword"></param>

        public void SetPassword(string newpassword)
        {
            // Stores the hash in PasswordHashValue and an encoded copy through
            // UserRule.SetK3Password, then writes the log entry. When the user has a password
            // period, it also restarts the period from now. Fields such as m_passwordEditDate are
            // not updated.
            UserRule ur = new UserRule();
            ur.SetPassword(m_id, Security.Cryptography.GetHashValue(newpassword));
            ur.SetK3Password(m_id, SystemFrameworks.SystemManager.LoginLib.Encode(newpassword));
            if (m_isUsePeriod == 1)
            {
                int frequencyValue = m_frequencyValue;
                DateTime dtPostEditTime = DateTime.Now;
                DateTime dtPostDeadTime = new DateTime();
                // Frequency 1 counts days, 2 months, 3 quarters (three months each) and 4 years;
                // with frequency 3 and value 2 the new dead date is six months from now. Any other
                // frequency leaves the dead date at DateTime's default value.
                switch (m_frequency)
                {
                    case 1: dtPostDeadTime = dtPostEditTime.AddDays(frequencyValue); break;
                    case 2: dtPostDeadTime = dtPostEditTime.AddMonths(frequencyValue); break;
                    case 3: dtPostDeadTime = dtPostEditTime.AddMonths(frequencyValue * 3); break;
                    case 4: dtPostDeadTime = dtPostEditTime.AddYears(frequencyValue); break;
                }
                // The five-argument SetFrequency passes isAllowLogin as true, so a password change
                // also sets FisAllowLoginExpired in the database.
                this.SetFrequency(1, m_frequency, frequencyValue, dtPostEditTime, dtPostDeadTime);
            }
            LogProxy.Info("HRC00076", string.Format(
                                                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户密码修改：{0}", "009019054807")
                                                    , this.Account));
        }
        /// <param name="newpassword"></param>

        public void SetK3Password(string newpassword)
        {
            // Updates only the encoded copy; unlike SetPassword, it leaves PasswordHashValue and
            // the expiry dates untouched and writes no log entry.
            UserRule ur = new UserRule();
            ur.SetK3Password(m_id, SystemFrameworks.SystemManager.LoginLib.Encode(newpassword));
        }

        /// <param name="newMobileQueryPwd"></param>
        public void SetMobileQueryPassword(string newMobileQueryPwd)
        {
            // Stores only the hash. GetUser(mobile, pwd) and IsCurrentMobileQueryPassword hash
            // their input the same way to compare.
            byte[] hashValue = Cryptography.GetHashValue(newMobileQueryPwd);
            string sql = @"
				Update Hrms_Users
						SET MobileQueryPassword  = ?
							WHERE ID = ?
						";
            DbUtils.RunCommand(sql, DbUtils.MakeBinaryInParam("@MobileQueryPassword ", hashValue), DbUtils.MakeGuidInParam("@ID", m_id));
        }

        /// <param name="mobileLoginPwd"></param>
        public void SetMobileLoginPassword(string mobileLoginPwd)
        {
            // Login compares with this hash when EntryType is not 0. After a successful login with
            // EntryType MobilePwd, Login replaces it with a new six-digit value.
            byte[] hashValue = Cryptography.GetHashValue(mobileLoginPwd); 
               string sql = @"
				Update Hrms_Users
						SET MobileLoginPassword  = ?
                            WHERE ID = ?
                        ";
            DbUtils.RunCommand(sql, DbUtils.MakeBinaryInParam("@MobileLoginPassword ", hashValue), DbUtils.MakeGuidInParam("@ID", m_id));
        }


        /// <returns></returns>
        public byte[] GetPasswordHashValue()
        {
            // Returns the array loaded at construction, not a fresh read; the caller receives the
            // same array object the user holds.
            return m_passwordHashBytes;
        }

        #endregion
        /// <summary>
        /// Returns FUserID from t_user, as text, for the account's non-deleted user, or an empty
        /// string when nothing matches. The WHERE on hu.Account means rows without a matching user
        /// are dropped despite the left join.
        /// </summary>
        public static string GetSalarySysCount(string userCount)
        {
            DataTable dt;
            string result = "";
            string sql = @"SELECT tu.FUserID from t_user tu
						LEFT JOIN hrms_users hu ON tu.FName=hu.Account AND hu.Deleted=0
						WHERE  hu.Account=?";
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("", userCount, 50));
            if (dt.Rows.Count > 0)
                result = dt.Rows[0]["FUserID"].ToString();
            return result;


        }


        /// <summary>
        /// The conditions on pe.IsPrimary and he.Status in the WHERE clause drop rows where those
        /// joins found nothing, so only accounts with an employee of Status 1 and a primary
        /// position appear.
        /// </summary>
        public static DataTable GetPosUnitInfobyAccount(string account)
        {
            DataTable dt;
            string sql = @"SELECT hu.Account,he.Name as EmployeeName, 
						ou.Name as UnitName,op.Name as PositionName
						FROM HRMS_USERS hu
						LEFT JOIN HM_Employees he ON he.EM_ID=hu.FEmpID
						LEFT JOIN ORG_Position_Employee pe ON pe.EMID=he.EM_ID
						LEFT JOIN ORG_Position op ON pe.PositionID=op.ID
						LEFT JOIN ORG_Unit ou ON op.UnitID=ou.ID
						WHERE hu.Account=?
						AND pe.IsPrimary=1 AND he.Status=1
						";
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeVarCharInParam("", account, 50));
            return dt;
        }
        #region

        /// <summary>
        /// Built anew on each read from this user.
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.PersonalFolder PersonalFolder
        {
            get
            {
                return Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.PersonalFolder.GetPersonalFolder(this);
            }
        }

        /// <summary>
        /// Built anew on each read; nothing is cached.
        /// </summary>
        public DocumentFolder DocumentFolder
        {
            get
            {
                return new DocumentFolder(this);
            }
        }


        /// <summary>
        /// Runs the Owner query once. With an employee named EmpName and account acct the result is
        /// EmpName(acct); without an employee it is just acct.
        /// </summary>
        public string MessageSenderName
        {
            get
            {
                Employee emp = this.Owner;
                if (emp == null)
                {
                    return this.Account;
                }
                else
                {
                    return emp.Name + "(" + this.Account + ")";
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Hashes the password and creates the row through UserRule. The creation is logged before
        /// the result is checked, so the log entry appears even when UserRule returns Guid.Empty
        /// and this method returns null. Otherwise the new user is reloaded through GetUser(Guid).
        /// </summary>
        public static User CreateUser(string account, string password)
        {
            UserRule ur = new UserRule();
            Guid userId = ur.CreateUser(account, SystemFrameworks.Security.Cryptography.GetHashValue(password));
            LogProxy.Info("HRC00076", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增用户：{0}", "009004054860"), account));
            if (Equals(userId, Guid.Empty))
                return null;
            return GetUser(userId);
        }

        /// <summary>
        /// Same steps and results as the two-argument CreateUser.
        /// </summary>
        public static User CreateUser(string account, string password, string employeename)
        {
            Guid userId;
            UserRule ur = new UserRule();
            userId = ur.CreateUser(account, Security.Cryptography.GetHashValue(password));
            LogProxy.Info("HRC00076", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增用户：{0}", "009004054860"), account));
            if (Equals(userId, Guid.Empty))
                return null;
            return GetUser(userId);
        }

        /// <summary>
        /// Also passes a display name and the user type as int. It returns nothing, so a caller
        /// that needs the new user must look it up by account.
        /// </summary>
        public static void CreateUser(string account, string password, string userName, UserTypeEnum userType)
        {
            UserRule ur = new UserRule();
            ur.CreateUser(account, Security.Cryptography.GetHashValue(password), userName, (int)userType);
            LogProxy.Info("HRC00076", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增用户：{0}", "009004054860"), account));
        }

        /// <summary>
        /// Same as the previous overload with a description added.
        /// </summary>
        public static void CreateUser(string account, string password, string userName, string desp, UserTypeEnum userType)
        {
            UserRule ur = new UserRule();
            ur.CreateUser(account, Security.Cryptography.GetHashValue(password), userName, desp, (int)userType);
            LogProxy.Info("HRC00076", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增用户：{0}", "009004054860"), account));
        }

        /// <returns></returns>
        public static UserCollection GetUserList()
        {
            // Lists every user ordered by account, deleted ones included, and selects fewer
            // columns than the constructor reads. UserCollection receives the raw table.
            string sql = @"
					SELECT ID,FUserID,FSID, Account, Deleted, NTAccount, FLoginMustEditPWD,FLockTime,PasswordHashValue, 
							LastLoginDateTime, Built_In, SysUser, Description,FsafeMode,FisAllowLoginExpired
								FROM HRMS_Users
										Order By Account
						";
            DataTable dt;

            DbInfo db = new DbInfo();
            db.RunSelectCommand(sql, out dt);
            return new UserCollection(dt);
        }

        /// <summary>
        /// Removes the user through UserRule.DropUser. Delete, by contrast, removes the HRMS_Users
        /// row directly, though both write the same log message.
        /// </summary>
        public void Drop()
        {
            UserRule ur = new UserRule();
            ur.DropUser(m_id);

            LogProxy.Info("HRC00076", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除用户：{0}", "009004054864"), Account));
        }

        /// <summary>
        /// Deletes only the HRMS_Users row with this ID, then logs using the account still held in
        /// memory.
        /// </summary>
        public void Delete()
        {
            string sql = "DELETE FROM HRMS_USERS WHERE ID=?";
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", m_id));
            LogProxy.Info("HRC00076", string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除用户：{0}", "009004054864"), Account));

        }

        /// <summary>
        /// Appends the caller's condition text in parentheses after the Deleted = 0 filter. For
        /// example, Account like 'a%' gives WHERE (Deleted = 0) AND (Account like 'a%') ORDER BY
        /// Account. The condition is raw SQL, so its column names must match HRMS_Users.
        /// </summary>
        public static UserCollection Select(string conditionstring)
        {
            DbInfo dbinfo = new DbInfo();
            string sqlSelect =
            @"
					SELECT ID, Account, Deleted, NTAccount, PasswordHashValue,FLoginMustEditPWD,FLockTime, 
							LastLoginDateTime, [built_in] AS Built_In, SysUser, Description,FsafeMode
						FROM HRMS_Users WHERE (Deleted = 0) 
						";
            sqlSelect += " AND (" + conditionstring + ") ORDER BY Account";
            DataTable dt;
            dbinfo.RunSelectCommand(sqlSelect, out dt);
            return new UserCollection(dt);
        }

        /// <summary>
        /// Same as the one-argument Select, but the ORDER BY text also comes from the caller, so
        /// sortsql must be a valid order list.
        /// </summary>
        public static UserCollection Select(string conditionstring, string sortsql)
        {

            string sqlSelect =
            @"
					SELECT ID, Account, Deleted, NTAccount, PasswordHashValue,FLoginMustEditPWD,FLockTime, 
							LastLoginDateTime, [built_in] AS Built_In, SysUser, Description,FSafeMode
						FROM HRMS_Users WHERE (Deleted = 0) 
						";
            sqlSelect += " AND (" + conditionstring + ") ";
            sqlSelect += " ORDER BY " + sortsql;
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(sqlSelect, out dt);
            return new UserCollection(dt);
        }

        #endregion



        #region

        /// <param name="frameworkID"></param>
        /// <returns></returns>
        public string[] GetUserRanges(Guid frameworkID)
        {
            // Builds the organization codes this user may see. An administrator gets the business
            // group code, an admin account its unit code, and an ordinary user the codes reached
            // through their own positions. Returns null when an ordinary user has no employee or
            // no positions.
            string[] aryRange = new String[1];
            // The account is lowered before comparing, so Administrator in any case takes this
            // branch. If there is no business group, the result is an empty array.
            if (this.Account.ToLower() == "administrator")
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit orgU = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetBusinessGroup();
                if (orgU == null)
                {
                    aryRange = new String[0];
                }
                else
                {
                    aryRange[0] = orgU.Code;
                }
            }            
            else if (SysManager.IsAdmin(this.Account))
            {
                // One-element array holding whatever SysManager.GetUnitCode returns, which may be
                // null.
                aryRange[0] = SysManager.GetUnitCode(this.Account);
                return aryRange;
            }
            else if(UserType !=  UserTypeEnum.CCUser)
            {
                // Builds an OR filter over the IDs of the user's own positions. Positions P1 and
                // P2 give AND (B.ID='P1' OR B.ID='P2' , which the ) appended to the query closes.
                string strWhere = "";
                Employee owner = this.Owner;
                if (owner == null)
                {
                    return null;
                }
                DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetSelfPositions(owner.ID);
				if(dt.Rows.Count <= 0)
				{
					return null;
				}

                foreach (DataRow dr in dt.Rows)
                {
                    if (strWhere == "")
                    {
                        strWhere = "AND (B.ID='" + dr["ID"].ToString() + "' ";
                    }
                    else
                    {
                        strWhere = strWhere + "OR B.ID='" + dr["ID"].ToString() + "' ";
                    }
                }

                // Lists only units that belong to the framework with the fixed ID in the query and
                // have statusid 1; one row is returned per matching position.
                string sql = @"SELECT A.Code, f.CompanyID,B.UnitID FROM ORG_Unit A INNER JOIN ORG_Position B ON B.UnitID = A.ID LEFT OUTER JOIN ORG_Department f ON f.UnitID = A.ID WHERE (A.FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}') AND A.statusid=1 " + strWhere + ")";
                dt = new System.Data.DataTable();
                Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out dt);
                aryRange = new String[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    System.Data.DataRow dr = dt.Rows[i];
                    // A DBNull CompanyID turns into an empty string, so such a unit contributes
                    // its own code. A unit with a company contributes the company's code, and
                    // several units of one company therefore repeat that code.
                    if (dr["CompanyID"].ToString() != null && dr["CompanyID"].ToString() != string.Empty)
                    {
                        Guid CompanyID = new Guid(dr["CompanyID"].ToString());
                        aryRange[i] = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(CompanyID).Code;
                    }
                    else
                    {
                        aryRange[i] = dr["Code"].ToString();
                    }

                }
            }
            // A CCUser who is neither administrator nor admin reaches here with the initial
            // one-element array, whose element is null.
            return aryRange;
        }
        /// <summary>
        /// Joins the non-empty codes with commas and skips null and empty entries, so [A, empty,
        /// null, B] gives A,B. A null range array gives an empty string.
        /// </summary>
        public string GetUserStringRanges(Guid frameworkID)
        {
            string[] ranges = GetUserRanges(frameworkID);
            string result = string.Empty;
            if (ranges == null)
                return result;
            foreach (string item in ranges)
            {
                if (item == string.Empty || item == null)
                    continue;
                if (result == string.Empty)
                    result = item;
                else
                    result += "," + item;
            }
            return result;
        }

        #endregion
        /// <returns></returns>
        public override string ToString()
        {
            return m_account;
        }


        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <param name="clientinfo"></param>
        /// <param name="acctName"></param>
        /// <param name="k3connect"></param>
        /// <param name="languageType"></param>
        /// <returns></returns>
        public static string Login(string account, string password, string clientinfo, string acctName, string k3connect, string languageType)
		{
            // Returns an empty string on success and a localized error message otherwise. It runs
            // in three stages: a password check, an account-state check that runs only if the
            // password passed, and a final success or failure log entry. The account-state check
            // covers stop state, employee link and user type.
            string sql;
            string result = "";
            byte[] hashValue;
            User user = null;

            // The login type comes from a stored procedure. For LoginRightsType.K3PassWord,
            // CheckActiveCard verifies the password and returns an error text or an empty string.
            // The user object stays null on this path, so the auto-unlock and success clean-up
            // below are skipped.
            if (GetLoginType(account) == (int)LoginRightsType.K3PassWord)
            {
                result = SystemFrameworks.SystemManager.LoginLib.CheckActiveCard(k3connect, account, password, acctName, languageType);

                if (result != "")
                {
                    LogApp logApp = new LogApp(LogType.System);
                    logApp.UserAccount = account;
                    logApp.Source = HRResource.GetResource("登录","009004026763");
                    logApp.Message = HRResource.GetResource("登陆密码错误！","009004026776");
                    logApp.MessageType = EventLogEntryType.FailureAudit;
                    logApp.WriteEventLog();
                }
            }
            else
            {
                // The hash is taken once and compared with PasswordHashValue or
                // MobileLoginPassword, depending on EntryType, inside a count query.
                hashValue = SystemFrameworks.Security.Cryptography.GetHashValue(password);

                user = User.GetUser(account);
                if (null == user)
                {
                    result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("登录用户不存在","009004026769");
                }
                else
                {
                    if ((int)user.EntryType == 0)
                    {
                        sql = "SELECT count(*) FROM HRMS_Users WHERE (Account = ?) AND PasswordHashValue= ?";
                    }
                    else
                    {                        
                        sql = "SELECT count(*) FROM HRMS_Users WHERE (Account = ?) AND MobileLoginPassword= ?";
                    }
                    
                    object obj = DbUtils.RunScalarCommand(sql,
                        DbUtils.MakeNVarCharInParam("Account", account, 50),
                        DbUtils.MakeBinaryInParam("password", hashValue));

                    int num;
                    num = DbUtils.GetInt32Value(obj);
                    if (num == 0)
                    {
                        if ((int)user.EntryType == 0)
                        {
                            result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("密码有误","009004026772");
                        }
                        else
                        {
                            result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("手机登录密码有误","009004026774");
                        }

                        // Failure counting runs only for users whose IsStop is 0. A user who is
                        // already stopped gets only the password message, because the stop-state
                        // check below runs only after a correct password.
                        if (user.IsStop == 0)
                        {
                            LogApp logApp = new LogApp(LogType.System);
                            logApp.UserAccount = account;
                            logApp.Source = HRResource.GetResource("登录","009004026763");
                            logApp.Message = HRResource.GetResource("登陆密码错误！","009004026776");
                            logApp.MessageType = EventLogEntryType.FailureAudit;
                            logApp.WriteEventLog();

                            // Auto-lock applies only when UserType is 0. Once CheckLoginFailure
                            // reports enough recent failures, the account is stopped as Auto,
                            // which stamps FLockTime, and the counted failure entries are deleted
                            // so the count starts again after an unlock.
                            if ((int)user.UserType == 0)
                            {
                                if (user.CheckLoginFailure())
                                {
                                    user.setAccountStop(UserState.Auto);
                                    user.clearAccountLogFailInfo();
                                }
                            }
                        }
                    }
                }

            }
            // Reached only when the password passed. The query joins the employee only if its
            // Status is 1, and the position only if it is not deleted, so either can come back as
            // DBNull.
            if (result == "")
            {

                sql = @"SELECT A.IsAdmin,A.Account,A.IsStop,B.Name,D.Name As Pname 
								FROM HRMS_Users A
								Left Join HM_Employees B On A.FEmpID=B.EM_ID And B.Status =1
								Left Join ORG_Position_Employee C On B.EM_ID=C.EmID 
								Left Join ORG_Position D On C.PositionID = D.ID And D.Isdelete=0
								WHERE (A.Account = ?)";

                DataTable dt;

                DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("Account", account, 50));
                if (dt.Rows.Count <= 0)
                {
                    result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("登录用户不存在","009004026769");
                }
                else
                {
                    int isstop = DbUtils.GetInt32Value(dt.Rows[0]["IsStop"],0);
                    // An Auto lock may lift itself here: CheckUnlockAutomatism can reset isstop to
                    // 0 through the ref parameter, and the checks below then continue as for a
                    // normal account.
                    if (isstop == (int)UserState.Auto)
                    {
                        if (null != user)
                            user.CheckUnlockAutomatism(ref isstop);
                    }
                    // IsStop 2 gets the import-stop message and 3 the too-many-failures message;
                    // any other nonzero value is treated as a lock set by an administrator.
                    if (isstop != 0)
                    {
                        if (isstop == 2)
                            result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("该用户现在为“导入停用”状态，请联系系统管理员改为“正常使用”状态。","009004026737");
                        else if (isstop == 3)
                            result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("您输入登录密码错误超过系统允许的次数，登录用户被系统锁定！请联系系统管理员处理！","009004026777");
                        else
                            result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("登录用户被系统管理员锁定，请联系系统管理员处理！","009004026778");
                    }
                    else
                    {
                        // An ordinary user with IsAdmin 0 needs an active employee and a position;
                        // only the first joined row is examined. A CCUser is refused here, and any
                        // other user type passes without these checks.
                        int nIsAdmin = DbUtils.GetInt32Value(dt.Rows[0]["IsAdmin"]);
                        if (nIsAdmin == 0)
                        {
                            if (dt.Rows[0]["Name"] == DBNull.Value)
                            {
                                result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前登录用户对应的员工不是在职职员","009004026770");
                            }
                            else if (dt.Rows[0]["Pname"] == DBNull.Value)
                            {
                                result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前登录用户对应的员工没有任何职位","009004026771");
                            }
                        }
                        else if (nIsAdmin == (int)UserTypeEnum.CCUser)
                        {
                            result = Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前登录用户是集团查询帐户，暂时不支持从主界面登录","009004026775");
                        }
                    }
                }
            }

            // Every attempt ends with one log entry that carries clientinfo: Information on
            // success and Error on failure.
            LogApp logApp1 = new LogApp(LogType.System);
            logApp1.UserAccount = account;
            logApp1.Source = Kingdee.ERP.HRMS.Common.HRResource.GetResource("登录","009004026763");
            if (result == "")
            {
                logApp1.Message = Kingdee.ERP.HRMS.Common.HRResource.GetResource("登录成功：","009004026767") + clientinfo;
                logApp1.MessageType = EventLogEntryType.Information;
                logApp1.WriteEventLog();

                // After success the stored failure entries are cleared. For EntryType MobilePwd
                // the mobile login password is replaced by a new six-digit value, so it can be
                // used for one login only.
                if (null != user)
                {
                    user.clearAccountLogFailInfo();

                    if (user.EntryType == EntryTypeEnum.MobilePwd)
                    {
                        string newMobilePwd = User.GenerateRandomPassword("0123456789", 6);
                        user.SetMobileLoginPassword(newMobilePwd);
                    }
                }
            }
            else
            {
                logApp1.Message = Kingdee.ERP.HRMS.Common.HRResource.GetResource("登录失败：","009004026764") + clientinfo;
                logApp1.MessageType = EventLogEntryType.Error;
                logApp1.WriteEventLog();
            }

            return result;
		}


		/// <summary>
		/// Hashes by ID alone, matching Equals, so two instances loaded for the same user collide
		/// in hashed collections as they should.
		/// </summary>
		public override int GetHashCode()
		{
			return m_id.GetHashCode();
		}
		/// <summary>
		/// Two users are equal when their IDs match, whatever their other fields hold; anything
		/// that is not a User is unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			User item=obj as User;
			if(item!=null && item.m_id==m_id)
				return true;
			return false;
		}

		/// <param name="item1"></param>
		/// <param name="item2"></param>
		/// <returns></returns>
		public static bool operator ==(User item1,User item2)
		{
			// Casting to object makes x == null a reference check. Writing item1 == null directly
			// would call this operator again and recurse without end. Two nulls are equal, one
			// null is not, and otherwise the IDs decide.
			object x=item1;
			object y=item2;
			if(x==null && y==null)
				return true;
			if(x==null)
				return false;
			if(y==null)
				return false;
			if(item1.m_id==item2.m_id)
				return true;
			return false;
		}
		/// <param name="item1"></param>
		/// <param name="item2"></param>
		/// <returns></returns>
		public static bool operator !=(User item1,User item2)
		{
			// Exact negation of operator ==, with the same object casts to avoid recursion.
			object x=item1;
			object y=item2;
			if(x==null && y==null)
				return false;
			if(x==null)
				return true;
			if(y==null)
				return true;
			if(item1.m_id==item2.m_id)
				return false;
			return true;
		}


        #region
        /// <returns></returns>
        public static string[] GetPayUsers()
        {
            // Formats each t_User row with FUserID at or above the bound in the query as id~name,
            // so ID 16400 with name Payroll gives 16400~Payroll. An empty table gives an empty
            // array.
            string sql = @"
				select FUserID,FName  FROM t_User 
					WHERE (FUserID >= 16384) 
				";
            DbInfo dbinfo = new DbInfo();
            DataTable dt = new DataTable();
            dbinfo.RunSelectCommand(sql, out dt);
            int count = dt.Rows.Count;
            string[] result = new string[count];

            for (int i = 0; i < count; i++)
            {
                result[i] = dt.Rows[i][0].ToString() + "~" + dt.Rows[i][1].ToString();
            }
            return result;
        }

        /// <returns></returns>
        public int GetLinkedPayUserID()
        {
            // Returns the PayUserID linked to this user, or 0 when the scalar is null or cannot be
            // read as an int.
            string sql = @"
				select PayUserID  FROM HRMS_Users 
					WHERE ID = ?
				";
            DbInfo dbinfo = new DbInfo();
            object payUserId = dbinfo.RunScalarCommand(sql, DbUtils.MakeGuidInParam("payuserid",this.ID));
            return DbUtils.GetInt32Value(payUserId, 0);
        }


        public string GetLinkedPayUserName()
        {
            // Resolves the linked pay user's FName through a join. Null comes back when the join
            // finds no row, including when no pay user is linked.
            string sql = @"
				select FName  FROM HRMS_Users a join t_User b on a.payuserid=b.FUserID
					WHERE ID = ?
				";
            DbInfo dbinfo = new DbInfo();
            object payUserName = dbinfo.RunScalarCommand(sql, DbUtils.MakeGuidInParam("payuserid", this.ID));
            if (payUserName != null)
                return payUserName.ToString();
            else
                return null;
        }

        #endregion


        /// <returns></returns>
        public DataTable GetRights()
        {
            // Picks one of two fixed right groups. The administrator group applies only when the
            // account is exactly Administrator or its full-width form; unlike GetUserRanges, the
            // comparison is case-sensitive. The returned rows carry the permission name, type and
            // ID, with pCode, uCode and uID always null.
            Guid rightGroudid ;
            String account = this.Account;
            if (account == "Administrator" || account == "ａｄｍｉｎｉｓｔｒａｔｏｒ")
            {
                rightGroudid = new Guid("{B17AE4A3-132E-440D-AB57-24104CBB6615}");
            }
            else
            {
                rightGroudid = new Guid("{371B2B86-53DE-41CA-B4AE-36D976EADDFC}");
            }
              string sqlSelect =
              @"
				Select  'pCode'=null,A.Name as rName,'uCode'=null,A.RightType as Type,'uID'=null,A.ID AS RightID From HRMS_Permissions A 
					Inner Join HRMS_RightGroup_Right B On A.ID=B.RightID Where B.GroupID=?
				";
            DbInfo dbinfo = new DbInfo();
            DataTable dt;
            dbinfo.RunSelectCommand(sqlSelect, out dt, DbUtils.MakeGuidInParam("rightGroudid", rightGroudid));
            return dt;
        }

        /// <summary>
        /// SSO User Name
        /// </summary>
        public string SSOUserName
        {
            get
            {
                SSOUserInfo ssoUser = new SSOUserInfo();
                return ssoUser.GetSSOUserName(this.ID);
            }
            set
            {
                SSOUserInfo ssoUser = new SSOUserInfo();
                ssoUser.SetSSOUser(this.ID, value);
            }
        }



        /// <param name="flag"></param>
        public void setAccountStop(bool flag)
        {
           
            // true writes UserState.Admin (1) and false writes UserState.Normal (0). FLockTime is
            // left unchanged, and CheckUnlockAutomatism uses the false form to unlock.
            int isStop=0;
            if (flag)
            {
                isStop =(int) UserState.Admin;

            }
            else if (!flag) isStop = (int)UserState.Normal;
           
                string strUpate = @"
		        UPDATE HRMS_Users set isStop=" + isStop + " where ID=?";

            DbUpdate dbu = new DbUpdate();
            dbu.RunCommand(strUpate, DbUtils.MakeGuidInParam("ID",this.ID));
        }

        /// <summary>
        /// Writes any UserState value into IsStop. Only Auto also stamps FLockTime with the current
        /// time, which is the moment CheckUnlockAutomatism measures from.
        /// </summary>
        public void setAccountStop(UserState state)
        {
            string strUpate;

            if (state == UserState.Auto)
            {
                strUpate = @"
		        UPDATE HRMS_Users set isStop= " + ((int)state).ToString() + " , FLockTime=? where ID=?";
                DbUpdate dbu1 = new DbUpdate();
                dbu1.RunCommand(strUpate,DbUtils.MakeDateTimeInParam("",DateTime.Now),DbUtils.MakeGuidInParam("ID",this.ID));
                return;
            }

            strUpate = @"
		        UPDATE HRMS_Users set isStop=" +((int)state).ToString() + " where ID=?";
            DbUpdate dbu = new DbUpdate();
            dbu.RunCommand(strUpate, DbUtils.MakeGuidInParam("ID",this.ID));
        }

        /// <summary>
        /// Deletes the same rows that CheckLoginFailure counts: those with the fixed entry type and
        /// event log ID in the query, for this account.
        /// </summary>
        public void clearAccountLogFailInfo()
        {
            string strDelete = @"
		        delete HRMS_EventLogEntries  
				where  EntryType = 16 and EventLogID='FF1FDC24-4B91-48BD-820D-411D82BDA783'
				and userAccount= ?";
            DbUpdate dbu = new DbUpdate();
            dbu.RunCommand(strDelete, DbUtils.MakeNVarCharInParam("",this.Account,100));
        }

        /// <summary>
        /// Returns false unless the LockWhenHack profile is on. It then counts this account's
        /// matching log rows generated between now minus LockTestTime units and now. With
        /// LockTestTime 30, minutes and LockErrorCount 5, five or more such rows in the last 30
        /// minutes give true. Each parameter table must have a row, or Rows[0] throws.
        /// </summary>
        public bool CheckLoginFailure()
        {
            if (!Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("LockWhenHack"))
            {
                return false;
            }

            DataTable dt;
            dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("LockTestTime");
            DataRow dr = dt.Rows[0];
            int nLockMinute = Convert.ToInt32(dr["FValue"].ToString().Trim());

            dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("LockErrorCount");
            dr = dt.Rows[0];
            int nLockCount = Convert.ToInt32(dr["FValue"].ToString().Trim());

            dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("LockTestSymbol");
            dr = dt.Rows[0];
            int nTimeSymbol = Convert.ToInt32(dr["FValue"].ToString().Trim());
            string symbol = "";
            // The unit symbol becomes the DATEADD datepart spliced into the SQL; a value that is
            // neither Minute, Hour nor Second falls back to minute.
            if (nTimeSymbol == (int)Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.TimeSymbol.Minute)
            {
                symbol = "minute";
            }
            else if (nTimeSymbol == (int)Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.TimeSymbol.Hour)
            {
                symbol = "hour";
            }
            else if (nTimeSymbol == (int)Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.TimeSymbol.Second)
            {
                symbol = "second";
            }
            else
            {
                symbol = "minute";
            }

            // The window start is computed in SQL as DATEADD(unit, -LockTestTime, now), using the
            // negated value bound below. Both ends are inclusive.
            string strSelect = @" 
		        select count(*) from HRMS_EventLogEntries  
				where  EntryType = 16 and EventLogID = 'FF1FDC24-4B91-48BD-820D-411D82BDA783'
				and userAccount= ? and convert(datetime,TimeGenerated,120) <= ? 
				and convert(datetime,TimeGenerated,120) >= DATEADD(" + symbol + ",?,?)";
            DbInfo db = new DbInfo();
            DateTime now = DateTime.Now;
            object obj =  db.RunScalarCommand(strSelect, DbUtils.MakeNVarCharInParam("",this.Account,100),DbUtils.MakeDateTimeInParam("",now),DbUtils.MakeInt64InParam("",nLockMinute * -1),DbUtils.MakeDateTimeInParam("",now));
            int failedLoginCount = DbUtils.GetInt32Value(obj, 0);

            if (failedLoginCount >= nLockCount)
            {
                return true;
            }
            return false;
        }

        /// <param name="isStop"></param>
        public void CheckUnlockAutomatism(ref int isStop)
        {
            // Does nothing unless the ResumeByTime profile is on. It compares the time since the
            // loaded LockTime with ResumeTestTime in the configured unit. With 2 and Hour, a lock
            // three hours old gives 3 >= 2: the account is reset to Normal, a warning is logged,
            // and isStop is set to 0 for the caller.
            if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("ResumeByTime"))
            {
                DataTable dt;
                dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("ResumeTestTime");
                DataRow dr = dt.Rows[0];
                int resumetime = Convert.ToInt32(dr["FValue"].ToString().Trim());

                dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("ResumeTestSymbol");
                dr = dt.Rows[0];
                BaseInfo.TimeSymbol resumeSymbol = (BaseInfo.TimeSymbol)Convert.ToInt32(dr["FValue"].ToString().Trim());

                DateTime now = DateTime.Now;
                DateTime lockTime = this.LockTime;
                TimeSpan ts = now - lockTime;
                bool bResume = false;
                // A symbol value of 0, and any value other than Hour or Day, is compared in
                // minutes.
                if ((int)resumeSymbol == 0)
                {
                    if (ts.TotalMinutes >= resumetime)
                        bResume = true;
                }
                else if (resumeSymbol == BaseInfo.TimeSymbol.Hour)
                {
                    if (ts.TotalHours >= resumetime)
                        bResume = true;
                }
                else if (resumeSymbol == BaseInfo.TimeSymbol.Day)
                {
                    if (ts.TotalDays >= resumetime)
                        bResume = true;
                }
                else
                {
                    if (ts.TotalMinutes >= resumetime)
                        bResume = true;
                }

                if (bResume)
                {
                    this.setAccountStop(false);

                    LogApp logApp = new LogApp(LogType.System);
                    logApp.UserAccount = Account;
                    logApp.Source = HRResource.GetResource("系统自动解除锁定用户","009004026798");
                    logApp.Message =string.Format(HRResource.GetResource("自动解锁成功！用户被自动锁定时间:{0}","009004026799"),lockTime.ToString());
                    logApp.MessageType = EventLogEntryType.Warning;
                    logApp.WriteEventLog();

                    isStop = (int)UserState.Normal;
                }
            }
        }

        /// <param name="description"></param>
        public void SetDescription(string description)
        {
            // Trims the text and stores null for a blank one, so two spaces become null and a
            // padded x is stored as x. Input longer than 255 characters goes to the parameter as
            // given.
            if (description != null)
            {
                description = description.Trim();
                if (description.Length == 0)
                {
                    description = null;
                }
            }
            string strUpate = @"UPDATE HRMS_Users set  Description=? where ID=?";

            DbUtils.RunCommand(strUpate,
                                DbUtils.MakeNVarCharInParam("Description",description, 255),
                                DbUtils.MakeGuidInParam("id", m_id));
        }

        /// <param name="flag"></param>
        public void SetPwdSecurityCtrl(bool flag)
        {
            // Stores 1 for true and 0 for false in FIsSecurityCtrl; the in-memory IsSecurityCtrl
            // keeps its loaded value.
            int result = 0;

            if (flag)
            {
                result = 1;
            }
            else if (!flag) result = 0;

            string strUpate = @"
		        UPDATE HRMS_Users set  FIsSecurityCtrl=" + result + " where ID=?";
            DbUpdate dbu = new DbUpdate();
            dbu.RunCommand(strUpate, DbUtils.MakeGuidInParam("ID", m_id));
        }

        /// <summary>
        /// Counts only IsStop = 1, so an account stopped as Import (2) or Auto (3) gives false
        /// here.
        /// </summary>
        public bool isAccountStop()
        {
            string strSelect = @"
					SELECT count(*) FROM HRMS_Users Where IsStop = 1 and ID = ?
						";
            DbInfo dbinfo;
            string sql;

            dbinfo = new DbInfo();
            sql = strSelect;

            object obj = dbinfo.RunScalarCommand(sql, DbUtils.MakeGuidInParam("ID", m_id));
            int stoppedCount = DbUtils.GetInt32Value(obj);
            if (stoppedCount > 0)
            {
                return true;
            }
            return false;
        }

        /// <param name="flag"></param>
        public void setPasswordUneditable(bool flag)
        {
            // Inverted flag: true stores IsEditPassword 0, which blocks editing, and false stores
            // 1.
            int ispasswordeditable = 1;

            if (flag)
            {
                ispasswordeditable = 0;
            }
            else if (!flag) ispasswordeditable = 1;

            string strUpate = @"
		        UPDATE HRMS_Users set isEditPassword=" + ispasswordeditable + " where ID=?";
            DbUpdate dbu = new DbUpdate();
            dbu.RunCommand(strUpate, DbUtils.MakeGuidInParam("ID", m_id));
        }

        /// <summary>
        /// Writes the period settings with isAllowLogin set to true.
        /// </summary>
        public void SetFrequency(int isUsePeriod, int frequency, int frequencyValue, DateTime passwordEditDate, DateTime passwordDeadDate)
        {
            SetFrequency(isUsePeriod, frequency, frequencyValue, passwordEditDate, passwordDeadDate, true);
        }

        /// <param name="isUsePeriod"></param>
        /// <param name="frequency"></param>
        /// <param name="frequencyValue"></param>
        /// <param name="passwordEditDate"></param>
        /// <param name="passwordDeadDate"></param>
        /// <param name="isAllowLogin"></param>
        public void SetFrequency(int isUsePeriod, int frequency, int frequencyValue, DateTime passwordEditDate, DateTime passwordDeadDate, bool isAllowLogin)
        {
            // With isUsePeriod 1, every period column is written, including FisAllowLoginExpired.
            // Any other value turns the period off and nulls Frequency, FrequencyValue and
            // PasswordDeadDate, but leaves PasswordEditDate and FisAllowLoginExpired as they are.
            // The object's own fields are not updated in either case.
            string strUpate;
            if (isUsePeriod == 1)
            {
                strUpate = @"
		        UPDATE HRMS_Users set IsUsePeriod=?, Frequency=?,FrequencyValue=?,PasswordEditDate=?,PasswordDeadDate=?,FisAllowLoginExpired=? where ID=?";
                DbUtils.RunCommand(strUpate,
                    DbUtils.MakeInt32InParam("", isUsePeriod),
                    DbUtils.MakeInt32InParam("", frequency),
                    DbUtils.MakeInt32InParam("", frequencyValue),
                    DbUtils.MakeDateTimeInParam("", passwordEditDate),
                    DbUtils.MakeDateTimeInParam("", passwordDeadDate),
                    DbUtils.MakeBitInParam("",isAllowLogin),
                    DbUtils.MakeGuidInParam("ID", m_id));
            }
            else
            {
                strUpate = @"
		        UPDATE HRMS_Users set IsUsePeriod=0,Frequency=null,FrequencyValue=null,PasswordDeadDate=null where ID=?";
                DbUtils.RunCommand(strUpate,
                                   DbUtils.MakeGuidInParam("ID", m_id));
            }
        }

        /// <summary>
        /// Editing counts as allowed when IsEditPassword is nonzero or null; false also comes back
        /// when no row with this ID exists.
        /// </summary>
        public bool isPasswordEditable()
        {
            string strSelect;
            DataTable dt;
            DbInfo dbinfo;
            if (DbUtils.DbServerType == DbServerType.Sql)
            {
                strSelect = @"
						SELECT * FROM HRMS_Users Where (IsEditPassword <> 0 or IsEditPassword is null) and ID = ?";
            }
            else
            {
                strSelect = @"
						SELECT * FROM HRMS_Users Where (IsEditPassword <> 0 or IsEditPassword is null) and ID = ?";
            }
            dbinfo = new DbInfo();
            dbinfo.RunSelectCommand(strSelect, out dt, DbUtils.MakeGuidInParam("ID", m_id));
            if ((dt != null) && dt.Rows.Count != 0)
            {
                return true;
            }

            return false;
        }
        /// <param name="password"></param>
        public bool isCurrentPassword(string password)
        {

            // Reads the stored hash again instead of using the loaded copy, so it sees a password
            // changed since this object was loaded.
            string strSelect;
            byte[] passwordHashValue = SystemFrameworks.Security.Cryptography.GetHashValue(password);

            strSelect = @"
					SELECT count(*) 
						FROM HRMS_Users 
							WHERE (ID = ?)
								AND PasswordHashValue= ?
						";
            DbInfo dbinfo;
            string sql;

            dbinfo = new DbInfo();
            sql = strSelect;

            object obj = dbinfo.RunScalarCommand(sql, DbUtils.MakeGuidInParam("ID", m_id), DbUtils.MakeBinaryInParam("password", passwordHashValue));
            int matchCount = DbUtils.GetInt32Value(obj);
            if (matchCount > 0)
            {
                return true;
            }
            return false;
        }

        /// <param name="mobilePassword"></param>
        /// <returns></returns>
        public bool IsCurrentMobileQueryPassword(string mobilePassword)
        {
            // Same comparison as isCurrentPassword, but against MobileQueryPassword and through a
            // table read whose first cell holds the count.
            string sql;
            byte[] passwordHashValue = SystemFrameworks.Security.Cryptography.GetHashValue(mobilePassword);

            sql = @"SELECT COUNT(*) FROM HRMS_Users WHERE (ID = ?) AND MobileQueryPassword = ?";
            DataTable dt; 
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("ID", m_id), DbUtils.MakeBinaryInParam("MobileQueryPassword ", passwordHashValue));
            return DbUtils.GetInt32Value(dt.Rows[0][0]) > 0;
        }
        /// <summary>
        /// Consults the database only when the loaded IsUsePeriod is 1; otherwise it returns false.
        /// It returns true unless PasswordDeadDate is set and later than now, so a null dead date
        /// counts as dead.
        /// </summary>
        public bool isPasswordDead()
        {
            if (m_isUsePeriod == 1)
            {
                string strSelect;
                DataTable dt;
                DbInfo dbinfo;
                DateTime now=new DateTime();
                now = DateTime.Now;
                strSelect = @"SELECT * FROM HRMS_Users Where PasswordDeadDate is not null and PasswordDeadDate > ? and ID = ?";
                dbinfo = new DbInfo();
                dbinfo.RunSelectCommand(strSelect, out dt, DbUtils.MakeDateTimeInParam("",now), DbUtils.MakeGuidInParam("ID", m_id));
                if ((dt != null) && dt.Rows.Count != 0)
                    return false;
                    return true;
            }
            return false;
        }

        /// <param name="entryType"></param>
        public void SetEntryType(EntryTypeEnum entryType)
        {
            // Writes the entry type as int into MobileAuthen; the loaded EntryType is not updated.
            string sql = @"UPDATE HRMS_Users SET MobileAuthen = ? WHERE ID=?";
            DbUtils.RunCommand(sql, DbUtils.MakeInt32InParam("MobileAuthen", (int)entryType), DbUtils.MakeGuidInParam("ID", m_id));
        }


		/// <param name="userName"></param>
		/// <returns></returns>
        public static int GetLoginType(string userName)
        {
            // The InputOutput parameter starts at -1000. If the procedure's output cannot be
            // parsed as an int, the result is -1000 too, so that value stands for an unknown login
            // type.
            OleDbParameter param = DbUtils.MakeOleDbParam("",OleDbType.Integer,4,ParameterDirection.InputOutput,-1000);
            string procName = "SP_HR_User_GetLoginType";
            DbUtils.RunStoredProcedure(procName,DbUtils.MakeNVarCharInParam("",userName,50),param);
            object value = param.Value;
            int result;
            try
            {
                result = int.Parse(value.ToString());
            }
            catch
            {
                result = -1000;
            }
            return result;
        }

        #region
        /// <param name="strConnection"></param>
        /// <returns></returns>
        public static DataTable GetCCUser(string strConnection)
        {
            // Reads every row of HR_CC_Account, ordered by faccount, from the database behind
            // strConnection.
            DataTable dt;
            DbUtils.RunSelectCommand("select * from HR_CC_Account order by faccount", strConnection, out dt, null);
            return dt;
        }
        #endregion

        #region
        /// <param name="category"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string GenerateRandomPassword(string category, int len)
        {
            // Picks len characters from category with RNGCryptoServiceProvider, four random bytes
            // per character. A length of 0 gives an empty string, and an empty category throws
            // DivideByZeroException at the modulo.
            string RandomPassword = string.Empty;
            StringBuilder PasswordDurable = new System.Text.StringBuilder();
            using (System.Security.Cryptography.RNGCryptoServiceProvider r = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < len; i++)
                {
                    r.GetBytes(buffer);
                    // The four bytes form a uint reduced modulo the category length. For
                    // 4294967295 with the category 0123456789, 4294967295 % 10 is 5, so the
                    // character is 5.
                    int rIndex = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)category.Length);
                    PasswordDurable.Append(category[rIndex]);
                }
            }

            RandomPassword = PasswordDurable.ToString();
            return RandomPassword;

        }

        /// <param name="len"></param>
        /// <returns></returns>
        public static string GenerateRandomPassword(int len)
        {
            // The pool has 82 characters and each digit appears three times, so any single digit
            // is three times as likely as any single letter.
            string category = "abcdefghi1234567890jklmnopqrst1234567890uvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";
            return GenerateRandomPassword(category, len);
        }

        /// <returns></returns>
        public static string GenerateRandomPassword()
        {
            // Default length of six characters from the mixed pool.
            return GenerateRandomPassword(6);
        }

        /// <returns></returns>
        public static string GetRandomPassword()
        {
            // When IsUseSafePassword is on, the length comes from UseSafePasswordMinLength, which
            // must have a row with a numeric FValue; otherwise the six-character default is used.
            if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsUseSafePassword"))
            {
                return User.GenerateRandomPassword(Convert.ToInt32(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("UseSafePasswordMinLength").Rows[0]["FValue"]));
            }
            else
            {
                return User.GenerateRandomPassword();
            }
        }

        /// <summary>
        /// 是否符合安全密码：至少minLength位的字母和数字组合
        /// </summary>
        public static bool IsSafePassword(string password, int minLength)
        {
            // With a minimum of 6, abc123 passes, while abcdef (no digit) and ab12 (too short)
            // fail.
            return password.Length >= minLength && System.Text.RegularExpressions.Regex.IsMatch(password, "[A-Za-z]") && System.Text.RegularExpressions.Regex.IsMatch(password, "[0-9]");
        }

        /// <param name="isUseSafePassword"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string GetRandomPassword(bool isUseSafePassword, int len)
        {
            // Uses len only when isUseSafePassword is true; otherwise the length is the default
            // six.
            if (isUseSafePassword)
            {
                return User.GenerateRandomPassword(len);
            }
            else
            {
                return User.GenerateRandomPassword();
            }
        }

        /// <param name="flag"></param>
        public void setLoginMustEditPWD(bool flag)
        {
            // Stores Force (1) for true and Normal (0) for false in FLoginMustEditPWD.
            LoginMustEditPWDType alter = LoginMustEditPWDType.Normal;
            if (flag)
            {
                alter = LoginMustEditPWDType.Force;
            }
            else
            {
                alter = LoginMustEditPWDType.Normal;
            }

            string strUpate = @"
		        UPDATE HRMS_Users set FLoginMustEditPWD=" + (int)alter + " where ID=?";
            DbUpdate dbu = new DbUpdate();
            dbu.RunCommand(strUpate, DbUtils.MakeGuidInParam("ID",m_id));
        }

        #endregion

        #region
        /// <summary>
        /// Chooses the expiry source. A user with its own period (IsUsePeriod 1) is judged by its
        /// stored dead date. Otherwise the EnablePWDExpiry profile decides whether the system
        /// parameters apply, and if it is off the password is simply OK.
        /// </summary>
        public void ConfirmPasswordDead()
        {
            if (m_isUsePeriod == 1)
            {
                ConfirmExpiredByUserPara();
            }
            else
            {
                if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("EnablePWDExpiry"))
                {
                    ConfirmExpiredBySysPara();
                }
                else
                {
                    this.PWDDeadStatus = PWDDeadEnum.PWDOK;
                }
            }
        }

        /// <summary>
        /// Compares whole days. A dead date of today or later is OK, and an earlier one is expired,
        /// with login allowed only when FisAllowLoginExpired is 1.
        /// </summary>
        private void ConfirmExpiredByUserPara()
        {
            DateTime todayDate = DateTime.Today;
            DateTime deadDate = this.m_passwordDeadDate.Date;

            if (deadDate >= todayDate)
            {
                if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("EnablePWDExpiryAlertNum"))
                {
                    // With alerts on, a password that expires within PWDExpiryAlertNum days is OK
                    // but flagged. With a dead date five days ahead and an alert number of 7, 5 <=
                    // 7 gives PWDOKAndAlert and PWDExpiredDays 5; ten days ahead gives plain
                    // PWDOK.
                    int AlertNum = DbUtils.GetInt32Value(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("PWDExpiryAlertNum").Rows[0]["FValue"].ToString().Trim());
                    TimeSpan ts = deadDate - todayDate;
                    int expiredDays = ts.Days;
                    if (expiredDays <= AlertNum)
                    {
                        this.PWDDeadStatus = PWDDeadEnum.PWDOKAndAlert;
                        this.PWDExpiredDays = expiredDays;
                        return;
                    }
                    this.PWDDeadStatus = PWDDeadEnum.PWDOK;
                    return;
                }
                this.PWDDeadStatus = PWDDeadEnum.PWDOK;
                return;
            }

            // Reached only when the dead date is before today.
            if (this.m_FisAllowLoginExpired == 1)
            {
                this.PWDDeadStatus = PWDDeadEnum.ExpiredAndAllowLogin;
                return;
            }

            this.PWDDeadStatus = PWDDeadEnum.ExpiredAndNotAllowLogin;
        }

        /// <summary>
        /// Derives the dead date from the last edit date plus the system's expiry length, then
        /// applies the same alert and expiry rules as ConfirmExpiredByUserPara. Here login after
        /// expiry depends on the IsAllowLoginAfterExpired profile instead of the user's own flag.
        /// </summary>
        private void ConfirmExpiredBySysPara()
        {
            DateTime todayDate = DateTime.Today;
            DateTime deadDate = new DateTime();
            DateTime editDate = this.m_passwordEditDate.Date;
            int expiredNum = DbUtils.GetInt32Value(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("PWDExpiryNum").Rows[0]["FValue"].ToString().Trim());
            int expiredPeriodUnit = DbUtils.GetInt32Value(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("PWDExpiryPeriodUnit").Rows[0]["FValue"].ToString().Trim());
            // Unit 1 counts days, 2 months, 3 quarters and 4 years; an edit date plus 2 with unit
            // 3 lands six months later. Any other unit leaves the dead date at DateTime's default
            // value, which is before today, so the password counts as expired.
            switch (expiredPeriodUnit)
            {
                case 1:
                    deadDate = editDate.AddDays(expiredNum);
                    break;
                case 2:
                    deadDate = editDate.AddMonths(expiredNum);
                    break;
                case 3:
                    deadDate = editDate.AddMonths(expiredNum * 3);
                    break;
                case 4:
                    deadDate = editDate.AddYears(expiredNum);
                    break;
            }

            if (deadDate >= todayDate)
            {
                if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("EnablePWDExpiryAlertNum"))
                {
                    int AlertNum = DbUtils.GetInt32Value(Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("PWDExpiryAlertNum").Rows[0]["FValue"].ToString().Trim());
                    TimeSpan ts = deadDate - todayDate;
                    int expiredDays = ts.Days;
                    if (expiredDays <= AlertNum)
                    {
                        this.PWDDeadStatus = PWDDeadEnum.PWDOKAndAlert;
                        this.PWDExpiredDays = expiredDays;
                        return;
                    }
                    this.PWDDeadStatus = PWDDeadEnum.PWDOK;
                    return;
                }
                this.PWDDeadStatus = PWDDeadEnum.PWDOK;
                return;
            }

            // The system profile, not the user's FisAllowLoginExpired, decides whether an expired
            // password may still log in.
            if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsAllowLoginAfterExpired"))
            {
                this.PWDDeadStatus = PWDDeadEnum.ExpiredAndAllowLogin;
                return;
            }

            this.PWDDeadStatus = PWDDeadEnum.ExpiredAndNotAllowLogin;
        }
        #endregion
    }

    #endregion
}
