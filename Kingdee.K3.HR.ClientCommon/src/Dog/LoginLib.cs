/*
 * Performs login and logout by late binding to a COM class registered under the ProgID
 * LoginLib.CLogin. Login turns null credentials into empty strings and invokes HRLogin with a
 * by-reference seventh argument that receives the connection string. VerifyLoginCode then maps the
 * integer result to a LoginVersion and throws AuthenticationException for known failure codes.
 * Logout invokes HRLogout and converts its result to a bool. Either method throws
 * AuthenticationException when the ProgID is not registered.
 */
namespace Kingdee.K3.HR.ClientCommon.Dog
{
    using Kingdee.K3.HR.Common.ExceptionHandle;
    using Kingdee.K3.HR.Common.Model;
    using Kingdee.K3.HR.Common.Resource;
    using System;
    using System.Reflection;

    /// <summary>
    /// Marked obsolete with error set to true, so any code that references this class fails to
    /// compile.
    /// </summary>
    [Obsolete("已废弃的类，请使用Kingdee.K3.HR.BusinessFacade.LoginLib,Kingdee.K3.HR.BusinessFacade类", true)]
    public static class LoginLib
    {
        /// <summary>
        /// Sets LoginVersion and Conn on the session and returns it; other session fields are left
        /// as given.
        /// </summary>
        public static LoginSession Login(LoginSession loginSession)
        {
            string domainUser = string.Empty;
            if (loginSession.DomainUser != null)
            {
                domainUser = loginSession.DomainUser;
            }
            string userName = string.Empty;
            if (loginSession.UserName != null)
            {
                userName = loginSession.UserName;
            }
            string userPassword = string.Empty;
            if (loginSession.UserPassword != null)
            {
                userPassword = loginSession.UserPassword;
            }
            // GetTypeFromProgID returns null rather than throwing when the ProgID is unregistered,
            // which the check below relies on.
            Type typeFromProgID = Type.GetTypeFromProgID("LoginLib.CLogin");
            if (typeFromProgID == null)
            {
                throw new AuthenticationException(ResourceProxy.GetResource("R10061", new object[0]));
            }
            object loginInstance = Activator.CreateInstance(typeFromProgID);
            // The argument order must match HRLogin's parameters; the last slot starts as an empty
            // string and is overwritten by the COM call.
            object[] args = new object[] { loginSession.SubID, loginSession.DatabaseID, loginSession.WorkStation, domainUser, userName, userPassword, string.Empty };
            // Marks only the seventh argument (index 6) as by-reference, so the callee's value is
            // copied back into args[6].
            ParameterModifier[] modifiers = new ParameterModifier[1];
            modifiers[0] = new ParameterModifier(7);
            modifiers[0][6] = true;
            object returnValue = null;
            try
            {
                returnValue = typeFromProgID.InvokeMember("HRLogin", BindingFlags.InvokeMethod, null, loginInstance, args, modifiers, null, null);
            }
            finally
            {
                loginInstance = null;
            }
            // Convert.ToInt32 maps a null result to 0, which VerifyLoginCode does not list and so
            // treats as HR_NORMAL.
            int returnCode = Convert.ToInt32(returnValue);
            string connection = args[6].ToString();
            LoginVersion version = VerifyLoginCode((long) returnCode);
            LoginSession session = loginSession;
            session.LoginVersion = version;
            session.Conn = connection;
            return session;
        }

        public static bool Logout(string subID, string databaseID, string workStation)
        {
            Type typeFromProgID = Type.GetTypeFromProgID("LoginLib.CLogin");
            if (typeFromProgID == null)
            {
                throw new AuthenticationException(ResourceProxy.GetResource("R10061", new object[0]));
            }
            object target = Activator.CreateInstance(typeFromProgID);
            object[] args = new object[] { subID, databaseID, workStation };
            object returnValue = null;
            try
            {
                returnValue = typeFromProgID.InvokeMember("HRLogout", BindingFlags.InvokeMethod, null, target, args);
            }
            finally
            {
                target = null;
            }
            return Convert.ToBoolean(returnValue);
        }

        /// <summary>
        /// Codes 1 to 4 select a LoginVersion, and each listed negative code throws with its own
        /// resource message. Any other value, such as 0 or -3, returns the HR_NORMAL default.
        /// </summary>
        private static LoginVersion VerifyLoginCode(long returnCode)
        {
            LoginVersion loginVersion = LoginVersion.HR_NORMAL;
            switch (returnCode)
            {
                case 1L:
                    loginVersion = LoginVersion.HR_NORMAL;
                    break;

                case 2L:
                    loginVersion = LoginVersion.HR_BS_101;
                    break;

                case 3L:
                    loginVersion = LoginVersion.HR_BS_201;
                    break;

                case 4L:
                    loginVersion = LoginVersion.HR_BS_201_102;
                    break;

                case -1L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10062", new object[0]));

                case -2L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10063", new object[0]));

                case -4L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10064", new object[0]));

                case -5L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10065", new object[0]));

                case -6L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10066", new object[0]));

                case -11L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10067", new object[0]));

                case -12L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10068", new object[0]));

                case -13L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10069", new object[0]));

                case -14L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10070", new object[0]));

                case -15L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10071", new object[0]));

                case -16L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10072", new object[0]));

                case -17L:
                    throw new AuthenticationException(ResourceProxy.GetResource("R10073", new object[0]));
            }
            return loginVersion;
        }
    }
}
