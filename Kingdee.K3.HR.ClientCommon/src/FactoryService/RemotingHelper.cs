using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Kingdee.K3.HR.Common.Configuration;

namespace Kingdee.K3.HR.ClientCommon.FactoryService
{
    /// <summary>
    /// 创建服务端对象的远程代理。服务地址取配置项 K3HRServerUrl(如 tcp://127.0.0.1:8086/)，
    /// 对象名为接口名去掉前缀 I 再加 ".rem"(IBaseSetting -> BaseSetting.rem)。
    /// </summary>
    public static class RemotingHelper
    {
        private static readonly object channelLock = new object();
        private static bool channelRegistered;

        public static T CreateProxy<T>()
        {
            string serverUrl = AppConfiguration.GetAppSettingValue("K3HRServerUrl");
            if (string.IsNullOrEmpty(serverUrl))
            {
                throw new InvalidOperationException("K3HRServerUrl is not set.");
            }
            EnsureChannel();
            string name = typeof(T).Name;
            if (name.StartsWith("I"))
            {
                name = name.Substring(1);
            }
            return (T)Activator.GetObject(typeof(T), serverUrl.TrimEnd('/') + "/" + name + ".rem");
        }

        /// <summary>
        /// 客户端通道(端口0：也接收服务端对订阅对象的回调)
        /// </summary>
        private static void EnsureChannel()
        {
            lock (channelLock)
            {
                if (!channelRegistered)
                {
                    ChannelServices.RegisterChannel(new TcpChannel(0), false);
                    channelRegistered = true;
                }
            }
        }
    }
}
