using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Kingdee.K3.HR.Common.Log
{
    /// <summary>
    /// 日志：写入 System.Diagnostics.Trace，每条带上当前线程的上下文属性(用户、数据库、客户端)
    /// </summary>
    public static class LogProxy
    {
        [ThreadStatic]
        private static Dictionary<string, string> threadContext;

        public static void SetThreadContextProperties(string name, string value)
        {
            if (threadContext == null)
            {
                threadContext = new Dictionary<string, string>();
            }
            threadContext[name] = value;
        }

        /// <summary>
        /// 上下文属性取值的文本（如会话中保存的值）
        /// </summary>
        public static void SetThreadContextProperties(string name, object value)
        {
            SetThreadContextProperties(name, Convert.ToString(value));
        }

        private static void Output(string level, string message)
        {
            StringBuilder line = new StringBuilder();
            line.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Append(' ').Append(level).Append(' ');
            if (threadContext != null)
            {
                foreach (KeyValuePair<string, string> pair in threadContext)
                {
                    line.Append(pair.Key).Append('=').Append(pair.Value).Append(' ');
                }
            }
            line.Append(message);
            Trace.WriteLine(line.ToString());
        }

        public static void Write(string message)
        {
            Output("INFO", message);
        }

        public static void Write(string message, Exception ex)
        {
            Output("ERROR", message + System.Environment.NewLine + ex);
        }

        /// <summary>
        /// 带操作代码的信息日志
        /// </summary>
        public static void Info(string code, string message)
        {
            Output("INFO", code + " " + message);
        }

        /// <summary>
        /// 带操作代码及操作类型的信息日志
        /// </summary>
        public static void Info(string code, int operationType, string message)
        {
            Output("INFO", code + " " + operationType + " " + message);
        }

        public static void Error(string message, Exception ex)
        {
            Output("ERROR", message + System.Environment.NewLine + ex);
        }

        public static void Warn(string message)
        {
            Output("WARN", message);
        }

        public static void Warn(string message, Exception ex)
        {
            Output("WARN", message + System.Environment.NewLine + ex);
        }

        public static void Info(string message)
        {
            Output("INFO", message);
        }

        public static void Debug(string message)
        {
            Output("DEBUG", message);
        }
    }
}
