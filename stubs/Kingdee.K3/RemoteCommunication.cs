// Stand-in for the K3 platform's account connections and middle-tier remote calls (namespace Kingdee.K3). The K3 middle-tier
// server is not part of this installation: an account has no K3 connection and a remote call fails with NotSupportedException.
using System;

namespace Kingdee.K3
{
    /// <summary>Connection of a K3 account set.</summary>
    public class K3ConnectString
    {
        public K3ConnectString(string acctId)
        {
            AcctId = acctId;
        }

        public string AcctId { get; private set; }
    }

    /// <summary>The K3 account sets.</summary>
    public static class MultiAcctInfoMgr
    {
        public static K3ConnectString GetK3Connect(string acctId)
        {
            return new K3ConnectString(acctId);
        }
    }

    /// <summary>The K3 middle-tier server.</summary>
    public static class MMTS
    {
        /// <summary>Name of the middle-tier server: none here.</summary>
        public static string ServerName
        {
            get { return string.Empty; }
        }
    }

    /// <summary>Remote call to a service on the K3 middle-tier server.</summary>
    public class RemoteCommunication
    {
        private readonly string m_serverName;

        public RemoteCommunication(string serverName)
        {
            m_serverName = serverName;
        }

        public object RemoteCall(string typeName, string methodName, params object[] args)
        {
            throw new NotSupportedException("The K3 middle-tier server (" + m_serverName + ") is not available: " + typeName + "." + methodName);
        }
    }
}
