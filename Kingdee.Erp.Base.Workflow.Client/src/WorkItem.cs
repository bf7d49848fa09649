/*
 * Presents one work item assignment to callers, reading its fields from a cached WorkItemInfo and
 * routing Complete, Accept, Reject, Reassign and the Readed setter to the owning WfClient. The
 * info is either passed in or filled from a DataRow with F-prefixed columns, and only Reassign
 * reloads it afterwards, so other actions leave the cached properties unchanged until a new
 * WorkItem is fetched. ActivityInstance and ProcessInstance are looked up again on every read.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
	using System;
	using System.Data;

	using Kingdee.Erp.Base.Workflow.Common;
	using Kingdee.Erp.Base.Workflow.Enactment;

	public class WorkItem
	{
		private WfClient _client;
		private WorkItemInfo _info;
		internal WorkItem(WfClient client, WorkItemInfo info)
		{
			if (client == null)
			{
				throw new ArgumentNullException("client");
			}

			this._client = client;
			// The info is stored as given, with no null check, unlike client.
			this._info = info;
		}

		internal WorkItem(WfClient client, DataRow data)
		{
			if (client == null)
				throw new ArgumentNullException("client");
			
			_client = client;
			_info = new WorkItemInfo();

			// Each DbUtils.GetValue call writes one column straight into a WorkItemInfo field
			// through its out parameter.
			DbUtils.GetValue(data, "FID", out _info.Id);
			DbUtils.GetValue(data, "FNodeInstID", out _info.ActivityInstId);
			DbUtils.GetValue(data, "FProcessInstID", out _info.ProcessInstId);
			DbUtils.GetValue(data, "FProcessDefId", out _info.ProcessDefId);
			DbUtils.GetValue(data, "FProcessDefName", out _info.ProcessDefName);
			DbUtils.GetValue(data, "FActivityDefId", out _info.ActivityDefId);
			DbUtils.GetValue(data, "FActivityDefName", out _info.ActivityDefName);
			DbUtils.GetValue(data, "FResourceId", out _info.ResourceId);
			DbUtils.GetValue(data, "FResourceName", out _info.ResoucreName);
			DbUtils.GetValue(data, "FSubject", out _info.Subject);
			DbUtils.GetValue(data, "FSenderId", out _info.SenderId);
			DbUtils.GetValue(data, "FSenderName", out _info.SenderName);
			DbUtils.GetValue(data, "FCreationDateTime", out _info.CreateDateTime);
			DbUtils.GetValue(data, "FFromDateTime", out _info.FromDateTime);
			DbUtils.GetValue(data, "FCompleteDateTime", out _info.CompleteDateTime);
			// Enum.Parse accepts a member name or a numeric string and throws for any other text.
			_info.Status = (AssignmentStatus)Enum.Parse(typeof(AssignmentStatus), DbUtils.GetStringValue(data["FStatus"]));
			DbUtils.GetValue(data, "FPriority", out _info.priority, 2);
			DbUtils.GetValue(data, "FUrl", out _info.Url);
			DbUtils.GetValue(data, "FReaded", out _info.Readed);
			DbUtils.GetValue(data, "FBOName", out _info.BusinessObjectName);
			DbUtils.GetValue(data, "FDescription", out _info.ShortDesc);
		}
		
		public WfClient WfClient
		{
			get { return _client; }
		}

		public string Id
		{
			get{ return _info.Id;}
		}

		public string Subject
		{
			get{return _info.Subject;}
		}

		public string ResourceName
		{
			get{ return _info.ResoucreName;}
		}
		
		public string ResourceId
		{
			get{ return _info.ResourceId;}
		}

		/// <summary>
		/// UserId and UserName read the same fields as ResourceId and ResourceName.
		/// </summary>
		public string UserId
		{
			get{ return _info.ResourceId;}
		}

		public string UserName
		{
			get{ return _info.ResoucreName;}
		}

		public string ProcessDefinitionId
		{
			get{ return _info.ProcessDefId;}
		}

		public string ProcessDefinitionName
		{
			get{ return _info.ProcessDefName;}
		}

		public string ActivityDefinitionId
		{
			get{ return _info.ActivityDefId;}
		}

		public string ActivityDefinitionName
		{
			get{ return _info.ActivityDefName;}
		}

		public string ProcessInstanceId
		{
			get{ return _info.ProcessInstId;}
		}
		
		public string ActivityInstanceId
		{
			get{ return _info.ActivityInstId;}
		}

		public int Priority
		{
			get{return _info.priority;}
		}

		public ActivityInstance ActivityInstance
		{
			get { return WfClient.GetActivityInstance(_info.ActivityInstId); }
		}

		public ProcessInstance ProcessInstance
		{
			get { return WfClient.GetProcessInstance(_info.ProcessInstId); }
		}
		
		public void Complete()
		{
			_client.CompleteAssignment(Id);
		}
		
		public void Accept()
		{
			_client.AcceptAssignment(Id);
		}

		public WorkItem Reassign(string newResourceId)
		{
			// Status is the enum member name, so these checks match Delegated and Completed; every
			// other state, including Canceled and Rejected, goes on to ReassignWorkItem.
			if (Status == "Delegated")
			{
				throw new Exception(WorkflowRuntime.FormatResourceString("不能对已经重新分配过的任务进行重新分配。", "011005053772"));
			}

			if (Status == "Completed")
			{
				throw new Exception(WorkflowRuntime.FormatResourceString("不能对已经完成的任务进行重新分配。", "011005053769"));
			}

			// The reassignment runs first, then this item's info is reloaded by its own Id, then
			// the new item is fetched by the returned id.
			string newWorkItemId = WfClient.ReassignWorkItem(Id, newResourceId);
			_info = WfClient.GetWorkItemInfoInternal(Id);
			return WfClient.GetWorkItem(newWorkItemId);
		}

		public void Reject(string resourceId)
		{
			// resourceId is only null-checked; RejectAssignment receives just this item's Id.
			if (resourceId == null)
			{
				throw new ArgumentNullException("resourceId");
			}
			_client.RejectAssignment(Id);
		}
		public string Status
		{
			// Returns the enum member name, such as "Delegated"; StatusName gives display text
			// instead.
			get{ return _info.Status.ToString();}
		}

		public string StatusName
		{
			get
			{
				// Each known status passes its message text and a key to
				// WorkflowRuntime.FormatResourceString; a status with no case yields an empty
				// string.
				switch(_info.Status)
				{
					case AssignmentStatus.Assigned:
						return WorkflowRuntime.FormatResourceString("已经分配", "011005053770");
					case AssignmentStatus.Accepted:
						return WorkflowRuntime.FormatResourceString("已经接受未处理", "011005024299");
					case AssignmentStatus.Completed:
						return WorkflowRuntime.FormatResourceString("已经完成", "011005024300");
					case AssignmentStatus.Delegated:
						return WorkflowRuntime.FormatResourceString("分配给他人", "011005024301");
					case AssignmentStatus.Canceled:
						return WorkflowRuntime.FormatResourceString("已经被取消", "011005024302");
					case AssignmentStatus.Rejected:
						return WorkflowRuntime.FormatResourceString("已经被拒绝", "011005053771");
					default:
						return string.Empty;
				}
			}
		}

		public string Url
		{
			get{ return _info.Url;}
		}

		public string SenderName
		{
			get{ return _info.SenderName;}
		}

		public DateTime CreateDateTime
		{
			get{ return _info.CreateDateTime;}
		}

		public DateTime FromDateTime
		{
			get{ return _info.FromDateTime;}
		}

		public DateTime CompleteDateTime
		{
			get{ return _info.CompleteDateTime;}
		}

		public bool Readed
		{
			get{ return _info.Readed;}
			// Setting does not update the cached info, so reading Readed right after a set still
			// returns the old value.
			set{ _client.SetWorkItemReadedStatus(_info.Id, value); }
		}
	}	
}
