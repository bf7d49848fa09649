using System;
using System.Data;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	/// <summary>
	/// 人事流程的活动实例：引擎中的一个活动实例（T_WF_RunObject），其任务即工作项。
	/// 审批结果写入流程变量 ApproveResult（1 同意，0 不同意即打回），流程定义按它选择活动之后的路径；
	/// 同时记为审批意见（@ApproveOpinion），流程结束时引擎据此判断是否通过。
	/// </summary>
	public class ActivityInstance
	{
		/// <summary>
		/// 审批结果的流程变量名
		/// </summary>
		public const string ApproveResult = "ApproveResult";

		private Kingdee.Erp.Base.Workflow.Client.ActivityInstance m_instance;

		internal ActivityInstance(Kingdee.Erp.Base.Workflow.Client.ActivityInstance instance)
		{
			m_instance = instance;
		}

		#region 属性
		public Guid Id
		{
			get { return new Guid(m_instance.Id); }
		}

		public string Name
		{
			get { return m_instance.Name; }
		}

		/// <summary>
		/// 活动定义ID
		/// </summary>
		public string ActivityId
		{
			get { return m_instance.ActivityDefinitionId; }
		}

		public Guid ProcessInstanceId
		{
			get { return new Guid(m_instance.ProcessInstanceId); }
		}

		public ProcessInstance ProcessInstance
		{
			get { return ProcessInstanceFactory.Instance.GetProcessInstance(ProcessInstanceId); }
		}

		public DateTime CreationTime
		{
			get { return m_instance.CreationTime; }
		}

		/// <summary>
		/// 活动是否已完成
		/// </summary>
		public bool IsComplated
		{
			get { return Current.State == "closed.completed"; }
		}

		/// <summary>
		/// 处理时间：活动完成的时间
		/// </summary>
		public DateTime OperationTime
		{
			get { return Current.CompletedTime; }
		}

		/// <summary>
		/// 未处理的工作项（待办任务）
		/// </summary>
		public WorkItemCollection WorkItems
		{
			get { return GetWorkItems(true); }
		}

		/// <summary>
		/// 活动指派给的人（撤销的任务除外）：各工作项的参与人
		/// </summary>
		public UserCollection PreActors
		{
			get
			{
				UserCollection users = new UserCollection();
				foreach (WorkItem item in GetWorkItems(false))
				{
					if (item.Status != AssignmentStatus.Canceled.ToString())
					{
						users.AddRang(item.Participants);
					}
				}
				return users;
			}
		}

		/// <summary>
		/// 处理了活动的人：已完成的工作项的参与人
		/// </summary>
		public UserCollection Actors
		{
			get
			{
				UserCollection users = new UserCollection();
				foreach (WorkItem item in GetWorkItems(false))
				{
					if (item.Status == AssignmentStatus.Completed.ToString())
					{
						users.AddRang(item.Participants);
					}
				}
				return users;
			}
		}

		/// <summary>
		/// 引擎中活动实例的当前状态（每次读取）
		/// </summary>
		private Kingdee.Erp.Base.Workflow.Client.ActivityInstance Current
		{
			get { return ProcessInstance.Client.GetActivityInstance(m_instance.Id) ?? m_instance; }
		}
		#endregion

		#region 运行
		/// <summary>
		/// 激活活动：尚未运行时置为运行中
		/// </summary>
		public void Active()
		{
			if (Current.State != null && Current.State.StartsWith("open.not_running"))
			{
				ProcessInstance.Client.ChangeActivityInstanceState(m_instance.Id, "open.running");
			}
		}

		/// <summary>
		/// 以审批结果完成活动：记下结果（ApproveResult），完成其待办任务，引擎随即按结果流转
		/// </summary>
		public void Complete(bool agree)
		{
			WfClient client = ProcessInstance.Client;
			SetApproveResult(client, agree);
			foreach (WorkItem item in WorkItems)
			{
				client.CompleteAssignment(item.Id);
			}
		}

		/// <summary>
		/// 确保活动流转：活动仍未结束时（如尚有别人的任务未完成），以该结果结束活动，使流程流转到下一活动
		/// </summary>
		public void InsuranceTrans(bool agree)
		{
			if (Current.State != null && Current.State.StartsWith("open"))
			{
				WfClient client = ProcessInstance.Client;
				SetApproveResult(client, agree);
				CancelOpenWorkItems();
				client.CompleteActivityInstance(m_instance.Id);
			}
		}

		/// <summary>
		/// 处理的方式：活动的审批记录（T_WF_MultiApprove）所记的结果；没有记录时为活动的状态
		/// </summary>
		public string TranslateOperationType()
		{
			DataTable dt;
			DbUtils.RunSelectCommand(@"SELECT FIsRejected, FApproveOpinion FROM T_WF_MultiApprove WHERE FBillId = ? AND FActivityDefId = ?
				ORDER BY FApproveDate DESC", out dt,
				DbUtils.MakeVarCharInParam("FBillId", ProcessInstanceId.ToString(), 36), DbUtils.MakeVarCharInParam("FActivityDefId", ActivityId, 36));
			if (dt == null || dt.Rows.Count == 0)
			{
				return Current.StateName;
			}
			if (DbUtils.GetInt32Value(dt.Rows[0]["FIsRejected"], 0) == 1)
			{
				return Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.FormatResourceString("退回", "");
			}
			return DbUtils.GetInt32Value(dt.Rows[0]["FApproveOpinion"], 0) == 1
				? Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.FormatResourceString("同意", "")
				: Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.FormatResourceString("不同意", "");
		}
		#endregion

		private void SetApproveResult(WfClient client, bool agree)
		{
			client.SetProcessInstanceContextItemValue(m_instance.ProcessInstanceId, ApproveResult, agree ? 1 : 0);
			client.SetProcessInstanceContextItemValue(m_instance.ProcessInstanceId, "@ApproveOpinion", agree ? 1 : 0);
		}

		/// <summary>
		/// 撤销未处理的工作项
		/// </summary>
		internal void CancelOpenWorkItems()
		{
			WfClient client = ProcessInstance.Client;
			foreach (WorkItem item in WorkItems)
			{
				client.CancelAssignment(item.Id);
			}
		}

		private WorkItemCollection GetWorkItems(bool openOnly)
		{
			WorkItemCollection items = new WorkItemCollection();
			foreach (Kingdee.Erp.Base.Workflow.Client.WorkItem item in ProcessInstance.Client.GetWorkItemListByActivityInst(m_instance.Id))
			{
				if (!openOnly || item.Status == AssignmentStatus.Assigned.ToString() || item.Status == AssignmentStatus.Accepted.ToString())
				{
					items.Add(new WorkItem(item));
				}
			}
			return items;
		}
	}

	/// <summary>
	/// 取人事流程的活动实例
	/// </summary>
	public class ActivityInstanceFactory
	{
		private static readonly ActivityInstanceFactory s_instance = new ActivityInstanceFactory();

		private ActivityInstanceFactory()
		{
		}

		public static ActivityInstanceFactory Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// 按ID取活动实例；不存在时为 null
		/// </summary>
		public ActivityInstance GetActivityInstance(Guid id)
		{
			Kingdee.Erp.Base.Workflow.Client.ActivityInstance instance = ProcessInstance.Client.GetActivityInstance(id.ToString());
			return instance == null ? null : new ActivityInstance(instance);
		}
	}
}
