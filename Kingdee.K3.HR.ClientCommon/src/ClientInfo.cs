/*
 * Keeps process-wide client login state in static fields shared by every caller: the session, the
 * identity Guid, the layout, the HR employee and the version. The version is read once, when the
 * type first initializes, from the HRClient.Kingdee file in the application path. Initialize or
 * the Session setter must run before members that read the session. UserSelf is built lazily from
 * the session's connection string and is discarded whenever the session changes.
 * GetCurrentPermissionUnitCode caches the permission pattern per identity through CacheManager.
 */
using System;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Cache;
using Kingdee.K3.HR.Common.Log;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Security;

namespace Kingdee.K3.HR.ClientCommon
{
    public static class ClientInfo
    {
        private static Guid id;
        private static LoginSession session;
        private static ClientCtrlLayout clientCtrlLayout;
        private static K3Version k3Version;
        private static User userSelf;
        private static bool isNormalLogin = false;
        private static Employee hrUser;
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static ClientInfo()
        {
            // Any failure in opening or parsing the file is logged, and the version falls back to
            // KUE so startup continues.
            try
            {
                System.IO.StreamReader fileStream = System.IO.File.OpenText(System.IO.Path.Combine(Common.Environment.AppPath, "HRClient.Kingdee"));
                string props = fileStream.ReadToEnd();
                fileStream.Close();
                // The text after the "K3Version" key, up to ";", is taken from the whole file
                // content and mapped to an enum value.
                k3Version = ConvertK3Version(StringLib.GetStringEx(props, "K3Version", ";"));
            }
            catch (Exception ex)
            {
                k3Version = K3Version.KUE;
                LogProxy.Write(ex.Message, ex);
            }
        }
        /// <summary>
        /// 转换k3版本号
        /// </summary>
        /// <param name="returnStr"></param>
        /// <returns></returns>
        private static K3Version ConvertK3Version(string returnStr)
        {
            // The match ignores case, because "kee" and "KEE" both give KEE; an empty string or
            // any other value gives KUE.
            switch (returnStr.ToUpper())
            {
                case "KEE":
                    return K3Version.KEE;
                case "KSE":
                    return K3Version.KSE;
                default:
                    return K3Version.KUE;
            }
        }

        /// <summary>
        /// K3版本
        /// </summary>
        public static K3Version K3Version
        {
            get { return k3Version; }
        }

        /// <summary>
        /// 连接的身份标识
        /// </summary>
        public static Guid Identity
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 进行登录时需要初始化的部分
        /// </summary>
        public static void Initialize(LoginSession sess)
        {
            // Clearing the cached user makes the next UserSelf access rebuild it from the new
            // session.
            userSelf = null;
            session = sess;
        }

        /// <summary>
        /// 登录的用户的注册信息
        /// </summary>
        public static LoginSession Session
        {
            get { return session; }
            set
            {
                userSelf = null;
                session = value;
            }
        }

        /// <summary>
        /// 客户端布局
        /// </summary> 
        public static ClientCtrlLayout UserClientCtrlLayout
        {
            get { return clientCtrlLayout; }
            set { clientCtrlLayout = value; }
        }

        /// <summary>
        /// 登录的字符串
        /// </summary>
        public static string PropsString
        {
            // Reading this requires a session; with none set, the access to session.Conn throws a
            // NullReferenceException.
            get { return session.Conn; }
        }

        /// <summary>
        /// 目前用户信息
        /// </summary>
        public static User UserSelf
        {
            get
            {
                if (userSelf == null)
                {
                    // The user built here is cached until Initialize or the Session setter clears
                    // it. If the session was null, an empty User is cached instead.
                    userSelf = InitData();
                }
                return userSelf;
            }
        }

        public static bool IsNormalLogin
        {
            get { return isNormalLogin; }
            set { isNormalLogin = value; }
        }

        /// <summary>
        /// HR系统用户信息（一些常用的变量存储在这里）
        /// </summary>
        public static Employee HRUser
        {
            get { return hrUser; }
            set { hrUser = value; }
        }

        public static string AccountName
        {
            // Like PropsString, this dereferences session and so needs a session to be set first.
            get { return session.AccountName; }
        }
        /// <summary>
        /// 用于登录和验证的身份标识
        /// </summary>
        public static UserIdentity UserIdentity
        {
            // This reads the userSelf field rather than the UserSelf property, so the connection
            // string is "" until UserSelf has been accessed at least once. session.Language is
            // read in both branches, so a session is always required.
            get { return userSelf == null ? new UserIdentity(id, "", session.Language) : new UserIdentity(id, userSelf.ConnectionString, session.Language); }
        }

        /// <summary>
        /// 初始化数据系统中配置的连接
        /// </summary>
        /// <returns></returns>
        private static User InitData()
        {
            User r = new User();
            // With no session there is nothing to parse, so the User is returned with default
            // field values.
            if (session == null)
                return r;
            K3ConnectStringParser user = new K3ConnectStringParser(PropsString);
            r.ConnectionString = user.DBConnectString;
            r.UserID = user.UserID;
            r.UserName = user.UserName;
            r.IP = Common.Environment.IP;
            r.MachineName = Common.Environment.MachineName;
            r.Language = session.Language;
            return r;
        }

        /// <summary>
        /// 获取当前用户的权限字符串
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <returns>权限字符串</returns>
        public static string GetCurrentPermissionUnitCode(string fieldName)
        {
            //获取缓存权限对象
            object cachedPattern = CacheManager.Instance().RetrieveObject(string.Format("/_{0}/Right/", Identity));
            // The cache key embeds Identity, so each connection identity keeps its own pattern,
            // for example "/_<guid>/Right/".
            string permissionPattern;
            if (cachedPattern != null)
            {
                permissionPattern = cachedPattern.ToString();
            }
            else
            {
                //权限链接串
                permissionPattern = HRUser.PermissionUnitCode;
                // HRUser must be set on the first call for an identity. Later calls read the
                // cached value and no longer touch HRUser.
                CacheManager.Instance().AddObject(string.Format("/_{0}/Right/", Identity), permissionPattern);
            }
            // The pattern is a format string with {0} as the field slot; a pattern "{0} IN (1,2)"
            // and fieldName "FDeptID" give "FDeptID IN (1,2)".
            return string.Format(permissionPattern, fieldName);
        }
    }
}
