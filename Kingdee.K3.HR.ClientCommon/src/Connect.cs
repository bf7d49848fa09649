/*
 * Holds the client's single remoting proxy to IBaseSetting in a static field and routes login,
 * logout, server-time and lookup calls through it. LoginConnect must run first, since it is the
 * only method that creates the proxy; StartConnect, TestConnect and the pass-through methods use
 * whatever proxy it left. LoginServer registers the client and then wires up server shutdown.
 * baseSetting raises OnServerTerminated into a ClientSubscibeEvent, whose ServerTerminated event
 * calls OnServerTerminated here; that handler clears the server time, sets Online to false and
 * shows a warning. The IUserMaintain methods create a fresh proxy on every call and do not use
 * baseSetting.
 */
namespace Kingdee.K3.HR.ClientCommon
{
    using global::Kingdee.K3.HR.BusinessFacade.Interface;
    using global::Kingdee.K3.HR.ClientCommon.FactoryService;
    using global::Kingdee.K3.HR.Common;
    using global::Kingdee.K3.HR.Common.EventArgs;
    using global::Kingdee.K3.HR.Common.Log;
    using global::Kingdee.K3.HR.Common.Model;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Net.Sockets;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;

    public static class Connect
    {
        /// <summary>
        /// Backing delegate for OnSetNetwareIcon; the explicit add and remove accessors combine
        /// into it and remove from it, and the Online setter invokes it.
        /// </summary>
        private static SetNetwareIconHandler _onSetNetwareIcon;
        /// <summary>
        /// Last known connection state, changed only through the Online setter so that listeners
        /// are notified.
        /// </summary>
        private static bool online;
        private static IBaseSetting baseSetting;
        /// <summary>
        /// Relay object between the remote terminated event and OnServerTerminated; it is replaced
        /// each time RegistGlobalEvent runs.
        /// </summary>
        private static ClientSubscibeEvent subscribe;

        public static  event SetNetwareIconHandler OnSetNetwareIcon
        {
            add
            {
                _onSetNetwareIcon = (SetNetwareIconHandler) Delegate.Combine(_onSetNetwareIcon, value);
            }
            remove
            {
                _onSetNetwareIcon = (SetNetwareIconHandler) Delegate.Remove(_onSetNetwareIcon, value);
            }
        }

        /// <summary>
        /// Requires baseSetting to have been set by LoginConnect. The local handler is attached
        /// before the remote subscription, so the relay already has a listener once the server can
        /// raise the event.
        /// </summary>
        public static void RegistGlobalEvent()
        {
            subscribe = new ClientSubscibeEvent();
            subscribe.ServerTerminated += new ServerTerminatedHandler(Connect.OnServerTerminated);
            baseSetting.OnServerTerminated += new ServerTerminatedEventHandler(subscribe.SetServerTerminated);
        }

        /// <summary>
        /// Detaches in the reverse order of RegistGlobalEvent. Removal uses new delegates, which
        /// match the attached ones because delegates compare by target and method. A
        /// SocketException from reaching the server is swallowed so logout can continue.
        /// </summary>
        public static void UnRegistGlobalEvent()
        {
            try
            {
                baseSetting.OnServerTerminated -= new ServerTerminatedEventHandler(subscribe.SetServerTerminated);
                subscribe.ServerTerminated -= new ServerTerminatedHandler(Connect.OnServerTerminated);
            }
            catch (SocketException)
            {
            }
        }

        public static void OnServerDateTime(DateTime serverDateTime)
        {
        }

        /// <summary>
        /// Runs when the server announces shutdown. The cached server time is cleared, and setting
        /// Online to false notifies icon listeners. The message box runs on a BackgroundWorker, so
        /// this handler returns without waiting for the user.
        /// </summary>
        public static void OnServerTerminated(object sender, BroadCastEventArgs e)
        {
            KDDateTime.serverDateTime = null;
            Online = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(Connect.worker_DoWork);
            worker.WorkerReportsProgress = false;
            worker.RunWorkerAsync();
        }

        private static void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Kingdee.K3.HR.ClientCommon.Public.DialogFactory.ShowMessage(ResManager.LoadKDString("服务器主动退出，请退出客户端！", "005034000272", SubSystemType.FORM, new object[0]));
        }

        /// <summary>
        /// The only place baseSetting is assigned. On failure the error is logged and false is
        /// returned; if only TestConnect threw, the proxy just created stays in baseSetting.
        /// </summary>
        public static bool LoginConnect()
        {
            bool connected = false;
            try
            {
                baseSetting = RemotingHelper.CreateProxy<IBaseSetting>();
                baseSetting.TestConnect();
                connected = true;
            }
            catch (Exception exception)
            {
                LogProxy.Error("Fail to connect to remoting server.", exception);
            }
            return connected;
        }

        /// <summary>
        /// Re-tests the existing proxy without creating a new one; a null proxy, left by skipping
        /// LoginConnect, surfaces as a logged exception and false.
        /// </summary>
        public static bool StartConnect()
        {
            bool connected = false;
            try
            {
                baseSetting.TestConnect();
                connected = true;
            }
            catch (Exception exception)
            {
                LogProxy.Error("Fail to connect to remoting server.", exception);
            }
            return connected;
        }

