namespace Kingdee.Erp.Base.Workflow.Model
{
	/// <summary>
	/// 活动类型。引擎（WfActivity、WfProcess）与业务管理（WfBusinessManager）用两套名称，
	/// 同一种活动的两个名称取同一个值。
	/// Kind of an activity. The engine and the business manager name the kinds in two
	/// vocabularies; the two names of one kind share a value.
	/// </summary>
	public enum ActivityType
	{
		/// <summary>人工或工具活动 (Type="manpower" / "application")</summary>
		AtomicActivity = 0,
		Atomic = AtomicActivity,
		/// <summary>路由活动 (Type="router")</summary>
		Route = 1,
		Routing = Route,
		/// <summary>子流程活动 (Type="subflow")</summary>
		SubFlowActivity = 2,
		Subflow = SubFlowActivity,
		/// <summary>块活动；开始活动是没有内容、按完成方式结束的块 (Type="block" / "start")</summary>
		BlockActivity = 3,
		StartingActivity = BlockActivity,
		/// <summary>组合活动；结束活动是没有内容、按完成方式结束的组合 (Type="composite" / "end")</summary>
		CompositeActivity = 4,
		End = CompositeActivity,
		EndingActivity = CompositeActivity,
		/// <summary>自动运行活动 (Type="autorun")</summary>
		Autorun = 5,
		/// <summary>直通活动 (Type="paythrough")</summary>
		Paythrough = 6
	}

	/// <summary>活动的开始、完成方式 (StartMode / FinishMode)：XPDL 的 StartMode/Manual 为 Assisted，引擎让这种活动等人开始</summary>
	public enum AutomationMode
	{
		Automatic = 0,
		Assisted = 1,
		/// <summary>页面（表单项的活动列表、流程升级给表单项授权的活动）不列的方式，不是 Assisted：人工活动要列出（推断）</summary>
		Manual = 2
	}

	/// <summary>
	/// 活动的外出方式。页面以多个名称称呼同一种方式：或分支（由用户选择下一活动）与并行分支。
	/// </summary>
	public enum SplitType
	{
		None = 0,
		Xor = 1,
		XOR = Xor,
		Or = Xor,
		OR = Xor,
		OrSplit = Xor,
		Choice = Xor,
		Manual = Xor,
		FirstOut = Xor,
		LetUserDecide = Xor,
		And = 2,
		Fork = And,
		Parallel = And
	}

	public enum JoinType
	{
		None = 0,
		Xor = 1,
		And = 2
	}

	public enum ConditionType
	{
		Condition = 0,
		Otherwise = 1,
		Exception = 2,
		DefaultException = 3
	}

	public enum PublicationStatus
	{
		Unpublished = 0,
		Release = 1,
		Withdrawn = 2
	}

	/// <summary>期限单位：年、月、日、时、分、秒</summary>
	public enum DurationUnit
	{
		Y = 0,
		Mo = 1,
		D = 2,
		H = 3,
		M = 4,
		S = 5
	}

	public enum ParticipantType
	{
		Employee = 0,
		Position = 1,
		PositionHolders = 2,
		OrgUnit = 3,
		OrgUnitMembers = 4,
		OrgUnitPrincipal = 5,
		Relation = 6,
		RoleTypeRelation = 7,
		ScopeOrgUnit = 8,
		TheRelevantPerson = 9,
		Initiator = 10,
		User = 11
	}

	/// <summary>关系参与者所参照的对象</summary>
	public enum RelationRefercenceType
	{
		TheObject = 0,
		Subject = 1,
		PerformerByRelation = 2,
		ReferenceByActivity = 3,
		ReferenceByVariable = 4,
		ReferenceByVariableByPos = 5
	}

	public enum ToolType
	{
		Application = 0,
		APP = Application,
		ApplicationTool = Application,
		Procedure = 1
	}

	public enum FormalParameterMode
	{
		IN = 0,
		In = IN,
		IN_MODE = IN,
		OUT = 1,
		OUT_MODE = OUT,
		INOUT = 2,
		INOUT_MODE = INOUT
	}

	/// <summary>子流程的执行方式：等待子流程结束（同步）或不等待（异步）</summary>
	public enum ExecutionMode
	{
		Wait = 0,
		Asynchronous = 1
	}
}
