/*
 * The manager for one process definition builds context and result signatures, plus initial
 * data-field values, from that definition. It creates WfProcess instances through WfFactory and
 * tracks them by process key. It then sends a process-created audit to the requester and to
 * WfEventAuditManager. WfContext bundles a process, and optionally an activity, with their
 * definitions, the requester and a new connection info. WfToolManager chooses a tool from the
 * application type and writes ordered tool results back into a context table.
 */
using System;
using System.Collections;
using System.Diagnostics;

using Kingdee.BOS.SystemFramework;

using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow.Enactment.Tools;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	///  流程管理器实现类；
	/// </summary>
	public class WfProcessMgr : MarshalByRefObject
	{
		/// <summary>
		/// Used as the Debug category for every trace message this manager writes.
		/// </summary>
		private static readonly string ModuleName = typeof(WfProcessMgr).FullName;

		/// <summary>
		/// Filled lazily by Version and then reused.
		/// </summary>
		private string _version;

		private WfProcessMgrState _state;

		/// <summary>
		/// Maps data-field and parameter ids to data types. Output-only parameters are kept in
		/// _resultSignature instead.
		/// </summary>
		private Hashtable _contextSignature;

		private Hashtable _resultSignature;
		//标准流程的DataField初始化值哈希表；
		private Hashtable _intialValues;

		//流程定义；
		private Model.Process _processDef;

		//流程列表的哈希表；
		private Hashtable _processList;

		internal WfProcessMgr(Model.Process processDef)
		{
			// These ids feed only the debug trace below.
			string packageId = processDef.Package.Id;
			string processId = processDef.Id;
			_processDef = processDef;

			// This must run after _processDef is assigned, because the signatures are read from
			// its data fields and formal parameters.
			BuildSignatures();

			// Prepare lists
			_processList = new Hashtable();

			// New managers start enabled, so CreateProcess works until State is set to Disabled.
			_state = WfProcessMgrState.Enabled;

			Debug.WriteLine("[WfProcessMgr.init] : Create process manager ("
				+ packageId + "/" + processId + ")", ModuleName);
		}

		/// <summary>
		/// 获取主流程相关数据字段的默认值；
		/// </summary>
		/// <param name="dataFieldId">数据字段Key</param>
		/// <returns>初始化值</returns>
		internal object GetInitalValue(object dataFieldId)
		{
			// The Hashtable indexer returns null for an unknown id rather than throwing.
			return _intialValues[dataFieldId];  
		}

		#region public Property

		//管理器状态属性；
		public WfProcessMgrState State
		{
			get { return _state; }
			set { _state = value; }
		}

		public ICollection Processes
		{
			get
			{
				return _processList.Values;
			}
		}

		//上下文签名；
		public Hashtable ContextSignature
		{
			// Returns a shallow clone, so callers can add or remove entries without changing the
			// manager's table, but the data-type objects are shared.
			get { return (Hashtable)_contextSignature.Clone(); }
		}

		//结果上下文签名；
		public Hashtable ResultSignature
		{
			get { return (Hashtable)_resultSignature.Clone(); }
		}

		public string Name
		{
			get { return _processDef.Name; }
		}

		public string Description
		{
			get { return _processDef.Header.Description; }
		}

		public string Category
		{
			get { throw new WfException("TODO"); }
		}

		public string Version
		{
			get
			{
				// Computed once on first read. Later reads return the cached string without asking
				// WfFactory again.
				if(_version == null) 
				{
					_version = WfFactory.GetProcessDefinitionInnerVersion(_processDef).ToString();
				}
				return _version;
			}
		}
		#endregion 

		//判断，指定的流程是否属于此流程管理器；
		public bool IsMemberOfProcess(WfProcess member)
		{
			// ContainsValue scans every stored process, so the cost grows with the number of
			// instances.
			return _processList.ContainsValue(member);
		}
      
		//实现创建指定业务的流程；
		public WfProcess CreateProcess(IWfRequester requester, WfActivity activity,bool isAutoCreate,string processInstId ,string proInstName)
		{
			// The disabled check comes before the requester check, so a disabled manager throws
			// NotEnabledException even when requester is null.
			if(_state == WfProcessMgrState.Disabled)
			{
				throw new NotEnabledException();
			}
			if(requester == null)
			{
				throw new RequesterRequiredException();
			}

			// Create process instance.
			WfProcess process = WfFactory.CreateWfProcess(_processDef, this, activity,isAutoCreate ,processInstId,proInstName);

			// Set requester
			try
			{
				// Any failure while setting the requester is rethrown as WfException with the
				// original as its inner exception.
				process.Requester = requester;
			}
			catch(Exception e)
			{
				throw new WfException(e.Message, e);
			}

			//日志大小写存取KEY值变换系统生成的KEY
			String key = process.Key;

			//解决路由中出现相同编码的
			//子流程，以及，父子流程相等的情况。
			if(_processList.ContainsKey(key))
			{
				_processList[key] = process;
			}
			else
			{
				_processList.Add( process.Key, process );
			}

			//触发事件；
			WfEventAudit createEvent = 
				WfEventAuditManager.GenerateProcessCreateEventAudit(null,process);
			// The requester gets the audit before the audit manager does, and a failure in either
			// is wrapped in WfException.
			try
			{
				requester.ReceiveEvent(createEvent);
				WfEventAuditManager.ReceiveEvent(EventType.ProcessCreated, new WfContext(process), "");
			}
			catch( Exception e ) 
			{
				throw new WfException(e.Message, e);
			}

			
			Debug.WriteLine("[WfProcessMgr.createProcess] : Process created.", ModuleName);

			return process;
		}

		/// <summary>
		/// Overload with no parent activity, which forwards to the full CreateProcess.
		/// </summary>
		public WfProcess CreateProcess(IWfRequester requester,bool isAutoCreate ,string processInstId ,string proInstName) 
		{
			return CreateProcess(requester,null,isAutoCreate ,processInstId,proInstName);
		}

		/// <summary>
		/// Overload with a parent activity, always marked as not auto-created.
		/// </summary>
		public WfProcess CreateProcess(IWfRequester requester, WfActivity parentActivity, string processInstId, string proInstName) 
		{
			return CreateProcess(requester, parentActivity, false, processInstId, proInstName);
		}


		/// <summary>
		/// Creates a process with no parent activity and isAutoCreate set to false.
		/// </summary>
		public WfProcess CreateProcess(IWfRequester requester, string processInstId, string proInstName)
		{
			return CreateProcess(requester,false, processInstId, proInstName);
		}
		//生成签名列表；
		void BuildSignatures()
		{
			// Rebuilds all three tables from scratch on each call.
			this._contextSignature = new Hashtable();
			this._resultSignature  = new Hashtable();
			this._intialValues     = new Hashtable();
			ICollection parameters = _processDef.FormalParameters.Values;
			//根据数据类型添加：
			foreach(DataField dataField in _processDef.DataFields.Values)
			{
				// Hashtable.Add throws if two data fields share an id.
				this._contextSignature.Add(dataField.Id, dataField.DataType);
				this._intialValues.Add(dataField.Id, dataField.InitialValue);
			}
			//系统属性 "previousActivityKey"的数据类型必须设为"STRING"；
			BasicType dt = new BasicType("String");
			// This is added after the data fields, so a data field with the id previousActivityKey
			// would make Add throw here.
			this._contextSignature.Add("previousActivityKey", dt);

			// Parameters are written with the indexer, so they override a data field's type when
			// the ids match. IN goes to the context, OUT to the result, INOUT to both, and any
			// other mode is skipped. Parameters get no initial value.
			foreach ( FormalParameter param in parameters )
			{
				if ( param.Mode == FormalParameterMode.IN_MODE )
				{
					_contextSignature[ param.Id ] = param.DataType;
				}
				else if ( param.Mode == FormalParameterMode.OUT_MODE )
				{
					_resultSignature[param.Id ] = param.DataType;
				}
				else if ( param.Mode == FormalParameterMode.INOUT_MODE )
				{
					_contextSignature[ param.Id ] = param.DataType;
					_resultSignature [ param.Id ] = param.DataType;
				}
			}
			// Reading Count through the properties clones each table just for the trace.
			Debug.WriteLine("[WfProcessMgr.BuildSignatures] : ContextSignature's Count : "
				+ ContextSignature.Count, ModuleName);
			Debug.WriteLine("[WfProcessMgr.BuildSignatures] : ResultSignature's Count : "
				+ ResultSignature.Count, ModuleName);
		}

	}

	/// <summary>
	/// 流程上下文类；
	/// </summary>
	public sealed class WfContext
	{
		private WfActivity _activity;
		private WfProcess  _process;

		private Model.Process  _processDef;
		private Model.Activity _activityDef;

		private IWfRequester   _requester;

		private KDConnectionInfo _kdConnectionInfo;

		/// <summary>
		/// Derives the process, definitions and requester from the activity, so activity and its
		/// Container must be non-null.
		/// </summary>
		internal WfContext(WfActivity activity)
		{
			_activity     = activity;
			_activityDef  = activity.Definition;

			_process      = activity.Container;
			_processDef   = _process.Definition;

			_requester    = _process.Requester;

			// Each context makes its own connection info when it is built.
			_kdConnectionInfo = WorkflowRuntime.MakeKDConnectionInfo();
		}

		/// <summary>
		/// A context built from a process alone has null activity instance and null activity
		/// definition.
		/// </summary>
		internal WfContext(WfProcess process)
		{
			// When creating context from process, there activity can not be provided.
			_activity     = null;
			_activityDef  = null;

			_process      = process; 
			_processDef   = process.Definition;

			_requester    = process.Requester;

			_kdConnectionInfo = WorkflowRuntime.MakeKDConnectionInfo();
		}
		#region public Property
		public IWfRequester Requester
		{
			get { return _requester; }
		}

		public WfProcess  ProcessInstance
		{
			get { return _process; }
		}

		public WfActivity ActivityInstance
		{
			get { return _activity; }
		}

		public Model.Process ProcessDefinition
		{
			get { return _processDef; }
		}

		public Model.Activity ActivityDefinition
		{
			get { return _activityDef; }
		}

		public KDConnectionInfo KDConnectionInfo
		{
			get { return _kdConnectionInfo; }
		}
		#endregion
	}

	//调用工具的管理器；
	public sealed class WfToolManager
	{
		public WfToolManager(){}

		/// <summary>
		/// Throws for a null application. Unknown application types throw inside GetTool, and the
		/// chosen tool runs with an empty argument array.
		/// </summary>
		public static void Run(Model.Tool tool, Model.Application application, WfContext context)
		{   
			if(application == null)
				throw new ArgumentNullException("application");

			IWfTool wfTool = GetTool(application);

			if(wfTool != null)
				wfTool.Run(tool,context,new Object[]{});
		}

		#region internal method

		//根据plugin的ExtendedProperty获取信息，然后实例化主调方法指定的Tool;
		internal static IWfTool GetTool(Model.Application application)
		{
			// The type is compared after ToUpper, so "BosTool" and "BOSTOOL" both pick BOSTool,
			// and "page" picks PageTool.
			if(application.ApplicationType.ToUpper() == "BOSTOOL")
			{
				return 	new BOSTool(application);
			}
			else if(application.ApplicationType.ToUpper() == "PAGE")
			{
				return 	new PageTool(application);
			}

			throw new Exception("TODO");
		}

		internal static Hashtable SetResult(Hashtable context, IList results, Hashtable actualParams)
		{
			// An empty or null context, or no results, returns the context unchanged.
			if(context == null || context.Count == 0 || results == null || results.Count == 0)
				return context;

			int[] keys = new int[actualParams.Count];
			int i = 0;

			foreach(DictionaryEntry dic in actualParams)
			{
				// Every actualParams key must parse as an integer, or int.Parse throws
				// FormatException.
				keys[i] = int.Parse(dic.Key.ToString());

				i ++;
			}

			// After sorting, results are matched by rank. For keys {2, 0, 1}, results[0] goes to
			// the parameter keyed 0, results[1] to key 1 and results[2] to key 2. results needs at
			// least as many entries as actualParams.
			Array.Sort(keys);

			for(i = 0 ; i < keys.Length ; i ++)
			{
				// The context entry is named by the ActualParameter's Value, not by the numeric
				// key.
				context[ ((ActualParameter)actualParams[keys[i]]).Value ] = results[i];
			}

			return context;
		}
		#endregion 
	}
}
