#region 版本说明
/* 存放方法及其他杂项 */
#endregion

using System;
using System.Data;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Cache;
using Kingdee.K3.HR.Common.Configuration;
using Kingdee.K3.HR.Common.ExceptionHandle;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.Common.Security;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.DataAccess;
using Kingdee.K3.HR.ServerCommon;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.PUBLIC.CommonService;
using Kingdee.K3.PUBLIC.PassportService;
using Kingdee.K3.HR.BusinessFacade.SyncLibWebService;
using System.Threading;
using Microsoft.Win32;

namespace Kingdee.K3.HR.BusinessFacade
{
    ///<summary>
    ///存放方法及其他杂项
    ///</summary> 
    public class BaseSetting : MarshalByRefObject, IBaseSetting
    {
        /// <summary>
        /// Backing delegate for the OnServerDateTime event. OnTime calls each subscriber one at a
        /// time and drops any subscriber that throws.
        /// </summary>
        private ServerDateTimedEventHandler onServerDateTimed;
        private ServerTerminatedEventHandler onServerTerminated;//服务器终止
        /// <summary>
        /// Unnamed Mutex private to this instance. ScanClient and UnRegisterClient both take it, so
        /// a removal from the client group cannot run during a scan on another thread. A thread
        /// that already holds it can enter again without blocking itself.
        /// </summary>
        private Mutex mutex = new Mutex();

        //服务器的优先租赁寿命
        public override object InitializeLifetimeService()
        {
            // With a null lease, .NET Remoting never expires this object. It stays alive for as
            // long as the host process runs, whether or not clients call it.
            return null; //租赁寿命为无限
        }

        #region Access Service
        /// <summary>
        /// 测试连接
        /// 用于测试服务器是否启动
        /// </summary>
        public void TestConnect()
        {
        }

        /// <summary>
        /// 获取服务器的当前日期
        /// </summary>
        /// <returns></returns>
        public DateTime GetServerDateTime()
        {
            // Unlike GetServerDate, this also calls ClientGroup.UpdateLastTime before it returns
            // the server's local clock.
            ClientGroup.UpdateLastTime();
            return System.DateTime.Now;
        }

        /// <summary>
        /// 获取服务器的当前日期
        /// </summary>
        /// <returns>服务器的当前日期</returns>
        public DateTime GetServerDate()
        {
            return System.DateTime.Now;
        }

        /// <summary>
        /// 获取公司列表
        /// </summary>
        /// <param name="language">语言标志</param>
        /// <returns>返回公司列表</returns>
        public DataSet GetCompanyList(string language)
        {
            return AccountLib.GetCompanyList(language);
        }

        /// <summary>
        /// 获取帐套列表
        /// </summary>
        /// <param name="language">语言标志</param>
        /// <param name="company">所属公司</param>
        /// <param name="password">系统管理员密码</param>
        /// <returns>返回帐套列表</returns>
        public DataSet GetAccountList(string language, string company, string password)
        {
            return AccountLib.GetAccountList(language, company, password);
        }

        /// <summary>
        /// 获取帐套列表(服务器端界面用)
        /// </summary>
        /// <param name="language">语言</param>
        /// <returns>帐套列表</returns>
        public DataSet GetHRSerciveAcctList(string language)
        {
            return AccountLib.GetHRSerciveAcctList(language);
        }

        /// <summary>
        /// 客户端登陆
        /// </summary>
        /// <param name="session">登陆用户会话基本数据</param>
        /// <returns>登陆用户会话基本数据，并包含当前用户的唯一标识</returns>
        public LoginSession AddDog(LoginSession session)
        {
            // Logs the caller's server, workstation and user name before login. LoginLib.Login
            // then handles the login, and the session it returns goes back to the caller
            // unchanged.
            LogProxy.Write("AddDog()--Server：" + session.Server + "; WorkStation:   " + session.WorkStation + "; UserName : " + session.UserName);

            return LoginLib.Login(session);
        }

