/*
 * Compiles a workflow run condition into a VB class hosted by a VSA engine. It captures the
 * expression and the process context, then creates and initialises an engine with assembly
 * references and one code item. That item's source gets a generated Check handler that declares
 * each context entry as a local variable and assigns the expression's value to
 * RunCondition.Result. The handler is bound to the CheckCondition event of a WfRunCondition event
 * source, so the condition is evaluated when that event is raised. Callers must go through
 * CreateVsaEngine(condition, process) before Compile or Run, because only it sets the engine field
 * both of them use.
 */
#region Directives

using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using Microsoft.Vsa;
using Microsoft.Vsa.Hosting;

using Kingdee.Erp.Base.Workflow.Model;

#endregion

namespace Kingdee.Erp.Base.Workflow.Enactment.ConditionHost
{
	/// <summary>
	/// Defines an engine configuration. This structure is serializable.
	/// </summary>
	[Serializable()]
	internal struct EngineConfig
	{
		public string name;
		public string moniker;
		public string codeproviderURL;
		public bool clientDebug;
		public string startupTarget;
		public string updateURL;
		public ArrayList references;
		public ArrayList globalObjects;
		public ArrayList codeItems;

		/// <summary>
		/// Resets every reference field to null, but sets clientDebug to true rather than false.
		/// </summary>
		public void Clear()
		{
			name = null;
			moniker = null;
			codeproviderURL = null;
			clientDebug = true;
			startupTarget = null;
			updateURL = null;
			references = null;
			globalObjects = null;
			codeItems = null;
		}
	}
	

	public class ConditionHost : DesignTime
	{

		#region Private Fields

        /// <summary>
        /// VB boolean expression text placed inside the generated handler; CreateFunctionCode
        /// replaces its newlines with spaces before use.
        /// </summary>
        string _expression;
        /// <summary>
        /// Maps variable names to values; every entry becomes a local variable declared and
        /// assigned in the generated handler.
        /// </summary>
        Hashtable _context;
        /// <summary>
        /// Keyed like _context; an entry whose ToString is the BasicType full name is read as
        /// BasicType for its Type, and any other entry makes the variable Object.
        /// </summary>
        Hashtable _contextSignature;
        private WfProcess _container;
        IVsaEngine _vsaEngine;
        /// <summary>
        /// Supplies the ContainerId used in the engine moniker; only the public CreateVsaEngine
        /// sets it.
        /// </summary>
        WfRunCondition _wfRunCondition;

		#endregion

		#region Public Fields

        /// <summary>
        /// Null until CreateVsaEngine has run.
        /// </summary>
        public IVsaEngine VsaEngine { get { return _vsaEngine; } }

		#endregion

		#region Constructors


