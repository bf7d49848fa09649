// Stand-in for the passport sign-in service of the maker's platform (Kingdee.K3.PUBLIC.
// PassportService), a sign-in service that is not rebuilt: it issues no passport and accepts
// none, so every passport reads as invalid.
namespace Kingdee.K3.PUBLIC.PassportService
{
    public enum SignInStatus
    {
        Invalid = -1,
        Valid = 0
    }

    public static class SignIn
    {
        /// <summary>No passport is issued: returns an empty string.</summary>
        public static string Logon(string username, string password)
        {
            return string.Empty;
        }

        public static int Verify(string passport)
        {
            return (int)SignInStatus.Invalid;
        }

        public static SignInStatus GetStatus(string passport)
        {
            return SignInStatus.Invalid;
        }

        public static int GetStatusInt(string passport)
        {
            return (int)SignInStatus.Invalid;
        }

        /// <summary>An invalid passport has no segments: returns an empty string.</summary>
        public static string GetString(string passport, string segment)
        {
            return string.Empty;
        }
    }
}

namespace Kingdee.K3.PUBLIC.CommonService
{
    /// <summary>The kinds of service address the platform hands out.</summary>
    public enum K3ServiceType
    {
        KINGDEE,
        Help,
        Question
    }
}

namespace Kingdee.K3.PUBLIC.CommonService
{
    /// <summary>
    /// Stand-in for the platform's K3 security service: it knows no K3 administrators, so every
    /// user's rights are checked.
    /// </summary>
    public class SecurityService
    {
        public bool IsAdmin(int k3UserID)
        {
            return false;
        }

        /// <summary>No K3 administrator: always false.</summary>
        public bool IsAdministrator(K3ConnectString dsn)
        {
            return false;
        }

        /// <summary>No K3 administrator: always false.</summary>
        public bool IsAdministrator(K3ConnectString dsn, int userID)
        {
            return false;
        }

        /// <summary>
        /// The security service that is not rebuilt refuses every access: false, or, when the
        /// caller asks for an error, an UnauthorizedAccessException.
        /// </summary>
        public bool AccessCheck(K3ConnectString dsn, int objectType, int objectID, int desiredAccess, bool raiseError, string source)
        {
            if (raiseError)
                throw new System.UnauthorizedAccessException("Access denied: the K3 security service is not available.");
            return false;
        }
    }

    /// <summary>The K3 account's connection properties ("key=value;..."), as the security service takes them.</summary>
    [System.Serializable]
    public class K3ConnectString
    {
        public K3ConnectString(string propsString)
        {
            PropsString = propsString;
        }

        public string PropsString { get; private set; }
    }
}
