using System;
using System.Collections;
using System.Xml;

namespace Kingdee.Erp.Base.Workflow.Model
{
	/// <summary>
	/// 关系参与者的关系类型（如直接上级），按名称传给适配器
	/// </summary>
	public sealed class RelationType
	{
		private readonly string _name;

		public RelationType(string name)
		{
			_name = name ?? string.Empty;
		}

		public override string ToString()
		{
			return _name;
		}
	}

	/// <summary>
	/// 参与者（Participant）：职员、职位、组织、关系等
	/// </summary>
	public class Participant
	{
		public Participant(XmlNode node)
		{
			Hashtable ext = XpdlReader.ExtendedAttributes(node);
			this.Id = XpdlReader.Attr(node, "Id");
			this.Name = XpdlReader.Attr(node, "Name");
			this.ParticipantType = (ParticipantType)XpdlReader.ParseEnum(typeof(ParticipantType),
				XpdlReader.Attr(node.SelectSingleNode("ParticipantType"), "Type"), ParticipantType.Employee);
			// 流程向导（CreateProcessWizard_Step4、CreateEvateProcessWizard_confirm）写的参与者：ParterId 为属性，
			// 关系为 relationType 1–5、referenceType（小写 name）ProcessInitator/ActivityPerformer、referenceObjId
			this.ParterId = (string)ext["ParterId"] ?? XpdlReader.Attr(node, "ParterId") ?? this.Id;
			int relation = XpdlReader.Int((string)ext["relationType"], 0);
			this.RelationType = new RelationType((string)ext["RelationType"] ?? (relation >= 1 && relation <= 5 ? WizardRelations[relation - 1] : null));
			string wizardReference = XpdlReader.Text(node, "ExtendedAttributes/ExtendedAttribute[@name='referenceType']");
			this.RefercenceType = (RelationRefercenceType)XpdlReader.ParseEnum(typeof(RelationRefercenceType),
				(string)ext["RefercenceType"] ?? (wizardReference == "ProcessInitator" ? "PerformerByRelation" : wizardReference == "ActivityPerformer" ? "ReferenceByActivity" : null),
				RelationRefercenceType.TheObject);
			this.RefercenceObjectId = (string)ext["RefercenceObjectId"] ?? (string)ext["referenceObjId"];
		}

		/// <summary>向导的关系代码 1–5 依次所指的适配器关系（推断：OrgManager 所列关系的次序）</summary>
		private static readonly string[] WizardRelations = { "IndirectSupervisor", "Self", "Subordinate", "Supervisor", "Confrere" };

		public string Id { get; }
		public string Name { get; }
		public ParticipantType ParticipantType { get; }
		/// <summary>所参照对象（职员、职位、组织）的 Id</summary>
		public string ParterId { get; }
		public RelationType RelationType { get; }
		public RelationRefercenceType RefercenceType { get; }
		public string RefercenceObjectId { get; }
	}

	public class ParticipantCollection : CollectionBase
	{
		public Participant this[int index]
		{
			get { return (Participant)List[index]; }
		}

		public int Add(Participant participant)
		{
			return List.Add(participant);
		}

		public void Remove(Participant participant)
		{
			if (List.Contains(participant)) List.Remove(participant);
		}

		public bool Contains(Participant participant)
		{
			return List.Contains(participant);
		}
	}

	/// <summary>
	/// 基本数据类型（BasicType@Type）
	/// </summary>
	[Serializable]
	public class BasicType
	{
		public BasicType(string type)
		{
			this.Type = type;
		}

		public string Type { get; }

		public override string ToString()
		{
			return typeof(BasicType).FullName;
		}
	}

	/// <summary>
	/// 流程变量（DataField）
	/// </summary>
	public class DataField
	{
		public DataField(XmlNode node)
		{
			this.Id = XpdlReader.Attr(node, "Id");
			this.Name = XpdlReader.Attr(node, "Name") ?? this.Id;
			this.DataType = new BasicType(XpdlReader.Attr(node.SelectSingleNode("DataType/BasicType"), "Type") ?? "STRING");
			this.InitialValue = XpdlReader.Text(node, "InitialValue");
		}

		public string Id { get; }
		public string Name { get; }
		public BasicType DataType { get; }
		public string InitialValue { get; }
	}

