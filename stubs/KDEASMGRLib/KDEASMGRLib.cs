// Stand-in for the COM library KDEASMGRLib: single sign-on with the maker's EAS and the user list of an Active Directory server.
// No such service is installed here: the user list is empty, no EAS password passes, and EAS parameters cannot be encoded or
// decoded (NotSupportedException), so the program's own sign-in (HRMS_Users) is the only way in.
using System;
using System.Collections;

namespace KDEASMGRLib
{
    /// <summary>Result of an EAS password check; 0 means the password passed.</summary>
    public enum tagEAS_AUTH_RESULT
    {
        EAS_AUTH_OK = 0,
        EAS_AUTH_FAILED = 1
    }

    /// <summary>A user of the directory.</summary>
    public interface IUserInfo
    {
        string Username { get; }
        string UserDescription { get; }
    }

    /// <summary>The directory's users and the EAS password check.</summary>
    public class UserMgrClass : IEnumerable
    {
        private string m_adServer;

        public void SetAdServer(string adServer)
        {
            m_adServer = adServer;
        }

        /// <summary>No directory is reachable: no users.</summary>
        public IEnumerator GetEnumerator()
        {
            return new IUserInfo[0].GetEnumerator();
        }

        /// <summary>No EAS server is reachable: the password never passes.</summary>
        public tagEAS_AUTH_RESULT CheckEASPwd(string userName, string password, string adServer)
        {
            return tagEAS_AUTH_RESULT.EAS_AUTH_FAILED;
        }
    }

    /// <summary>Encoding of the parameters that EAS hands to a single-sign-on page.</summary>
    public class ParamDecoderClass
    {
        public string GetPlainParamList(string cipherText, int algID)
        {
            throw new NotSupportedException("EAS single sign-on is not available.");
        }

        public string GetCipherText(string plainText, int algID)
        {
            throw new NotSupportedException("EAS single sign-on is not available.");
        }
    }
}
