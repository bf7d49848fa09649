using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Kingdee.K3.HR.BusinessFacade;
using Kingdee.K3.HR.ClientCommon;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;
using Xunit;

namespace K3HR.Tests
{
    /// <summary>
    /// The client's control layouts: kept by the client, sent to the server's base settings over
    /// .NET Remoting (K3HRServerUrl), stored in the database and read back by the server.
    /// </summary>
    public class ClientLayoutTests
    {
        private static readonly object serverLock = new object();
        private static bool serverStarted;

        public ClientLayoutTests()
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("HR_DB_CONNECTION")))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            lock (serverLock)
            {
                if (serverStarted)
                    return;
                // The server's base settings on a free port of this machine.
                IDictionary properties = new Hashtable { { "name", "k3hrtests" }, { "port", 0 }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
                TcpChannel channel = new TcpChannel(properties, null, null);
                ChannelServices.RegisterChannel(channel, false);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(BaseSetting), "BaseSetting.rem", WellKnownObjectMode.SingleCall);
                string url = ((ChannelDataStore)channel.ChannelData).ChannelUris[0];
                System.Environment.SetEnvironmentVariable("K3HRServerUrl", url + "/");
                serverStarted = true;
            }
        }

        [Fact]
        public void LayoutKeptByTheClientIsStoredByTheServer()
        {
            Guid userID = new Guid("a0403172-4182-4387-9e92-0000000000d1");
            DbUtils.ExecuteNonQuery("delete from HR_BASE_CtrlLayout where FUserID = '" + userID + "'");
            ClientInfo.HRUser = new Employee { HRUserID = userID };

            ClientCtrlLayout layouts = new ClientCtrlLayout();
            layouts.AddLayout("K3HR.Tests", "FrmLayout", "gridMain", new byte[] { 1, 2, 3 });
            layouts.SaveCtrlLayout();

            CtrlLayouts saved = new BaseSetting().GetFormCtrlLayout("K3HR.Tests", "FrmLayout", userID);
            CtrlLayout layout = Assert.Single(saved);
            Assert.Equal("gridMain", layout.CtrlID);
            Assert.Equal(new byte[] { 1, 2, 3 }, layout.UserCtrlLayout);
        }
    }
}