        /// <summary>
        /// 客户端退出
        /// </summary>
        /// <param name="session">客户端的唯一标识</param>
        /// <returns>是否退出成功</returns>
        public bool RemoveDog(LoginSession session)
        {
            LogProxy.Write("RemoveDog()--Server：" + session.Server + "; WorkStation:   " + session.WorkStation + "; UserName : " + session.UserName);
            // Logout is keyed only by language, SubID, DatabaseID and WorkStation. The other
            // session fields are only written to the log.
            return LoginLib.Logout(session.Language, session.SubID, session.DatabaseID, session.WorkStation);
        }

        /// <summary>
        /// 登记客户端
        /// </summary>
        /// <param name="client"></param>
        public void RegisterClient(Client client)
        {
            LoginSession session = client.Session;
            LogProxy.Write("RegisterClient()--Server：" + session.Server + "; WorkStation:   " + session.WorkStation + "; UserName: " + session.UserName + "; ID: " + client.Identity.ToString());

            //添加到客户端管理组，并设为当前客户端
            ClientGroup.Register(client);
            // These thread-context properties are set after registration, so later log entries on
            // this thread carry the user ID, database, connection string, client IP and machine
            // name.
            LogProxy.SetThreadContextProperties("userid", client.User.UserID.ToString());
            LogProxy.SetThreadContextProperties("dbid", client.Session.DatabaseID);
            LogProxy.SetThreadContextProperties("dbstr", client.User.ConnectionString);
            LogProxy.SetThreadContextProperties("clientip", client.User.IP);
            LogProxy.SetThreadContextProperties("clientname", client.User.MachineName);
            // This entry is written after the context properties are set, so the success record is
            // tagged with the client's details.
            LogProxy.Info("HRC00001", 1, ResManager.LoadKDString("登录成功", "005036054753"));
        }

        /// <summary>
        /// 取消客户端登记
        /// </summary>
        /// <param name="identity"></param>
        public void UnRegisterClient(Guid identity)
        {
            LogProxy.Write("UnRegisterClient()--ID：" + identity.ToString());
            Client client = null;
            try
            {
                // If the lookup throws ServerException, the method returns at once. Logout,
                // removal from the group and the cache clear are all skipped.
                client = ClientGroup.GetCurrent(identity);
            }
            catch (ServerException)
            {
                return;
            }
            //退出
            RemoveDog(client.Session);
            //移除客户端组
            try
            {
                // Removal happens under the same mutex that ScanClient holds, so the group is not
                // changed while a scan is walking it.
                mutex.WaitOne();
                ClientGroup.Remove(identity);
            }
            finally
            {
                mutex.ReleaseMutex();
            }

            // 清除缓存
            CacheManager.Instance().RemoveObject(string.Format("/_{0}/", identity));
        }

