namespace Kingdee.ERP.HRMS.SystemFrameworks
{
	/// <summary>
	/// 提醒与预警的重复方式（RecurringReminder、RecurringAlert 的 RecurrencePattern 属性的类型）。
	/// </summary>
	public class RecurrencePattern
	{
	}
}
