using System;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	/// <summary>
	/// 人事流程的工作项：引擎中活动实例的一个任务（T_WF_RunAssignment），其资源为职员
	/// </summary>
	public class WorkItem
	{
		private Kingdee.Erp.Base.Workflow.Client.WorkItem m_item;

		internal WorkItem(Kingdee.Erp.Base.Workflow.Client.WorkItem item)
		{
			m_item = item;
		}

		public string Id
		{
			get { return m_item.Id; }
		}

		/// <summary>
		/// 任务状态（AssignmentStatus 的名称）
		/// </summary>
		public string Status
		{
			get { return m_item.Status; }
		}

		/// <summary>
		/// 参与人：任务所指派职员的用户
		/// </summary>
		public UserCollection Participants
		{
			get
			{
				UserCollection users = new UserCollection();
				Guid employeeId = ProcessInstanceFactory.ToGuid(m_item.ResourceId);
				User[] employeeUsers = employeeId == Guid.Empty ? null : User.GetUserbyEmpid(employeeId);
				if (employeeUsers != null)
				{
					foreach (User user in employeeUsers)
					{
						users.Add(user);
					}
				}
				return users;
			}
		}
	}

	/// <summary>
	/// 工作项的集合
	/// </summary>
	public class WorkItemCollection : ReadOnlyCollectionBase
	{
		public WorkItem this[int index]
		{
			get { return (WorkItem)InnerList[index]; }
		}

		internal void Add(WorkItem item)
		{
			InnerList.Add(item);
		}
	}
}
