namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 业务流程的大类，即业务的 HRMS_Services.FTopClassID（ServiceFactory.GetServicesByType 按它取业务）。
	/// 人事业务为 40（内置人事业务的取法如此）；其余各值推断，按声明顺序列出（考核流程按考核方案、自定义流程按非内置业务取，不用其值）。
	/// </summary>
	public enum ProcessType
	{
		HR = 40,
		Salary = 41, // 推断
		ATS = 42, // 推断
		Recruit = 43, // 推断
		Training = 44, // 推断
		APP = 45, // 推断
		Custom = 46 // 推断
	}
}
