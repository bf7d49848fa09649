using System;
using System.IO;
using System.Reflection;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 运行环境：按程序集文件名与类名建立对象，按方法名调用（公式编辑页按文件名载入各子系统的业务类，
    /// 路径以 "bin\\" 写成时按本机的目录分隔符取文件）。
    /// </summary>
    public class KDEnvirment
    {
        /// <summary>
        /// 载入程序集文件并以 args 为构造参数建立 clsName 的对象
        /// </summary>
        public static object _CreateInstance(string assemblyDll, string clsName, object[] args)
        {
            Assembly assembly = Assembly.LoadFrom(assemblyDll.Replace('\\', Path.DirectorySeparatorChar));
            return Activator.CreateInstance(assembly.GetType(clsName, true), args);
        }

        /// <summary>
        /// 调用对象的公有方法（实例或静态）
        /// </summary>
        public static object _InvokeMethod(object target, string methodName, object[] args)
        {
            return target.GetType().InvokeMember(methodName,
                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static,
                null, target, args);
        }
    }
}
