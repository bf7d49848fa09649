// Stand-in for the platform's C# expression shell (Kingdee.BOS.SystemFramework.CSharpShell),
// which cannot be had here. The parser finds the variables that an expression names; the
// interpreter evaluates the expression as C#, with the context's values as its variables, by
// compiling it with the C# compiler that Mono ships (System.CodeDom.Compiler). A compiled
// expression is kept for the same text and variable types.
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Kingdee.BOS.SystemFramework.CSharpShell
{
    public class CSharpCodeExpressionParser
    {
        private static readonly HashSet<string> Keywords = new HashSet<string>(new string[]
        {
            "true", "false", "null", "new", "typeof", "is", "as", "this", "base", "checked", "unchecked",
            "default", "sizeof", "int", "long", "short", "byte", "bool", "string", "object", "decimal",
            "double", "float", "char", "uint", "ulong", "ushort", "sbyte"
        });

        public CodeExpression Parse(string expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }
            return new CodeSnippetExpression(expression);
        }

        /// <summary>The names the expression reads as variables (as written, "@Name" keeps its "@").</summary>
        public CodeVariableReferenceExpression[] LookupCodeVariables(CodeExpression expression)
        {
            CodeSnippetExpression snippet = expression as CodeSnippetExpression;
            if (snippet == null)
            {
                return new CodeVariableReferenceExpression[0];
            }
            List<CodeVariableReferenceExpression> list = new List<CodeVariableReferenceExpression>();
            foreach (string name in Variables(snippet.Value))
            {
                list.Add(new CodeVariableReferenceExpression(name));
            }
            return list.ToArray();
        }

        internal static List<string> Variables(string text)
        {
            List<string> names = new List<string>();
            int i = 0;
            char previous = ' ';
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '"' || c == '\'')
                {
                    bool verbatim = c == '"' && i > 0 && text[i - 1] == '@';
                    i++;
                    while (i < text.Length)
                    {
                        if (!verbatim && text[i] == '\\') { i += 2; continue; }
                        if (text[i] == c)
                        {
                            if (verbatim && i + 1 < text.Length && text[i + 1] == '"') { i += 2; continue; }
                            break;
                        }
                        i++;
                    }
                    i++;
                    previous = c;
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || (c == '@' && i + 1 < text.Length && (char.IsLetter(text[i + 1]) || text[i + 1] == '_')))
                {
                    int start = i;
                    i++;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                    string name = text.Substring(start, i - start);
                    if (previous != '.' && !Keywords.Contains(name) && !names.Contains(name))
                    {
                        names.Add(name);
                    }
                    previous = 'a';
                    continue;
                }
                if (char.IsDigit(c))
                {
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '.')) i++;
                    previous = '0';
                    continue;
                }
                if (!char.IsWhiteSpace(c))
                {
                    previous = c;
                }
                i++;
            }
            return names;
        }
    }

    public class Interpreter
    {
        private static readonly Dictionary<string, MethodInfo> Compiled = new Dictionary<string, MethodInfo>();

        /// <summary>Evaluates the C# expression; its variables are the context entries of the same name.</summary>
        public object Eval(string expression, Hashtable context)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }
            StringBuilder declarations = new StringBuilder();
            StringBuilder key = new StringBuilder(expression);
            List<string> references = new List<string> { "System.dll", "System.Core.dll", "Microsoft.CSharp.dll" };
            foreach (string name in CSharpCodeExpressionParser.Variables(expression))
            {
                if (context == null || !context.ContainsKey(name))
                {
                    continue;
                }
                object value = context[name];
                string typeName = "object";
                if (value != null)
                {
                    Type type = value.GetType();
                    if (type.IsVisible && !type.IsGenericType)
                    {
                        typeName = "global::" + type.FullName.Replace('+', '.');
                        if (!string.IsNullOrEmpty(type.Assembly.Location) && !references.Contains(type.Assembly.Location))
                        {
                            references.Add(type.Assembly.Location);
                        }
                    }
                    else
                    {
                        typeName = "dynamic";
                    }
                }
                string identifier = name.StartsWith("@") ? name : "@" + name;
                declarations.Append(typeName).Append(' ').Append(identifier).Append(" = (").Append(typeName)
                    .Append(")__context[\"").Append(name.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append("\"];\n");
                key.Append('|').Append(name).Append(':').Append(typeName);
            }

            MethodInfo method;
            lock (Compiled)
            {
                if (!Compiled.TryGetValue(key.ToString(), out method))
                {
                    method = Compile(declarations.ToString(), expression, references);
                    Compiled.Add(key.ToString(), method);
                }
            }
            try
            {
                return method.Invoke(null, new object[] { context ?? new Hashtable() });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private static MethodInfo Compile(string declarations, string expression, List<string> references)
        {
            string source =
                "public static class CSharpShellExpression\n{\n" +
                "    public static object Eval(System.Collections.Hashtable __context)\n    {\n" +
                declarations +
                "        return (object)(\n" + expression + "\n);\n    }\n}\n";
            CompilerParameters parameters = new CompilerParameters(references.ToArray())
            {
                GenerateInMemory = true,
                GenerateExecutable = false
            };
            using (CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp"))
            {
                CompilerResults results = provider.CompileAssemblyFromSource(parameters, source);
                if (results.Errors.HasErrors)
                {
                    StringBuilder message = new StringBuilder("Cannot evaluate the expression: " + expression);
                    foreach (CompilerError error in results.Errors)
                    {
                        if (!error.IsWarning) message.Append("\n").Append(error.ErrorText);
                    }
                    throw new KDException(message.ToString(), string.Empty);
                }
                return results.CompiledAssembly.GetType("CSharpShellExpression").GetMethod("Eval");
            }
        }
    }
}
