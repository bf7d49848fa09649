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

        /// <summary>
        /// 表达式能否编译：其变量的值未知，各作动态类型；编译出错（KDException）即无效，求值时的错误不论
        /// </summary>
        public static bool IsExpressionValid(string expression)
        {
            Hashtable parameters = new Hashtable();
            CSharpCodeExpressionParser parser = new CSharpCodeExpressionParser();
            foreach (System.CodeDom.CodeVariableReferenceExpression variable in parser.LookupCodeVariables(parser.Parse(expression)))
            {
                parameters[variable.VariableName] = new UnknownValue();
            }
            try
            {
                new Interpreter().Eval(expression, parameters);
            }
            catch (Kingdee.BOS.SystemFramework.KDException)
            {
                return false;
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>值未知的变量（不公开的类型，表达式中作动态类型）</summary>
        private class UnknownValue
        {
        }
    }
}
