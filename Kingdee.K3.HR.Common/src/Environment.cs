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
        /// 按"类型全名,程序集名"创建对象
        /// </summary>
        public static object CreateInstance(string typeName)
        {
            Type type = Type.GetType(typeName, true);
            return Activator.CreateInstance(type);
        }
    }
}
