/*
 * Authenticates a user against a chosen account set, records the outcome as a numeric LoginCode,
 * and fills the web session with the login state later pages read. The caller sets credentials,
 * LoginMode, PwdCheckMode, LoginSystem, WorkStation and the account-set ID or number, then calls
 * Login. Login runs CheckRequirement, loads the User, runs the password checks and then the lock,
 * employee and position checks, writes session keys, initialises the licence library through
 * InitDog or InitDogCRM, and writes event logs. The private checks use an inverted convention:
 * true means the check failed, and the method that fails sets LoginCode first. GetLoginErrorInfo
 * turns that code into a localized message.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks.Security;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System.Net;
using Kingdee.K3.HR.Common.Log;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
	/// <summary>
	/// 登录用LoginInfo类
	/// </summary>
	public class LoginInfo
	{
		/// <summary>
		/// 登录用户信息
		/// </summary>
		private User _loginUser;
		/// <summary>
		/// 要登录的用户名
		/// </summary>
		private string _userAccount;
		/// <summary>
		/// 要登录的密码
		/// </summary>
		private string _passWord;
		/// <summary>
		/// 结果
		/// </summary>
		private int _loginCode;
		/// <summary>
		/// 账套连接字符串
        /// SQL格式
		/// </summary>
		private string _connectionSql;

        /// <summary>
        /// 所属账套连接字符串，
        /// 格式：ConnectString={Data Source=ERP_TEST;Initial Catalog=AIS20060509110329;Provider=SQLOLEDB.1;Password=sa;User ID=sa};UserName=Administrator;UserID=16394;DBMS Name=Microsoft SQL Server;DBMS Version=2000;SubID=super;AcctType=gy;Setuptype=industry
        /// SQL Server 2000格式
        /// </summary>
        private string _k3ConnectionSql;
		/// <summary>
		/// 账套名称
		/// </summary>
		private string _dbName;
		/// <summary>
		/// 当前使用的登陆方式
		/// </summary>
		private LoginModeEnum _loginMode;

        /// <summary>
        /// 登录系统
        /// </summary>
        private LoginSystemEnum _loginSystem;

		/// <summary>
		/// 登陆密码检查方式
		/// </summary>
		private PwdCheckModeEnum _pwdCheckMode;
		/// <summary>
		/// 登陆集成帐户的用户名
		/// </summary>
		private string _integrationAccount;
		/// <summary>
		/// 登陆集成帐户的密码
		/// </summary>
		private string _integrationPassword;
		/// <summary>
		/// 用户密码的Md5
		/// </summary>
		private byte[] _passWordMd5;
		/// <summary>
		/// 登陆使用的语言
		/// </summary>
		private HrLanguageEnum _language;
		/// <summary>
		/// 登陆使用语言的标识。例如:zh-chs
		/// </summary>
		private string _languageTag;
		/// <summary>
		/// 添加数据库的ID		
		/// </summary>
		/// <remarks>
		///		这个属性的添加是为了从网络上登陆添加的。
		/// </remarks>
		private int _dbID = -1;
		/// <summary>
		/// 登陆加密狗需要的库文件的登陆信息
		/// </summary>
		private LoginLib _loginlib;

        /// <summary>
        /// 出现的异常
        /// </summary>
        private Exception _loginException;

        /// <summary>
        /// 用户终端
        /// </summary>
        private string _workStation;

        /// <summary>
        /// 客户端附加信息
        /// </summary>
        private string _clientInfo;

        /// <summary>
        /// 工作流需要的BinPath，可以为空使用
        /// </summary>
        private string _binPath;

        /// <summary>
        /// 数据库编码
        /// </summary>
        private string _dbNumber;
        /// <summary>
        /// 动态密码
        /// </summary>
        private string _activeCardPwd;

		#region 构造函数
		/// <summary>
		/// 默认构造函数
		/// </summary>
		public LoginInfo( )
		{}

        /// <summary>
        /// 设置是使用系统编码还是自定义编码
        /// </summary>
        /// <param name="userAccount">用户登录账号</param>
        /// <param name="pwd">用户登录密码</param>
        public LoginInfo(string userAccount, string pwd)
        {
            // Null is rejected here, but an empty account is accepted; the UserAccount getter
            // throws for it later, when Login reads it.
            if (userAccount == null || pwd == null)
            {
                throw new Exception("用户名或者密码为null");
            }
            this.UserAccount = userAccount;
            this.Password = pwd;
        }
		#endregion


		#region Public 读写属性
		/// <summary>
		/// 通过登录信息得到登录用户信息。
		/// </summary>
		public User LoginUser
		{
			get
			{
				// Reading LoginUser before Login has loaded a user throws, so every helper that
				// reads it must run after the assignment in Login.
				if( _loginUser == null )
				{
					throw new Exception("创建User失败！");
				}

				return(_loginUser);
			}
			set
			{
				_loginUser = value;
			}
		}
		
		/// <summary>
		/// 结果
		/// </summary>
		public int LoginCode
		{
			get
			{
				// Zero means success and is the starting value. Login only assigns codes on
				// failure and never resets this to 0, so after a failed attempt the instance keeps
				// its old code.
				return(_loginCode);
			}
			set
			{
				_loginCode = value;
			}
		}

        /// <summary>
        /// 验证登录状态
        /// </summary>
        public string LoginCodeInfo
        {
            get
            {
                // This delegates to GetLoginErrorInfo, so reading the property throws when the
                // code is -1 with no stored exception, or is an unknown value.
                return this.GetLoginErrorInfo();
            }
        }

		/// <summary>
		/// 要登录的用户名
		/// </summary>
		public string UserAccount
		{
			get
			{
				// Both null and empty count as unset, so any check that reads UserAccount throws
				// rather than querying with an empty name.
				if( _userAccount == null || _userAccount.Length == 0 )
				{
					throw new Exception("未设置登陆用户名！");
				}

				return(_userAccount);
			}
			set
			{
				_userAccount = value;
			}
		}

		/// <summary>
		/// 要登录的密码
		/// </summary>
		public string Password
		{
			get
			{
				// Only null is rejected; an empty password is allowed through to the hash and
				// database checks.
				if( _passWord == null )
				{
					throw new Exception("未设置登陆密码！");
				}

				return(_passWord);
			}
			set
			{
				_passWord = value;
			}
		}

		/// <summary>
		/// 账套连接字符串
        /// SQL格式
		/// </summary>
		public string ConnectionSql
		{
			get
			{
				// CheckRequirement fills this from the matched Account; reading it earlier throws.
				if( _connectionSql == null )
				{
                    throw new Exception("数据库连接错误！");
				}

				return(_connectionSql);
			}
			set
			{
				_connectionSql = value;
			}
		}

        /// <summary>
        /// 所属账套连接字符串，
        /// 格式：ConnectString={Data Source=ERP_TEST;Initial Catalog=AIS20060509110329;Provider=SQLOLEDB.1;Password=sa;User ID=sa};UserName=Administrator;UserID=16394;DBMS Name=Microsoft SQL Server;DBMS Version=2000;SubID=super;AcctType=gy;Setuptype=industry
        /// SQL Server 2000格式
        /// </summary>
        public string K3ConnectionSql
        {
            get
            {
                // The result is built once from ConnectionSql, with a fixed suffix, and cached, so
                // a later change to ConnectionSql is not picked up after the first read.
                if (_k3ConnectionSql == null)
                {
                    _k3ConnectionSql= "ConnectString={" + this.ConnectionSql
                        + "};UserName=Administrator;UserID=16394;DBMS Name=Microsoft SQL Server;DBMS Version=2000;SubID=super;AcctType=gy;Setuptype=industry";
                }

                return _k3ConnectionSql;
            }
        }

		/// <summary>
		/// 添加数据库的ID
		/// </summary>
		/// <remarks>
		///		这个属性的添加是为了从网络上登陆添加的。
		/// </remarks>		
		public int AccountSetID
		{
			get
			{
				// -1 marks "no ID given"; in LoginStraight mode it makes CheckRequirement look the
				// account set up by AccountSetNumber instead.
				return(_dbID);
			}
			set
			{
				_dbID = value;
			}
		}
        /// <summary>
        /// 添加数据库的Number
        /// </summary>
        public string AccountSetNumber
        {
            get
            {
                // Only used when AccountSetID is -1 in LoginStraight mode; CheckRequirement then
                // also writes the found account's ID back into AccountSetID.
                return(_dbNumber);
            }
            set
            {
                _dbNumber = value;
            }
        }
		/// <summary>
		/// 账套名称
		/// </summary>
		public string AccountSetName
		{
			get
			{
				return(_dbName);
			}
			set
			{
				_dbName = value;
			}
		}
		/// <summary>
		/// 当前使用的登陆方式
		/// </summary>
		public LoginModeEnum LoginMode
		{
			get
			{
				return(_loginMode);
			}
			set
			{
				_loginMode = value;
			}
		}

        /// <summary>
        /// 登录系统
        /// </summary>
        public LoginSystemEnum LoginSystem
        {
            get
            {
                return(_loginSystem);
            }
            set
            {
                _loginSystem = value;
            }
        }

		/// <summary>
		/// 密码检查方式
		/// </summary>
		public PwdCheckModeEnum PwdCheckMode
		{
			get
			{
				return(_pwdCheckMode);
			}
			set
			{
				_pwdCheckMode = value;
			}
		}

		/// <summary>
		///	登陆集成帐户的用户名
		/// </summary>
		public string IntegrationAccount
		{
			get
			{
				if( _integrationAccount == null || _integrationAccount.Length == 0 )
				{
					throw new Exception("未设置集成登陆用户名！");
				}

				return(_integrationAccount);
			}
			set
			{
				_integrationAccount = value;
			}
		}

		/// <summary>
		/// 集成帐户的密码
		/// </summary>
		public string IntegrationPassword
		{
			get
			{
				if( _integrationPassword == null )
				{
					throw new Exception("未设置集成用户密码！");
				}

				return(_integrationPassword);
			}
			set
			{
				_integrationPassword = value;
			}
		}

		/// <summary>
		/// 用户密码的Md5
		/// </summary>
		private byte[] PasswordMd5
		{
			get
			{
				// The hash of Password is computed once and cached, so changing Password after the
				// first read leaves this value stale.
				if( _passWordMd5 == null )
				{
					_passWordMd5 = Cryptography.GetHashValue(this.Password);
				}

				return(_passWordMd5);
			}
		}

		/// <summary>
		/// 登陆使用的语言
		/// </summary>
		public HrLanguageEnum Language
		{
			get
			{
				return(_language);
			}
			set
			{
				_language = value;
			}
		}

		/// <summary>
		/// 登陆使用语言的标识。例如:zh-chs
		/// </summary>
		public string LanguageTag
		{
			get
			{
				// Derived from Language on first read and cached, so Language must be set before
				// anything reads this tag.
				if( _languageTag == null )
				{
					_languageTag = ConvertHrLanguageEnumToString(this.Language);
				}

				return(_languageTag);
			}
		}

        /// <summary>
        /// 登陆加密狗需要的库文件的登陆信息
        /// </summary>
        public LoginLib LoginLibInfo
        {
            get
            {
                // InitDog and InitDogCRM assign this before calling Login on it; IsHistoryVersion
                // reads it, so it must run after a successful Login.
                if (_loginlib == null)
                {
                    throw (new Exception("loginLibInfo为空"));
                }
                return (_loginlib);
            }
            set
            {
                _loginlib = value;
            }
        }

        /// <summary>
        /// 用户终端
        /// </summary>
        public string WorkStation
        {
            get
            {
                // Both licence initialisers pass WorkStation to LoginLib.Login, so a successful
                // Login requires it to be set; otherwise the throw is caught in Login and
                // LoginCode becomes -1.
                if (_workStation == null)
                {
                    throw (new Exception("设置登陆加密狗必要的参数WorkStation"));
                }
                return _workStation;
            }
            set
            {
                _workStation = value;
            }
        }


        /// <summary>
        /// 客户端附加信息
        /// </summary>
        public string ClientInfo
        {
            get
            {
                // An unset value reads as an empty string, so it can be appended to the log
                // messages without a null check.
                if (_clientInfo == null)
                {
                        _clientInfo = "";
                }
                return _clientInfo;
            }
            set
            {
                _clientInfo = value;
            }
        }


        /// <summary>
        /// 工作流BinPath设置
        /// </summary>
        public string BinPath
        {
            get
            {
                // A non-null value is the switch that makes Login call SetWorkflowConnectInfo, and
                // the value becomes the OrgID there.
                return _binPath;
            }
            set
            {
                _binPath = value;
            }
        }

        /// <summary>
        /// 动态密码
        /// </summary>
        public string ActiveCardPwd
        {
            get
            {
                // Only CheckHrActiveCard reads this, in the ActiveCardPassword and
                // BothSimplyAndActive modes; in those modes a missing value throws and ends as
                // LoginCode -1.
                if (_activeCardPwd == null)
                {
                    throw (new Exception("未设置动态密码"));
                }
                return _activeCardPwd;
            }
            set
            {
                _activeCardPwd = value;
            }
        }

        /// <summary>
        /// 获取错误的异常，只有系统内部抛出的异常才存储在这里
        /// </summary>
        public Exception LoginException
        {
            get
            {
                // Filled by the catch blocks in Login and by CheckK3NormalPassword;
                // GetLoginErrorInfo returns its Message when LoginCode is -1.
                return _loginException;
            }
        }

        #endregion


		#region 检查登录信息功能模块
		
		public bool Login(int accountSetID)
		{
			// The ID must be stored before Login runs, because CheckRequirement picks the account
			// set from AccountSetID.
			AccountSetID = accountSetID;
			return Login();
		}
		/// <summary>
		/// 用户登录操作
		/// </summary>
		public bool Login( )
		{
			// Every early return leaves this false with LoginCode set; only the full path sets it
			// to true. All exceptions are caught below, so callers see only the result and
			// LoginCode, with the exception in LoginException.
			bool bResult = false;
			
			try
			{
				// 检查登陆的必要条件
				if( CheckRequirement() )
				{
					// 真时表示检查失败，返回
					return(bResult);
				}

				// 得到登陆用户信息
				User login = User.GetUser(this.UserAccount);
				// GetUser returned nothing for this account; 500000 maps to the "user does not
				// exist" message.
				if( login == null )
				{
					LoginCode = 500000;
					return(bResult);
				}
				
				// 以下要区分登录名是不是administrator，如果是：不判断密码次数是否限制；否则，检查密码是否允许输入错误
                if (this.UserAccount.ToLower() != "administrator")
                {
                    // The name is lower-cased first, so any casing of "administrator" skips this
                    // password-expiry check.
                    login.ConfirmPasswordDead();
                }
				this.LoginUser = login;
				// These session values are written before the password is verified; on failure,
				// the final block removes only "ConnectionString".
				SetSession("User", this.LoginUser);
                SetSession("UserNameForK3",this.UserAccount);
				SetSession("UserPwdForK3",this.Password);

				SetSession("HrUserPassWord", this.Password);

				// 一期严格使用数据库名称
				SetSession("HrDbName", this.AccountSetName);
				SetSession("HrDbID", this.AccountSetID.ToString());
				SetSession("UserType", this.LoginUser.UserType);
                SetSession("k3userid", this.LoginUser.K3UserID);
                string clientip = GetClientIP();
                SetSession("HrClientIP", clientip);
                SetSession("HrClientName", GetHostName(clientip));

				// 记录日志使用
				
				LogProxy.SetThreadContextProperties("userid", GetSession("k3userid"));
				LogProxy.SetThreadContextProperties("dbid", GetSession("HrDbID"));
                // CheckRequirement has already stored "ConnectionString", so ToString has a value
                // here; the provider fragment is removed before it goes into the log context.
                LogProxy.SetThreadContextProperties("dbstr", GetSession("ConnectionString").ToString().Replace("Provider=SQLOLEDB.1;", ""));
                LogProxy.SetThreadContextProperties("clientip", GetSession("HrClientIP"));
                LogProxy.SetThreadContextProperties("clientname", GetSession("HrClientName"));

                // 只在客户端登录不记入登录日志
				if (System.Web.HttpContext.Current.Session["LoginInSource"] == null 
                    || (System.Web.HttpContext.Current.Session["LoginInSource"] != null && System.Web.HttpContext.Current.Session["LoginInSource"].ToString().ToLower() != "hrclientsystem"))
				{
					// 判断登陆用户是否存在和是否允许登陆
					// 成功
					if( CheckIsPwdAvailabled() )
					{
						// 添加错误纪录
                        if (this.LoginSystem == LoginSystemEnum.HRMS)
                        {
                            // This block runs only when the password check fails for a login whose
                            // session "LoginInSource" is not "hrclientsystem" (any casing); logins
                            // from that source skip the check entirely. Only HRMS logins write the
                            // failure log and go through auto-lock.
                            LogApp logApp = new LogApp(LogType.System);
                            logApp.UserAccount = this.UserAccount;
                            logApp.Source = HRResource.GetResource("登录", "009004026744");   //"登录";
                            logApp.Message = HRResource.GetResource("登录失败:", "009004026745") + this.ClientInfo;   //"登录失败:";
                            logApp.MessageType = EventLogEntryType.Warning;
                            logApp.WriteEventLog();
                            // This can lock the account once CheckLoginFailure reports too many
                            // failures.
                            AutoLockUserLoginWrongLog();
                        }
						// LoginCode was already set inside CheckIsPwdAvailabled or the checks it
						// calls.
						return(bResult);
					}
				}
			 
				// 成功才继续  
				if( AutoUnLockUser() == false )
				{
					// AutoUnLockUser sets 500009, 500010 or 500011 before returning false.
					return(bResult);
				}

                // 普通用户必须关联职员，且职员必须有职位
                if (this.LoginSystem == LoginSystemEnum.HRMS && login.UserType == UserTypeEnum.Common)
                {
                    // For HRMS logins, a Common user needs a linked employee (500012 otherwise)
                    // who holds at least one position (500013 otherwise); other user types skip
                    // both checks.
                    Employee emp = login.Owner;
                    if (emp == null)
                    {
                        LoginCode = 500012;
                        return (bResult);
                    }

                    // 职员没有职位不允许登录系统
                    PositionCollection positions = emp.Positions;
                    // An empty position collection blocks the login even though the password was
                    // correct.
                    if (positions.Count == 0)
                    {
                        LoginCode = 500013;
                        return (bResult);
                    }
                }

				// 清空在登陆失败的记录
				login.clearAccountLogFailInfo();
                                
				// 如果是手机密码，当成功后产生一个新的密码。。 
				if( login.EntryType == EntryTypeEnum.MobilePwd )
				{
					// Four random bytes become an unsigned integer, and its remainder modulo
					// 1,000,000 is padded to six digits: 1234567 gives "234567" and 42 gives
					// "000042". A used mobile password is replaced after each successful login.
					byte[] randomBytes = new byte[4];
					using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
					{
						rng.GetBytes(randomBytes);
					}
					string random = (BitConverter.ToUInt32(randomBytes, 0) % 1000000).ToString("D6");
					// 设置手机登陆密码
					login.SetMobileLoginPassword(random);
				}

				// The licence step and later pages read the login mode from the session.
				SetSession("loginmode", this.LoginMode);
				// 根据LoginSystem确定如何加载加密狗
				if (this.LoginSystem == LoginSystemEnum.HRMS)
				{
					// HRMS logins choose a licence key from the employee count and the user's
					// group; every other LoginSystem uses the fixed key in InitDogCRM.
					InitDog();
				}
				else
				{
					InitDogCRM();
				}


				// Workflow connection info is built only when a BinPath was supplied.
				if (this.BinPath != null)
				{
					SetWorkflowConnectInfo();
				}

				// Success is set before the permission and log writes, but an exception in them
				// still reaches the catch blocks, which reset it to false.
				bResult = true;

                // 记录登录成功的信息
                LogProxy.Info("HRC00001", 1, HRResource.GetResource("登录成功", "009004054967"));

				// 登录成功
                if (this.LoginSystem == LoginSystemEnum.HRMS)
                {
                    // Permissions are stored only for HRMS logins, after the licence login has
                    // succeeded.
                    SetPermissionSession();

                    LogApp app = new LogApp(LogType.System);
                    app.UserAccount = this.UserAccount;
                    app.Source = HRResource.GetResource("登录", "009004026744");   //"登录";
                    app.Message = HRResource.GetResource("登录成功:", "009004026746") + this.ClientInfo;   //"登录成功:;
                    app.MessageType = EventLogEntryType.Information;
                    app.WriteEventLog();
                }
			}
			catch(OleDbException ex)
			{
				// Database access failures get their own code, 500017; any other exception falls
				// through to the general handler.
				bResult = false;

				// 保存异常
				_loginException = ex;

				// 取数据时有问题 或者 连不上数据库
				_loginCode = 500017;
			}
			catch(Exception ex)
			{
				// -1 tells GetLoginErrorInfo to show the stored exception's message.
				bResult = false;

				// 保存异常
				_loginException = ex;

				// 收到非致命异常
				LoginCode = -1;
			}

            // 清空数据源，主要是为了清空密码
			if( this.LoginCode != 0 )
			{
				// Any nonzero code removes the stored connection string, so a failed login leaves
				// no usable connection in the session.
				SetSession("ConnectionString", null);
			}

			return(bResult);
		}

        /// <summary>
        /// 取得客户端的IP地址
        /// </summary>
        /// <returns></returns>
        public string GetClientIP()
        {
            // The forwarded header is tried first, then REMOTE_ADDR, then UserHostAddress. The
            // forwarded header can hold a comma-separated list, which GetHostName cannot parse and
            // so resolves through its fallback.
            string ip = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (ip == null || ip == string.Empty)
            {
                ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            }
            if (ip == null || ip == string.Empty)
            {
                ip = HttpContext.Current.Request.UserHostAddress;
            }
            return ip;
        }

        /// <summary>
        /// 取得客户端的Host名称
        /// </summary>
        /// <returns></returns>
        public string GetHostName(string clientip)
        {
            string host = string.Empty;
            try
            {
                // Parse or reverse DNS lookup failures are swallowed, and the empty result falls
                // back to REMOTE_HOST, or to an empty string when that variable is missing.
                IPAddress hostip = IPAddress.Parse(clientip);
                IPHostEntry hostent = Dns.GetHostEntry(hostip);
                host = hostent.HostName;  // 获取FQDN
            }
            catch
            {
                // exception supress
            }
            if (host == null || host == string.Empty)
            {
                string remote_host = HttpContext.Current.Request.ServerVariables["REMOTE_HOST"];
                if (remote_host != null)
                {
                    host = remote_host;
                }
                else
                {
                    host = string.Empty;
                }
            }
            return host;
        }

        /// <summary>
        /// Session中设置权限
        /// </summary>
        public void SetPermissionSession()
        {
            // Permission source, in priority order: the linked employee's right range, then the
            // group right range for CCUser accounts, then the user's own rights. "UserID" is
            // always stored.
            User user = this.LoginUser;  

            Employee emp = user.Owner;
            if (emp != null)
            {
                // 设置Session权限
                SetSession("Permissions", Right.GetEmpRightRange(emp.ID));
            }
            else
            {
                if (user.UserType == UserTypeEnum.CCUser)
                {
                    // 没有职员则变成取集团类型的用户权限
                    SetSession("Permissions", Right.GetCCUserRightRange(user.ID));
                }
                else
                {
                    SetSession("Permissions", user.GetRights());
                }
            }
            SetSession("UserID",user.ID);
        }


        /// <summary>
        /// 设置工作流需要的Session中BinPath设置
        /// </summary>
        public void SetWorkflowConnectInfo()
        {
            User user = this.LoginUser;

            // Two connection objects are built: info for the session and connInfo as its
            // repository connection, both using ConnectionSql and SQL Server as database type. A
            // culture is created from LanguageTag, so an invalid tag throws here.
            KDConnectionInfo info = new KDConnectionInfo();
            KDConnectionInfo connInfo = new KDConnectionInfo();
            info.CurrentCultureInfo = new CultureInfo(this.LanguageTag);
            info.RepositoryConnInfo.CurrentCultureInfo = info.CurrentCultureInfo;
            info.ConnectionString = this.ConnectionSql;
            connInfo.ConnectionString = this.ConnectionSql;
            connInfo.DataBaseType = DB.MsServer;
            info.OrgID = this.BinPath;
            info.RepositoryConnInfo = connInfo;
            info.DataBaseType = DB.MsServer;
            info.UserID            = user.ID.ToString();
            info.UserName          = user.Name;


            EmployeeDistributeInfo info2 = new EmployeeDistributeInfo();
            Employee emp = user.Owner;
            if (emp != null)
            {
                info2.EmployeeID = emp.ID.ToString();
            }
            else
            {
                // A user without an employee gets the empty GUID as employee ID instead of null.
                info2.EmployeeID = Guid.Empty.ToString();
            }

            info.EmployeeOrgInfo = info2;

            SetSession("ConnectionInfo", info);
        }

        /// <summary>
        /// 登录加密狗
        /// </summary>
        public void InitDog()
        {
            User user = this.LoginUser;
            Employee emp = user.Owner;

            // 增加一个加密狗人数判断
            LoginLib login = new LoginLib();
            // A positive granted employee count selects key "hr", and the group only sets
            // UserGroupType. Otherwise the key starts as "gr" and a manager or CEO group replaces
            // it with "jlr" or "ceo".
            int iGrantedProductUsers = LoginLib.GetGrantEmployeeSum();
            if (iGrantedProductUsers > 0)
            {
                // 员工大于0
                SetSession("SystemKey", "hr");

                // 只有在不为空时才允许得到相应的身份
                if (emp != null)
                {
                    RightGroupClass grp = RightGroup.GetEmployeeGroups(emp.ID);
                    if (grp == RightGroupClass.ManagerGroup)
                    {
                        SetSession("UserGroupType", "jlr");
                    }
                    else if (grp == RightGroupClass.CEOGroup)
                    {
                        SetSession("UserGroupType", "ceo");
                    }
                }
            }
            else
            {
                // 员工小于0
                SetSession("SystemKey", "gr");   //用户组

                // 只有在不为空时才允许得到相应的身份
                if (emp != null)
                {
                    // The group lookup only runs when the user has a linked employee; without one
                    // the key stays "gr" and UserGroupType is not set.
                    RightGroupClass grp = RightGroup.GetEmployeeGroups(emp.ID);
                    if (grp == RightGroupClass.ManagerGroup)
                    {
                        SetSession("SystemKey", "jlr");
                        SetSession("UserGroupType", "jlr");    //这个没有判断，可能是为了兼容CRM的写法
                    }
                    else if (grp == RightGroupClass.CEOGroup)
                    {
                        SetSession("SystemKey", "ceo");
                        SetSession("UserGroupType", "ceo");
                    }
                }
            }

            // The key is read back from the session, so whichever branch wrote last decides what
            // LoginLib.Login receives.
            string key = GetSession("SystemKey").ToString();
            LoginLibInfo = new LoginLib();
            LoginLibInfo.Login(this.AccountSetID.ToString(), this.WorkStation, LoginUser.Name, this.Password, key);

            // App的锁定模式
            SetSession("DbServerType", DbServerType.DtSqlServer);
            // 当前加密狗登录的应用所在的节点名，LockMode=SameNode时应该填写这个
            SetSession("Workstation", this.WorkStation);
            // 是否是演示版
            SetSession("IsDemo", LoginLibInfo.IsDemo);
        }

        private void InitDogCRM()
        {
            // 区分CRM SSO登录方式
            if (LoginMode == LoginModeEnum.LoginPassPort)
            {
                // A passport-mode login sets "isCRMSSO"; other modes leave that key untouched.
                SetSession("isCRMSSO", true);
            }

            SetSession("SystemKey", "Super");
            string key = GetSession("SystemKey").ToString();
            LoginLibInfo = new LoginLib();
            LoginLibInfo.Login(this.AccountSetID.ToString(), this.WorkStation, LoginUser.Name, this.Password, key);
            SetSession("DbServerType", DbServerType.DtSqlServer);
            SetSession("Workstation", this.WorkStation);
            SetSession("IsDemo", LoginLibInfo.IsDemo);

            // After logging in with key "Super" and storing its demo flag, a second LoginLib
            // instance logs the same workstation out under "Super".
            LoginLib loginlib = new LoginLib();
            loginlib.Logout(this.WorkStation, "Super");
        }
        /// <summary>
        /// 检查是否是历史数据
        /// </summary>
        /// <returns></returns>
        public bool IsHistoryVersion()
        {
            User user = this.LoginUser;
            bool isHistoryUser = false;
            // Reads LoginLibInfo, so this must be called after a successful Login has initialised
            // the licence library; otherwise it throws.
            string constring = LoginLibInfo.ConnectStringForSQL;

            // Any row in the history-login table for this user marks an archive user; with no row,
            // nothing is written to the session and false is returned.
            DataTable dt = HistoryData.GetHistoryLoginInfo(user.ID);
            if (dt.Rows.Count > 0)//判断是否为归档用户。
            {
                isHistoryUser = true;//表示为归档数据用户

                //保存登录信息
                SetSession("ZTConnectionString", constring);

                //保存原始账套ConnectionString
                string origin = "";
                int i=0;
                //将当前连接串的InitialCatalog略去，取出其他信息
                LoginModeEnum mode = this.LoginMode;
                switch (mode)
                {
                    case LoginModeEnum.LoginDirect:
                        // For "Data Source=S;Initial Catalog=DB1;User ID=u", origin becomes
                        // "Initial Catalog=DB1;User ID=u", found without regard to case.
                        i = constring.IndexOf("initial catalog", StringComparison.OrdinalIgnoreCase);
                        origin = constring.Substring(i, constring.Length - i);
                        break;
                    case LoginModeEnum.LoginStraight:
                        // LoginStraight mode takes the fifth semicolon-separated field as the part
                        // that holds the catalog.
                        string[] rear = constring.Split(new char[] { ';' });
                        origin = rear[4];
                        break;
                    case LoginModeEnum.LoginPassPort:
                        // Passport logins return after storing "ZTConnectionString", without
                        // switching the session to the archive database.
                        return isHistoryUser;
                }


                //保存归档账套的账套名称和归档日期
                string sql = "Select B.Name,B.BackupDate From Org_HistoryLogin A Left Outer Join ORG_HistoryData B On A.BaseName = B.BaseName Where A.UserID = ?";
                DataTable dt_1;
                // The user ID goes in as a 50-character NVarChar parameter matched to the "?"
                // placeholder.
                DbUtils.RunSelectCommand(sql, out dt_1, DbUtils.MakeNVarCharInParam("UserID", user.ID.ToString(), 50));
                if (dt_1.Rows.Count > 0)
                {
                    SetSession("BackName",dt_1.Rows[0][@"Name"].ToString());
                    // Only the date part of BackupDate is kept, in the current culture's short
                    // format.
                    SetSession("BackDate",((DateTime)dt_1.Rows[0][@"BackupDate"]).Date.ToShortDateString());
                }
                //构建新的连接串,并保存
                string[] front = origin.Split(new char[] { '=' });
                // Continuing the example, splitting on '=' gives "DB1;User ID" as the second
                // piece, and the text before ';', trimmed, is "DB1".
                string Catalog = front[1].Split(new char[] { ';' })[0].Trim();
                string substitute = dt.Rows[0]["BaseName"].ToString();
                // Replace swaps every occurrence of the catalog name in the whole string for the
                // archive BaseName, not only the catalog value.
                string newString = constring.Replace(Catalog, substitute);

                SetSession("ConnectionString", newString);

                SetSession("IsHistoryVersion", true);
            }

            return isHistoryUser;
        }

		/// <summary>
		/// 检查用户输入的登录信息格式
		/// </summary>
		/// <returns>
		/// true:   检查不通过
		/// false:	检查通过
		/// </returns>
		/// <remarks>
		/// 这个函数需要的信息为:
		/// LoginMode
		/// Password
		/// 需要设置的出错信息
		/// </remarks>
		private bool CheckRequirement()
		{
			// Starts as true (failed), and every early return keeps it so, after setting
			// LoginCode; only the full path clears it.
			bool bResult = true;

			// 保留的系统ID(system workflow)
			if( CheckIsSystemReserveAccount() == true )
			{
				// "system" and "workflow" are refused before any database work (500001).
				LoginCode = 500001;
                return bResult;
			}

			// 检查当前登陆帐套数据的可用性(内部函数，检查后将连接字符串属性赋值)

			if( this.LoginMode == LoginModeEnum.LoginStraight )
			{
				// 需要找到账套ID对应的账套名
				if( this.AccountSetID != -1 )
				{
					// A given ID that matches no account set gives 500015.
					Account account = CheckIsDataBaseAvailable(this.AccountSetID);
					if( account == null )
					{
						LoginCode = 500015;
						return(bResult);
					}					
					this.ConnectionSql = account.ConnectString;
					this.AccountSetName = account.Name;
                    SetSession("ConnectionString", this.ConnectionSql);
				}
                else if(this.AccountSetNumber!=null)
                {
                    // 需要找到账套编码对应的账套名
                    Account account = CheckIsDataBaseAvailable(this.AccountSetNumber);
                    // A number that matches no account set gives 500016; with neither an ID nor a
                    // number, the throw below becomes LoginCode -1 in Login.
                    if (account == null)
                    {
                        LoginCode = 500016;
                        return (bResult);
                    }
                    this.ConnectionSql = account.ConnectString;
                    this.AccountSetName = account.Name;
                    // The found ID is written back so the later session "HrDbID" and the licence
                    // login use it.
                    this.AccountSetID =account.ID;
                    SetSession("ConnectionString", this.ConnectionSql);
                }
                else
                {
                    // Reached only when AccountSetID is -1 and AccountSetNumber is null.
                    throw (new Exception("设置帐套失败!"));
                }
			}
			else
			{
				// Modes other than LoginStraight always look up by ID, so the default -1 only
				// succeeds if an account set has that ID; otherwise 500002.
				Account account = CheckIsDataBaseAvailable(this.AccountSetID);
				if( account == null )
				{
					LoginCode = 500002;
					return(bResult);
				}				
				this.ConnectionSql = account.ConnectString;
				this.AccountSetName = account.Name;
                SetSession("ConnectionString", this.ConnectionSql);
            }		
			// 检查账套数据是否可用
			if( !SystemVersion.IsCurrentVersion() )
			{
				// Checked after "ConnectionString" is stored in the session, so the version check
				// runs against the chosen account set.
				LoginCode = 500003;
                return bResult;
			}

			// 构造到此满足条件，应该返回false
			bResult = false;
			return(bResult);
		}
		/// <summary>
		/// 用户是保留的系统帐户(system、workflow)时返回真
		/// </summary>
		/// <returns></returns>
		private bool CheckIsSystemReserveAccount()
		{
			// Reads the field instead of the property, so an unset account does not throw here;
			// the comparison is case-sensitive, so "System" is not treated as reserved.
			string sName = this._userAccount;

			bool bResult = false;
			if( sName == "system" || sName == "workflow" )
			{
				bResult = true;
			}

			return(bResult);
		}
				
		/// <summary>
		/// 检查是否能连接到这个数据
		/// </summary>
		/// <param name="dbID"></param>
		/// <returns></returns>
		/// <remarks>
		/// Account表示存在的
		/// null表示不存在
		/// </remarks>
		private Account CheckIsDataBaseAvailable(int dbID)
		{
			LoginLib login = new LoginLib();
			// Every account set is fetched and scanned in order; the first one with a matching ID
			// wins.
			AccountCollection accts = login.GetAccts("", "");

			foreach( Account acct in accts )
			{
				if( acct.ID == dbID )
				{
					return(acct);
				}
			}

			// 表示失败
			return null;
		}

        private Account CheckIsDataBaseAvailable(string dbNumber)
        {
            LoginLib login = new LoginLib();
            AccountCollection accts = login.GetAccts("", "");

            foreach (Account acct in accts)
            {
                // Account numbers are compared with string equality, so case and whitespace must
                // match exactly.
                if (acct.Number == dbNumber)
                {
                    return (acct);
                }
            }

            // 表示失败
            return null;
        }

		/// <summary>
		/// 检查是否允许该用户登录
		/// </summary>
		/// <returns>
		/// true:   检查不通过并没有异常
		/// false:	检查通过
		/// </returns>
		private bool CheckIsPwdAvailabled()
		{
			// Starts as failure; only the CCUser-in-LoginStraight case or a passing CheckHrUsers
			// clears it.
			bool bResult = true;

			// 检查是否是集成用户
			if( CheckIntegrationUser() )
			{
				LoginCode = 500004;
				return(bResult);
			}
			
			switch( LoginUser.UserType )
			{
				case UserTypeEnum.CCUser:
					// Group (CCUser) accounts may log in only in LoginStraight mode, and even then
					// their password is not checked here; any other mode gives 500005.
					if( LoginMode == LoginModeEnum.LoginStraight )
					{
						//验证登陆密码时
						bResult = false;
					}
					else
					{
						LoginCode = 500005;
					}
					
					break;
				case UserTypeEnum.Intergration:
					LoginCode = 500006;
					break;
				default:
					// Every user type other than CCUser and Intergration goes through the
					// mode-specific password checks in CheckHrUsers.
					if( CheckHrUsers() == false )
					{
						bResult = false;
					}
				    break;
			}

			return(bResult);
		}
		
		/// <summary>
		/// 检查登录错误，进行自动锁定
		/// </summary>
		private void AutoLockUserLoginWrongLog()
		{
			//去取是否自动锁定用户
			User login = LoginUser;			

            // Only an account with IsStop 0 records a failed attempt or can be auto-locked.
            if (login.IsStop == 0)
            {
                LogApp app = new LogApp(LogType.LoginErrorLog);
                app.UserAccount = this.UserAccount;
                app.Source = HRResource.GetResource("登录", "009004026744");   //"登录";
                app.Message = HRResource.GetResource("登录密码错误。", "009004026736");   //"登录密码错误。";
                app.MessageType = EventLogEntryType.FailureAudit;
                app.WriteEventLog();

                //自动锁定用户
                if (login.UserType == UserTypeEnum.Common
                    || (login.UserType == UserTypeEnum.AdminUser && string.Compare(login.Account, "administrator", true) != 0))
                {
                    //开始判断是否予以锁定
                    if (login.CheckLoginFailure() == true)
                    {
                        // Common users and admin users other than "administrator" (any casing) are
                        // locked; the failure records are then cleared so the count starts again
                        // after an unlock.
                        login.setAccountStop(User.UserState.Auto);

                        //成功制定用户后，清空该用户登录错误的记录
                        login.clearAccountLogFailInfo();

                        LogApp log = new LogApp(LogType.System);
                        log.UserAccount = this.UserAccount;
                        log.Source = HRResource.GetResource("登陆失败自动锁定用户", "009004026747");   //"登陆失败自动锁定用户";
                        log.Message = HRResource.GetResource("用户登录密码错误超过指定次数，系统自动锁定该用户", "009004026748");   //"用户登录密码错误超过指定次数，系统自动锁定该用户";
                        log.MessageType = EventLogEntryType.Warning;
                        log.WriteEventLog();
                    }
                }
            }
		}

		/// <summary>
		/// 尝试解锁可以解锁的用户，将解锁不了的原因设成错误代码
		/// </summary>
		private bool AutoUnLockUser()
		{
			User usr = LoginUser;

			//先获取用户被锁定的状态
			int state = usr.IsStop;
			
            bool bResult=true;

			//自动锁定状态时尝试自动解锁
			if (state == 3)
			{
				// For state 3, CheckUnlockAutomatism may replace state through the ref parameter,
				// for example with 0, which lets the switch below allow the login.
				usr.CheckUnlockAutomatism(ref state);
			}

			//再按照不同的状态分别处理
			switch (state)
			{
				case 0:
					//正常状态,不用作任何处理
					break;
				// Example: an IsStop of 2 gives 500009, a 3 still set after the unlock attempt
				// gives 500010, and any other nonzero value, such as 1, gives 500011.
				case 2:
					//导入停用状态
					LoginCode = 500009;
					bResult=false;
					break;
				case 3:
					//自动锁定状态
					LoginCode = 500010;
					bResult=false;
					break;
				default:
					//被系统管理员锁定
					LoginCode = 500011;
					bResult=false;
					break;
			}

			return bResult;
		}

		/// <summary>
		/// 验证某帐户是否是CRM的起效帐户
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		/// 通过该某用户为集成帐户的UserType属性，判断是否验证通过
		/// </remarks>
		private bool CheckIntegrationUser()
		{
			// 只有帐户名密码登录方式需要检查集成帐户
			if( LoginMode == LoginModeEnum.LoginStraight )
			{
                string sSql = @"Select Count(Account) From HRMS_Users
								Where ID='8EFA5F00-294F-4402-9B91-55BCEFDE2D12' And Account = ? And PasswordHashValue = ?";

				// Only used in LoginStraight mode. It counts rows for a fixed user ID whose
				// account and password hash match IntegrationAccount and IntegrationPassword;
				// anything but exactly one row fails with 500004. Reading either property when it
				// is unset throws.
				int nv = DbUtils.GetInt32Value
					( 
					DbUtils.RunScalarCommand
					( 
					sSql,
					DbUtils.MakeNVarCharInParam("Account", IntegrationAccount, 50),
					DbUtils.MakeBinaryInParam("password",Cryptography.GetHashValue(this.IntegrationPassword) )
					), 0 );

				return( nv != 1 );
			}
            else
            {
                return false;
            }
		}
		
		/// <summary>
		/// 检查普通密码是否正确
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		///		主要是检查HR自己的密码，不依赖于ActiveCard进行校验
		/// </remarks>
		private bool CheckHrNormalPassword()
		{
			string sSql = "SELECT count(1) FROM HRMS_Users WHERE (Account = ?) AND PasswordHashValue= ?";

			// The account and PasswordMd5 are bound in order to the two "?" placeholders; only a
			// count of exactly 1 passes, so zero rows or duplicate rows both fail.
			int nv = DbUtils.GetInt32Value
				( 
				DbUtils.RunScalarCommand
				( 
				sSql,
				DbUtils.MakeNVarCharInParam("Account", UserAccount, 50),
				DbUtils.MakeBinaryInParam("password",PasswordMd5)
				) );

			return( nv != 1 );
		}

		/// <summary>
		/// 检查普通密码是否正确
		/// </summary>
		/// <returns>
		/// true: 走常规登录密码方式不通过
		/// false: 通过
		/// </returns>
		private bool CheckK3NormalPassword()
		{
			// 设置一个返回值
			bool bResult = false;

			try
			{
				// 如果是新安全方式需要检查时检查
				if(LoginUser.SafeMode == 1)
				{
					// 调用Login动态库提供的验证动态方式的检查检查密码
					string sError = LoginLib.CheckActiveCard(K3ConnectionSql, UserAccount, Password, AccountSetName, LanguageTag);
					// With SafeMode 1, LoginLib.CheckActiveCard returns a non-empty message on
					// failure; throwing it lets the catch below store it as the exception and set
					// -1.
					if( sError.Length > 0 )
					{
						// 将错误返回给调用程序处理
						throw(new Exception(sError));
					}
				}
				else
				{
					// 以前的老方式检查通过LoginLib的Encode
					string sSql = "SELECT count(1) FROM HRMS_Users WHERE (Account = ?) AND FSID= ?";

					// The older scheme compares LoginLib.Encode(Password) with the FSID column; a
					// count other than 1 gives 500008.
					int nv = DbUtils.GetInt32Value
						( 
						DbUtils.RunScalarCommand
						( 
						sSql,
						DbUtils.MakeNVarCharInParam("Account", UserAccount, 50),
						DbUtils.MakeVarCharInParam("password", LoginLib.Encode(Password) ,255)
						) );

                    if (nv != 1)//登录密码错误
					{
						LoginCode = 500008;
						bResult = true;
					}
				}
			}
			catch(Exception ex)
			{
				// 出错应该视为登陆不成功
				LoginCode = -1;

				// 保存异常
				_loginException = ex;

				// Any exception here, including the CheckActiveCard message, counts as a failed
				// login instead of reaching Login's catch blocks.
				bResult = true;
			}

			return(bResult);
		}

		/// <summary>
		/// 检查普通密码是否正确
		/// </summary>
		/// <returns></returns>
		private bool CheckNormalPassword()
		{
			// 设置返回信息
			bool bResult = false;

			switch(LoginUser.EntryType)
			{
				case EntryTypeEnum.Normal:
					// The HR hash is tried first; the second check runs only when it fails, so
					// either stored password lets a non-administrator in.
					if( CheckHrNormalPassword() )
					{
						// "administrator" in any casing gets no second check: a wrong HR hash
						// fails at once with 500008.
						if( string.Compare(UserAccount, "administrator", true) != 0 )
						{
							if ( CheckK3NormalPassword() )//检查失败
							{
								bResult = true;
							}
						}
						else
						{
                            LoginCode = 500008;     //登录密码错误
							bResult = true;
						}
					}
					
					break;

				case EntryTypeEnum.MobilePwd:
					string sSql = "SELECT count(1) FROM HRMS_Users WHERE (Account = ?) AND MobileLoginPassword= ?";

					// Mobile-password users are checked against MobileLoginPassword using the same
					// hash as PasswordMd5; a mismatch gives 500007. Entry types other than Normal
					// and MobilePwd throw.
					int nv = DbUtils.GetInt32Value
						( 
						DbUtils.RunScalarCommand
						( 
						sSql,
						DbUtils.MakeNVarCharInParam("Account", UserAccount, 50),
						DbUtils.MakeBinaryInParam("password",PasswordMd5)
						) );
			
					if( nv != 1 )
					{
						// 登录密码错误
						LoginCode = 500007;
						bResult = true;
					}

					break;

				default:
                    throw new NotSupportedException();
			}

			return(bResult);
		}
		
		/// <summary>
		/// 检查动态密钥是否正确
		/// </summary>
		/// <returns></returns>
		private bool CheckHrActiveCard()
		{			
			string sSql = @"Select Count(Account) From HRMS_Users
					Where Account = ? And FinfoPwd = ?";

			// The dynamic password is compared as plain text with FinfoPwd; exactly one matching
			// row passes, anything else sets 500014.
			int nv = DbUtils.GetInt32Value
				( 
				DbUtils.RunScalarCommand
				( 
				sSql,
				DbUtils.MakeNVarCharInParam("Account", this.UserAccount, 50),
				DbUtils.MakeNVarCharInParam("FinfoPwd", this.ActiveCardPwd, 255)
				), 0 );

			if( nv == 1 )
			{
				return false;
			}
			else
			{
				// 登录密码错误
				LoginCode = 500014;				
				return true;
			}

		}

		/// <summary>
		/// 	检查用户密码是否可用
		/// </summary>
		/// <returns></returns>
		private bool CheckHrUsers()
		{
			bool bResult = false;
			
			PwdCheckModeEnum pwdMode = PwdCheckMode;			
				
			// Direct login always uses the normal password check, whatever PwdCheckMode says.
			if( LoginMode == LoginModeEnum.LoginDirect )
			{
				if( CheckNormalPassword() )
				{
					bResult = true;
				}
			}
			else if( LoginMode == LoginModeEnum.LoginStraight )
			{
				switch( pwdMode )
				{
					case PwdCheckModeEnum.SimplePassword:
						if( CheckNormalPassword() )
						{
							bResult = true;
						}
						break;
					case PwdCheckModeEnum.ActiveCardPassword:
						if( CheckHrActiveCard() )
						{
							bResult = true;
						}
						break;
					case PwdCheckModeEnum.BothSimplyAndActive:
						// Because || stops early, the dynamic password is checked only after the
						// normal password passed, so both must be correct.
						if( CheckNormalPassword() || CheckHrActiveCard() )
						{
							bResult = true;
						}
						break;
					case PwdCheckModeEnum.OnlyAccount:
						// OnlyAccount mode accepts the account without any password check.
						break;
					default:
                        throw new NotSupportedException();
				}
			}
			else if( LoginMode == LoginModeEnum.LoginPassPort ||
				_loginMode == LoginModeEnum.LoginRegion )
			{
				// CRM的SSO登录不检查密码
			}
			else
			{
                // Any LoginMode outside the four handled values throws, which Login turns into
                // LoginCode -1.
                throw new NotSupportedException();
			}

			return(bResult);
		}
		#endregion


		#region Session相关操作

		private void SetSession(string key, object value)
		{
			// Both session helpers need a current request with session state; outside one,
			// HttpContext.Current or Session is null and the call throws.
			System.Web.HttpContext.Current.Session[key] = value;
		}

		private object GetSession(string key)
		{
			return(System.Web.HttpContext.Current.Session[key]);
		}
		#endregion


		#region Public静态检查方法
		/// <summary>
		/// 转换HrLanguageEnum到字符串
		/// </summary>
		/// <param name="language">HrLanguageEnum项</param>
		/// <returns>转换后的字符串</returns>
		public static string ConvertHrLanguageEnumToString(HrLanguageEnum language)
		{
			// Unlisted enum values fall back to "zh-chs", so LanguageTag is never empty.
			switch( language )
			{
				case HrLanguageEnum.ChineseSimplified:
					return("zh-chs");
				case HrLanguageEnum.ChineseTraditional:
					return("zh-cht");
				case HrLanguageEnum.English:
					return("en");
				default:
					return("zh-chs");
			}

		}

		/// <summary>
		/// 转换字符串到HrLanguageEnum
		/// </summary>
		/// <param name="language">字符串</param>
		/// <returns>转换后的HrLanguageEnum项</returns>
		public static HrLanguageEnum ConvertStringToHrLanguageEnum(string language)
		{
			// Matching is case-insensitive ("EN" gives English), unknown text maps to
			// ChineseSimplified, and a null argument throws on ToLower.
			switch( language.ToLower() )
			{
				case "zh-chs":
					return(HrLanguageEnum.ChineseSimplified);
				case "zh-cht":
					return(HrLanguageEnum.ChineseTraditional);
				case "en":
					return(HrLanguageEnum.English);
				default:
					return(HrLanguageEnum.ChineseSimplified);
			}

		}

		/// <summary>
		/// 转换字符串到PwdCheckModeEnum
		/// </summary>
		/// <param name="pwdCheck">密码检查方式字符串</param>
		/// <returns>转换后的PwdCheckModeEnum项</returns>
		public static PwdCheckModeEnum ConvertStringToPwdCheckModeEnum(string pwdCheck)
		{
			// Matching is case-insensitive: "LoginBothPwd" gives BothSimplyAndActive, an empty
			// string gives OnlyAccount, and unknown text falls back to SimplePassword.
			switch( pwdCheck.ToLower() )
			{
				case "kdlogin":
					return(PwdCheckModeEnum.SimplePassword);
				case "loginuserpwd":
					return(PwdCheckModeEnum.SimplePassword);
				case "loginrandompwd":
					return(PwdCheckModeEnum.ActiveCardPassword);
				case "loginbothpwd":
					return(PwdCheckModeEnum.BothSimplyAndActive);
				case "loginstraight":
					return(PwdCheckModeEnum.OnlyAccount);
				case "":
					return(PwdCheckModeEnum.OnlyAccount);
				default:
					return(PwdCheckModeEnum.SimplePassword);
			}

		}
		#endregion

        #region 获取登录错误信息
        public string GetLoginErrorInfo()
        {
            string strError = "";
            // Each known code maps to a localized message; only 0 is a success text.
            switch (this.LoginCode)
            {
                case 0:    //成功
                    strError = HRResource.GetResource("登录成功", "009004026727");   //登录成功
                    break;
                case 500000:
                    strError = HRResource.GetResource("用户不存在。", "009004026728");    //用户不存在。   
                    break;
                case 500001:
                    strError = HRResource.GetResource("内置帐号不能登录系统。", "009004026729");   //内置帐号不能登录系统。
                    break;
                case 500002:
                    strError = HRResource.GetResource("找不到数据库连接串。", "009004026730");   //找不到数据库连接串。
                    break;
                case 500003:
                    strError = HRResource.GetResource("账套版本不一致。", "009004026731");   //账套版本不一致。
                    break;
                case 500004:
                    strError = HRResource.GetResource("集成用户ID和密码出现错误，登录不成功。", "009004026732");   //集成用户ID和密码出现错误，登录不成功。
                    break;
                case 500005:
                    strError = HRResource.GetResource("集团用户不能从主界面登录。", "009004026733");   //集团用户不能从主界面登录。
                    break;
                case 500006:
                    strError = HRResource.GetResource("集成用户不能登录系统。", "009004026734");   //集成用户不能登录系统。
                    break;
                case 500007:
                    strError = HRResource.GetResource("手机密码错误。", "009004026735");    //手机密码错误。
                    break;
                case 500008:
                    strError = HRResource.GetResource("登录密码错误。", "009004026736");   //登录密码错误。
                    break;
                case 500009:
                    strError = HRResource.GetResource("该用户现在为“导入停用”状态，请联系系统管理员改为“正常使用”状态。", "009004026737");   //该用户现在为“导入停用”状态，请联系系统管理员改为“正常使用”状态。
                    break;
                case 500010:
                    strError = HRResource.GetResource("您输入登录密码错误超过系统允许的次数，登录用户被系统锁定！请联系系统管理员处理。", "009004026738");   //您输入登录密码错误超过系统允许的次数，登录用户被系统锁定！请联系系统管理员处理。
                    break;
                case 500011:
                    strError = HRResource.GetResource("登录用户被系统管理员锁定，请联系系统管理员处理。", "009004026739");   //登录用户被系统管理员锁定，请联系系统管理员处理。
                    break;
                case 500012:
                    strError = HRResource.GetResource("该普通用户没有关联职员，不能登录系统，请联系系统管理员先设置职员关联。", "009004026740");   //该用户为普通用户，没有关联对应的职员信息，请联系管理员处理。
                    break;
                case 500013:
                    strError = HRResource.GetResource("该用户关联的职员没有对应职位，不能登录系统。", "009004026741");   //职员没有职位不允许登录系统
                    break;
                case 500014:
                    strError = HRResource.GetResource("动态密码错误。", "009004026749");   //动态密码错误。
                    break;
                case 500015:
                    strError = HRResource.GetResource("账套的ID错误，请通过账套管理工具获取账套ID！", "009004026750");   //"账套的ID错误，请通过账套管理工具获取账套ID！";
                    break;
                case 500016:
                    strError = HRResource.GetResource("账套的编号为空，请通过账套管理工具获取账套编号，然后在Webconfig中配置！", "009004026751");   //"帐套的编号为空，请通过帐套管理工具获取帐套编号，然后在Webconfig中配置！";
                    break;
                case 500017:
                    strError = HRResource.GetResource("数据库访问错误，登录失败！", "009004054025");   //"数据库访问错误，登录失败！";
                    break;
                // -1 is set by the catch blocks; the stored exception's message is shown as is,
                // and a -1 without an exception throws instead of returning text.
                case -1:
                    // 应该发生异常，但由于没有出现异常，则返回缺省的错误提示
                    if (this._loginException != null) //返回真正的异常信息
                    {
                        strError = this._loginException.Message;
                    }
					else
					{
						throw(new Exception(HRResource.GetResource("出现异常，但没有设置异常信息", "009004026742")));     //"出现异常，但没有设置异常信息"
					}

                    break;
				default:
					// Codes outside the table throw, so every new LoginCode needs a case here.
					throw(new Exception(HRResource.GetResource("错误的编码LoginCode", "009004026743")));       //"错误的编码LoginCode"
            }
            return strError;
        }
        #endregion
    }
}
