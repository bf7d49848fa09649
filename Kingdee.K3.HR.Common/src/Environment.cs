using System;

namespace Kingdee.K3.HR.Common
{
    /// <summary>
    /// 运行环境
    /// </summary>
    public static class Environment
    {
        /// <summary>
        /// 程序所在目录
        /// </summary>
        public static string AppPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// 可保存的最小日期(SQL Server datetime 的下限)
        /// </summary>
        public static readonly DateTime MINDATE = new DateTime(1753, 1, 1);

        /// <summary>
        /// 可保存的最大日期
        /// </summary>
        public static readonly DateTime MAXDATE = new DateTime(9999, 12, 31);

        /// <summary>
        /// 本机名
        /// </summary>
        public static string MachineName
        {
            get { return System.Environment.MachineName; }
        }

        /// <summary>
        /// 本机IP(第一个IPv4地址，没有时为 127.0.0.1)
        /// </summary>
        public static string IP
        {
            get
            {
                try
                {
                    foreach (System.Net.IPAddress address in System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()))
                    {
                        if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            return address.ToString();
                    }
                }
                catch (System.Net.Sockets.SocketException)
                {
                }
                return "127.0.0.1";
            }
        }

        /// <summary>
        /// 是否使用客户端界面布局(appSettings "UseClientLayout"，小于1时不使用；默认0)
        /// </summary>
        public static int UseClientLayout
        {
            get { return GetIntSetting("UseClientLayout", 0); }
        }

        /// <summary>
        /// 客户端缓存的窗体布局数超过此值时提交服务器(appSettings "MaxFormLayoutCount"，默认10)
        /// </summary>
        public static int MaxFormLayoutCount
        {
            get { return GetIntSetting("MaxFormLayoutCount", 10); }
        }

        private static int GetIntSetting(string key, int defaultValue)
        {
            int value;
            return int.TryParse(Configuration.AppConfiguration.GetAppSettingValue(key), out value) ? value : defaultValue;
        }

        /// <summary>
        /// 按"类型全名,程序集名"创建对象
        /// </summary>
        public static object CreateInstance(string typeName)
        {
            Type type = Type.GetType(typeName, true);
            return Activator.CreateInstance(type);
        }
    }
}