	/// <summary>
	/// 形式参数（FormalParameter）
	/// </summary>
	public class FormalParameter
	{
		public FormalParameter(XmlNode node, int position)
		{
			Hashtable ext = XpdlReader.ExtendedAttributes(node);
			this.Id = XpdlReader.Attr(node, "Id");
			this.Name = XpdlReader.Attr(node, "Name") ?? this.Id;
			this.Index = XpdlReader.Int(XpdlReader.Attr(node, "Index"), position);
			this.Mode = (FormalParameterMode)XpdlReader.ParseEnum(typeof(FormalParameterMode), XpdlReader.Attr(node, "Mode"), FormalParameterMode.IN);
			this.DataType = new BasicType(XpdlReader.Attr(node.SelectSingleNode("DataType/BasicType"), "Type") ?? "STRING");
			this.RefObjProperty = XpdlReader.Attr(node, "RefObjProperty") ?? (string)ext["RefObjProperty"];
		}

		public string Id { get; }
		public string Name { get; }
		public int Index { get; }
		public FormalParameterMode Mode { get; }
		public BasicType DataType { get; }
		/// <summary>对应的业务对象属性</summary>
		public string RefObjProperty { get; }
	}

	/// <summary>
	/// 实际参数（ActualParameter）：值是流程变量名
	/// </summary>
	public class ActualParameter
	{
		public ActualParameter(int index, string value)
		{
			this.Index = index;
			this.Value = value;
		}

		public int Index { get; }
		public string Value { get; }
	}

	/// <summary>
	/// 应用（Application）：业务对象的操作页面
	/// </summary>
	public class Application
	{
		public Application(XmlNode node)
		{
			Hashtable ext = XpdlReader.ExtendedAttributes(node);
			this.Id = XpdlReader.Attr(node, "Id");
			this.Name = XpdlReader.Attr(node, "Name");
			this.Url = (string)ext["Url"]; // 没有 Url 的应用程序为 null（引擎只拒绝空的 Url）
			this.Operate = (string)ext["Operate"];
			this.BOName = (string)ext["BOName"];
			this.MethodName = (string)ext["MethodName"];
			this.ApplicationType = (string)ext["ApplicationType"] ?? "PAGE";
			this.FormalParameters = new Hashtable();
			int position = 0;
			foreach (XmlNode fp in node.SelectNodes("FormalParameters/FormalParameter"))
			{
				FormalParameter p = new FormalParameter(fp, position++);
				this.FormalParameters[p.Id] = p;
			}
		}

		public string Id { get; }
		public string Name { get; }
		public string Url { get; }
		public string Operate { get; }
		/// <summary>业务对象名</summary>
		public string BOName { get; }
		/// <summary>要调用的业务对象方法</summary>
		public string MethodName { get; }
		/// <summary>"BOSTOOL" 或 "PAGE"</summary>
		public string ApplicationType { get; }
		/// <summary>Id → FormalParameter</summary>
		public Hashtable FormalParameters { get; }
	}

	/// <summary>
	/// 活动所用的工具（Implementation/Tool）
	/// </summary>
	public class Tool
	{
		internal Tool(XmlNode node, Process process)
		{
			Hashtable ext = XpdlReader.ExtendedAttributes(node);
			this.Id = XpdlReader.Attr(node, "Id");
			string type = XpdlReader.Attr(node, "Type");
			this.Type = type != null && type.ToUpperInvariant() == "PROCEDURE" ? ToolType.Procedure : ToolType.Application;
			this.ActualParameters = new Hashtable();
			int index = 0;
			foreach (XmlNode ap in node.SelectNodes("ActualParameters/ActualParameter"))
			{
				this.ActualParameters[index.ToString()] = new ActualParameter(index, ap.InnerText);
				index++;
			}
			this.BusinessObjectInstId = (string)ext["BusinessObjectInstId"];
			_process = process;
		}

		private readonly Process _process;

		public string Id { get; }
		public ToolType Type { get; }
		/// <summary>序号（字符串）→ ActualParameter</summary>
		public Hashtable ActualParameters { get; }
		/// <summary>保存业务对象实例 Id 的流程变量名</summary>
		public string BusinessObjectInstId { get; }

		public Application Application
		{
			get { return _process.GetApplication(this.Id); }
		}
	}

	public class ToolCollection : CollectionBase
	{
		public Tool this[int index]
		{
			get { return (Tool)List[index]; }
		}

		public int Add(Tool tool)
		{
			return List.Add(tool);
		}
	}

