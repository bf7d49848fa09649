/*
 * Reports, as "Namespace.Class.Method", the method two frames above itself on the call stack.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager 
{
	public class NameSpaceTool
	{
		public NameSpaceTool()
		{
		}
		
		/// <summary>
		/// 取类或方法的命名空间为字符串
		/// 例如：命名空间.类名.方法名
		/// </summary>
		/// <returns></returns>
		public static string GetTypeMethodNamespace()
		{
			string command="";
			// Any failure, such as too few frames, returns the exception message in place of a
			// name.
			try
			{
				StackTrace st = new StackTrace(false);
				// Frame 0 is this method and frame 1 its caller, so frame 2 is whoever called that
				// caller.
				StackFrame sf = st.GetFrame(2);

				MethodBase methodBase = sf.GetMethod();
				command = methodBase.DeclaringType.Namespace; 
				if (command.Length>0)
				{
					command = command+"."+ methodBase.ReflectedType.Name;
				}
				else
				{
					command = methodBase.ReflectedType.Name;
				}
				command = command+"."+methodBase.Name;
			}
			catch(Exception err)
			{
				command=err.Message;
			}
			return command;
		}
	}
}
