using System;
using System.Data;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	/// <summary>
	/// 人事流程实例：业务表单的流程实例（Wf_ProcessInstances，见 Kingdee.ERP.HRMS.Human.ProcessInstance）连同其在工作流引擎中的运行。
	/// ID 即引擎的流程实例键：表单的流程以业务对象ID为键发起，考核与人力规划的流程只在引擎中，没有表单行。
	/// 引擎的状态每次读取时取自引擎。
	/// </summary>
	[Serializable]
	public class ProcessInstance : Kingdee.ERP.HRMS.Human.ProcessInstance
	{
		[NonSerialized]
		private Kingdee.Erp.Base.Workflow.Process m_process;

		public ProcessInstance()
		{
		}

		internal ProcessInstance(DataRow row) : base(row)
		{
		}

		internal ProcessInstance(Guid id, string processId, int state, Guid initiatorEmId) : base(id, processId, state, initiatorEmId)
		{
		}

		#region 属性
		/// <summary>
		/// 流程定义ID
		/// </summary>
		public new Guid ProcessId
		{
			get { return string.IsNullOrEmpty(base.ProcessId) ? Guid.Empty : new Guid(base.ProcessId); }
		}

		/// <summary>
		/// 流程实例所属的流程定义（初次读取时按流程定义ID读出）
		/// </summary>
		public Kingdee.Erp.Base.Workflow.Process Process
		{
			get
			{
				if (m_process == null && ProcessId != Guid.Empty)
				{
					m_process = ProcessFactory.Instance.GetProcess(ProcessId);
				}
				return m_process;
			}
			set { m_process = value; }
		}

		/// <summary>
		/// 流程实例所属的人事流程（其活动取自定义）
		/// </summary>
		public Process Definition
		{
			get
			{
				Process process = Process as Process;
				return process ?? ProcessFactory.Instance.GetProcess(ProcessId);
			}
		}

		/// <summary>
		/// 引擎中的流程实例是否已结束（完成、终止或中止）
		/// </summary>
		public bool IsCompleted
		{
			get
			{
				Kingdee.Erp.Base.Workflow.Client.ProcessInstance instance = EngineInstance;
				return instance != null && instance.State != null && instance.State.StartsWith("closed");
			}
		}

		internal Kingdee.Erp.Base.Workflow.Client.ProcessInstance EngineInstance
		{
			get { return Client.GetProcessInstance(Id.ToString()); }
		}

		internal static WfClient Client
		{
			get { return new WfClientManager().Client; }
		}
		#endregion

		#region 运行
		/// <summary>
		/// 启动流程实例。activeStartActivity 为 false 时开始活动留待 CreateStartActivityInstance 建立（推断：引擎在启动时
		/// 即建立并激活开始活动，故此时引擎中的流程实例在建立开始活动时才启动）。
		/// </summary>
		public void Start(bool activeStartActivity)
		{
			if (activeStartActivity)
			{
				CreateStartActivityInstance();
			}
		}

		/// <summary>
		/// 建立开始活动：引擎启动流程实例，开始活动随即流转到第一个人工活动；返回该活动实例（没有时为 null）
		/// </summary>
		public ActivityInstance CreateStartActivityInstance()
		{
			Kingdee.Erp.Base.Workflow.Client.ProcessInstance instance = EngineInstance;
			if (instance != null && instance.State == "open.not_running.not_started")
			{
				instance.Start();
			}
			return GetActiveActivityInstance();
		}

		/// <summary>
		/// 当前活动：最先建立、尚未结束的活动实例；流程已结束时为 null
		/// </summary>
		public ActivityInstance GetActiveActivityInstance()
		{
			ActivityInstance active = null;
			foreach (Kingdee.Erp.Base.Workflow.Client.ActivityInstance instance in Client.GetActivityInstancesList(Id.ToString()))
			{
				if (instance.State != null && instance.State.StartsWith("open")
					&& (active == null || instance.CreationTime < active.CreationTime))
				{
					active = new ActivityInstance(instance);
				}
			}
			return active;
		}

		/// <summary>
		/// 流程实例中某活动最近的活动实例；该活动尚未运行时为 null
		/// </summary>
		public ActivityInstance GetActivityInstance(Activity activity)
		{
			ActivityInstance latest = null;
			foreach (Kingdee.Erp.Base.Workflow.Client.ActivityInstance instance in Client.GetActivityInstancesList(Id.ToString()))
			{
				if (instance.ActivityDefinitionId == activity.Id && (latest == null || instance.CreationTime >= latest.CreationTime))
				{
					latest = new ActivityInstance(instance);
				}
			}
			return latest;
		}

		/// <summary>
		/// 确保流程实例结束：尚未结束时，撤销各未结束活动的待办任务，结束这些活动，流程实例置为完成
		/// </summary>
		public void InsuranceComplete()
		{
			if (IsCompleted)
			{
				return;
			}
			WfClient client = Client;
			foreach (Kingdee.Erp.Base.Workflow.Client.ActivityInstance instance in client.GetActivityInstancesList(Id.ToString()))
			{
				if (instance.State != null && instance.State.StartsWith("open"))
				{
					new ActivityInstance(instance).CancelOpenWorkItems();
					client.ChangeActivityInstanceState(instance.Id, "closed.completed");
				}
			}
			client.ChangeProcessInstanceState(Id.ToString(), "closed.completed");
		}
		#endregion

		/// <summary>
		/// 流程实例的表单行；没有时为 null
		/// </summary>
		internal static new DataRow GetRow(Guid id)
		{
			return Kingdee.ERP.HRMS.Human.ProcessInstance.GetRow(id);
		}

		/// <summary>
		/// 引擎流程状态对应的表单状态：1 运行中，4 终止，5 完成
		/// </summary>
		internal static int ToFormState(string engineState)
		{
			if (engineState == "closed.completed")
			{
				return 5;
			}
			return engineState != null && engineState.StartsWith("closed") ? 4 : 1;
		}
	}

	/// <summary>
	/// 取人事流程实例
	/// </summary>
	public class ProcessInstanceFactory
	{
		private static readonly ProcessInstanceFactory s_instance = new ProcessInstanceFactory();

		private ProcessInstanceFactory()
		{
		}

		public static ProcessInstanceFactory Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// 按ID取流程实例：有表单行时取表单的流程实例，否则取引擎中的流程实例；都没有时为 null
		/// </summary>
		public ProcessInstance GetProcessInstance(Guid id)
		{
			DataRow row = ProcessInstance.GetRow(id);
			if (row != null)
			{
				return new ProcessInstance(row);
			}
			Kingdee.Erp.Base.Workflow.Client.ProcessInstance instance = ProcessInstance.Client.GetProcessInstance(id.ToString());
			if (instance == null)
			{
				return null;
			}
			// 发起人是用户，流程实例记其所属职员
			Guid initiator = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT FEmpID FROM HRMS_Users WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", ToGuid(instance.InitiatorId))));
			return new ProcessInstance(id, instance.ProcessDefinitionId, ProcessInstance.ToFormState(instance.State), initiator);
		}

		internal static Guid ToGuid(string value)
		{
			Guid result;
			return Guid.TryParse(value, out result) ? result : Guid.Empty;
		}
	}
}
