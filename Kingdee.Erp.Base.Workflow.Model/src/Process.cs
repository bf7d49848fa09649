using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Kingdee.Erp.Base.Workflow.Model
{
	/// <summary>
	/// 流程定义（WorkflowProcess）
	/// </summary>
	public class Process
	{
		private readonly Package _package;
		private readonly ArrayList _activities = new ArrayList();
		private readonly ArrayList _transitions = new ArrayList();
		private readonly Hashtable _participants = new Hashtable();
		private readonly string _startActivityId;

		internal Process(XmlNode node, Package package)
		{
			_package = package;
			this.Id = XpdlReader.Attr(node, "Id");
			this.Name = XpdlReader.Attr(node, "Name") ?? this.Id;
			this.Header = new Header(node.SelectSingleNode("ProcessHeader"));
			XmlNode rh = node.SelectSingleNode("RedefinableHeader");
			this.RedefinableHeader = rh == null ? null : new RedefinableHeader(rh);
			this.ExtendedAttributes = XpdlReader.ExtendedAttributes(node);

			string modelType = (string)this.ExtendedAttributes["DefinitionModelType"];
			this.DefinitionModelType = modelType == null || modelType.Length == 0 ? "Default" : modelType;

			// 包级的定义在前，流程级的同 Id 定义覆盖之
			this.Applications = new Hashtable();
			this.DataFields = new Hashtable();
			foreach (XmlNode owner in new XmlNode[] { node.OwnerDocument.DocumentElement, node })
			{
				foreach (XmlNode a in owner.SelectNodes("Applications/Application"))
				{
					Application app = new Application(a);
					this.Applications[app.Id] = app;
				}
				foreach (XmlNode d in owner.SelectNodes("DataFields/DataField"))
				{
					DataField df = new DataField(d);
					this.DataFields[df.Id] = df;
				}
				foreach (XmlNode p in owner.SelectNodes("Participants/Participant"))
				{
					Participant pt = new Participant(p);
					_participants[pt.Id] = pt;
				}
			}

			this.FormalParameters = new Hashtable();
			int position = 0;
			foreach (XmlNode fp in node.SelectNodes("FormalParameters/FormalParameter"))
			{
				FormalParameter p = new FormalParameter(fp, position++);
				this.FormalParameters[p.Id] = p;
			}

			foreach (XmlNode a in node.SelectNodes("Activities/Activity"))
			{
				_activities.Add(CreateActivity(a));
			}
			foreach (XmlNode t in node.SelectNodes("Transitions/Transition"))
			{
				_transitions.Add(new Transition(t, this));
			}

			this.ActivityExtendedRelation = new Hashtable();
			foreach (XmlNode r in node.SelectNodes("ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']/Relation"))
			{
				ActivityExtendedRelation rel = new ActivityExtendedRelation(r);
				this.ActivityExtendedRelation[rel.Id ?? (rel.InitiativeActivity + "->" + rel.PassiveActivity)] = rel;
			}

			string start = (string)this.ExtendedAttributes["StartActivity"];
			_startActivityId = start == null ? null : start.Trim();
		}

		private Activity CreateActivity(XmlNode node)
		{
			string type = (XpdlReader.Attr(node, "Type") ?? string.Empty).Trim().ToLowerInvariant();
			if (node.SelectSingleNode("Implementation/SubFlow") != null || type == "subflow")
			{
				return new Subflow(node, this);
			}
			switch (type)
			{
				case "start": return new Activity(node, this, ActivityType.StartingActivity);
				case "end": return new Activity(node, this, ActivityType.End);
				case "router":
				case "route": return new Activity(node, this, ActivityType.Route);
				case "block": return new Activity(node, this, ActivityType.BlockActivity);
				case "composite": return new Activity(node, this, ActivityType.CompositeActivity);
				case "autorun": return new Activity(node, this, ActivityType.Autorun);
				case "paythrough": return new Activity(node, this, ActivityType.Paythrough);
				default: return new AtomicActivity(node, this);
			}
		}

		#region 定义

		public string Id { get; }
		public string Name { get; }
		public Header Header { get; }
		/// <summary>没有时为 null</summary>
		public RedefinableHeader RedefinableHeader { get; }
		public Hashtable ExtendedAttributes { get; }
		/// <summary>流程定义的模式类型，缺省为 "Default"</summary>
		public string DefinitionModelType { get; }
		/// <summary>Id → Application</summary>
		public Hashtable Applications { get; }
		/// <summary>Id → DataField</summary>
		public Hashtable DataFields { get; }
		/// <summary>Id → FormalParameter</summary>
		public Hashtable FormalParameters { get; }
		/// <summary>Id → ActivityExtendedRelation</summary>
		public Hashtable ActivityExtendedRelation { get; }

		public ArrayList Activities
		{
			get { return _activities; }
		}

		public ArrayList Transitions
		{
			get { return _transitions; }
		}

		public Package Package
		{
			get { return _package; }
		}

		public int DocumentHashCode
		{
			get { return _package.DocumentHashCode; }
		}

		#endregion

		#region 查找

		/// <summary>
		/// 开始活动：扩展属性 StartActivity 所指的活动，否则 Type="start" 的活动，否则没有进入转移的第一个活动
		/// </summary>
		public Activity StartActivity
		{
			get
			{
				Activity act = _startActivityId == null || _startActivityId.Length == 0 ? null : GetActivity(_startActivityId);
				if (act != null) return act;
				foreach (Activity a in _activities)
				{
					if (a.Type == ActivityType.StartingActivity) return a;
				}
				foreach (Activity a in _activities)
				{
					if (a.IncomingTransitions.Count == 0) return a;
				}
				return null;
			}
		}

		/// <summary>结束活动：Type="end" 的活动，否则没有出去转移的第一个活动</summary>
		public Activity EndActivity
		{
			get
			{
				foreach (Activity a in _activities)
				{
					if (a.Type == ActivityType.End) return a;
				}
				foreach (Activity a in _activities)
				{
					if (a.OutgoingTransitions.Count == 0) return a;
				}
				return null;
			}
		}

		public Activity GetActivity(string activityId)
		{
			foreach (Activity a in _activities)
			{
				if (a.Id == activityId) return a;
			}
			return null;
		}

		public Activity GetActivityByName(string activityName)
		{
			foreach (Activity a in _activities)
			{
				if (a.Name == activityName) return a;
			}
			return null;
		}

		public Transition GetTransition(string transitionId)
		{
			foreach (Transition t in _transitions)
			{
				if (t.Id == transitionId) return t;
			}
			return null;
		}

		public Application GetApplication(string applicationId)
		{
			return applicationId == null ? null : (Application)this.Applications[applicationId];
		}

		public Participant GetParticipant(string participantId)
		{
			return participantId == null ? null : (Participant)_participants[participantId];
		}

		#endregion

		/// <summary>
		/// 检查定义：要有开始与结束活动，每条转移两端的活动都存在，每个活动都有连接弧
		/// </summary>
		internal bool CheckValid(TextWriter writer)
		{
			bool valid = true;
			if (this.StartActivity == null)
			{
				writer.WriteLine("[" + this.Name + "] no start activity.");
				valid = false;
			}
			if (this.EndActivity == null)
			{
				writer.WriteLine("[" + this.Name + "] no end activity.");
				valid = false;
			}
			foreach (Transition t in _transitions)
			{
				if (GetActivity(t.From) == null || GetActivity(t.To) == null)
				{
					writer.WriteLine("[" + this.Name + "] transition " + t.Id + " joins an unknown activity.");
					valid = false;
				}
			}
			if (_activities.Count > 1)
			{
				foreach (Activity a in _activities)
				{
					if (a.IncomingTransitions.Count == 0 && a.OutgoingTransitions.Count == 0)
					{
						writer.WriteLine("[" + this.Name + "] activity " + a.Id + " has no transition.");
						valid = false;
					}
				}
			}
			return valid;
		}
	}

	/// <summary>
	/// 流程定义集合；可按（文档哈希码, 流程 Id）取
	/// </summary>
	public class ProcessCollection : CollectionBase
	{
		public Process this[int index]
		{
			get { return (Process)List[index]; }
		}

		public Process this[int docHashCode, string processId]
		{
			get
			{
				foreach (Process p in List)
				{
					if (p.DocumentHashCode == docHashCode && p.Id == processId) return p;
				}
				return null;
			}
		}

		public int Add(Process process)
		{
			return List.Add(process);
		}

		public void AddRange(ProcessCollection processes)
		{
			foreach (Process p in processes) List.Add(p);
		}
	}

	/// <summary>
	/// 流程定义包（Package），由流程定义文档构造
	/// </summary>
	public class Package
	{
		public Package(XmlDocument xmlDoc)
		{
			if (xmlDoc == null) throw new ArgumentNullException("xmlDoc");
			XmlElement root = xmlDoc.DocumentElement;
			if (root == null || root.Name != "Package")
			{
				throw new ArgumentException("The document is not a process definition package.");
			}
			this.DocumentHashCode = xmlDoc.OuterXml.GetHashCode();
			this.Id = XpdlReader.Attr(root, "Id");
			this.Name = XpdlReader.Attr(root, "Name") ?? this.Id;
			this.Header = new Header(root.SelectSingleNode("PackageHeader"));
			this.Processes = new ProcessCollection();
			foreach (XmlNode p in root.SelectNodes("WorkflowProcesses/WorkflowProcess"))
			{
				this.Processes.Add(new Process(p, this));
			}
		}

		public string Id { get; }
		public string Name { get; }
		public Header Header { get; }
		public ProcessCollection Processes { get; }
		/// <summary>文档内容的哈希码，标识这一版定义文档</summary>
		public int DocumentHashCode { get; }

		/// <summary>
		/// 检查所有流程定义；不合格的原因写到 writer
		/// </summary>
		public bool CheckValid(TextWriter writer)
		{
			bool valid = this.Processes.Count > 0;
			if (!valid) writer.WriteLine("no process.");
			foreach (Process p in this.Processes)
			{
				valid &= p.CheckValid(writer);
			}
			return valid;
		}
	}
}
