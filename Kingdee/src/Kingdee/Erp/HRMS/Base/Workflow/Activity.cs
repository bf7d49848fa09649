using System;
using System.Collections;
using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	/// <summary>
	/// 人事流程的活动：流程定义（XPDL）中的一个活动
	/// </summary>
	public class Activity
	{
		private Process m_process;
		private Kingdee.Erp.Base.Workflow.Model.Activity m_definition;

		internal Activity(Process process, Kingdee.Erp.Base.Workflow.Model.Activity definition)
		{
			m_process = process;
			m_definition = definition;
		}

		public string Id
		{
			get { return m_definition.Id; }
		}

		public string Name
		{
			get { return m_definition.Name; }
		}

		/// <summary>
		/// 活动所属的流程
		/// </summary>
		public Process Process
		{
			get { return m_process; }
		}

		/// <summary>
		/// 活动定义的参与人
		/// </summary>
		public ParticipantCollection Participants
		{
			get { return m_definition.Performers; }
		}

		/// <summary>
		/// 后继活动：本活动的转移所到的活动（按定义顺序）；不回到本活动就到不了结束的（如审批打回所到的活动）不算（推断）
		/// </summary>
		public ActivityCollection PostActivities
		{
			get
			{
				ActivityCollection activities = new ActivityCollection();
				foreach (Transition transition in m_definition.OutgoingTransitions)
				{
					Activity activity = m_process.Activities[transition.To];
					if (activity != null && !activities.Contains(activity) && ReachesEnd(transition.ToActivity, new Hashtable()))
					{
						activities.Add(activity);
					}
				}
				return activities;
			}
		}

		/// <summary>
		/// 从某活动不经过本活动能否到达一个结束活动（没有外出转移的活动）
		/// </summary>
		private bool ReachesEnd(Kingdee.Erp.Base.Workflow.Model.Activity from, Hashtable seen)
		{
			if (from == null || from == m_definition || seen.Contains(from.Id))
			{
				return false;
			}
			if (from.OutgoingTransitions.Count == 0)
			{
				return true;
			}
			seen[from.Id] = true;
			foreach (Transition transition in from.OutgoingTransitions)
			{
				if (ReachesEnd(transition.ToActivity, seen))
				{
					return true;
				}
			}
			return false;
		}

		internal Kingdee.Erp.Base.Workflow.Model.Activity Definition
		{
			get { return m_definition; }
		}
	}

	/// <summary>
	/// 活动的集合
	/// </summary>
	public class ActivityCollection : ReadOnlyCollectionBase
	{
		public Activity this[int index]
		{
			get { return (Activity)InnerList[index]; }
		}

		/// <summary>
		/// 按活动ID取活动；没有时为 null
		/// </summary>
		public Activity this[string id]
		{
			get
			{
				foreach (Activity activity in InnerList)
				{
					if (activity.Id == id)
					{
						return activity;
					}
				}
				return null;
			}
		}

		internal void Add(Activity activity)
		{
			InnerList.Add(activity);
		}

		public bool Contains(Activity activity)
		{
			return InnerList.Contains(activity);
		}
	}
}
