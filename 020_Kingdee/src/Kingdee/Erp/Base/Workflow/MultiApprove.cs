using System.Data;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 单据的会签（审批）记录（T_WF_MultiApprove），经 MultiApproveInfo 读出
	/// </summary>
	public class MultiApprove
	{
		/// <summary>
		/// 单据的审批记录
		/// </summary>
		public static DataTable GetList(string billId)
		{
			return new MultiApproveInfo().GetList(billId);
		}

		/// <summary>
		/// 单据的审批记录，经给定的连接读出
		/// </summary>
		public static DataSet GetList(KDConnectionInfo connInfo, string billId)
		{
			return new MultiApproveInfo().GetList(connInfo, billId);
		}

		/// <summary>
		/// 单据在给定流程节点上的审批记录
		/// </summary>
		public static DataTable GetList(string billId, string[] activities)
		{
			return new MultiApproveInfo().GetList(billId, activities);
		}

		/// <summary>
		/// 审批人对单据（消息）的审批意见与理由
		/// </summary>
		public static string GetMultiApproveInfo(KDConnectionInfo connInfo, string billId, string messageId, string approverId, out int opinion)
		{
			return new MultiApproveInfo().GetMultiApproveInfo(connInfo, billId, messageId, approverId, out opinion);
		}
	}

	/// <summary>
	/// 流程拥有者可处理的范围（HR_WF_RightRange），经 WorkflowRightRangeDB 读出
	/// </summary>
	public class WorkflowRightRange
	{
		public static DataTable GetRangeByProcessAndOwner(System.Guid processId, System.Guid ownerId)
		{
			return WorkflowRightRangeDB.Instance.GetRangeByProcessAndOwner(processId, ownerId);
		}

		public static DataTable GetRangesOfAll(System.Guid processId, System.Guid ownerId)
		{
			return WorkflowRightRangeDB.Instance.GetRangesOfAll(processId, ownerId);
		}
	}
}