	/// <summary>
	/// 转移条件（Transition/Condition）
	/// </summary>
	public class Condition
	{
		public Condition(XmlNode node)
		{
			string type = XpdlReader.Attr(node, "Type");
			switch ((type ?? string.Empty).ToUpperInvariant())
			{
				case "OTHERWISE": this.Type = ConditionType.Otherwise; break;
				case "EXCEPTION": this.Type = ConditionType.Exception; break;
				case "DEFAULTEXCEPTION": this.Type = ConditionType.DefaultException; break;
				default: this.Type = ConditionType.Condition; break;
			}
			XmlNode xpression = node.SelectSingleNode("Xpression");
			this.Xpression = (xpression != null ? xpression.InnerText : node.InnerText).Trim();
		}

		public ConditionType Type { get; }
		/// <summary>条件表达式</summary>
		public string Xpression { get; }
	}

	/// <summary>
	/// 转移（Transition）
	/// </summary>
	public class Transition
	{
		internal Transition(XmlNode node, Process process)
		{
			this.Id = XpdlReader.Attr(node, "Id");
			this.Name = XpdlReader.Attr(node, "Name");
			this.From = XpdlReader.Attr(node, "From");
			this.To = XpdlReader.Attr(node, "To");
			XmlNode condition = node.SelectSingleNode("Condition");
			// 没有表达式的一般条件等于没有条件
			if (condition != null)
			{
				Condition c = new Condition(condition);
				if (c.Type != ConditionType.Condition || c.Xpression.Length > 0) this.Condition = c;
			}
			_process = process;
		}

		private readonly Process _process;

		public string Id { get; }
		public string Name { get; }
		public string From { get; }
		public string To { get; }
		/// <summary>null 表示无条件</summary>
		public Condition Condition { get; }

		public Activity FromActivity
		{
			get { return _process.GetActivity(this.From); }
		}

		public Activity ToActivity
		{
			get { return _process.GetActivity(this.To); }
		}
	}

	/// <summary>
	/// 转移限制（TransitionRestriction）：汇聚与分支方式
	/// </summary>
	public class TransitionRestriction
	{
		public TransitionRestriction(XmlNode node)
		{
			this.Join = ParseJoin(XpdlReader.Attr(node.SelectSingleNode("Join"), "Type"));
			string split = XpdlReader.Attr(node.SelectSingleNode("Split"), "Type");
			this.Split = split == null ? SplitType.Xor : (SplitType)(int)ParseJoin(split);
		}

		private static JoinType ParseJoin(string type)
		{
			switch ((type ?? string.Empty).ToUpperInvariant())
			{
				case "AND": return JoinType.And;
				default: return JoinType.Xor;
			}
		}

		public JoinType Join { get; }
		public SplitType Split { get; }
	}

	/// <summary>
	/// 活动事件的订阅者：事件发生时给该职员发消息
	/// </summary>
	public class EventSubscriberInfo
	{
		public EventSubscriberInfo(string employeeId, string description)
		{
			this.EmployeeId = employeeId;
			this.Description = description;
		}

		public string EmployeeId { get; }
		public string Description { get; }
	}

	/// <summary>
	/// 活动间的扩展关系（流程 ExtendedAttribute[@Name='ActivityRelation']/Relation）
	/// </summary>
	public class ActivityExtendedRelation
	{
		public ActivityExtendedRelation(XmlNode node)
		{
			this.Id = XpdlReader.Attr(node, "Id");
			this.InitiativeActivity = XpdlReader.Attr(node, "InitiativeActivity");
			this.PassiveActivity = XpdlReader.Attr(node, "PassiveActivity");
			this.ApproveOpinionRight = node.SelectSingleNode("ApproveOpinionRight");
			this.AppraisalPoint = Text(node, "AppraisalFlowRightControl_point");
			this.AppraisalResult = Text(node, "AppraisalFlowRightControl_result");
			this.AppraisalSummary = Text(node, "AppraisalFlowRightControl_summary");
		}

		private static string Text(XmlNode node, string name)
		{
			XmlNode child = node.SelectSingleNode(name);
			return child == null ? null : child.InnerText;
		}

		public string Id { get; }
		/// <summary>主动活动</summary>
		public string InitiativeActivity { get; }
		/// <summary>被动活动</summary>
		public string PassiveActivity { get; }
		/// <summary>审批意见权限（节点），没有为 null</summary>
		public XmlNode ApproveOpinionRight { get; }
		/// <summary>考核流程中主动节点能否查看被动节点的评分、目标得分、评语（关系下 AppraisalFlowRightControl_point / _result / _summary 的文字），没有为 null</summary>
		public string AppraisalPoint { get; }
		public string AppraisalResult { get; }
		public string AppraisalSummary { get; }
	}
}
