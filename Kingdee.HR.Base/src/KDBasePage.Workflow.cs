using Kingdee.Erp.Base.Workflow.Client;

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
	}
}
