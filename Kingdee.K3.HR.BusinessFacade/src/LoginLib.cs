/*
 * Client-side login calls to a web service whose URL is built once from the "k3hrwebservice" app
 * setting and then cached. Login(LoginSession) puts empty strings in place of null credentials and
 * calls the service. It reads the returned array as a numeric code and a connection string, and
 * sets both on the session it returns. A SOAP fault on login becomes an AuthenticationException
 * with a localized message. Other failures, and failures of Logout and the license queries, are
 * wrapped in an Exception carrying a localized "web service unavailable" text with the original as
 * inner exception. GetComStringByWebServer and CheckActiveCard let service exceptions through
 * unchanged.
 */
using System;
using System.Text.RegularExpressions;

using Kingdee.K3.HR.BusinessFacade.LoginWebService;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.ExceptionHandle;
using Kingdee.K3.HR.Common.Configuration;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.Common;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class LoginLib
    {
        /// <summary>
        /// Needs a non-null session. The response must have at least two elements and a numeric
        /// first element, or indexing or Convert.ToInt32 throws. A code that VerifyLoginCode
        /// rejects throws before LoginVersion and Conn are set.
        /// </summary>
        public static LoginSession Login(LoginSession loginSession)
        {
            // Null domain user, user name and password become empty strings. Language, SubID,
            // DatabaseID and WorkStation are passed on as they are.
            string domainUser = "";
            if (loginSession.DomainUser != null)
            {
                domainUser = loginSession.DomainUser;
            }
            string user = "";
            if (loginSession.UserName != null)
            {
                user = loginSession.UserName;
            }
            string password = "";
            if (loginSession.UserPassword != null)
            {
                password = loginSession.UserPassword;
            }
            string[] loginReturns = Login(
                loginSession.Language,
                loginSession.SubID,
                loginSession.DatabaseID,
                loginSession.WorkStation,
                domainUser,
                user,
                password
                );

            LoginVersion ver = VerifyLoginCode(Convert.ToInt32(loginReturns[0]));

            string connStr = loginReturns[1];

            LoginSession retSession = loginSession;
            retSession.LoginVersion = ver;
            retSession.Conn = connStr;

            return retSession;
        }

        private static string[] Login(string language, string subID, string dbID, string workStation,
            string domainUser, string user, string password)
        {
            try
            {
                // A new proxy is built per call from the cached URL; building it inside the try
                // means its failures are wrapped too.
                LoginWebService.LoginLib libWeb = new LoginWebService.LoginLib(GetWebServiceUrl); 

                return libWeb.Login(language, subID, dbID, workStation,
                    domainUser, user, password
                    );
            }
            catch (System.Web.Services.Protocols.SoapException Error)
            {
                // A fault counts only if "System.ArgumentException" appears after the first
                // character of its message. It is then reported with the same localized message as
                // code -17. Other faults keep only the inner message picked out by
                // ReadUserExceptionInfo.
                if (Error.Message.IndexOf("System.ArgumentException") > 0)
                {
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "连接中间层加密服务失败，请确认加密服务KDSvrmgrService已经启动。",
                        "005036000037",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                }
                else
                {
                    throw new AuthenticationException(ReadUserExceptionInfo(Error));
                }
            }
            catch (Exception Error)
            {
                // An AuthenticationException thrown by the SoapException clause does not land
                // here, since catch clauses of one try never handle each other's exceptions. Only
                // non-SOAP failures are wrapped here, with the original kept as inner exception.
                Exception eError = new Exception(
                    ResManager.LoadKDString(
                    "Web服务不可用！",
                    "005036014784",
                    SubSystemType.K3ENT),
                    Error);
                throw eError;
            }
        }

        public static bool Logout(string language, string subID, string dbID, string workStation)
        {

            // The proxy is built outside the try, so a failure there propagates unwrapped; only
            // the service call gets the localized wrapper.
            LoginWebService.LoginLib libWeb = new LoginWebService.LoginLib(GetWebServiceUrl);
            try
            {
                return libWeb.Logout(language, subID, dbID, workStation);
            }
            catch (Exception Error)
            {
                Exception eError = new Exception(
                    ResManager.LoadKDString(
                    "Web服务不可用！",
                    "005036014784",
                    SubSystemType.K3ENT),
                    Error);
                throw eError;
            }
        }

        public static string[] GetLicenseInfo(string language)
        {

            // Same pattern as Logout: proxy outside the try, service exceptions wrapped with the
            // localized text.
            LoginWebService.LoginLib libWeb = new LoginWebService.LoginLib(GetWebServiceUrl);
            try
            {
            return libWeb.LicenseInfo(language);

            }
            catch (Exception Error)
            {
                Exception eError = new Exception(
                    ResManager.LoadKDString(
                    "Web服务不可用！",
                    "005036014784",
                    SubSystemType.K3ENT),
                    Error);
                throw eError;
            }
        }

        public static string GetLicenseCompany(string language)
        {

            // Same pattern as Logout.
            LoginWebService.LoginLib libWeb = new LoginWebService.LoginLib(GetWebServiceUrl);
            try
            {
                return libWeb.GetLicenseCompany(language);
            }
            catch (Exception Error)
            {
                Exception eError = new Exception(
                    ResManager.LoadKDString(
                    "Web服务不可用！",
                    "005036014784",
                    SubSystemType.K3ENT),
                    Error);
                throw eError;
            }
        }

        public static string GetComStringByWebServer(string language, string comptmentName, string mothedName, object[] args)
        {
            // Has no try/catch, so SOAP and transport exceptions reach the caller as thrown.
            LoginWebService.LoginLib libWeb = new LoginWebService.LoginLib(GetWebServiceUrl);
            return libWeb.GetComStringByWebServer(language, comptmentName, mothedName, args);
        }

        /// <summary>
        /// A code equal to one of the four LoginVersion cases returns that value. Each listed
        /// negative code throws AuthenticationException with its localized message, looked up by
        /// resource key. Any code that matches no case keeps the initial LoginVersion.Internal.
        /// </summary>
        private static LoginVersion VerifyLoginCode(int returnCode)
        {
            LoginVersion ver = LoginVersion.Internal;
            switch (returnCode)
            {
                case (int)LoginVersion.Internal:
                    ver = LoginVersion.Internal;
                    break;
                case (int)LoginVersion.EduSC:
                    ver = LoginVersion.EduSC;
                    break;
                case (int)LoginVersion.SC:
                    ver = LoginVersion.SC;
                    break;
                case (int)LoginVersion.EE:
                    ver = LoginVersion.EE;
                    break;
                case -1:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "无法检测到加密卡或加载错误",
                        "005036000017",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -2:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "演示版无法登录",
                        "005036000019",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -4:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "账套不存在",
                        "005036000036",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -5:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "请联系系统管理员，把当前用户设为K3用户后才能正常使用",
                        "005036000035",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -6:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "登录的记录不存在",
                        "005036000021",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -11:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "加密卡FormatPacket出错",
                        "005036000007",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -12:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "加密卡初始化失败",
                        "005036000006",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -13:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "加密卡驱动程序版本太低，请换用高版本的驱动程序",
                        "005036000008",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -14:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "FindFirstKey失败",
                        "005036000003",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -15:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "工作站个数已超过最大数",
                        "005036000013",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -16:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "网络冲突",
                        "005036000026",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
                case -17:
                    throw new AuthenticationException(
                        ResManager.LoadKDString(
                        "连接中间层加密服务失败，请确认加密服务KDSvrmgrService已经启动。",
                        "005036000037",
                        ResourceProxy.Language,
                        SubSystemType.K3ENT));
            }
            return ver;
        }
        private static string ReadUserExceptionInfo(System.Web.Services.Protocols.SoapException soapException)
        {
            // The message is chosen in this order. The first pattern captures the exception type
            // after "---> ". The second then replaces it with the rest of that line. For "Request
            // failed. ---> System.Exception: Bad password\n at ..." the result is " Bad password",
            // with its leading space. With no newline after the match, the type name stays. With
            // no "---> name:" match but a "--->" after position 0, the text before the arrow is
            // returned. Otherwise the whole message is returned.
            string userMessage = soapException.Message;
            MatchCollection ms = Regex.Matches(soapException.Message, @"---> ([^:]+):");
            int pos = soapException.Message.IndexOf(@"--->");
            if (ms.Count >= 1)
            {
                userMessage = ms[0].Groups[1].Value;
                ms = Regex.Matches(soapException.Message, @"---> [^:]+:(.*)\n");
                if (ms.Count > 0)
                {
                    userMessage = ms[0].Groups[1].Value;
                }
            }
            else if (pos > 0)
            {
                userMessage = soapException.Message.Substring(0, pos);
            }
            return userMessage;
        }

        /// <summary>
        /// Filled on first read of GetWebServiceUrl and reused by every proxy after that.
        /// </summary>
        static string webServiceUrl;

        static string GetWebServiceUrl
        {
            get
            {
                if (webServiceUrl == null)
                {
                    string k3rootURL = AppConfiguration.GetAppSettingValue("k3hrwebservice");
                    webServiceUrl=System        .IO.Path.Combine (k3rootURL, "loginlib.asmx");
                }
                return webServiceUrl;
            }
        }
        /// <summary>
        /// 检测是否有加密卡数据接口
        /// </summary>
        public static String CheckActiveCard(string propStr, string tUserName, string tUserPassWord, string acctName, string languageType)
        {
            // Returns "false" when the reply is null or trims to anything other than "0", and an
            // empty string when it is "0"; the method never returns "true". The argument array
            // sends the three caller values followed by fixed placeholder values.
            string result = string.Empty;
            LoginWebService.LoginLib webReLoginObj = new LoginWebService.LoginLib(GetWebServiceUrl);
            string temResult = webReLoginObj.GetComStringByWebServer(languageType, "EBSBase.SecurityInfo", "LoginUser",
                   new object[]{propStr, tUserName, tUserPassWord, "", 0, "", 0, "", "", ""});
            if (temResult == null || temResult.Trim() != "0")
            {
                result = "false";
            }
            return result;
        }
    }
}