		/// <summary>
		/// Default Constructor
		/// </summary>
		public ConditionHost()
		{
		
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="expression">条件表达式</param>
        /// <param name="process">流程</param>
        public ConditionHost(string expression, WfProcess process)
        {
            // Only captures the expression and context; no engine is built here, so Compile and
            // Run still need CreateVsaEngine first.
            if (process == null)
            {
                throw new System.ArgumentException("WfProcess is null.");
            }

            this._expression = expression;
            this._container = process;
            this._context = _container.ProcessContext;
            // _container.Manager must be non-null here, or reading its signature table throws.
            this._contextSignature = _container.Manager.ContextSignature;
        }

        public void CreateVsaEngine(WfRunCondition condition, WfProcess process)
		{
            if (process == null)
            {
                throw new System.ArgumentException("WfProcess is null.");
            }

            // condition is not checked like process is, so a null condition throws when Xpression
            // is read.
            this._expression = condition.Xpression;
            this._container = process;
            this._context = _container.ProcessContext;
            this._contextSignature = _container.Manager.ContextSignature;
            this._wfRunCondition = condition;

            // The engine is built last so that CreateFunctionCode sees the new expression and
            // context tables.
            CreateVsaEngine();
        }
		#endregion

		#region  Methods
        /// <summary>
        /// 创建Vsa运行时环境
        /// </summary>
		private void CreateVsaEngine()
		{

            if (_container == null)
            {
                throw new System.Exception("WfProcess is null.");
            }
            //注意1：moniker属性,用于应用程序的唯一标示，不用的话，会影响条件表达式运行
            string moniker = @"Kingdee.Erp.Base.Workflow.Enactment://" + _wfRunCondition.ContainerId;
            
			// The moniker carries the container id, so each container gets its own engine moniker;
			// the VB language matches the Dim/Sub syntax that CreateFunctionCode emits.
			IVsaDTEngine vsaEngine = VsaEngines.Create(moniker,"Microsoft.VisualBasic.Vsa",null);

            _vsaEngine = (IVsaEngine)vsaEngine;

			// InitNew must come before SetOption and item creation, which need an initialised
			// engine.
			_vsaEngine.InitNew();
			
            //注意2: ApplicationBase属性,用于SetOption键值中，不用的话，会报Type load错误
            _vsaEngine.SetOption("ApplicationBase", ProcessPath(AppDomain.CurrentDomain.BaseDirectory));

			_vsaEngine.Name = "ConditionHost";

			// Order matters: references read the ApplicationBase option set above, and the code
			// item's event source uses WfRunCondition from the enactment assembly that
			// InsertReferences adds.
			InsertReferences(_vsaEngine);
			InsertGlobalObjects(_vsaEngine);
			InsertCodeItems(_vsaEngine);

			try 
			{
				// On failure the engine is closed so its resources are released, and the error is
				// rewrapped with the same message and the original as inner exception.
				vsaEngine.InitCompleted();
			}
			catch(Exception e)
			{
				_vsaEngine.Close();
				throw new Exception(e.Message,e);
			}
		}
		
		/// <summary>
		/// 添加引擎编辑器的代码项
		/// Add Engine Editor's CodeItem
		/// </summary>
		/// <param name="engine">引擎</param>
		private void InsertCodeItems(IVsaEngine engine)
		{
			IVsaItems vsaItems = engine.Items;
			// VsaItemFlag.Class makes the item's source a class body ending in End Class, which
			// the insertion below relies on.
			IVsaCodeItem code  = (IVsaCodeItem) vsaItems.CreateItem("ConditionHandler",VsaItemType.Code,VsaItemFlag.Class);

			EngineObj eng;
			eng.name = "RunCondition";
			eng.type = "Kingdee.Erp.Base.Workflow.Enactment.WfRunCondition";

			try
			{			
                // Declares an event-source member named RunCondition of type WfRunCondition; the
                // generated Handles RunCondition.CheckCondition clause binds to it.
                code.AddEventSource(eng.name, eng.type);
				((IVsaDTCodeItem)code).CanRename = false;
            }
            catch (Exception e)
            {
                throw new Exception("AddEventSource Err:" + e.Message, e);
            }

			string src = code.SourceText;
			
			string functionCode = CreateFunctionCode();
			// The handler goes just before the last End Class so it stays inside the class; if
			// there were no End Class, LastIndexOf would return -1 and Insert would throw.
			src = src.Insert(src.LastIndexOf("End Class"),functionCode);
			code.SourceText = src;
		}

		
		/// <summary>
		/// 添加引擎对象
		/// Add Engine global Object
		/// </summary>
		/// <param name="engine">引擎</param>
		private void InsertGlobalObjects(IVsaEngine engine)
		{
			IVsaItems vsaItems = engine.Items;
		}
		
		/// <summary>
		/// 添加引擎的引用
		/// Add Engine's Reference
		/// </summary>
		/// <param name="engine">引擎</param>
		private void InsertReferences(IVsaEngine engine)
		{
            try
            {
                IVsaItems vsaItems = engine.Items;
                IVsaReferenceItem refer;
                // DLL paths are built by plain concatenation, so ApplicationBase must end with a
                // backslash, which ProcessPath guarantees.
                String path = engine.GetOption("ApplicationBase").ToString();


                EngineRef rf;

                rf.name = "Microsoft.Vsa.Hosting";
                rf.assembly = path + "Microsoft.Vsa.Hosting.dll";
                // Each reference item maps a name to a full file path so the compiled script can
                // resolve both the hosting types and the workflow types.
                refer = (IVsaReferenceItem)vsaItems.CreateItem(rf.name, VsaItemType.Reference, VsaItemFlag.None);
                refer.AssemblyName = rf.assembly;

                //为管理容器引用运行时DLL
                rf.name = "Kingdee.Erp.Base.Workflow.Enactment";
                rf.assembly = path + "Kingdee.Erp.Base.Workflow.Enactment.dll";
                refer = (IVsaReferenceItem)vsaItems.CreateItem(rf.name, VsaItemType.Reference, VsaItemFlag.None);
                refer.AssemblyName = rf.assembly;
            }
            catch (System.Exception e)
            {
                // Prefixes the step name while keeping the original exception as inner exception.
                throw new System.Exception("InsertRefernces:" + e.Message,e);
            }
        }


        /// <summary>
        /// 编译代码
        /// </summary>
        public void Compile()
        {
            try
            {
                // Reset brings a running engine back to a state where it can be compiled again;
                // Run then compiles and starts it.
                if (_vsaEngine.IsRunning)
                    _vsaEngine.Reset();
                Run();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
        }


        public void Run()
        {
            // Compile must succeed before Run; calling this directly on a running engine skips the
            // Reset that Compile performs.
            _vsaEngine.Compile();
            _vsaEngine.Run();
        }

        /// <summary>
        /// Create a function to run the Condition.Expression
        /// </summary>
        /// <returns></returns>
        public string CreateFunctionCode()
        {
            // Placeholders 0 and 2 are the variable name, 1 its VB type and 3 the value literal;
            // e.g. key Name with BasicType Type string and value ab"c gives dim Name as String
            // then Name = "ab""c".
            string ExpressTemplet = @"
							dim {0} as {1}
							{2} = {3}
							";

            // Handles binds this Sub to the CheckCondition event of the RunCondition member
            // declared by AddEventSource.
            string functionTemplet = @"
							public Sub Check(ByVal sender As Object, ByVal e As System.EventArgs) Handles RunCondition.CheckCondition
							
							";
            functionTemplet += @"
							'RunCondition = CType(sender, WfRunCondition)
							";

            // The expression is placed on one line inside parentheses, where a VB line break would
            // end the statement.
            _expression = _expression.Replace("\n", " ");

            ArrayList list = new ArrayList();
            string auxExpress;

            bool isBuiltType;
            string datatype;
            string valueLiteral;

            foreach (DictionaryEntry de in _context)
            {
                auxExpress = ExpressTemplet;
                isBuiltType = true;

                // The signature value's ToString is compared in lower case with the BasicType full
                // name; every context key must have a signature entry, or ToString is called on
                // null and throws.
                switch (_contextSignature[de.Key].ToString().ToLower())
                {
                    case "kingdee.erp.base.workflow.model.basictype":
                        datatype = ((BasicType)_contextSignature[de.Key]).Type;
                        break;
                    default:
                        datatype = "Object";
                        break;
                }
                
                // A null value becomes the VB keyword Nothing and is never quoted.
                valueLiteral = de.Value == null ? "Nothing" : de.Value.ToString();
                // Only the Type names integer, float and boolean, in any case, are written
                // unquoted; e.g. Type Integer with value 5 gives dim Qty as Object and Qty = 5,
                // because ConvertCTypeToVB has no integer case.
                switch (datatype.ToLower())
                {
                    case "integer":
                    case "float":
                    case "boolean":
                        isBuiltType = false;
                        break;
                    default:
                        isBuiltType = true;
                        break;
                }
                // Every other type is quoted, but a value whose text is nothing in any case stays
                // the bare keyword.
                if (isBuiltType && valueLiteral.ToLower() != "nothing")
                {
                    valueLiteral = "\"" + EscapeVBString(valueLiteral) + "\"";
                }

                auxExpress = string.Format(auxExpress, de.Key, ConvertCTypeToVB(datatype), de.Key, valueLiteral);

                functionTemplet += auxExpress;
                list.Add(de);
            }

            // The whole condition becomes one assignment to Result, so the expression must be VB
            // that can use the context names as variables.
            functionTemplet += string.Format(@"
							RunCondition.Result  = ({0})
							", _expression);

            functionTemplet += @"
							End Sub

							";

            return functionTemplet;
        }

        /// <summary>
        /// Doubles every double-quote character so the text stays inside a VB string literal
        /// </summary>
        private static string EscapeVBString(string value)
        {
            // Curly double quotes are doubled as well, because VB also accepts them as string
            // delimiters.
            return value.Replace("\"", "\"\"")
                        .Replace("\u201C", "\u201C\u201C")
                        .Replace("\u201D", "\u201D\u201D");
        }

        /// <summary>
        /// The input is lowered first, so the lookup ignores case; names without a case, such as
        /// integer, give Object.
        /// </summary>
        private string ConvertCTypeToVB(string type)
        {
            string output = "Object";

            if (type != null && type != "")
                type = type.ToLower(CultureInfo.CurrentCulture);

            if (type.IndexOf(".") > 0)
            {
                type = type.Substring(type.LastIndexOf("."), type.Length - type.LastIndexOf("."));
            }
            switch (type)
            {
                case "long":
                    output = "Long";
                    break;
                case "uint":
                    output = "UInt32";
                    break;
                case "byte":
                    output = "Byte";
                    break;
                case "string":
                    output = "String";
                    break;
                case "int":
                    output = "Integer";
                    break;
                case "sbyte":
                    output = "SByte";
                    break;
                case "ushort":
                    output = "UInt16";
                    break;
                case "ulong":
                    output = "UInt64";
                    break;
                case "decimal":
                    output = "Decimal";
                    break;
                case "double":
                    output = "Double";
                    break;
                case "bool":
                    output = "Boolean";
                    break;
                case "char":
                    output = "Char";
                    break;
                case "short":
                    output = "Short";
                    break;
                case "float":
                    output = "Single";
                    break;
            }
            return output;

        }//ConvertCTypeToVB
        /// <summary>
        /// Uses the same lookup as ConvertCTypeToVB but yields a VB conversion function name, e.g.
        /// double gives CDbl; unknown names give an empty string.
        /// </summary>
        private string ConvertCTypeToVBType(string type)
        {
            string output = "";

            if (type != null && type != "")
                type = type.ToLower(CultureInfo.CurrentCulture);

            if (type.IndexOf(".") > 0)
            {
                type = type.Substring(type.LastIndexOf("."), type.Length - type.LastIndexOf("."));
            }
            switch (type)
            {
                case "long":
                    output = "CLng";
                    break;
                case "uint":
                    output = "System.Convert.ToInt32";
                    break;
                case "byte":
                    output = "CByte";
                    break;
                case "string":
                    output = "CStr";
                    break;
                case "int":
                    output = "CInt";
                    break;
                case "sbyte":
                    output = "System.Convert.ToSByte";
                    break;
                case "ushort":
                    output = "System.Convert.ToUInt16";
                    break;
                case "ulong":
                    output = "System.Convert.ToUInt64";
                    break;
                case "decimal":
                    output = "CDec";
                    break;
                case "double":
                    output = "CDbl";
                    break;
                case "bool":
                    output = "CBool";
                    break;
                case "char":
                    output = "CChar";
                    break;
                case "short":
                    output = "CShort";
                    break;
                case "float":
                    output = "CSng";
                    break;
            }
            return output;

        }//ConvertCTypeToVBType

        /// <summary>
        /// 处理应用程序所在路径:消除路径中的file://头和应用程序内部路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string ProcessPath(string path)
        {
            //消除Uri路径中的file://头
            int index = path.IndexOf("file:///");
            if (index >= 0)
            {
                path = path.Remove(0, 8) + AppDomain.CurrentDomain.RelativeSearchPath + @"\";
                path = path.Replace("/", @"\");
            }

            // Guarantees the trailing backslash that InsertReferences needs; an empty path throws
            // here, because Substring gets a start index of -1.
            if (path.Substring(path.Length - 1, 1) != @"\")
            {
                path += @"\";
            }

            return path;
        }
		#endregion

	}		
}
