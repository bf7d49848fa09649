namespace Kingdee.ERP.HRMS.BusinessFacade.AlertSystem
{
	/// <summary>
	/// 预警的类型（Alert.Type、RecurringAlert.CreateAlert 的参数类型）。
	/// </summary>
	public enum AlertType
	{
	}
}
