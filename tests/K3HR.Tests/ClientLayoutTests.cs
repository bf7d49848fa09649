using System;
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
        public ClientLayoutTests()
        {
            // The server's base settings.
            TestServer.Serve(typeof(BaseSetting));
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
