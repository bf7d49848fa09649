using System;
using System.Collections;
using System.Xml;

namespace Kingdee.Erp.Base.Workflow.Model
{
	/// <summary>
	/// 活动定义（Activity）
	/// </summary>
	public class Activity
	{
		private readonly Process _process;
		private readonly ArrayList _performerIds = new ArrayList();
		private readonly ArrayList _performerGroups = new ArrayList();

		internal Activity(XmlNode node, Process process, ActivityType type)
		{
			_process = process;
			this.Type = type;
			this.Id = XpdlReader.Attr(node, "Id");
			this.Name = XpdlReader.Attr(node, "Name") ?? this.Id;
			this.Description = XpdlReader.Text(node, "Description") ?? string.Empty;
			this.DefType = XpdlReader.Attr(node, "Type") ?? string.Empty;
			this.ExtendedAttributes = XpdlReader.ExtendedAttributes(node);

			foreach (XmlNode p in node.SelectNodes("Performer|Performers/Performer"))
			{
				_performerIds.Add(p.InnerText.Trim());
			}
			// 按条件分组的参与者：PerformersGroup/Group[@Condition]/Performer
			foreach (XmlNode g in node.SelectNodes("PerformersGroup/Group"))
			{
				ArrayList ids = new ArrayList();
				foreach (XmlNode p in g.SelectNodes("Performer")) ids.Add(p.InnerText.Trim());
				_performerGroups.Add(new DictionaryEntry(XpdlReader.Attr(g, "Condition") ?? string.Empty, ids));
			}

			this.StartMode = node.SelectSingleNode("StartMode/Manual") != null ? AutomationMode.Assisted : AutomationMode.Automatic;
			this.FinishMode = node.SelectSingleNode("FinishMode/Manual") != null ? AutomationMode.Assisted : AutomationMode.Automatic;

			XmlNode tr = node.SelectSingleNode("TransitionRestrictions/TransitionRestriction");
			this.TransitionRestriction = tr == null ? null : new TransitionRestriction(tr);

			this.AcceptAllAssignments = XpdlReader.Bool((string)this.ExtendedAttributes["AcceptAllAssignments"], false);
			this.CompleteAllAssignments = XpdlReader.Bool((string)this.ExtendedAttributes["CompleteAllAssignments"], false);
			this.IsAllowEndFlow = XpdlReader.Bool((string)this.ExtendedAttributes["IsAllowEndFlow"], false);
			this.IsAllowChooseParticipant = XpdlReader.Bool((string)this.ExtendedAttributes["IsAllowChooseParticipant"], false);

			this.OutputArgs = new ArrayList();
			string outputArgs = (string)this.ExtendedAttributes["OutputArgs"];
			if (outputArgs != null)
			{
				foreach (string s in outputArgs.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)) this.OutputArgs.Add(s.Trim());
			}

			this.StartEventSubscribers = ReadSubscribers(node, "Start");
			this.CompleteEventSubscribers = ReadSubscribers(node, "Complete");
			this.ErrorEventSubscribers = ReadSubscribers(node, "Error");
			this.AssignmentRejectEventSubscribers = ReadSubscribers(node, "AssignmentReject");
			this.AssignmentForwardEventSubscribers = ReadSubscribers(node, "AssignmentForward");
		}

		private static ArrayList ReadSubscribers(XmlNode node, string eventName)
		{
			ArrayList list = new ArrayList();
			foreach (XmlNode s in node.SelectNodes("EventSubscribers/EventSubscriber[@Event='" + eventName + "']"))
			{
				list.Add(new EventSubscriberInfo(XpdlReader.Attr(s, "EmployeeId"), XpdlReader.Attr(s, "Description") ?? s.InnerText));
			}
			return list;
		}

		#region 定义

