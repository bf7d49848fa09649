namespace Kingdee.ERP.HRMS.Common.Enumeration
{
	/// <summary>
	/// 流程的枚举
	/// </summary>
	public class ProcessEnumeration
	{
		/// <summary>
		/// 业务是否走工作流（HRMS_Services.IsUseWorkflow）：0 不用工作流，1 只走工作流，2 两者皆可
		/// </summary>
		public enum ProcessBizType
		{
			NoneType = 0,
			OneType = 1,
			TowType = 2
		}
	}
}