        /// <summary>
        /// 扫描并清理阻塞的客户端
        /// </summary>
        /// <param name="second">已经阻塞的时间（s）</param>
        public void ScanClient(int second)
        {
            // Holds the most recent scan log line. Each pass through the loop overwrites it.
            string log = string.Empty;
            try
            {
                mutex.WaitOne();
                System.Collections.Generic.List<Client> clients = ClientGroup.GetAll();
                // The loop walks backwards so that RemoveAt(i - 1) never shifts an entry that has
                // not been visited yet. With three clients, indices 2, 1 and 0 are visited, and
                // removing index 2 leaves 0 and 1 where they were.
                for (int i = clients.Count; i > 0; i--)
                {
                    Client client = clients[i - 1];
                    LoginSession session = client.Session;
                    log = "ScanClient()--Server：" + session.Server + "; WorkStation:   " + session.WorkStation + "; UserName : " + session.UserName + "; LastAccessTime: " + client.LastCallTime;
                    LogProxy.Write(log);
                    TimeSpan tsTemp = DateTime.Now.Subtract(client.LastCallTime);
                    double dTemp = tsTemp.TotalSeconds;
                    // The comparison is strictly greater than. With second = 600, a client last
                    // seen 601 seconds ago is logged out, and one seen exactly 600 seconds ago is
                    // kept.
                    if (dTemp > second)
                    {
                        LogProxy.Write("RemoveClient ---Server：" + session.Server + "; WorkStation:   " + session.WorkStation + "; UserName : " + session.UserName + "; Account: " + client.HRUser.UserAccount + "; ID: " + client.Identity.ToString() + "; LostCallTime: " + dTemp);
                        // The client is logged out through RemoveDog before its entry is dropped
                        // from the scanned list.
                        RemoveDog(client.Session);
                        clients.RemoveAt(i - 1);
                    }
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }



        /// <summary>
        /// 服务器事件
        /// </summary>
        public event ServerDateTimedEventHandler OnServerDateTime
        {
            // Synchronized locks the instance during add and remove, so two concurrent
            // subscriptions cannot overwrite each other's change to the delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                onServerDateTimed += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                onServerDateTimed -= value;
            }
        }

        /// <summary>
        /// 循环更新事件
        /// </summary>
        public void OnTime()
        {
            string strTime = AppConfiguration.GetAppSettingValue("PollTimeOfSecond");
            // RemoveClientSecond is the idle limit in seconds passed to ScanClient.
            // Convert.ToInt32 turns a missing (null) setting into 0. A non-numeric value throws
            // before any subscriber is notified.
            string removeClientSecond = AppConfiguration.GetAppSettingValue("RemoveClientSecond");
            ScanClient(Convert.ToInt32(removeClientSecond));
            if (onServerDateTimed != null)
            {
                ServerDateTimedEventHandler del = null;
                // GetInvocationList gives a snapshot array. Each subscriber is called on its own,
                // so one that fails does not stop the rest, and removing a subscriber inside the
                // loop does not disturb the iteration.
                foreach (Delegate d in onServerDateTimed.GetInvocationList())
                {
                    try
                    {
                        del = (ServerDateTimedEventHandler)d;
                        //继续监听不成功的，将从调用列表移除
                        del(DateTime.Now);
                    }
                    catch
                    {
                        // A subscriber whose call throws is unsubscribed, so it is not called
                        // again on later ticks.
                        onServerDateTimed -= del;
                    }
                }
            }
        }

        /// <summary>
        /// 服务器终止
        /// </summary>
        public event ServerTerminatedEventHandler OnServerTerminated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                onServerTerminated += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                onServerTerminated -= value;
            }
        }

