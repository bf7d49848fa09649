using System;
using System.Collections.Specialized;
using System.Data;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 单据的会签（审批）记录（T_WF_MultiApprove），经 MultiApproveInfo 读出，经 MultiApproveUpdate 写入。
	/// 一条记录也是提交审批任务的业务对象“MultiApprove”：引擎把其审批意见（FApproveOpinion：1 同意，2 同意并结束审批，
	/// -1 不同意并结束审批，0 打回）作为审批结果（ApproveResult）取走，流程按它选择路径。
	/// </summary>
	public class MultiApprove
	{
		private KDConnectionInfo m_connInfo;

		public MultiApprove()
		{
		}

		public MultiApprove(KDConnectionInfo connInfo)
		{
			m_connInfo = connInfo;
		}

		#region 属性
		public string ID { get; set; }
		/// <summary>审批的单据</summary>
		public string BillId { get; set; }
		public string Name { get; set; }
		/// <summary>审批意见：1 同意，2 同意并结束审批，-1 不同意并结束审批，0 打回</summary>
		public int ApproveOpinion { get; set; }
		/// <summary>单据的地址（含待办消息ID）</summary>
		public string Url { get; set; }
		/// <summary>审批理由</summary>
		public string Cause { get; set; }
		public string ActivityDefId { get; set; }
		/// <summary>代理审批时的代理人</summary>
		public Guid AgentID { get; set; }

		/// <summary>
		/// 业务对象名：工作流按它找到记录所在的表（T_WF_BusinessObject 的 MultiApprove）
		/// </summary>
		public string ObjectName
		{
			get { return "MultiApprove"; }
		}
		#endregion

		/// <summary>
		/// 记下审批人的审批：新记录则新增，已有记录（再次审批）则更新；打回（意见 0）记为被打回。
		/// forward、usingOldAssignment 是提交任务的方式，记录中不存。
		/// </summary>
		public void Approve(string approver, string approverId, int opinion, bool forward, string cause, bool usingOldAssignment)
		{
			ApproveOpinion = opinion;
			Cause = cause;
			ListDictionary list = new ListDictionary();
			list.Add("ID", ID);
			list.Add("Name", Name);
			list.Add("Approver", approver);
			list.Add("ApproverId", approverId);
			list.Add("Url", Url);
			list.Add("IsRejected", opinion == 0 ? 1 : 0);
			list.Add("ApproveDate", DateTime.Now);
			list.Add("ApproveOpinion", opinion);
			list.Add("Cause", cause);
			list.Add("BillId", BillId);
			list.Add("ActivityDefId", ActivityDefId);
			list.Add("AgentID", AgentID);
			MultiApproveUpdate update = new MultiApproveUpdate();
			if (new MultiApproveInfo().GetMultiApprove(m_connInfo, ID) == null)
			{
				update.Add(m_connInfo, list);
			}
			else
			{
				update.Update(m_connInfo, list);
			}
		}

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
}
