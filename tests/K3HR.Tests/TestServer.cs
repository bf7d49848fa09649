using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Xunit;

// One test at a time: Mono (6.8) crashes now and then when several test threads load types at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace K3HR.Tests
{
    /// <summary>
    /// The desktop server's remote services on one channel at a free port of this machine; the
    /// client finds them through K3HRServerUrl.
    /// </summary>
    internal static class TestServer
    {
        private static readonly object serverLock = new object();
        private static readonly HashSet<Type> registered = new HashSet<Type>();
        private static bool channelStarted;

        public static void Serve(params Type[] services)
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("HR_DB_CONNECTION")))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            lock (serverLock)
            {
                if (!channelStarted)
                {
                    IDictionary properties = new Hashtable { { "name", "k3hrtests" }, { "port", 0 }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
                    TcpChannel channel = new TcpChannel(properties, null, null);
                    ChannelServices.RegisterChannel(channel, false);
                    string url = ((ChannelDataStore)channel.ChannelData).ChannelUris[0];
                    System.Environment.SetEnvironmentVariable("K3HRServerUrl", url + "/");
                    channelStarted = true;
                }
                foreach (Type service in services)
                {
                    if (registered.Add(service))
                        RemotingConfiguration.RegisterWellKnownServiceType(service, service.Name + ".rem", WellKnownObjectMode.SingleCall);
                }
            }
        }
    }
}
