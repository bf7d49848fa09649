/*
 * Declares the engine's shared enumerations: assignment, process and activity states, event kinds,
 * closing reasons, approval opinions and auto-start rules. It also declares three interfaces.
 * Event handlers receive a WfContext. Requesters report their performer processes and receive
 * WfEventAudit records. Tools run a Tool with a context and an argument array.
 */
using Kingdee.Erp.Base.Workflow.Model;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// Pending, Open and Assigned share the value 0, and Reassigned shares 4 with Canceled. A
	/// switch therefore cannot label both names of a pair, and ToString may print either one.
	/// Unassigned is 6.
	/// </summary>
	public enum AssignmentStatus
	{
		Assigned,
		Accepted,
		Completed,
		Delegated,
		Canceled,
		Rejected,
		/// <summary>待处理：已分配、尚未接受</summary>
		Pending = Assigned,
		/// <summary>未处理（审批表单据此判断任务是否已被处理）：即已分配（推断）</summary>
		Open = Assigned,
		/// <summary>已改派他人（重新指定执行人）：即撤销（推断，引擎改派任务时原任务即为撤销）</summary>
		Reassigned = Canceled,
		/// <summary>尚未分配：本引擎建立任务时即已分配，没有任务处于此状态</summary>
		Unassigned = Rejected + 1
	}


	public enum EventType
	{
		ProcessCreated,
		ProcessStateChanged,
		ProcessContextChanged,
		ActivityStateChanged,
		ActivityContextChanged,
		ActivityResultChanged,
		ActivityAssigmentChanged,
		ProcessException
	}


	public enum HowClosedType
	{
		Completed,
		Terminated,
		Aborted
	}


	public interface IWfEventHandler
	{
		void ReceiveEvent(WfContext context);
	}


	public interface IWfRequester
	{

		int HowManyPerformer
		{
			get;
		}


		WfProcessCollection Performers
		{
			get;
		}


		bool IsMemberOfPerformer(WfProcess process);


		void ReceiveEvent(WfEventAudit evt);
	}


	public interface IWfTool
	{
		void Run(Tool tool, WfContext context, object[] prams);
	}


	public enum WfProcessMgrState
	{
		Enabled,
		Disabled
	}


	public enum WhileOpenType
	{
		NotRunning,
		Running
	}


	public enum WhyNotRunningType
	{
		NotStarted,
		Suspended
	}


	public enum WorkflowState
	{
		Open,
		Closed
	}


	/// <summary>
	/// 审批意见（流程变量 @ApproveOpinion）：0 为打回，-1 为非审批操作
	/// </summary>
	public enum ApproveOpinionType
	{
		Approved = 1,
		AgreeFinish = 2
	}


	/// <summary>
	/// 流程自动发起的规则：每天某时、每月某日、每周某日、每年某月某日、每隔若干年
	/// </summary>
	public enum AutoCreateRuleType
	{
		Time,
		Day,
		Week,
		Year,
		CycleYear
	}
}
