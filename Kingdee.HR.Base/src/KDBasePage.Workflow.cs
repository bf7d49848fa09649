using System.Collections;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// HR 页面基类：提交当前工作流任务（AssignmentID、Operation）
	/// </summary>
	public partial class KDBasePage
	{
		/// <summary>
		/// 以业务对象提交当前任务
		/// </summary>
		/// <param name="businessObject">业务对象</param>
		/// <param name="backActivityIds">打回环节</param>
		/// <param name="nextActivityIds">指定后续环节</param>
		/// <param name="empIds">指定处理人</param>
		public bool SubmitAssignment(object businessObject, string backActivityIds, string nextActivityIds, string empIds)
		{
			return AssignmentManager.SubmitAssignment(this.ConnectionInfo, businessObject, this.Operation, this.AssignmentID,
				backActivityIds, nextActivityIds, empIds);
		}

		/// <summary>
		/// 以业务对象 ID 和名称提交当前任务
		/// </summary>
		public bool SubmitAssignment(string businessObjId, string businessObjName, string backActivityIds)
		{
			return SubmitAssignment(businessObjId, businessObjName, backActivityIds, "", "");
		}

		/// <summary>
		/// 以业务对象 ID 和名称提交当前任务，处理人为当前职员
		/// </summary>
		/// <param name="businessObjId">业务对象 ID</param>
		/// <param name="businessObjName">业务对象名称</param>
		/// <param name="backActivityIds">打回环节</param>
		/// <param name="nextActivityIds">指定后续环节</param>
		/// <param name="empIds">指定处理人</param>
		public bool SubmitAssignment(string businessObjId, string businessObjName, string backActivityIds, string nextActivityIds, string empIds)
		{
			return AssignmentManager.SubmitAssignment(this.ConnectionInfo, null, this.ConnectionInfo.EmployeeOrgInfo.EmployeeID,
				this.ConnectionInfo.UserName, this.Operation, this.AssignmentID, businessObjId, businessObjName,
				backActivityIds, nextActivityIds, empIds);
		}

		/// <summary>
		/// 任务所在流程的信息：ProcessDefId（流程定义 ID）；没有该任务时为空表
		/// </summary>
		/// <param name="assignmentId">任务 ID</param>
		public Hashtable GetWfAssignmentInfo(string assignmentId)
		{
			Hashtable info = new Hashtable();
			WfAssignment assignment = WfAssignmentManager.GetWfAssignment(assignmentId);
			if (assignment != null)
			{
				info["ProcessDefId"] = assignment.ProcessDefId;
			}
			return info;
		}
	}
}