        /// <summary>
        /// Also refreshes KDDateTime.ServerDateTime from the server; on any failure the cached time
        /// is cleared so a stale server time is not used.
        /// </summary>
        public static bool TestConnect()
        {
            bool connected = false;
            try
            {
                KDDateTime.ServerDateTime = baseSetting.GetServerDateTime();
                connected = true;
            }
            catch (Exception exception)
            {
                KDDateTime.serverDateTime = null;
                LogProxy.Error("Fail to connect to remoting server.", exception);
            }
            return connected;
        }

        /// <summary>
        /// Unlike TestConnect, this lets exceptions from the server call propagate to the caller.
        /// </summary>
        public static DateTime GetServerDateTime()
        {
            return baseSetting.GetServerDateTime();
        }

        public static LoginSession AddDog(LoginSession session)
        {
            return baseSetting.AddDog(session);
        }

        public static bool RemoveDog(LoginSession session)
        {
            return baseSetting.RemoveDog(session);
        }

        /// <summary>
        /// Registers a Client built from the current ClientInfo identity, user and session, then
        /// subscribes to server shutdown; if registration throws, no events are attached.
        /// </summary>
        public static void LoginServer()
        {
            Client key = new Client(ClientInfo.Identity, ClientInfo.UserSelf) {
                HRUser = ClientInfo.HRUser,
                Session = ClientInfo.Session
            };
            baseSetting.RegisterClient(key);
            RegistGlobalEvent();
        }

        /// <summary>
        /// Unregistration errors are logged and ignored, so the local cache is still cleared when
        /// the server call fails.
        /// </summary>
        public static void LogoutServer()
        {
            UnRegistGlobalEvent();
            try
            {
                baseSetting.UnRegisterClient(ClientInfo.Identity);
            }
            catch (Exception exception)
            {
                LogProxy.Write(exception.Message, exception);
            }
            ClearClientCache();
        }

        /// <summary>
        /// Unlike the parameterless overload, an exception from UnRegisterClient propagates and the
        /// cache is not cleared.
        /// </summary>
        public static void LogoutServer(Guid identity)
        {
            UnRegistGlobalEvent();
            baseSetting.UnRegisterClient(identity);
            ClearClientCache();
        }

        public static void ClearClientCache()
        {
            global::Kingdee.K3.HR.Common.Cache.CacheManager.Instance().RemoveAll();
        }

        public static void CheckUserPwdAvailabled(string userAccount, string userPassword)
        {
            IUserMaintain maintain = global::Kingdee.K3.HR.ClientCommon.FactoryService.RemotingHelper.CreateProxy<IUserMaintain>();
            maintain.CheckUserPwdAvailabled(userAccount, userPassword);
        }

        public static void CheckUserPwdAvailabled(string userAccount, string userPassword, bool isNormalLogin, string actPassword, bool fromOtherSystem)
        {
            IUserMaintain maintain = global::Kingdee.K3.HR.ClientCommon.FactoryService.RemotingHelper.CreateProxy<IUserMaintain>();
            maintain.CheckUserPwdAvailabled(userAccount, userPassword, isNormalLogin, actPassword, fromOtherSystem);
        }

        public static int[] CheckPwdExpiryStatus(string userAccount, string userPassword)
        {
            IUserMaintain maintain = global::Kingdee.K3.HR.ClientCommon.FactoryService.RemotingHelper.CreateProxy<IUserMaintain>();
            return maintain.CheckPwdExpiryStatus(userAccount, userPassword);
        }

        public static Employee GetLoginUserInfo(string userAccount, string userPassword)
        {
            IUserMaintain maintain = global::Kingdee.K3.HR.ClientCommon.FactoryService.RemotingHelper.CreateProxy<IUserMaintain>();
            return maintain.GetLoginUserInfo(userAccount, userPassword);
        }

        public static bool IsCurrentVersion(string connString, K3Version k3Version)
        {
            return baseSetting.IsCurrentVersion(connString, k3Version);
        }

        public static DataSet GetCompanyList(string language)
        {
            return baseSetting.GetCompanyList(language);
        }

        public static DataSet GetAccountList(string language, string company, string password)
        {
            return baseSetting.GetAccountList(language, company, password);
        }

        public static string GetLicenseCompany(string language)
        {
            return baseSetting.GetLicenseCompany(language);
        }

        public static bool DBHasBeenUsed()
        {
            return baseSetting.DBHasBeenUsed();
        }

        public static int GetFUserIDByTUser(Guid userID)
        {
            IUserMaintain maintain = global::Kingdee.K3.HR.ClientCommon.FactoryService.RemotingHelper.CreateProxy<IUserMaintain>();
            return maintain.GetFUserIDByTUser(userID);
        }

        public static Hashtable GetFontSet()
        {
            return baseSetting.GetFontSet();
        }

        /// <summary>
        /// The setter notifies listeners on every assignment, even when the value is unchanged.
        /// </summary>
        public static bool Online
        {
            get
            {
                return online;
            }
            set
            {
                online = value;
                if (_onSetNetwareIcon != null)
                {
                    _onSetNetwareIcon(online);
                }
            }
        }
    }
}
