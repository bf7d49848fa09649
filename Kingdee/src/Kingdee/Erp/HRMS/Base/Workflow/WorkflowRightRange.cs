using System;
using System.Data;
using Kingdee.Erp.Base.Workflow;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
	/// <summary>
	/// 流程拥有者可处理的范围（HR_WF_RightRange：拥有者在某流程中可处理的组织单元），经 019 的 WorkflowRightRangeDB 读写
	/// </summary>
	public class WorkflowRightRange
	{
		public static DataTable GetRangeByProcessAndOwner(Guid processId, Guid ownerId)
		{
			return WorkflowRightRangeDB.Instance.GetRangeByProcessAndOwner(processId, ownerId);
		}

		public static DataTable GetRangesOfAll(Guid processId, Guid ownerId)
		{
			return WorkflowRightRangeDB.Instance.GetRangesOfAll(processId, ownerId);
		}

		/// <summary>
		/// 流程的全部范围
		/// </summary>
		public static void DeleteProcessRange(Guid processId)
		{
			WorkflowRightRangeDB.Instance.DeleteProcessRange(processId);
		}

		public static void DeleteProcessRange(Guid processId, Guid ownerId, int ownerType)
		{
			WorkflowRightRangeDB.Instance.DeleteProcessRange(processId, ownerId, ownerType);
		}

		/// <summary>
		/// 按给定条件（页面拼好的 SQL 条件）删除范围
		/// </summary>
		public static void DeleteProcessRange(string filter)
		{
			WorkflowRightRangeDB.Instance.DeleteProcessRange(filter);
		}

		/// <summary>
		/// 拥有者所属业务的流程换为新流程时，其范围随之转到新流程
		/// </summary>
		public static void UpdateProcessID(Guid serviceId, Guid ownerId, Guid newProcessId)
		{
			WorkflowRightRangeDB.Instance.UpdateProcessID(serviceId, ownerId, newProcessId);
		}

		/// <summary>
		/// 把给定编码的组织单元设为拥有者在流程中的范围
		/// </summary>
		public static void SetProcessRange(Guid processId, Guid ownerId, int ownerType, string[] unitCodes)
		{
			System.Text.StringBuilder codes = new System.Text.StringBuilder();
			foreach (string code in unitCodes)
			{
				if (code.Trim().Length > 0)
				{
					codes.Append(codes.Length == 0 ? "'" : ",'").Append(code.Trim().Replace("'", "''")).Append("'");
				}
			}
			if (codes.Length > 0)
			{
				WorkflowRightRangeDB.Instance.SetProcessRange(processId, ownerId, ownerType, codes.ToString());
			}
		}
	}
}
