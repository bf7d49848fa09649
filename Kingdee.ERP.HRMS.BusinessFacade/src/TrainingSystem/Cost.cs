namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 培训费用（TrainingActivity.Cost 的类型；该属性尚未提供）。
	/// </summary>
	public class Cost
	{
	}
}
