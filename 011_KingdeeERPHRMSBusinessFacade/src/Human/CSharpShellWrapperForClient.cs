using System;
using System.Collections;
using Kingdee.BOS.SystemFramework.CSharpShell;

namespace Kingdee.ERP.HRMS.Human
{
    /// <summary>
    /// 流程条件表达式：以 C# 表达式求值，参数表的各项为其变量。
    /// </summary>
    public class CSharpShellWrapperForClient
    {
        public static object ExecuteExpression(string expression, Hashtable parameters)
        {
            return new Interpreter().Eval(expression, parameters);
        }
    }
}