        /// <summary>
        /// 登出
        /// </summary>
        /// <param name="info">见ResManager.LoadKDString("服务器已被终止", "005036014786")</param>
        public void BroadCastingInfo(string info)
        {
            //终止所有服务器端的龙骨
            ClearDog();

            //广播
            if (onServerTerminated != null)
            {
                // Subscribers are notified only after ClearDog has logged out the idle clients.
                // This localized text is used as the log message for any handler that fails.
                info = ResManager.LoadKDString("服务器已被终止", "005036014786", ResourceProxy.Language);
                ServerTerminatedEventHandler del = null;
                // Same snapshot pattern as OnTime: every handler is called separately with null
                // sender and null arguments.
                foreach (Delegate d in onServerTerminated.GetInvocationList())
                {
                    try
                    {
                        del = (ServerTerminatedEventHandler)d;
                        del(null, null);
                    }
                    catch (Exception exc)
                    {
                        // The failure is logged with the exception before the handler is removed.
                        // A broken subscriber therefore leaves a trace and is not called on the
                        // next broadcast.
                        LogProxy.Write(info, exc);
                        onServerTerminated -= del;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Logs out only clients whose Status is Idle. Clients in any other status keep their
        /// login, and no entry is removed from ClientGroup here.
        /// </summary>
        private void ClearDog()
        {
            System.Collections.Generic.List<Client> clients = ClientGroup.GetAll();
            foreach (Client client in clients)
            {
                //闲置状态
                if (client.Status == Status.Idle)
                {
                    //退出
                    RemoveDog(client.Session);
                }
            }
        }

        #endregion

        #region UpdateSetting


        /// <summary>
        /// 是否为服务器当前版本
        /// </summary>
        public bool IsCurrentVersion(string connString, K3Version k3Version)
        {
            bool currentVersion = false;
            // The shared static connection string is assigned first, because the VersionDB call
            // below takes no connection argument. The assignment stays in place after this method
            // returns.
            ConnectionString.SqlConnectionString = connString;
            // The KSE value compares against the KSE version triple. Every other K3Version value
            // uses the default MaxVersion, MidVersion and MinVersion triple.
            if (k3Version == K3Version.KSE)
            {
                currentVersion = VersionDB.IsCurrentVersion(
                 VersionInfo.MaxVersion_KSE,
                 VersionInfo.MidVersion_KSE,
                 VersionInfo.MinVersion_KSE);
            }
            else
            {
                currentVersion = VersionDB.IsCurrentVersion(
                  VersionInfo.MaxVersion,
                  VersionInfo.MidVersion,
                  VersionInfo.MinVersion);
            }
            return currentVersion;
        }

        #endregion

        #region login
        #region 获取护照信息
        /// <summary>
        /// 获取护照中信息的状态
        /// </summary>
        /// <param name="passport"></param>
        /// <returns></returns>
        public SignInStatus GetStatus(string passport)
        {
            // These passport members hand the passport string straight to SignIn and return its
            // result unchanged.
            return SignIn.GetStatus(passport);
        }

        /// <summary>
        /// 转化状态
        /// </summary>
        /// <param name="passport">护照xml字串</param>
        /// <returns>状态</returns>
        public int GetStatusInt(string passport)
        {
            return SignIn.GetStatusInt(passport);
        }

        /// <summary>
        /// 获得护照各段的值
        /// </summary>
        /// <param name="passport"></param>
        /// <param name="segment"></param>
        /// <returns></returns>
        public string GetString(string passport, string segment)
        {
            return SignIn.GetString(passport, segment);
        }

        /// <summary>
        /// 用户帐户登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public string Logon(string username, string password)
        {
            // Returns whatever passport string SignIn.Logon produces for the given credentials.
            return SignIn.Logon(username, password);
        }

        /// <summary>
        /// 检验护照有效性
        /// </summary>
        /// <param name="passport"></param>
        /// <returns></returns>
        public int Verify(string passport)
        {
            return SignIn.Verify(passport);
        }
        #endregion
        #endregion




        /// <summary>
        /// Maps a portal user name to the matching account through UserDB. Returns null when the
        /// table is null or has no rows.
        /// </summary>
        public User GetK3User(string connString, string userName)
        {
            User k3User = null;

            UserDB oUserDB = new UserDB();

            DataTable dtUserInfo = oUserDB.GetK3UserByPortalUser(connString, userName);

            if (dtUserInfo != null && dtUserInfo.Rows.Count > 0)
            {
                // Only the first returned row is used. FName becomes the account name and FSID is
                // the stored password.
                k3User = new User();

                // 用户账号
                k3User.K3User = dtUserInfo.Rows[0]["FName"].ToString();

                // 用户密码
                string pwd = dtUserInfo.Rows[0]["FSID"] == null
                    ? ""
                    : dtUserInfo.Rows[0]["FSID"].ToString();
                // 解密密码
                k3User.K3PassWord = Cryptography.Decode(pwd);
            }
            return k3User;
        }




        #region 系统登录界面iformHELP 实现

        /// <summary>
        /// 显示帮助信息
        /// </summary>
        /// <param name="language"></param>
        /// <param name="projectid"></param>
        /// <param name="curHwnd"></param>
        /// <param name="key"></param>
        /// <param name="lngMode"></param>
        /// <param name="strSub"></param>
        /// <param name="lngType"></param>
        /// <returns></returns>
        public string ShowHELP(string language, string projectid, int curHwnd, string key,
            int lngMode, string strSub, int lngType)
        {
            // Passes every argument straight to HelpLib and returns its string result.
            return HelpLib.ShowHELP(
                language, projectid, curHwnd, key, lngMode, strSub, lngType);
        }

        /// <summary>
        /// 获取门户服务器地址
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public string GetPortServerAddress(string language)
        {
            return AccountLib.GetPortServerAddress(language);
        }

        /// <summary>
        /// 获取已下发的同步员工信息数量
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public int GetGrantEmployeeSum(string language)
        {
            return AccountLib.GetGrantEmployeeSum(language);
        }

        /// <summary>
        /// 更新人事信息在线
        /// </summary>
        /// <param name="sDsn"></param>
        /// <param name="language"></param>
        /// <param name="reason"></param>
        /// <param name="empID"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool UpdatePAEmpInfo(string sDsn, string language,
            UpdatePAEmpInfoReason reason, Guid empID, out string message)
        {
            // message is filled by SyncLib, and the boolean result is returned exactly as SyncLib
            // gives it.
            return SyncLib.UpdatePAEmpInfo(sDsn, language, reason, empID, out message);
        }


        /// <summary> 
        /// 获取P3License
        /// </summary>
        public string[] GetLicenseInfo(string language)
        {
            return LoginLib.GetLicenseInfo(language);
        }

        #endregion

        /// <summary>
        /// 获取License公司名称
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public string GetLicenseCompany(string language)
        {
            return LoginLib.GetLicenseCompany(language);
        }

        /// <summary> 
        /// 获取认证中心地址
        /// </summary>
        public string GetK3ServiceURL(K3ServiceType k3ServiceType, out bool needAlert,
            out string serviceExpireDate)
        {
            // Fallback address. It is returned when the registration date is unusable or already
            // past, and also for service types the switch below does not handle.
            string url = "http://service.example/";
            needAlert = false;
            // Requires a current registered client. Its language and IP drive both license
            // lookups.
            User user = ClientGroup.GetCurrent().User;

            // Asks the license manager component for the registration date as a string.
            string strDate = LoginLib.GetComStringByWebServer(user.Language, "kdsvrmgr.LicenseMgr", "GetLicInfo",
                new object[] { "RegDate" });
            DateTime regDate;
            // An unparseable date, or one earlier than today, sends back the fallback address.
            // needAlert stays false, and serviceExpireDate becomes DateTime.MinValue formatted as
            // "0001-01-01".
            if (DateTime.TryParse(strDate, out regDate) == false || regDate.Date < DateTime.Now.Date)
            {
                regDate = DateTime.MinValue;
                serviceExpireDate = regDate.ToString("yyyy-MM-dd");
                return url;    // 默认地址
            }

            // The alert window is 30 days and includes today. A date 10 days ahead sets needAlert,
            // while one 45 days ahead does not.
            if (regDate.Date < DateTime.Now.Date.AddDays(30))
            {
                needAlert = true;
            }

            serviceExpireDate = regDate.ToString("yyyy-MM-dd");

            // The KINGDEE type gets a fixed address and skips the second license lookup.
            if (k3ServiceType == K3ServiceType.KINGDEE)
            {
                return "http://csrc.example/";
            }
            // 知识库及问题解答
            else
            {
                // The second lookup passes "ServiceHttp," followed by the client's IP. It returns
                // a base address, and the switch then appends a loginType query parameter to it.
                object[] _args = { string.Concat("ServiceHttp,", user.IP) };
                string _str = LoginLib.GetComStringByWebServer(user.Language, "kdsvrmgr.LicenseMgr", "GetLicInfo",
                    _args);
                switch (k3ServiceType)
                {
                    case K3ServiceType.Help:
                        _str += "&loginType=KnowledgeBase";
                        break;
                    case K3ServiceType.Question:
                        _str += "&loginType=Questions";
                        break;
                    // Any other type discards the looked-up address and returns the fallback.
                    default:
                        _str = url;
                        break;
                }
                return _str;
            }
        }

        /// <summary> 
        /// 获取安装信息
        /// </summary>
        public string[] GetInstallInfo(K3Version k3Version)
        {
            // The array always has four slots, but only index 0 (serial number) and index 1
            // (product version plus service pack) are ever filled. The rest stay null.
            string[] info = new string[4];
            string spVersion = string.Empty;
            // Any failure is swallowed, and whatever was filled so far is returned. A missing
            // registry key makes OpenSubKey return null, so the next GetValue throws and the array
            // comes back empty.
            try
            {
                // 序列号
                RegistryKey rkLisence = GetRegsiterKey(@"SOFTWARE\KINGDEE\Registered", k3Version);
                info[0] = (string)rkLisence.GetValue("SerialNO");

                // 版本号
                info[1] = (string)rkLisence.GetValue("PRODUCTVERSION");
                rkLisence = GetRegsiterKey(@"SOFTWARE\KINGDEE\KDPRODUCT", k3Version);
                spVersion = (string)rkLisence.GetValue("SPVERSION");
                // A service pack value of "3" becomes "SP3" and is appended to the product
                // version. If SPVERSION is absent, the throw leaves info[1] as the bare product
                // version.
                if (spVersion.Length > 0)
                {
                    spVersion = "SP" + spVersion;
                }
                info[1] = info[1].ToString() + spVersion;
            }
            catch
            {
            }
            return info;
        }

        /// <summary>
        /// Opens the key read-only under HKEY_LOCAL_MACHINE, adding a \KSE subkey for the KSE
        /// value. Returns null when the key does not exist.
        /// </summary>
        private static RegistryKey GetRegsiterKey(string strKey, K3Version k3Version)
        {
            RegistryKey rkLisence;
            if (k3Version == K3Version.KSE)
            {
                rkLisence = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKey + "\\KSE");
            }
            else
            {
                rkLisence = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKey);
            }
            return rkLisence;
        }

        /// <summary>
        /// 检测当前数据库是否被使用
        /// </summary>
        /// <returns></returns>
        public bool DBHasBeenUsed()
        {
            // Returns the SystemSettingDB answer unchanged.
            bool vailed = SystemSettingDB.DBHasBeenUsed();

            return vailed;
        }


        /// <summary>
        /// 登录WebServer
        /// </summary>
        /// <returns></returns>
        public string GetComStringByWebServer(string language, string comptmentName, string mothedName, object[] args)
        {
            // Passes the component name, method name and arguments straight to LoginLib.
            return LoginLib.GetComStringByWebServer(language, comptmentName, mothedName, args);
        }







        #region 窗口控件布局

        /// <summary>
        /// 获取窗体指定用户的自定义布局信息
        /// </summary>
        /// <param name="nameSpaceName">窗体命名空间</param>
        /// <param name="formName">窗体名称</param>
        /// <param name="userID">用户ID</param>
        public CtrlLayouts GetFormCtrlLayout(string nameSpaceName, string formName, Guid userID)
        {
            // Builds one CtrlLayout per row returned for this namespace, form and user. An empty
            // table gives an empty collection.
            CtrlLayouts ctrlLayouts = new CtrlLayouts();
            CtrlLayoutDB ctrlLayoutDB = new CtrlLayoutDB();
            // 获取窗口控件布局
            DataTable formLayouts = ctrlLayoutDB.GetFormCtrlLayout(nameSpaceName, formName, userID);
            CtrlLayout layout;
            foreach (DataRow row in formLayouts.Rows)
            {
                layout = new CtrlLayout();
                layout.LayoutID = Convert.ToInt32(row["FID"]);
                // Loaded layouts are marked Unchange, so SaveCtrlLayout ignores them unless the
                // caller changes their status.
                layout.LayoutStatus = LayoutActionStatus.Unchange;
                layout.NameSpaceName = row["FNameSpaceName"].ToString();
                layout.CtrlID = row["FCtrlID"].ToString();
                layout.UserID = new Guid(row["FUserID"].ToString());
                layout.UserCtrlLayout = (byte[])row["FLayout"];
                layout.FormName = row["FFormName"].ToString();

                ctrlLayouts.Add(layout);
            }
            return ctrlLayouts;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="layouts"></param>
        public void SaveCtrlLayout(CtrlLayouts layouts)
        {
            CtrlLayoutDB ctrlLayoutDB = new CtrlLayoutDB();
            foreach (CtrlLayout layout in layouts)
            {
                // Add and Update both go through AddCtrlLayout. Any other status, including
                // Unchange, is skipped, and nothing is deleted here.
                switch (layout.LayoutStatus)
                {
                    case LayoutActionStatus.Add:
                    case LayoutActionStatus.Update:
                        // 保存布局
                        ctrlLayoutDB.AddCtrlLayout(layout);
                        break;
                }
            }
        }

        /// <summary>
        /// 获取用户当前窗体未设置布局的布局的控件信息
        /// </summary>
        /// <param name="nameSpace">命名空间</param>
        /// <param name="formName">窗体名称</param>
        /// <param name="isFormHasLayout">反应窗体是否给予布局功能</param>
        /// <param name="noLayoutCtrlIDs">需要给窗体的控件布局</param>
        public void GetCtrlWithoutLayout(string nameSpace, string formName, out bool isFormHasLayout,
            out System.Collections.Hashtable noLayoutCtrlIDs)
        {
            // Defaults: the form is treated as supporting layout, with no controls listed. A null
            // table from CtrlLayoutDB leaves these defaults in place.
            noLayoutCtrlIDs = new System.Collections.Hashtable();
            isFormHasLayout = true;
            CtrlLayoutDB ctrlLayoutDB = new CtrlLayoutDB();
            DataTable ctrlInfos = ctrlLayoutDB.GetCtrlWithoutLayout(nameSpace, formName);
            if (ctrlInfos != null)
            {
                // A single row with FType 0 or 1 marks the whole form as having no layout support.
                // The method returns with an empty table and ignores every FType 2 row.
                if (ctrlInfos.Select("FType=0 or FType=1").Length > 0)
                {
                    isFormHasLayout = false;
                    return;
                }
                else
                {
                    // FType 2 rows name the controls that still need a layout. Each control ID is
                    // stored as both key and value, and duplicates are skipped, so IDs "a", "a",
                    // "b" give two entries.
                    DataRow[] noLayoutCtrls = ctrlInfos.Select("FType=2");
                    if (noLayoutCtrls.Length > 0)
                    {
                        foreach (DataRow row in noLayoutCtrls)
                        {
                            if (!noLayoutCtrlIDs.ContainsKey(row["FCtrlID"].ToString()))
                            {
                                noLayoutCtrlIDs.Add(row["FCtrlID"].ToString(), row["FCtrlID"].ToString());
                            }
                        }
                    }
                }
            }
        }
        #endregion

        public string GetLoginMode()
        {
            // Returns the raw LoginMode setting without checking or converting it.
            return AppConfiguration.GetAppSettingValue("LoginMode");
        }

        /// <summary>
        /// 读取人事K3客户端的字体设置
        /// </summary>
        /// <returns>返回字体设置信息</returns>
        public System.Collections.Hashtable GetFontSet()
        {
            System.Collections.Hashtable fonts = new System.Collections.Hashtable();
            // An exception ends the reads but keeps the keys already set. If reading FontEN
            // throws, the table still holds FontCHS and FontCHT.
            try
            {
                fonts["FontCHS"] = AppConfiguration.GetAppSettingValue("FontCHS");
                fonts["FontCHT"] = AppConfiguration.GetAppSettingValue("FontCHT");
                fonts["FontEN"] = AppConfiguration.GetAppSettingValue("FontEN");
            }
            catch
            { }
            return fonts;
        }
    }
}
