using System;
using System.Collections;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 活动实例集合
	/// </summary>
	public class WfActivityCollection : CollectionBase
	{
		public int Add(WfActivity activity)
		{
			return InnerList.Add(activity);
		}

		public WfActivity this[int index]
		{
			get { return (WfActivity)InnerList[index]; }
		}

		public bool Contains(WfActivity activity)
		{
			return InnerList.Contains(activity);
		}
	}

	/// <summary>
	/// 流程实例集合
	/// </summary>
	public class WfProcessCollection : CollectionBase
	{
		public int Add(WfProcess process)
		{
			return InnerList.Add(process);
		}

		public WfProcess this[int index]
		{
			get { return (WfProcess)InnerList[index]; }
		}

		public bool Contains(WfProcess process)
		{
			return InnerList.Contains(process);
		}
	}

	/// <summary>
	/// 事件审计记录集合，每行 T_WF_RunEventLog 一条记录
	/// </summary>
	public class WfEventAuditCollection : CollectionBase
	{
		public WfEventAuditCollection()
		{
		}

		public WfEventAuditCollection(System.Data.DataTable data)
		{
			foreach (System.Data.DataRow row in data.Rows)
			{
				InnerList.Add(new WfEventAudit(row));
			}
		}

		public WfEventAudit this[int index]
		{
			get { return (WfEventAudit)InnerList[index]; }
		}
	}

	/// <summary>
	/// 消息管理器。工作流的消息经适配器（WorkflowRuntime.Adapter）发送，这里只提供共享的实例。
	/// </summary>
	public sealed class MessageManager
	{
		private static readonly MessageManager _instance = new MessageManager();

		private MessageManager()
		{
		}

		public static MessageManager Instance
		{
			get { return _instance; }
		}
	}
}