		public string Id { get; }
		public string Name { get; }
		public string Description { get; }
		public ActivityType Type { get; }
		/// <summary>设计器中的活动类型（Type 属性）：start、end、manpower、application、router、subflow</summary>
		public string DefType { get; }
		public Hashtable ExtendedAttributes { get; }
		public AutomationMode StartMode { get; }
		public AutomationMode FinishMode { get; }
		/// <summary>null 表示异或汇聚、异或分支</summary>
		public TransitionRestriction TransitionRestriction { get; }
		/// <summary>所有分配都接受后活动才算接受</summary>
		public bool AcceptAllAssignments { get; }
		/// <summary>所有分配都完成后活动才算完成</summary>
		public bool CompleteAllAssignments { get; }
		public bool IsAllowEndFlow { get; }
		public bool IsAllowChooseParticipant { get; }
		/// <summary>任务描述中列出的流程变量</summary>
		public ArrayList OutputArgs { get; }
		public ArrayList StartEventSubscribers { get; }
		public ArrayList CompleteEventSubscribers { get; }
		public ArrayList ErrorEventSubscribers { get; }
		public ArrayList AssignmentRejectEventSubscribers { get; }
		public ArrayList AssignmentForwardEventSubscribers { get; }

		#endregion

		#region 所属

		public Process Process
		{
			get { return _process; }
		}

		public Package Package
		{
			get { return _process.Package; }
		}

		public int DocumentHashCode
		{
			get { return _process.DocumentHashCode; }
		}

		#endregion

		#region 参与者与转移

		/// <summary>
		/// 参与者（按流程与包的参与者定义解析）。每次取得一个新集合。
		/// </summary>
		public ParticipantCollection Performers
		{
			get
			{
				ParticipantCollection col = new ParticipantCollection();
				foreach (string id in _performerIds)
				{
					Participant p = _process.GetParticipant(id);
					if (p != null) col.Add(p);
				}
				return col;
			}
		}

		/// <summary>
		/// 条件参与者组：每项是一个只有一个条目的 Hashtable（条件表达式 → ParticipantCollection）
		/// </summary>
		public ArrayList PerformersGroup
		{
			get
			{
				ArrayList list = new ArrayList();
				foreach (DictionaryEntry g in _performerGroups)
				{
					ParticipantCollection col = new ParticipantCollection();
					foreach (string id in (ArrayList)g.Value)
					{
						Participant p = _process.GetParticipant(id);
						if (p != null) col.Add(p);
					}
					Hashtable ht = new Hashtable();
					ht.Add(g.Key, col);
					list.Add(ht);
				}
				return list;
			}
		}

		/// <summary>从本活动出发的转移（按定义顺序）</summary>
		public ArrayList OutgoingTransitions
		{
			get { return TransitionsWhere(true); }
		}

		/// <summary>进入本活动的转移</summary>
		public ArrayList IncomingTransitions
		{
			get { return TransitionsWhere(false); }
		}

		private ArrayList TransitionsWhere(bool outgoing)
		{
			ArrayList list = new ArrayList();
			foreach (Transition t in _process.Transitions)
			{
				if ((outgoing ? t.From : t.To) == this.Id) list.Add(t);
			}
			return list;
		}

		/// <summary>直接前驱活动的 Id</summary>
		public ArrayList PreviousActivities
		{
			get
			{
				ArrayList list = new ArrayList();
				foreach (Transition t in this.IncomingTransitions)
				{
					if (!list.Contains(t.From)) list.Add(t.From);
				}
				return list;
			}
		}

		#endregion
	}

	/// <summary>
	/// 原子活动：由参与者处理，或运行工具
	/// </summary>
	public class AtomicActivity : Activity
	{
		internal AtomicActivity(XmlNode node, Process process)
			: base(node, process, ActivityType.AtomicActivity)
		{
			XmlNodeList tools = node.SelectNodes("Implementation/Tool");
			if (tools.Count > 0)
			{
				this.Tools = new ToolCollection();
				foreach (XmlNode t in tools) this.Tools.Add(new Tool(t, process));
			}
		}

		/// <summary>没有工具为 null</summary>
		public ToolCollection Tools { get; }
	}

	/// <summary>
	/// 子流程活动（Implementation/SubFlow）
	/// </summary>
	public class Subflow : Activity
	{
		internal Subflow(XmlNode node, Process process)
			: base(node, process, ActivityType.SubFlowActivity)
		{
			XmlNode sub = node.SelectSingleNode("Implementation/SubFlow");
			this.SubProcessId = XpdlReader.Attr(sub, "Id");
			string execution = XpdlReader.Attr(sub, "Execution");
			this.ExecutionMode = execution != null && execution.ToUpperInvariant() == "ASYNCHR" ? ExecutionMode.Asynchronous : ExecutionMode.Wait;
		}

		public string SubProcessId { get; }
		public ExecutionMode ExecutionMode { get; }
	}
}
