/*
 * Represents one running instance of a process definition, loaded from a database row, and drives
 * it from its start activity through each completed activity until it finishes or is terminated.
 * When an activity completes, the instance reads the outgoing transitions, evaluates their
 * conditions against the shared ProcessContext hashtable, and starts the next activities. Joins
 * are tracked in a per-instance transition box until enough branches arrive. Suspend, resume,
 * abort and terminate spread to the instance's running activities and to a waiting parent subflow
 * activity. Finishing or terminating updates the linked business object and sends messages to the
 * configured receivers.
 */
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Collections.Generic;
	using System.Web;
	using System.Xml;
	using Kingdee.Erp.Base.Workflow.Common;
	using Kingdee.Erp.Base.Workflow.Model;

	/// <summary>
	/// 流程实例是流程定义的一个执行
	/// </summary>
	public class WfProcess : WfExecutionObject, IDisposable
	{
		#region 私有成员

		private static readonly string ModuleName = typeof(WfProcess).FullName;

		/// <summary>
		/// ? Process instances (an execution of a defined process) may be initiated in this way ...
		/// </summary>
		IWfRequester _requester;
		/// <summary>
		/// ? Process instances (an execution of a defined process) may be administered in this way ...
		/// </summary>
		WfProcessMgr _manager;
		/// <summary>
		/// 所有版本流程定义的唯一ID。
		/// </summary>
		private string _procDefUniqueId;
		/// <summary>
		/// 来自umbrella流程的活动标识。
		/// </summary>
		private string _parentActivityKey;
		/// <summary>
		/// 实际的流程定义对象。
		/// </summary>
		private Kingdee.Erp.Base.Workflow.Model.Process _definition;

		#endregion

		#region 构造函数

		/// <summary>
		/// The base constructor runs before this body, so the package and definition ids passed to
		/// the manager lookup are whatever it has left in the inherited fields. A row whose
		/// FObjectType is anything other than WfProcess is rejected with a WfException.
		/// </summary>
		internal WfProcess(System.Data.DataRow data)
			: base(data)
		{
			string objType = DbUtils.GetStringValue(data["FObjectType"]);
			if (objType != "WfProcess")
			{
				//"Execution object不是WfProcess类型！"
				throw new WfException(WorkflowRuntime.FormatResourceString("Execution Execution object不是WfProcess类型", "011002024210"));
			}
			this._parentActivityKey = DbUtils.GetStringValue(data["FParentActivityKey"]);
			this._procDefUniqueId = DbUtils.GetStringValue(data["FProcessUniqueId"]);
			this._manager = WfFactory.GetWfProcessMgr(_packageId, _processDefId);
			// With no requester set, the Requester getter creates one lazily through the factory
			// on first read.
			this._requester = null;
		}

		#endregion

		#region Public Properties	
		public string ProcessDefUniqueId
		{
			get { return this._procDefUniqueId; }
		}

		public string ProcessInstId
		{
			get { return this._processInstId; }
		}

		public string ProcessInstName
		{
			get { return this._processInstName; }
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Re-initialises this object from a fresh row through BaseInit and repeats the
		/// constructor's type check. Unlike the constructor, it leaves _procDefUniqueId and the
		/// cached _definition as they were.
		/// </summary>
		internal void Init(System.Data.DataRow data)
		{
			BaseInit(data);
			string objType = DbUtils.GetStringValue(data["FObjectType"]);
			if (objType != "WfProcess")
			{
				//"Execution object不是WfProcess类型！"
				throw new WfException(WorkflowRuntime.FormatResourceString("Execution Execution object不是WfProcess类型", "011002024210"));
			}
			this._parentActivityKey = DbUtils.GetStringValue(data["FParentActivityKey"]);
			this._manager = WfFactory.GetWfProcessMgr(_packageId, _processDefId);
			this._requester = null;
		}

		/// <summary>
		/// 当一个活动完成后，回调WfProcess.ActivityCompleted，让流程活动的推进能转到下一个步骤。
		/// </summary>
		/// <param name="activity">当前完成的活动</param>
		public void ActivityComplete(WfActivity activity)
		{
			// Only an activity already in closed.completed may advance the process. Any other
			// state throws before anything is written to the database.
			if (activity.State != "closed.completed")
			{
				//"活动的状态不适不是已完成。"
				throw new WfException(WorkflowRuntime.FormatResourceString("活动的状态不适不是已完成。", "011002024211"));
			}
			// Stamps the current time as FCompleteDateTime on the completed activity's own
			// run-object row, matched by its key.
			string sql = @"
				UPDATE T_WF_RunObject
					SET FCompleteDateTime=?
						WHERE (FKey=?)
				";
			DbUtils.RunCommand(sql, DbUtils.MakeDateTimeInParam("", DateTime.Now), DbUtils.MakeVarCharInParam("", activity.Key, 36));

			// A missing opinion counts as Approved. A present value is unboxed straight to int, so
			// it must have been stored as an int.
			object opnObj = ProcessContext["@ApproveOpinion"];
			int opn = (opnObj == null) ? (int)ApproveOpinionType.Approved : (int)opnObj;
			// AgreeFinish takes AgreeFinishProcess, and every other opinion takes QueueNext. Both
			// route through GetTransFrom, StartActivity and JoinTransition in the same way. Only
			// QueueNext sets the workflowacitivityassignment flag when the end is reached.
			if (opn == (int)ApproveOpinionType.AgreeFinish)
			{
				AgreeFinishProcess(activity);
			}
			else
			{
				this.QueueNext(activity);
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Requester可以从流程实例中创建和删除它
		/// </summary>
		public IWfRequester Requester
		{
			// Creates a requester from the factory on first read and keeps it in the field.
			// Because of this, a later set will find a value already there.
			get
			{
				if (_requester == null)
				{
					_requester = WfFactory.GetWfRequester();
				}
				return _requester;
			}
			// The requester can be assigned only while the field is still null. Assigning after
			// any earlier set, or after a get has lazily created one, throws
			// CannotChangeRequesterException.
			set
			{
				if (_requester != null)
				{
					throw new CannotChangeRequesterException();
				}
				else
				{
					_requester = value;
				}
			}
		}

		/// <summary>
		/// Builds a fresh activity collection through Steps on every call just to count it.
		/// </summary>
		public int HowManyStep
		{
			get { return this.Steps.Count; }
		}

		/// <summary>
		/// Asks the factory for this instance's activities on each access, so callers that loop
		/// several times should hold the result.
		/// </summary>
		public WfActivityCollection Steps
		{
			get { return WfFactory.GetWfActivityCollection(this); }
		}

		public bool IsMemberOfStep(WfActivity activity)
		{
			return this.Steps.Contains(activity);
		}

		/// <summary>
		/// 当前流程实例对应的管理员
		/// </summary>
		public WfProcessMgr Manager
		{
			get { return _manager; }
		}

		/// <summary>
		/// Copies from ProcessContext only the keys that the manager's result signature names and
		/// that the context actually holds. For example, signature {a, b} with context {a:1, c:3}
		/// gives {a:1}. A null signature gives an empty table.
		/// </summary>
		public Hashtable Result
		{
			get
			{
				Hashtable signature = _manager.ResultSignature;
				Hashtable result = new Hashtable();
				Hashtable context = this.ProcessContext;

				if (signature != null)
				{
					foreach (DictionaryEntry pair in signature)
					{
						if (context.ContainsKey(pair.Key))
						{
							result.Add(pair.Key, context[pair.Key]);
						}
					}
				}
				return result;
			}
		}

		public string InitiatorId
		{
			get { return base.InitiatorId; }
		}

		public string InitiatorName
		{
			get { return base.InitiatorName; }
		}

		/// <summary>
		/// 获取父活动的键。
		/// </summary>
		internal string ParentActivityKey
		{
			get { return this._parentActivityKey; }
		}

		/// <summary>
		/// 获取产生本实例的活动（如果该流程属于主流程的一个活动节点）。
		/// </summary>
		public WfActivity ParentActivity
		{
			// A null or empty parent key means this instance was not spawned by a subflow
			// activity, so it has no parent. Otherwise the parent is fetched from the factory on
			// every access.
			get
			{
				if (_parentActivityKey == null || _parentActivityKey.Length == 0)
				{
					return null;
				}
				return WfFactory.GetWfActivity(_parentActivityKey);
			}
		}

		/// <summary>
		/// Runs a query on every access that selects all event-log rows whose FProcessKey is this
		/// instance's key, and wraps them in a new collection.
		/// </summary>
		public override WfEventAuditCollection History
		{
			get
			{
				DataTable dataValue;
				string sql = @"
					SELECT *
						FROM T_WF_RunEventLog
							WHERE (FProcessKey = ?)
					";
				DbUtils.RunSelectCommand(sql, out dataValue, DbUtils.MakeNVarCharInParam("", this.Key, 36));
				return new WfEventAuditCollection(dataValue);
			}
		}

		public void ReceiveResults(WfActivity activity, Hashtable results)
		{
		}

		/// <summary>
		/// 启动流程
		/// 此方法首先根据流程定义获取启动活动，产生活动实例，
		/// 再调用WfActivity的Activate方法来激活活动实例的Active阶段的运行。如果活动类型为普通请求活动则退出等待流程的外部调用；
		/// 如果是subflow类型则处理子流程的启动，
		///	如果是route等对模拟活动将直接将流程推向下一个活动。
		/// 流程实例的Start方法不能在外部直接调用，而是通过WfRequester调用。
		/// </summary>
		public void Start()
		{
			// Only an instance already open.running is refused. The state is set before the
			// definition is read, so if loading fails or no start activity exists, the exceptions
			// below leave the instance marked open.running.
			if (this.State == "open.running")
			{
				//"流程实例已经运行。"
				throw new AlreadyRunningException(WorkflowRuntime.FormatResourceString("流程实例已经运行。", "011002024212"));
			}
			this.State = "open.running";
			Activity activity;
			try
			{
				Kingdee.Erp.Base.Workflow.Model.Process process = Definition;

				activity = process.StartActivity;
			}
			catch (Exception ex)
			{
				// Any failure while loading the definition or reading its start activity is
				// rethrown as a WfException, with the original kept as inner exception.
				throw new WfException(ex.Message, ex);
			}
			if (activity == null)
			{
				//"开始活动没有被指定。"
				throw new CannotStartException(WorkflowRuntime.FormatResourceString("开始活动没有被指定。", "011002024213"));
			}
			// The start activity is entered without any incoming transition, so the transition id
			// passed is empty.
			this.StartActivity(activity, "");
		}

		public WfActivityCollection GetActivitiesInState(string state)
		{
			// Only the six full state names are accepted, and anything else throws
			// InvalidStateException. The filter below uses StartsWith, so it matches the given
			// name and any longer state that begins with it.
			ArrayList allStates = new ArrayList();
			allStates.Add("open.not_running.not_started");
			allStates.Add("open.not_running.suspended");
			allStates.Add("open.running");
			allStates.Add("closed.completed");
			allStates.Add("closed.terminated");
			allStates.Add("closed.aborted");
			if (!allStates.Contains(state))
			{
				throw new InvalidStateException(state);
			}

			WfActivityCollection activities = new WfActivityCollection();
			// Iterates a freshly built Steps collection and keeps every activity whose state
			// starts with the requested name.
			foreach (WfActivity activity in this.Steps)
			{
				if (activity.State.StartsWith(state))
				{
					activities.Add(activity);
				}
			}
			return activities;
		}

		public WfActivityCollection GetActivitiesWithDefinition(Activity activityDef)
		{
			return WfFactory.GetWfActivityCollection(activityDef, this);
		}

		public WfAssignmentCollection GetAssignmentList(WfResource resource)
		{
			return WfAssignmentManager.ListAssignment(this, resource);
		}

		/// <summary>
		/// The base state change runs first. Then every running activity is suspended internally.
		/// The parent activity is suspended only when it runs its subflow in Wait mode and is still
		/// open.running. The parent's definition is cast to Subflow here, so the parent must be a
		/// subflow activity.
		/// </summary>
		public override void Suspend()
		{
			base.Suspend();

			WfActivityCollection wfActivities = GetActivitiesInState("open.running");
			foreach (WfActivity activity in wfActivities)
			{
				activity.SuspendInternal();
			}
			WfActivity parentActivity = this.ParentActivity;
			if (parentActivity != null &&
				((Kingdee.Erp.Base.Workflow.Model.Subflow)this.ParentActivity.Definition).ExecutionMode == ExecutionMode.Wait &&//async not suspended
				parentActivity.State == "open.running")
			{
				parentActivity.Suspend();
			}

			//流程挂起向流程管理员发送提醒。
			SendMsgToAdmin();
		}

		/// <summary>
		/// Mirrors Suspend. Suspended activities are resumed internally, and a Wait-mode parent is
		/// resumed without checking its current state first.
		/// </summary>
		public override void Resume()
		{
			base.Resume();
			WfActivityCollection wfActivities = GetActivitiesInState("open.not_running.suspended");
			foreach (WfActivity activity in wfActivities)
			{
				activity.ResumeInternal();
			}
			WfActivity parentActivity = this.ParentActivity;
			if (parentActivity != null &&
				((Kingdee.Erp.Base.Workflow.Model.Subflow)this.ParentActivity.Definition).ExecutionMode == ExecutionMode.Wait) //async not suspended
			{
				parentActivity.Resume();
			}
		}

		/// <summary>
		/// Aborts only activities in open.running after the base abort. A parent running this
		/// subflow in Wait mode is aborted as well.
		/// </summary>
		public override void Abort()
		{
			base.Abort();

			WfActivityCollection wfActivities = GetActivitiesInState("open.running");
			foreach (WfActivity activity in wfActivities)
			{
				activity.AbortInternal();
			}
			WfActivity parentActivity = this.ParentActivity;
			if (parentActivity != null &&
				((Kingdee.Erp.Base.Workflow.Model.Subflow)this.ParentActivity.Definition).ExecutionMode == ExecutionMode.Wait) //async not aborted
				parentActivity.Abort();
		}

		public override void Terminate()
		{
			base.Terminate();
			WfActivityCollection activities = GetActivitiesInState("open.running");
			foreach (WfActivity activity in activities)
			{
				activity.TerminateInternal();
			}

			WfActivity parentActivity = this.ParentActivity;
			if (parentActivity != null &&
				((Kingdee.Erp.Base.Workflow.Model.Subflow)this.ParentActivity.Definition).ExecutionMode == ExecutionMode.Wait) //async not aborted
				parentActivity.Terminate();

			// 获取单据id 设置单据为初始状态并更改低代码单据头和单据体状态
			object bizObjId = this.ProcessContext["@BizObjId"];
			// Without a business object id there is nothing to reset or report, so termination
			// ends here.
			if (bizObjId == null)
			{
				return;
			}
			WorkflowRuntime.Adapter.HandleServiceDataOnTerminate(this._processDefId, (string)bizObjId, this.InitiatorId);

			// 驳回单据到提交人并发送消息提示
			string handlerDeptName = "";
			string handlerDeptEmpName = "";
			IAdapter wfAdapter = WorkflowRuntime.Adapter;
			// Gathers the handler's names and the initiator's names so they can fill the seven
			// placeholders of the termination message, with the definition name last.
			string handlerEmpName = wfAdapter.GetHandlerEmployee(
				this._processDefId,
				(string)bizObjId,
				out handlerDeptEmpName,
				out handlerDeptName);

			string initiatorMemoName;
			string initiatorEmpName;
			string initiatorDeptName;

			wfAdapter.GetEmployeeInfo(
				this.InitiatorId,
				out initiatorMemoName,
				out initiatorEmpName,
				out initiatorDeptName);

			String content = WorkflowRuntime.FormatResourceString("工作流消息：{0} {1} {2} 提交的 {3} {4} {5} [{6}] 已经终止。", "011002050283");
			content = String.Format(
				content,
				initiatorEmpName,
				initiatorDeptName,
				initiatorMemoName,
				handlerDeptEmpName,
				handlerDeptName,
				handlerEmpName,
				this.Definition.Name);
			// Appends any routing error text that QueueNext or AgreeFinishProcess left in the web
			// session, so receivers see why the instance stopped.
			if (HttpContext.Current != null && HttpContext.Current.Session["workflowassignmenthandleerr"] != null)
			{
				content = content + "\r\n" + (string)HttpContext.Current.Session["workflowassignmenthandleerr"];
			}
			// Passes false as approval, so only receivers whose condition is All or NoAgree are
			// messaged.
			SendMsgToReceivers(content, false, (string)bizObjId);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the <c>Process</c> object representing the process definition to which this process instance conforms. <seealso cref="Process"/>
		/// </summary>
		public Kingdee.Erp.Base.Workflow.Model.Process Definition
		{
			// Loads the definition once per object from the package id, definition id and
			// XpdlDocumentHashCode, then serves the cached object afterwards.
			get
			{
				if (_definition == null)
				{
					_definition = DefinitionManager.GetProcessDefinition(_packageId, _processDefId, XpdlDocumentHashCode);
				}
				return _definition;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Creates the activity instance through the factory, initialises it, and activates it with
		/// an empty application list. AlreadyRunningException is wrapped in a WfException.
		/// CannotStartException is caught and ignored, so the caller carries on routing as if the
		/// start succeeded.
		/// </summary>
		private void StartActivity(Activity activityDef, string transitionId)
		{
			WfActivity activity = WfFactory.CreateWfActivity(activityDef, this, transitionId);
			try
			{
				activity.Init();
				ArrayList wfApplications = new ArrayList();
				bool ok = activity.Activate(wfApplications);
			}
			catch (AlreadyRunningException e)
			{
				throw new WfException("Activity already running.", e);
			}
			catch (CannotStartException)
			{
			}

		}

		/// <summary>
		/// 获取当前活动的下一个可进入的活动（通过验证流转连线的条件）
		/// </summary>
		/// <param name="fromActivity"></param>
		/// <returns></returns>
		private IList GetTransFrom(WfActivity fromActivity)
		{
			// Works out which outgoing transitions of a completed activity should fire. With an
			// Xor split, the first transition that passes wins. Otherwise every passing transition
			// is returned. An otherwise transition is used only for Xor when nothing else passed.
			// Example: under Xor, t1 fails, t2 is otherwise and t3 passes, giving [t3]. Under an
			// And split, t1 and t3 passing gives [t1, t3].
			ArrayList transNext = new ArrayList();
			ICollection trans;
			try
			{
				trans = fromActivity.Definition.OutgoingTransitions;
			}
			catch (Exception ex)
			{
				throw new WfException(ex.Message, ex);
			}

			//根据主参数，确定是多条线并行进入，还是依条件流转
			SplitType outSplit;
			// An activity with no transition restriction is treated as an Xor split.
			if (fromActivity.Definition.TransitionRestriction != null)
			{
				outSplit = fromActivity.Definition.TransitionRestriction.Split;
			}
			else
			{
				outSplit = SplitType.Xor;
			}

			bool bCondition = false;
			Transition tranOtherwise = null;
			Activity activityCurrent = fromActivity.Definition;
			Process processDef = activityCurrent.Process;
			// Transitions are checked in their stored order, and under Xor that order decides
			// which passing transition is taken.
			foreach (Transition t in trans)
			{
				//增加了针对发起子流程的节点下可指定下一步活动的功能。
				if (activityCurrent.Id == processDef.StartActivity.Id)
				{
					string startImplementationAction = (string)ProcessContext["@Process.StartImplementationActDefId"];
					if (startImplementationAction != null && startImplementationAction.Length > 0)
					{
						Activity implementationActivity = t.ToActivity;
						if (implementationActivity is Subflow)
						{
							Process subProcessDef = DefinitionManager.GetProcessDefinition(processDef.Package.Id, ((Subflow)(implementationActivity)).SubProcessId);
							if (subProcessDef.GetActivity(startImplementationAction) == null)
							{
								continue;
							}
							else
							{
								transNext.Add(t);
								break;
							}
						}
					}
				}

				//是否有otherwise条件，如果和所有条件对应的值都不匹配，使用otherwise条件
				if (t.Condition != null && t.Condition.Type == ConditionType.Otherwise)
				{
					tranOtherwise = t;
				}
				else
				{
					// A transition with no condition always passes. Any other condition is
					// evaluated against the current process state by EvalCondition.
					bCondition = (t.Condition == null) || (EvalCondition(t.Condition.Xpression));
					if (bCondition)
					{
						transNext.Add(t);
						if (outSplit == SplitType.Xor) break;
					}
				}
			}
			// Under an And split the remembered otherwise transition is never added, even when no
			// other transition passed.
			if (outSplit == SplitType.Xor && transNext.Count == 0)
			{
				if (tranOtherwise != null)
					transNext.Add(tranOtherwise);
			}
			return transNext;
		}

		/// <summary>
		/// 获取当前活动的下一个可进入的活动（通过验证流转连线的条件）
		/// </summary>
		/// <param name="fromActivity"></param>
		/// <returns></returns>
		private IList GetTransFrom(Activity fromActivity)
		{
			// Same selection rules as the overload above, but it starts from an activity
			// definition instead of a running activity. This lets QueueNextActivity look ahead
			// without an instance.
			ArrayList transNext = new ArrayList();
			ICollection trans;
			try
			{
				trans = fromActivity.OutgoingTransitions;
			}
			catch (Exception ex)
			{
				throw new WfException(ex.Message, ex);
			}

			//根据主参数，确定是多条线并行进入，还是依条件流转
			SplitType outSplit;
			if (fromActivity.TransitionRestriction != null)
			{
				outSplit = fromActivity.TransitionRestriction.Split;
			}
			else
			{
				outSplit = SplitType.Xor;
			}

			bool bCondition = false;
			Transition tranOtherwise = null;
			Activity activityCurrent = fromActivity;
			Process processDef = activityCurrent.Process;
			foreach (Transition t in trans)
			{
				//增加了针对发起子流程的节点下可指定下一步活动的功能。
				if (activityCurrent.Id == processDef.StartActivity.Id)
				{
					string startImplementationAction = (string)ProcessContext["@Process.StartImplementationActDefId"];
					if (startImplementationAction != null && startImplementationAction.Length > 0)
					{
						Activity implementationActivity = t.ToActivity;
						if (implementationActivity is Subflow)
						{
							Process subProcessDef = DefinitionManager.GetProcessDefinition(processDef.Package.Id, ((Subflow)(implementationActivity)).SubProcessId);
							if (subProcessDef.GetActivity(startImplementationAction) == null)
							{
								continue;
							}
							else
							{
								transNext.Add(t);
								break;
							}
						}
					}
				}

				//是否有otherwise条件，如果和所有条件对应的值都不匹配，使用otherwise条件
				if (t.Condition != null && t.Condition.Type == ConditionType.Otherwise)
				{
					tranOtherwise = t;
				}
				else
				{
					bCondition = (t.Condition == null) || (EvalCondition(t.Condition.Xpression));
					if (bCondition)
					{
						transNext.Add(t);
						if (outSplit == SplitType.Xor) break;
					}
				}
			}
			if (outSplit == SplitType.Xor && transNext.Count == 0)
			{
				if (tranOtherwise != null)
					transNext.Add(tranOtherwise);
			}
			return transNext;
		}

		/// <summary>
		/// 转移到已完成活动的后续活动。
		/// </summary>
		/// <param name="fromActivity">已完成的活动</param>
		private void QueueNext(WfActivity fromActivity)
		{
			// Advances the process after an ordinary completion. Optional @BackActivityIds and
			// @NextActivityIds strings restrict which targets may be entered, and they default to
			// empty when missing from the context.
			Activity actDef;
			Process proDef = this.Definition;
			string actBack = "";
			string actNext = "";
			if (ProcessContext.ContainsKey("@BackActivityIds"))
				actBack = (string)ProcessContext["@BackActivityIds"];
			if (ProcessContext.ContainsKey("@NextActivityIds"))
				actNext = (string)ProcessContext["@NextActivityIds"];

			//如果定义了流程的启动活动，就根据发起流程时提供的属性值，设置流程的启动后的第一个活动
			if (fromActivity.Definition.Id == proDef.StartActivity.Id)
			{
				string activityName = (string)ProcessContext["@Process.StartImplementationActDefId"];
				if (activityName != null && activityName.Length > 0)
				{
					actDef = proDef.GetActivity(activityName);
					IList transNextStart = GetTransFrom(fromActivity);

					if (actDef != null)
					{
						//指定实现活动
						StartActivity(actDef, ((Transition)transNextStart[0]).Id);
						return;
					}
					else if (transNextStart.Count == 1)
					{
						actDef = ((Transition)transNextStart[0]).ToActivity;
						StartActivity(actDef, ((Transition)transNextStart[0]).Id);
						return;
					}
					else
					{
						throw new WfException(WfEnactmentRuntime.FormatResourceString("invalid context itemValue. ") + "'@Process.StartImplementationActDefId'");
					}
				}
			}

			// Normal routing uses the transitions that GetTransFrom fires from the completed
			// activity.
			IList transNext = GetTransFrom(fromActivity);
			if (transNext.Count > 0)
			{
				//判断变量是否至少搜索到了一个可以转移的路径
				bool matchApplicableActivity = false;
				foreach (Transition tran in transNext)
				{
					Activity toActivity = tran.ToActivity;

					// When a back or next list is set, an End target not named in either list is
					// skipped. A Route or Autorun target is skipped unless one of its direct
					// successors is named. Ids are matched with IndexOf, so an id contained in a
					// longer listed id also counts as named.
					if (actBack != "" || actNext != "")
					{
						if (toActivity.Type == ActivityType.End && actBack.IndexOf(toActivity.Id) == -1 && actNext.IndexOf(toActivity.Id) == -1) continue;

						if (toActivity.Type == ActivityType.Route || toActivity.Type == ActivityType.Autorun)
						{
							bool matchRouteActivity = true;
							ICollection routeOutTrans = toActivity.OutgoingTransitions;
							foreach (Transition rtran in routeOutTrans)
							{
								if (actBack.IndexOf(rtran.ToActivity.Id) > -1 || actNext.IndexOf(rtran.ToActivity.Id) > -1)
								{
									matchRouteActivity = false;
									break;
								}
							}
							if (matchRouteActivity) continue;//不转移到此路由活动
						}
					}
					matchApplicableActivity = true;
					// Targets with no transition restriction are treated as Xor joins and start
					// immediately. Other join types wait in JoinTransition until enough branches
					// have arrived.
					JoinType joinType = toActivity.TransitionRestriction == null ? JoinType.Xor : toActivity.TransitionRestriction.Join;
					if (joinType == JoinType.Xor)
					{
						StartActivity(toActivity, tran.Id);
						// Outside a send-back, the whole transition box for this instance is
						// cleared and @BackActivityIdCount is removed. The context is always
						// written back through the ProcessContext setter after it is edited.
						if (!ProcessContext.ContainsKey("@BackActivityIds"))
						{
							//向指定转移的实现活动中加入转入的标识。
							WfFactory.ClearTransitionBox(Key);
							if (ProcessContext.ContainsKey("@BackActivityIdCount"))
							{
								Hashtable ht = ProcessContext;
								ht.Remove("@BackActivityIdCount");
								ProcessContext = ht;
							}
						}
					}
					else
					{
						JoinTransition(toActivity, tran);
					}
				}

				// Fired transitions whose targets were all filtered out leave nothing to start.
				// The instance records the reason in the session, if there is one, and terminates.
				if (!matchApplicableActivity)
				{
					if (HttpContext.Current != null)
					{
						System.Web.HttpContext.Current.Session["workflowassignmenthandleerr"] = WorkflowRuntime.FormatResourceString("因为没有找到下一个适合条件的活动可以启动，当前流程实例已终止！", "011002024269");
					}
					this.Terminate();
					return;
				}
			}
			else
			{
				// No fired transitions and no outgoing transitions at all means the completed
				// activity was the last one, so the process finishes. Outgoing transitions whose
				// conditions all failed lead to termination instead.
				if (fromActivity.Definition.OutgoingTransitions.Count == 0)
				{
					// The end of the process is reached !
					FinishProcess();

					//结束。
					if (HttpContext.Current != null)
					{
						// The workflowacitivityassignment flag is set to true only where the key
						// already exists, either in the session or, without a web context, in
						// ProcessContext.
						if (HttpContext.Current.Session["workflowacitivityassignment"] != null)
						{
							HttpContext.Current.Session["workflowacitivityassignment"] = true;
						}
					}
					else
					{
						Hashtable context = ProcessContext;
						if (context.Contains("workflowacitivityassignment"))
						{
							context["workflowacitivityassignment"] = true;
							ProcessContext = context;
						}
					}
				}
				else
				{
					if (HttpContext.Current != null)
					{
						System.Web.HttpContext.Current.Session["workflowassignmenthandleerr"] = WorkflowRuntime.FormatResourceString("因为没有找到下一个适合条件的活动可以启动，当前流程实例已终止！", "011002024269");
					}
					this.Terminate();
				}
			}
		}

		/// <summary>
		/// 正常转移，获得流程下一步的转出活动列表
		/// </summary>
		/// <param name="fromActivity">转出活动</param>
		/// <returns>转出活动列表</returns>
		public ArrayList QueueNextActivity(Activity fromActivity)
		{
			// Looks ahead, without starting anything, at the activities that would be entered
			// next. It recurses through Route and Autorun activities so only real work activities
			// are returned. Example: A fires to route R, which fires to B and C, and A also fires
			// to D, giving [B, C, D]. Conditions are evaluated against the current context.
			IList transNext = GetTransFrom(fromActivity);
			ArrayList transActivityList = new ArrayList(transNext.Count);
			if (transNext.Count > 0)
			{
				foreach (Transition tran in transNext)
				{
					Activity toActivity = tran.ToActivity;

					//如果是路由则递归获得路由的下级活动
					if (toActivity.Type == ActivityType.Route || toActivity.Type == ActivityType.Autorun)
					{
						ArrayList routeActivityList = QueueNextActivity(toActivity);
						foreach (Activity rActivity in routeActivityList)
							transActivityList.Add(rActivity);

						continue;//路由不进入转出活动列表
					}

					transActivityList.Add(toActivity);
				}
			}

			return transActivityList;
		}

		/// <summary>
		/// 设置活动内部join的属性
		/// </summary>
		/// <param name="toActivity">转入的活动</param>
		/// <param name="transition">到达的转移连线</param>
		private void JoinTransition(Activity toActivity, Transition transition)
		{
			// The transition box stores, per instance and target activity, the ids of branches
			// that have already arrived. The required count is @BackActivityIdCount when present,
			// otherwise the number of incoming transitions. Example: 3 incoming and 2 stored gives
			// 3 == 1 + 2, so this arrival completes the join.
			ICollection inTrans = toActivity.IncomingTransitions;
			DataRowCollection joinCol = null;

			joinCol = WfFactory.GetTransitionBox(this.Key, toActivity.Id);
			int backActCount;
			if (ProcessContext.ContainsKey("@BackActivityIdCount"))
				backActCount = (int)ProcessContext["@BackActivityIdCount"];
			else
				backActCount = inTrans.Count;
			if (backActCount == 1 + joinCol.Count)
			{
				if (ProcessContext.ContainsKey("@BackActivityIdCount"))
				{
					Hashtable ht = ProcessContext;
					ht.Remove("@BackActivityIdCount");
					ProcessContext = ht;
				}
				// The started activity is labelled with the concatenated ids of every incoming
				// transition, not only the ones that actually arrived.
				string transInTransitionIds = "";
				foreach (Transition tranC in inTrans)
				{
					transInTransitionIds += tranC.Id;
				}
				StartActivity(toActivity, transInTransitionIds);
				// Clearing the box after starting resets the join, and @AllFollowed true tells
				// later readers that the join completed.
				WfFactory.ClearTransitionBox(this.Key, toActivity.Id);
				Hashtable ht2 = ProcessContext;
				if (ht2.ContainsKey("@AllFollowed"))
				{
					ht2["@AllFollowed"] = true;
				}
				else
				{
					ht2.Add("@AllFollowed", true);
				}
				ProcessContext = ht2;
			}
			else
			{
				// An incomplete join records this branch's arrival and sets @AllFollowed to false.
				WfFactory.AddTransitionBox(this.Key, toActivity.Id, transition.Id);
				Hashtable ht2 = ProcessContext;
				if (!ht2.ContainsKey("@AllFollowed"))
				{
					ht2.Add("@AllFollowed", false);
				}
				else
				{
					ht2["@AllFollowed"] = false;
				}
				ProcessContext = ht2;
			}
		}

		/// <summary>
		/// Marks the instance completed and sends a state-change audit only to a requester that has
		/// actually been assigned, not to one the getter would create. A subprocess completes its
		/// parent activity when the parent waits. A top-level instance updates the business object
		/// and messages receivers.
		/// </summary>
		private void FinishProcess()
		{
			this.State = "closed.completed";
			if (_requester != null)
			{
				WfEventAudit audit = WfEventAuditManager.GenerateWfEventAudit(this, EventType.ProcessStateChanged);
				_requester.ReceiveEvent(audit);
			}
			WfActivity activity = this.ParentActivity;
			if (activity != null)
			{
				Subflow subFlow = (Subflow)activity.Definition;
				if (subFlow.ExecutionMode == ExecutionMode.Wait)
				{
					activity.Complete();
				}
			}
			else
			{
				// Approved and AgreeFinish count as passed, and any other opinion does not. A
				// missing opinion again defaults to Approved.
				object opnObj = ProcessContext["@ApproveOpinion"];
				int opn = (opnObj == null) ? (int)ApproveOpinionType.Approved : (int)opnObj;
				object bizObjId = ProcessContext["@BizObjId"];
				if (bizObjId == null)
				{
					// This early return also skips the unregister step at the end of the method
					// for a top-level instance without @BizObjId.
					return;
				}

				bool approvePassed = false;
				switch (opn)
				{
					case (int)ApproveOpinionType.Approved:
						approvePassed = true;
						break;
					case (int)ApproveOpinionType.AgreeFinish:
						approvePassed = true;
						break;
					default:
						approvePassed = false;
						break;
				}

				WorkflowRuntime.Adapter.HandleServiceData(this._processDefId, (string)bizObjId, approvePassed, this.InitiatorId);
				string content = "";
				string handlerDeptName = "";
				string handlerDeptEmpName = "";
				// The adapter is locked while handler and initiator names are fetched and the
				// completion message is built, so concurrent callers on the shared adapter do not
				// interleave.
				lock (WorkflowRuntime.Adapter)
				{
					string handlerEmpName = WorkflowRuntime.Adapter.GetHandlerEmployee(
						this._processDefId,
						(string)bizObjId,
						out handlerDeptEmpName,
						out handlerDeptName);

					string initiatorMemoName;
					string initiatorEmpName;
					string initiatorDeptName;

					WorkflowRuntime.Adapter.GetEmployeeInfo(
						this.InitiatorId,
						out initiatorMemoName,
						out initiatorEmpName,
						out initiatorDeptName);

					content = WorkflowRuntime.FormatResourceString("工作流消息：{0} {1} {2} 提交的 {3} {4} {5} [{6}] 已经完成。", "011002050285");
					content = string.Format(
						content,
						initiatorEmpName,
						initiatorDeptName,
						initiatorMemoName,
						handlerDeptEmpName,
						handlerDeptName,
						handlerEmpName,
						this.Definition.Name);
				}
				SendMsgToReceivers(content, approvePassed, (string)bizObjId);
			}

			// Only top-level instances hold registered start info, so subprocess instances skip
			// the unregister call.
			if (ParentActivity == null)
			{
				WfBusinessManager.UnRegisterProcessStartInfo(this.Key);
			}
		}

		/// <summary>
		/// Receivers are configured per process definition. With none configured, or no approval
		/// table returned, nothing is sent. The body lists every approval on the bill in date order
		/// with HTML-encoded approver and cause. Opinion 1 reads as agree, 2 as agree and finish, 0
		/// or null as sent back, and anything else as disagree.
		/// </summary>
		private void SendMsgToReceivers(string title, bool approvePassed, string bizObjId)
		{
			string sql = "select * from Wf_ProcessOverReceivers where ProcessID=?";
			DataTable receiverTable;
			DbUtils.RunSelectCommand(sql, out receiverTable, DbUtils.MakeVarCharInParam("pid", this._processDefId, 36));
			if (receiverTable == null || receiverTable.Rows.Count == 0)
			{
				return;
			}

			sql = "select FApprover,FApproveDate,FApproveOpinion,FCause from T_WF_MultiApprove where FBillId=? order by FApproveDate";
			DataTable dtOpinionResult;
			DbUtils.RunSelectCommand(sql, out dtOpinionResult, DbUtils.MakeVarCharInParam("bid", bizObjId, 36));
			if (dtOpinionResult == null)
			{
				return;
			}
			string opinionResultContent = WorkflowRuntime.FormatResourceString("审批情况：", "011002024257") + "<br>";
			foreach (DataRow dr in dtOpinionResult.Rows)
			{
				int opinionResult = dr["FApproveOpinion"] == DBNull.Value ? 0 : Convert.ToInt32(dr["FApproveOpinion"]);
				opinionResultContent += WorkflowRuntime.FormatResourceString("审批人：", "011002024258") + HttpUtility.HtmlEncode(Convert.ToString(dr["FApprover"]))
					+ " " + WorkflowRuntime.FormatResourceString("审批时间：", "011002024259") + dr["FApproveDate"]
					+ " " + WorkflowRuntime.FormatResourceString("审批意见：", "011002024260") + HttpUtility.HtmlEncode(Convert.ToString(dr["FCause"]))
					+ " " + WorkflowRuntime.FormatResourceString("审批结果：", "011002024261") + (opinionResult == 1 ? WorkflowRuntime.FormatResourceString("同意", "011002024262") : (opinionResult == 2 ? WorkflowRuntime.FormatResourceString("同意并结束审批", "011002024264") : (opinionResult == 0 ? WorkflowRuntime.FormatResourceString("打回", "011002024271") : WorkflowRuntime.FormatResourceString("不同意", "011002024263")))) + "<br>";
			}

			string content;
			string url;
			foreach (DataRow row in receiverTable.Rows)
			{
				Kingdee.Erp.Base.Workflow.Common.IAdapter adapter = WorkflowRuntime.Adapter;
				string condition = row["Condition"].ToString();
				content = "";
				// Each receiver row applies its own condition: All always matches, Agree only when
				// approval passed, and NoAgree only when it did not.
				if (condition == "All" ||
					(condition == "Agree" && approvePassed == true) ||
					(condition == "NoAgree" && !approvePassed))
				{
					// FIsCanViewBill of 1 appends a link that passes this instance's id to the
					// page script f_bill.
					if (Convert.ToInt32(row["FIsCanViewBill"]) == 1)
					{
						url = this._processInstId;
						//生成的地址带不执行任务任何参数，从Session中直接获取。
						content = opinionResultContent + "<a href=\"#\" onclick=\"javascript:f_bill('" + url + "');\">" + WorkflowRuntime.FormatResourceString("点击这里查看", "011002024273") + "</a>";
					}
					else
					{
						content = opinionResultContent;
					}
					int receiverType = (int)row["ReceiverType"];
					// ReceiverType 1 sends to every holder of the position and 2 sends to one
					// person. Any other value treats ReceiverID as an activity definition id and
					// sends to each distinct resource assigned to that activity in this instance.
					switch (receiverType)
					{
						//接收人类型：按岗位
						case 1:
							Kingdee.Erp.Base.Workflow.Common.Person[] persons;
							persons = adapter.GetPositionHolders(row["ReceiverID"].ToString());
							for (int i = 0; i < persons.Length; i++)
							{
								adapter.SendMessage(persons[i].Id, title, content, 1);
							}
							break;
						//接收人类型：按人
						case 2:
							adapter.SendMessage(row["ReceiverID"].ToString(), title, content, 1);
							break;
						default:
							//获得执行过当前活动定义ID的执行人
							sql = "select distinct FResourceId From T_WF_RunAssignment where FActivityDefId=? and FProcessInstID=?";
							DataTable actExecutorDT;
							DbUtils.RunSelectCommand(
								sql,
								out actExecutorDT,
								DbUtils.MakeVarCharInParam("aid", row["ReceiverID"].ToString(), 36),
								DbUtils.MakeVarCharInParam("pid", this._processInstId, 36));
							if (actExecutorDT != null && actExecutorDT.Rows.Count > 0)
							{
								WfProcess process = WfFactory.GetWfProcess(this._processInstId);
								if (process == null)
								{
									// Returning here, rather than breaking, also skips every
									// receiver row still left in the loop.
									return;
								}
								int xpdlHashCode = process.XpdlDocumentHashCode;
								string xpdlDocumentContent = DefinitionManager.GetXpdlDocumentContent(xpdlHashCode);
								XmlDocument xpdl = new XmlDocument();
								xpdl.XmlResolver = null;
								xpdl.LoadXml(xpdlDocumentContent);
								string xpath = "/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']/Relation/ApproveOpinionRight";
								// When the definition's ActivityRelation attribute carries
								// ApproveOpinionRight entries, these receivers see only the
								// opinions from passive activities related to their activity whose
								// right is not "0". Otherwise they get the full history built
								// earlier.
								XmlNode isView = xpdl.SelectSingleNode(xpath);
								if (isView != null)
								{
									string actDefId = row["ReceiverID"].ToString();
									xpath = "/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']/Relation";
									XmlNodeList activityRelationNodeList = xpdl.SelectNodes(xpath);
									ArrayList aList = new ArrayList();
									foreach (XmlElement element in activityRelationNodeList)
									{
										if (element.GetAttribute("InitiativeActivity") == actDefId)
										{
											XmlNode approvalNode = element.SelectSingleNode("ApproveOpinionRight");
											if (!("0" == approvalNode.InnerText))
											{
												string passiveActId = element.GetAttribute("PassiveActivity");
												if (!aList.Contains(passiveActId))
												{
													aList.Add(passiveActId);
												}
											}
										}
									}
									string[] actIds = new string[aList.Count];
									aList.CopyTo(actIds);

									ArrayList opinionParams = new ArrayList();
									opinionParams.Add(DbUtils.MakeVarCharInParam("bid", bizObjId, 36));
									string actIdString = "";
									// With no allowed passive activities, a fresh random GUID
									// fills the IN list so the SQL stays valid and matches no
									// rows.
									if (actIds.Length == 0)
									{
										actIdString = "?";
										opinionParams.Add(DbUtils.MakeVarCharInParam("act0", System.Guid.NewGuid().ToString(), 36));
									}
									//循环被动活动，构成形如：?,?,?的参数占位
									else
									{
										// Builds one placeholder per activity id. For example, two
										// ids give "?,?" with parameters act0 and act1, which
										// follow the bill id parameter in the same order as the
										// SQL.
										for (int j = 0; j < actIds.Length; j++)
										{
											if (j != 0)
											{
												actIdString += ",";
											}
											actIdString = actIdString + "?";
											opinionParams.Add(DbUtils.MakeVarCharInParam("act" + j, actIds[j], 36));
										}

									}
									//拼接SQL
									sql = "select FApprover,FApproveDate,FApproveOpinion,FCause from T_WF_MultiApprove where FBillId=? AND FActivityDefId IN ( " + actIdString + ") order by FApproveDate";
									DataTable otherOpinionResultDT;
									{
										IDbDataParameter[] opinionParamArray = (IDbDataParameter[])opinionParams.ToArray(typeof(IDbDataParameter));
										DbUtils.RunSelectCommand(sql, out otherOpinionResultDT, opinionParamArray);
										if (otherOpinionResultDT == null)
										{
											// As above, a null result ends the whole method rather
											// than only this receiver.
											return;
										}
										string otherOpinionResultContent = WorkflowRuntime.FormatResourceString("审批情况：", "011002024257") + "<br>";
										foreach (DataRow otherDr in otherOpinionResultDT.Rows)
										{
											//审批意见
											int opinionResult = otherDr["FApproveOpinion"] == DBNull.Value ? 0 : Convert.ToInt32(otherDr["FApproveOpinion"]);
											otherOpinionResultContent += WorkflowRuntime.FormatResourceString("审批人：", "011002024258") + HttpUtility.HtmlEncode(Convert.ToString(otherDr["FApprover"]))
												//审批时间
												+ " " + WorkflowRuntime.FormatResourceString("审批时间：", "011002024259") + otherDr["FApproveDate"]
												//原因
												+ " " + WorkflowRuntime.FormatResourceString("审批意见：", "011002024260") + HttpUtility.HtmlEncode(Convert.ToString(otherDr["FCause"]))
												+ " " + WorkflowRuntime.FormatResourceString("审批结果：", "011002024261") +
												//同意或者不同意
												(opinionResult == 1
												? WorkflowRuntime.FormatResourceString("同意", "011002024262")
												: (opinionResult == 2
												? WorkflowRuntime.FormatResourceString("同意并结束审批", "011002024264")
												: (opinionResult == 0
												? WorkflowRuntime.FormatResourceString("打回", "011002024271")
												: WorkflowRuntime.FormatResourceString("不同意", "011002024263")))) + "<br>";
										}
										if (Convert.ToInt32(row["FIsCanViewBill"]) == 1)
										{
											url = this._processInstId;
											//生成的地址带不执行任务任何参数，从Session中直接获取。
											content = otherOpinionResultContent
											+ "<a href=\"#\" onclick=\"javascript:f_bill('" + url + "');\">"
												+ WorkflowRuntime.FormatResourceString("点击这里查看", "011002024273")
												+ "</a>";
										}
										else
										{
											content = otherOpinionResultContent;
										}
									}
								}

								foreach (DataRow dr in actExecutorDT.Rows)
								{
									adapter.SendMessage(dr[0].ToString(), title, content, 1);
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// 流程挂起向流程管理员发送提醒。
		/// </summary>
		private void SendMsgToAdmin()
		{
			// The definition id is parsed as a Guid for this query, which throws a FormatException
			// if it is not in GUID form. With no administrators configured, no message is built.
			string sql = "select * from HRMS_ProcessManager where ProcessID=?";
			DataTable administratorDT;
			DbUtils.RunSelectCommand(sql, out administratorDT, DbUtils.MakeGuidInParam("pid", new Guid(this._processDefId)));
			if (administratorDT == null || administratorDT.Rows.Count == 0)
			{
				return;
			}

			string handlerDeptName = "";
			string handlerDeptEmpName = "";
			string initiatorMemoName;
			string initiatorEmpName;
			string initiatorDeptName;

			IAdapter wfAdapter = WorkflowRuntime.Adapter;
			string handlerEmpName = wfAdapter.GetHandlerEmployee(
				this._processDefId,
				this._processInstId,
				out handlerDeptEmpName,
				out handlerDeptName);

			wfAdapter.GetEmployeeInfo(
				this.InitiatorId, out initiatorMemoName,
				out initiatorEmpName, out initiatorDeptName);

			String tempTitle = WorkflowRuntime.FormatResourceString("工作流消息：{0} {1} {2} 提交的 {3} {4} {5} [{6}] 已经挂起。", "011002050286");

			String message = String.Format(
				tempTitle,
				initiatorEmpName,
				initiatorDeptName,
				initiatorMemoName,
				handlerDeptEmpName,
				handlerDeptName,
				handlerEmpName,
				this.Definition.Name);
			// Appends the session's routing error, if any, so administrators see why the process
			// stopped.
			if (HttpContext.Current != null && HttpContext.Current.Session["workflowassignmenthandleerr"] != null)
			{
				message = message + "\r\n" + (string)HttpContext.Current.Session["workflowassignmenthandleerr"];
			}

			// Tracks the ids already messaged, so a person reached through several rows or types
			// gets the suspension notice once.
			Dictionary<string, string> ids = new Dictionary<string, string>();

			foreach (DataRow dataRow in administratorDT.Rows)
			{
				string operatorId;

				// ManagerType 13 is a single person, 14 the holders of a position, 15 an
				// organisation's principals, and 16 the people with a job. Unknown types are
				// ignored.
				switch ((int)dataRow["ManagerType"])
				{
					//处理人类型：按人
					case 13:
						operatorId = dataRow["ManagerID"].ToString();
						if (!ids.ContainsKey(operatorId))
						{
							ids.Add(operatorId, "");
							// The same text is passed as both title and body of the message.
							WorkflowRuntime.Adapter.SendMessage(operatorId, message, message, 1);
						}
						break;
					//处理人类型：按岗位
					case 14:
						Person[] positionPersons = WorkflowRuntime.Adapter.GetPositionHolders(
							dataRow["ManagerID"].ToString());

						if (positionPersons != null)
						{
							for (int i = 0; i < positionPersons.Length; i++)
							{
								operatorId = positionPersons[i].Id;
								if (!ids.ContainsKey(operatorId))
								{
									ids.Add(operatorId, "");
									WorkflowRuntime.Adapter.SendMessage(operatorId, message, message, 1);
								}
							}
						}
						break;
					//处理人类型：按组织
					case 15:
						Person[] orgChargerPersons = WorkflowRuntime.Adapter.GetOrgPrincipal(
							dataRow["ManagerID"].ToString());

						if (orgChargerPersons != null)
						{
							for (int i = 0; i < orgChargerPersons.Length; i++)
							{
								operatorId = orgChargerPersons[i].Id;
								if (!ids.ContainsKey(operatorId))
								{
									ids.Add(operatorId, "");
									WorkflowRuntime.Adapter.SendMessage(operatorId, message, message, 1);
								}
							}
						}
						break;
					//处理人类型：按职务
					case 16:
						Person[] jobPersons = WorkflowRuntime.Adapter.GetPersonByJob(
							dataRow["ManagerID"].ToString());

						if (jobPersons != null)
						{
							for (int i = 0; i < jobPersons.Length; i++)
							{
								operatorId = jobPersons[i].Id;
								if (!ids.ContainsKey(operatorId))
								{
									ids.Add(operatorId, "");
									WorkflowRuntime.Adapter.SendMessage(operatorId, message, message, 1);
								}
							}
						}
						break;
					default:
						break;
				}
			}

			ids.Clear();
		}

		#endregion

		#region Dispose

		/// <summary>
		/// 将所有引用了这个instance的对象释放掉。
		/// </summary>
		public void Dispose()
		{
			// Disposes every activity of this instance and then drops the instance from the
			// factory's process cache by its key, so later lookups reload it.
			WfActivityCollection activities = Steps;
			foreach (WfActivity activity in activities)
			{
				activity.Dispose();
			}
			WfFactory.ProcessCache.Remove(this.Key);
		}

		#endregion

		#region Delete

		/// <summary>
		/// Deletes this instance;<P>
		/// -- the business object in the runtime service repository and
		/// -- all its associated tool invocation instances in the tool agent's repository and
		/// -- all its associated activity instances and
		/// -- all its associated assignment instances are also deleted.
		/// </summary>
		public override void Delete()
		{
			// Activities are deleted first, then this instance's own rows, and Dispose runs last
			// to clear cached objects once their data is gone.
			WfActivityCollection activities = Steps;
			foreach (WfActivity activity in activities)
			{
				activity.Delete();
			}

			DeleteInternal();
			Dispose();
		}

		#endregion

		#region Private Methods

		#region Delete

		/// <summary>
		/// Removes the business info rows and this instance's run-object row, then decrements the
		/// running instance count of the definition identified by its unique id.
		/// </summary>
		private void DeleteInternal()
		{
			string procDefUniqueId = _procDefUniqueId;
			string sql;
			sql = @"
					DELETE FROM T_WF_RunBusinessInfo
						WHERE (FProcInstId = ?)
					";
			DbUtils.RunCommand(sql, DbUtils.MakeVarCharInParam("", this.Key, 36));

			sql = @"
				DELETE FROM T_WF_RunObject
					WHERE (FKey = ?) AND (FObjectType = N'WfProcess')
				";
			DbUtils.RunCommand(sql, DbUtils.MakeVarCharInParam("", this.Key, 36));

			sql = @"
				UPDATE T_WF_RunProcessDef
					SET FInstCount = FInstCount - 1
						WHERE (FUniqueId = ?)
				";
			DbUtils.RunCommand(sql, DbUtils.MakeVarCharInParam("", procDefUniqueId, 36));
		}

		#endregion
		#endregion

		#region Implementation

		public void SetInitiator(string initiatorId, string initiatorName)
		{
			// Empty strings are rejected the same way as null, each with ArgumentNullException
			// naming the parameter.
			if (initiatorId == null || initiatorId.Length == 0)
			{
				throw new ArgumentNullException("initiatorId");
			}
			if (initiatorName == null || initiatorName.Length == 0)
			{
				throw new ArgumentNullException("initiatorName");
			}
			// The initiator is written through the factory keyed by this instance's key.
			WfFactory.SetWfProcessInitiator(this.Key, initiatorId, initiatorName);
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Exposes the lazily loaded Definition to code working through the base execution-object
		/// type.
		/// </summary>
		public override Process ProcessDefinition
		{
			get { return Definition; }
		}

		internal override WfProcess ProcessInstance
		{
			get { return this; }
		}

		/// <summary>
		/// 同意并结束时推进流程实例。
		/// 从定义中读出流程的转向，如果转向当前活动，则开始当前活动；如果转向下一个活动则开始下一个活动。
		/// </summary>
		/// <param name="fromActivity">需完成的活动。</param>
		private void AgreeFinishProcess(WfActivity fromActivity)
		{
			// Routes an AgreeFinish completion with the same start-activity, filtering, join and
			// termination rules as QueueNext. Because @ApproveOpinion stays AgreeFinish,
			// FinishProcess treats the outcome as passed.
			Activity actDef;
			Process proDef = this.Definition;
			string actBack = "";
			string actNext = "";
			if (ProcessContext.ContainsKey("@BackActivityIds"))
				actBack = (string)ProcessContext["@BackActivityIds"];
			if (ProcessContext.ContainsKey("@NextActivityIds"))
				actNext = (string)ProcessContext["@NextActivityIds"];

			//如果定义了流程的启动活动，就根据发起流程时提供的属性值，设置流程的启动后的第一个活动
			if (fromActivity.Definition.Id == proDef.StartActivity.Id)
			{
				string activityName = (string)ProcessContext["@Process.StartImplementationActDefId"];
				if (activityName != null && activityName.Length > 0)
				{
					actDef = proDef.GetActivity(activityName);
					IList transNextStart = GetTransFrom(fromActivity);

					if (actDef != null)
					{
						//指定实现活动
						StartActivity(actDef, ((Transition)transNextStart[0]).Id);
						return;
					}
					else if (transNextStart.Count == 1)
					{
						actDef = ((Transition)transNextStart[0]).ToActivity;
						StartActivity(actDef, ((Transition)transNextStart[0]).Id);
						return;
					}
					else
					{
						throw new WfException(WfEnactmentRuntime.FormatResourceString("invalid context itemValue. ") + "'@Process.StartImplementationActDefId'");
					}
				}
			}

			IList transNext = GetTransFrom(fromActivity);
			if (transNext.Count > 0)
			{
				//判断变量是否至少搜索到了一个可以转移的路径
				bool matchApplicableActivity = false;
				foreach (Transition tran in transNext)
				{
					Activity toActivity = tran.ToActivity;

					if (actBack != "" || actNext != "")
					{
						if (toActivity.Type == ActivityType.End && actBack.IndexOf(toActivity.Id) == -1 && actNext.IndexOf(toActivity.Id) == -1) continue;

						if (toActivity.Type == ActivityType.Route || toActivity.Type == ActivityType.Autorun)
						{
							bool matchRouteActivity = true;
							ICollection routeOutTrans = toActivity.OutgoingTransitions;
							foreach (Transition rtran in routeOutTrans)
							{
								if (actBack.IndexOf(rtran.ToActivity.Id) > -1 || actNext.IndexOf(rtran.ToActivity.Id) > -1)
								{
									matchRouteActivity = false;
									break;
								}
							}
							if (matchRouteActivity) continue;//不转移到此路由活动
						}
					}
					matchApplicableActivity = true;
					JoinType joinType = toActivity.TransitionRestriction == null ? JoinType.Xor : toActivity.TransitionRestriction.Join;
					if (joinType == JoinType.Xor)
					{
						StartActivity(toActivity, tran.Id);
						if (!ProcessContext.ContainsKey("@BackActivityIds"))
						{
							//向指定转移的实现活动中加入转入的标识。
							WfFactory.ClearTransitionBox(Key);
							if (ProcessContext.ContainsKey("@BackActivityIdCount"))
							{
								Hashtable ht = ProcessContext;
								ht.Remove("@BackActivityIdCount");
								ProcessContext = ht;
							}
						}
					}
					else
					{
						JoinTransition(toActivity, tran);
					}
				}

				if (!matchApplicableActivity)
				{
					if (HttpContext.Current != null)
					{
						System.Web.HttpContext.Current.Session["workflowassignmenthandleerr"] = WorkflowRuntime.FormatResourceString("因为没有找到下一个适合条件的活动可以启动，当前流程实例已终止！", "011002024269");
					}
					this.Terminate();
					return;
				}
			}
			else
			{
				// Reaching an activity with no outgoing transitions finishes the process. Unlike
				// QueueNext, the workflowacitivityassignment flag is not set here.
				if (fromActivity.Definition.OutgoingTransitions.Count == 0)
				{
					// The end of the process is reached ! 活动的下一个流转节点为空
					FinishProcess();
				}
				else
				{
					if (HttpContext.Current != null)
					{
						System.Web.HttpContext.Current.Session["workflowassignmenthandleerr"] = WorkflowRuntime.FormatResourceString("因为没有找到下一个适合条件的活动可以启动，当前流程实例已终止！", "011002024269");
					}
					this.Terminate();
				}
			}
		}

		#endregion
	}
}
