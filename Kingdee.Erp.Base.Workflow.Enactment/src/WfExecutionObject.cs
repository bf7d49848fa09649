/*
 * Base for workflow process and activity run-time objects: a database row is copied into fields by
 * BaseInit, including the context and result hashtables held in binary columns, and the object
 * then carries one of six dotted state strings. WorkflowState, WhileOpen, WhyNotRunning and
 * HowClosed read that string by prefix, ValidStates lists the targets allowed from it, and the
 * State setter writes a change to the store, records an audit and notifies the requester. The
 * context lives on the process; an activity forwards to its container. EvalCondition evaluates
 * transition expressions against a copy of the context plus "@"-prefixed instance info.
 */
using System;
using System.Data;
using System.CodeDom;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;


namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 工作流运行对象（包含基本方法与属性）
	/// </summary>
	/// <remarks>
	/// 此类是工作流执行对象（包括WfProcess和WfActivity）的基类。
	/// 定义了工作流执行对象的基本的属性和方法，包括Name、Key、State等等。
	/// </remarks>
	public abstract class WfExecutionObject: MarshalByRefObject
	{			
		/// <summary>
		/// All field loading is done in BaseInit, which is protected so derived types can call it
		/// on a row as well.
		/// </summary>
		internal WfExecutionObject(System.Data.DataRow data)
		{
			BaseInit(data);
		}

		/// <summary>
		/// Copies named columns into the fields through DbUtils.GetValue; FPriority is the only
		/// column read with the extra argument -1.
		/// </summary>
		protected void BaseInit(System.Data.DataRow data)
		{
			DbUtils.GetValue(data, "FPackageId", out _packageId);
			DbUtils.GetValue(data, "FProcessDefId", out _processDefId);
			DbUtils.GetValue(data, "FProcessInstId", out _processInstId);
			DbUtils.GetValue(data, "FKey", out _key);
			DbUtils.GetValue(data, "FName", out _name);
			DbUtils.GetValue(data, "FDescription", out _description);
			DbUtils.GetValue(data, "FPriority", out _priority, -1);
			DbUtils.GetValue(data, "FState", out _state);
			DbUtils.GetValue(data, "FLastStateTime", out _lastStateTime);
			DbUtils.GetValue(data, "FCreationTime", out _creationTime);
			DbUtils.GetValue(data, "FCompleteDateTime", out _completedTime);
			DbUtils.GetValue(data, "FPackageId", out _packageId);
			DbUtils.GetValue(data, "FProcessDefId", out _processDefId);
			DbUtils.GetValue(data, "FProcessInstId", out _processInstId);
			DbUtils.GetValue(data, "FDocHashCode", out _docHashCode);
			// 提取发起人身份
			DbUtils.GetValue(data, "FInitiatorId", out _initiatorId);
			DbUtils.GetValue(data, "FInitiatorName", out _initiatorName);
			
			// 反序列化失败时抛出InvalidDataException
			try
			{
				// Any failure while reading or deserializing the context column becomes
				// InvalidDataException carrying the original as inner exception, so construction
				// fails.
				byte[] bytes = DbUtils.GetBinaryValue(data["FContextData"]);
				WfRelevantDataManager.DeserializedData(bytes, out _context);
			}
			catch(Exception e)
			{
				throw new InvalidDataException(e.Message, e);
			}

			// FResultData falls back to a placeholder table when it cannot be read.
			try
			{
				byte[] bytes = DbUtils.GetBinaryValue(data["FResultData"]);
				WfRelevantDataManager.DeserializedData(bytes, out _result);
			}
			catch
			{
                // Builds a one-entry Hashtable, serializes it with BinaryFormatter and passes the
                // bytes through the same DeserializedData routine, so _result is still assigned by
                // that routine when the column cannot be read.
                Hashtable ht0 = new Hashtable();
				ht0.Add("myKey", "myValue");
				using(MemoryStream stream0 = new MemoryStream())
				{
                    BinaryFormatter formatter0 = new BinaryFormatter();
					formatter0.Serialize(stream0, ht0);
					byte[] bytes0 = stream0.ToArray();
					stream0.Close();
					WfRelevantDataManager.DeserializedData(bytes0, out _result);
				}
			}
			
			DbUtils.GetValue(data, "FProcessInstName", out _processInstName);
		}

		private static readonly string ModuleName = typeof(WfExecutionObject).FullName;
		/// <summary>
		/// Internal, so other types in the assembly read these identifiers directly.
		/// </summary>
		internal string _packageId;
		internal string _processDefId;
		internal string _processInstId;
		
		private string _key;
		private string _name;
		private string _description;
		private int _priority;
		/// <summary>
		/// Holds one of the dotted state strings; State returns it unchanged and every status
		/// property below parses it.
		/// </summary>
		private string _state;
		private int _docHashCode;

		private DateTime _lastStateTime;
		private DateTime _creationTime;
		private DateTime _completedTime;

		private Hashtable _context;
		private Hashtable _result;

		private string _initiatorId;		// 发起人ID
		private string _initiatorName;		// 发起人姓名

		internal string _processInstName;	// 流程实例名称

		// 对象可以具有的状态的值。
		// 这六种状态形成了一个状态空间
		private readonly string[] _validStates = new string[]{
			"open.running",
			"open.not_running.not_started",
			"open.not_running.suspended",
			"closed.completed",
			"closed.terminated",
			"closed.aborted"
		};

		#region Public definitions

		/// <summary>
		/// 工作流对象的事件历史。
		/// </summary>
		public abstract WfEventAuditCollection History { get; }

		/// <summary>
		/// 从引擎中删除对象的执行实例。
		/// </summary>
		public abstract void Delete();

		/// <summary>
		/// 获取工作流对象的Process定义。
		/// </summary>
		public abstract Kingdee.Erp.Base.Workflow.Model.Process  ProcessDefinition { get; }

		/// <summary>
		/// 得到工作流的执行实例
		/// </summary>
		internal abstract WfProcess  ProcessInstance { get; }
		#endregion

		#region Properties

		/// <summary>
		/// 获取当前实现工作流的详细状态。
		/// </summary>
		public WorkflowState  WorkflowState 
		{
			// Any string not starting with "open", including an unknown one, reports Closed; a
			// null state throws NullReferenceException from StartsWith.
			get
			{
				string state = State;
				if(state.StartsWith("open"))
				{
					return WorkflowState.Open;
				}
				else
				{
					return WorkflowState.Closed;
				}
			}
		}

		/// <summary>
		/// 获取未关闭工作流的详细状态。
		/// </summary>
        /// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.WfException">
		/// 实例工作流已经关闭时触发。
		/// </exception>
		public WhileOpenType  WhileOpen
		{
			get
			{
				string state = State;
				// Both "not_started" and "suspended" count as NotRunning and only the exact
				// "open.running" is Running; closed or unrecognized strings throw WfException.
				if(state.StartsWith("open.not_running"))
				{
					return WhileOpenType.NotRunning;
				}
				else if(state == "open.running")
				{
					return WhileOpenType.Running;
				}
				else
				{
                    throw new WfException(WorkflowRuntime.FormatResourceString("对象已经关闭。", "011002024218"));
				}
			}
		}

		/// <summary>
		/// 获取关闭工作流的详细状态。
		/// </summary>
        /// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.WfException">
		/// 实例工作流已经关闭时触发。
		/// </exception>
		/// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.AlreadyRunningException">
		/// 工作流运行中时触发。
		/// </exception>
		public WhyNotRunningType  WhyNotRunning
		{
			get
			{
                string state = State;
				// Any "open.not_running" value other than "not_started" counts as Suspended;
				// closed states throw WfException and everything else, including "open.running",
				// throws AlreadyRunningException.
				if(state.StartsWith("open.not_running"))
				{
					if(state == "open.not_running.not_started")
					{
						return WhyNotRunningType.NotStarted;
					}
					else
					{
						return WhyNotRunningType.Suspended;
					}
				}
				else if(state.StartsWith("closed"))
				{
                    throw new WfException(WorkflowRuntime.FormatResourceString("对象已经关闭。", "011002024218"));
				}
				else
				{
					throw new AlreadyRunningException();
				}
			}
		}

		/// <summary>
		/// 获取工作流状态关闭详细情况。
		/// </summary>
		/// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.WfException">
		/// 实例工作流打开时触发。
		/// </exception>
		public HowClosedType HowClosed
		{
			get
			{
				string state = State;
				// Any closed state that is neither completed nor terminated reports Aborted.
				if(state.StartsWith("closed"))
				{
					if(state == "closed.completed")
					{
						return HowClosedType.Completed;
					}
					else if(state == "closed.terminated")
					{
						return HowClosedType.Terminated;
					}
					else
					{
						return HowClosedType.Aborted;
					}
				}
				else
				{
					throw new WfException(WorkflowRuntime.FormatResourceString("对象已经打开。", "011002024219"));
				}	
			}
		}

		/// <summary>
		/// 获取有效的状态转移操作集合。
		/// </summary>
        /// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.WfException">
		/// 工作流状态未知时触发。
		/// </exception>
		public IList  ValidStates
		{
			get
			{
				// Starts from the full six-state list and removes the targets barred for the
				// current state. From "open.running" the result is suspended, completed,
				// terminated and aborted; from "open.not_running.not_started" it is running and
				// completed. A closed state yields an empty list, and a string not starting with
				// "open" throws.
				ArrayList stateList = new ArrayList(_validStates);
				string state = State;
				if(state.IndexOf("closed") == 0)
				{
					return new ArrayList();
				}
				else if(state.IndexOf("open") != 0)
				{
                    throw new WfException(WorkflowRuntime.FormatResourceString("处于一个未知的状态中。", "011002024220"));
				}

				if(state == "open.running")
				{
					stateList.Remove("open.running");
					stateList.Remove("open.not_running.not_started");
					return stateList;
				}
				else if(state == "open.not_running.not_started")
				{
					stateList.Remove("open.not_running.not_started");
					stateList.Remove("open.not_running.suspended");
					stateList.Remove("closed.terminated");
					stateList.Remove("closed.aborted");
					return stateList;
				}
				else if(state == "open.not_running.suspended")
				{
					// State returns _state, so inside this branch the test is false and
					// "open.not_running.suspended" stays in the list. The result is running,
					// suspended, terminated and aborted.
					if(_state != "open.not_running.suspended")
					{
						stateList.Remove("open.not_running.suspended");
					}
					stateList.Remove("open.not_running.not_started");
					stateList.Remove("closed.completed");
					return stateList;
				}
				else
				{
					// An "open" string that matches none of the three known values allows no
					// transition at all.
					return new ArrayList();
				}
			}
		}

		/// <summary>
		/// 获取或设置引擎对象的当前状态。
		/// </summary>
		/// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.InvalidStateException">
		/// 工作流状态无效时触发。
		/// </exception>
		/// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.WfException">
		/// 工作流设置状态出现问题时触发。
		/// </exception>
		public string  State 
		{
			get
			{
				return _state;
			}
			set
			{
				// The new value must be in ValidStates for the current state; otherwise
				// InvalidStateException names the old and new states. Any exception inside the
				// try, including InvalidRequesterException, reaches the caller as WfException.
				if(ValidStates.Contains(value))
				{
					try
					{
						// The store is written before _state changes. Only completed and
						// terminated record a completion time, so an aborted object gets none
						// here.
						WfFactory.SetExecuteObjectStateInternal(Key, value);
						if(value == "closed.completed" || value == "closed.terminated")
						{
							WfFactory.SetExecuteObjectCompletedDateTimeInternal(Key);
						}
					
						// 改变了状态
						string oldState = _state;
						_state = value;

						// The audit receives the old and new states explicitly, captured before
						// _state was overwritten.
						WfEventAudit eventAudit = WfEventAuditManager.GenerateStateEventAudit(this, oldState, _state);
						_state = value;

						IWfRequester requester;
						WfContext context;
						EventType eventType;
						// 如果是流程
						if(this is WfProcess)
						{
							WfProcess process = (WfProcess)this;
							requester = process.Requester;
							context = new WfContext(process);
							eventType = EventType.ProcessStateChanged;
						}
						else
						{
							WfActivity activity = (WfActivity)this;
							requester = activity.Container.Requester;
							context = new WfContext(activity);
							eventType = EventType.ActivityStateChanged;
						}
					
						// The null check comes before both notifications, so neither the engine
						// event nor the requester sees the change when there is no requester.
						if(requester == null)
						{
							throw new InvalidRequesterException();
						}
						// The engine-level event is raised first with an empty string, then the
						// requester receives the audit built above.
						WfEventAuditManager.ReceiveEvent(eventType, context, "");
						requester.ReceiveEvent(eventAudit);
					}
					catch(Exception e)
					{
						throw new WfException(e.Message, e);
					}
				}
				else
				{
					throw new InvalidStateException(WorkflowRuntime.FormatResourceString("非法的状态转移操作。", "011002024221") + "'" + _state + "' --> '" + value + "'");
				}
			}
		}

		/// <summary>
		/// 获取运行过程对象的名称的简易格式。
		/// </summary>
		public string  Name
		{
			get
			{
				return _name;
			}
		}

		/// <summary>
		/// 获取运行过程对象的名称的短格式。其格式是定义为Id的属性的值。
		/// </summary>
		public string  Key
		{
			get
			{
				return _key;
			}
		}

		/// <summary>
		/// 获取对象的说明。
		/// </summary>
		public string  Description
		{
			get
			{
				return _description;
			}
		}


		/// <summary>
		/// Writes the hashtable to the store under this object's Key. Serialization and IO errors,
		/// FileNotFoundException among them, become InvalidDataException; other exceptions pass
		/// through unchanged.
		/// </summary>
		protected void SetSerializedData(Hashtable  value)
		{
			try
			{
				WfRelevantDataManager.SetContext(Key, value);
			}
			catch(SerializationException e)
			{
				throw new InvalidDataException(e.Message, e);
			}
			catch(FileNotFoundException e)
			{
				throw new InvalidDataException(e.Message, e);
			}
			catch(IOException e)
			{
				throw new InvalidDataException(e.Message, e);
			}
		}

		/// <summary>
		/// 获取或设置上下文
		/// </summary>
        /// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.InvalidDataException">
		/// 非法数据分析。
		/// </exception>
		/// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.WfException">
		/// 工作流发生异常。
		/// </exception>		
		public Hashtable  ProcessContext 
		{
			get
			{
				// A process returns a shallow Hashtable copy, so callers can add or remove keys
				// without touching _context, though the values are shared. An activity returns its
				// container's context.
				if(this is WfProcess)
				{
					return (Hashtable)_context.Clone();
				}
				else
				{
					return ((WfActivity)this).Container.ProcessContext;
				}
			}

			set
			{
				// A process snapshots the old context, writes the new one, and only then assigns
				// _context, so a failed write leaves the field unchanged. The passed table is kept
				// by reference. An activity forwards the whole assignment to its container.
				if(this is WfProcess)
				{
					// 更新前先记录
					Hashtable orgHashtable = (Hashtable)ProcessContext.Clone();
					
					SetSerializedData(value);

					// 赋值后记录
					_context = value;
					EventType eventType;

					if(this is WfProcess)
					{		
						eventType = EventType.ProcessContextChanged;
					}
					else
					{
						eventType = EventType.ActivityContextChanged;
					}
					// The data audit may be null; then no requester is notified, but the engine
					// event below is still raised.
					WfEventAudit eventAudit = WfEventAuditManager.GenerateDataEventAudit(this, orgHashtable, value, eventType);
					if(eventAudit != null)
					{
						if(this is WfProcess)
						{
							((WfProcess)this).Requester.ReceiveEvent(eventAudit);
						}
						else
						{
							((WfActivity)this).Container.Requester.ReceiveEvent(eventAudit);
						}
					}				
					WfEventAuditManager.ReceiveEvent(eventType, new WfContext((WfProcess)this), "");
				}
				else
				{
					((WfActivity)this).Container.ProcessContext = value;
				}
			}
		}

		/// <summary>
		/// 获取工作流对象的优先级
		/// </summary>
		public int Priority
		{
			get
			{
				return _priority;
			}
		}

		/// <summary>
		/// 获取某工作流对象当前对应的XPDL文档的HashCode。
		/// </summary>
		public int XpdlDocumentHashCode
		{
			get
			{
				return _docHashCode;
			}
		}

		/// <summary>
		/// 这里可能会用异常。
		/// </summary>
		/// <remarks>
		/// 如果没有合适的说明。重新启动，行动或过程暂时挂起应该把其状态修改为
		/// 从挂起状态变为不挂起状态。</remarks>
		public virtual void Resume()
		{
			// Only a suspended object resumes; "not_started" throws NotSuspendedException and
			// running or closed objects throw CannotResumeException. The change goes through the
			// State setter, so its check and notifications apply.
			if(State.IndexOf("open.not_running") == 0)
			{
				if(State != "open.not_running.suspended")
				{
					throw new NotSuspendedException();
				}
				else
				{
					State = "open.running";
				}
			}
			else
			{
				throw new CannotResumeException();
			}
		}

		/// <summary>
		/// 禁用暂时挂起当前工作流的方法。
		/// </summary>
		public virtual void Suspend()
		{
			// No check of its own: the State setter rejects the change, for example from
			// "open.running" it passes, from "not_started" it throws InvalidStateException.
			State = "open.not_running.suspended";			
		}

		/// <summary>
		/// 强行终止当前工作流的方法。
		/// </summary>
        /// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.CannotStopException">
		/// 务必终止工作流。
		/// </exception>
		public virtual void Terminate()
		{
			string state = "closed.terminated";

			// Checking ValidStates first turns an invalid transition into CannotStopException
			// instead of InvalidStateException. Termination passes only from running or suspended.
			if(!ValidStates.Contains(state))
			{
				throw new CannotStopException();
			}

			State = state;
		}

		/// <summary>
		/// 终止当前工作流。
		/// </summary>
        /// <exception cref="Kingdee.Erp.Base.Workflow.Enactment.CannotStopException">
		/// 务必终止工作流。
		/// </exception>
		public virtual void Abort()
		{
			string state = "closed.aborted";

			// Allowed from the same states as Terminate; unlike termination, the setter records no
			// completion time for "closed.aborted".
			if(!ValidStates.Contains(state))
			{
				throw new CannotStopException();
			}

			State = state;
		}


		/// <summary>
		/// 获取引擎运行工作流的次数。
		/// </summary>
		public int HowManyHistory
		{
			get
			{
				// Count of the History collection that the derived type supplies.
				return History.Count;
			}
		}

		/// <summary>
		/// 是否是当前对象子集
		/// </summary>
		/// <param name="member">将被检测的参数名</param>
		public virtual bool IsMemberOfHistory(WfExecutionObject member)
		{
			throw new Exception("TODO");
		}

		#endregion
		/// <summary>
		/// 获取最近状态时间。
		/// </summary>
		/// <remarks>这可以用来比较状态的顺序以后的状况。</remarks>
		public DateTime LastStateTime
		{
			get
			{
				return _lastStateTime;
			}
		}
		
		// 得到创建时间

		/// <summary>
		/// 获取工作流对象的创建时间
		/// </summary>
		public DateTime CreationTime
		{
			get
			{
				return _creationTime;
			}
		}

		

		/// <summary>
		/// 获取工作流对象的完成时间
		/// </summary>
		public DateTime CompletedTime
		{
			get
			{
				return _completedTime;
			}
		}

		/// <summary>
		/// 获取当前执行对象的发起人身份。
		/// </summary>
		internal string InitiatorId
		{
			get
			{
				return _initiatorId;
			}
		}

		/// <summary>
		/// Changes the in-memory value only; nothing here writes it to the store.
		/// </summary>
		internal void SetInitiatorIdInternal(string  initiatorId)
		{
			_initiatorId = initiatorId;
		}

		internal void SetInitiatorNameInternal(string  initiatorName)
		{
			_initiatorName = initiatorName;
		}

		/// <summary>
		/// 获取当前执行对象的发起人姓名。
		/// </summary>
		internal string InitiatorName
		{
			get
			{
				return _initiatorName;
			}
		}

		/// <summary>
		/// An empty or null expression counts as true. A null result is false, a non-zero int or
		/// float is true, and any other result is true only if its lower-cased text is "true". For
		/// example int 0 gives false, string "True" gives true, and a double 1.0 prints as "1" and
		/// gives false.
		/// </summary>
		protected bool EvalCondition(string expression, Hashtable context)
		{
			if(expression == null || expression.Length == 0)
			{
				return true;
			}
			object result = Eval(expression, context);
			if(result == null)
			{
				return false;
			}
			else if(result is int)
			{
				return ((int)result == 0 ? false : true);
			}
			else if(result is float)
			{
				return ((float)result == 0f ? false : true);
			}
			else
			{
				return (result.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture) == "true" ? true: false);
			}
		}

		protected bool EvalCondition(string expression)
        {
            // The copy keeps the added "@" entries out of the stored context.
            Hashtable T_Hashtable = (Hashtable)ProcessContext.Clone();
            Kingdee.BOS.SystemFramework.CSharpShell.CSharpCodeExpressionParser T_CSharpCodeExpressionParser = new Kingdee.BOS.SystemFramework.CSharpShell.CSharpCodeExpressionParser();
            CodeExpression T_CodeExpression = T_CSharpCodeExpressionParser.Parse(expression);
            CodeVariableReferenceExpression[] T_Temp = T_CSharpCodeExpressionParser.LookupCodeVariables(T_CodeExpression);
            Kingdee.Erp.Base.Workflow.Model.Process T_Process = this.ProcessDefinition;
            WfProcess T_WfProcess = this.ProcessInstance;
            WfRelevantDataManager.ProcessInstInfo T_ProcessInstInfo = new WfRelevantDataManager.ProcessInstInfo(T_WfProcess);
            T_Hashtable.Add("@Process", T_ProcessInstInfo);
            foreach (CodeVariableReferenceExpression model in T_Temp)
            {
                string T_TEMP1 = model.VariableName;
                if (T_TEMP1.StartsWith("@"))
                {
                    Kingdee.Erp.Base.Workflow.Model.Activity T_Activity = T_Process.GetActivityByName(T_TEMP1.Substring(1));
                    if (T_Activity != null)
                    {
                        WfActivityCollection T_WfActivityCollection = T_WfProcess.GetActivitiesWithDefinition(T_Activity);
                        if (T_WfActivityCollection.Count > 0)
                        {
                            WfActivity T_WfActivity = T_WfActivityCollection[0];
                            WfRelevantDataManager.ActivityInstInfo T_ActivityInstInfo = new WfRelevantDataManager.ActivityInstInfo(T_WfActivity);
                            T_Hashtable.Add(T_TEMP1, T_ActivityInstInfo);
                        }
                    }
                }
            }
            // Any evaluation failure aborts this object and raises WfException without the
            // original exception. If aborting is not a valid transition, Abort's
            // CannotStopException escapes instead.
            try
            {
                return EvalCondition(expression, T_Hashtable);
            }
            catch
            {
                this.Abort();
                throw new WfException(WorkflowRuntime.FormatResourceString("执行转移条件发生异常", "011002024253"));
            }
        }

		#region Computing methods

		/// <summary>
		/// Creates a new interpreter on each call and passes it the expression and the hashtable;
		/// the raw result is returned for EvalCondition to convert to a boolean.
		/// </summary>
		protected object Eval(string expression, Hashtable context)
		{
			Kingdee.BOS.SystemFramework.CSharpShell.Interpreter interpreter = new Kingdee.BOS.SystemFramework.CSharpShell.Interpreter();
			return interpreter.Eval(expression, context);
		}

		#endregion
	}
}
