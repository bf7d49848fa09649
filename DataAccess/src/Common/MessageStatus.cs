namespace Kingdee.ERP.HRMS.Common
{
	/// <summary>
	/// 消息的阅读状态（MS_Message.IsRead：0 未读、1 已读）；All 为不按状态筛选。
	/// </summary>
	public enum ReadStatus
	{
		NotRead = 0,
		Read = 1,
		All = 2
	}

	/// <summary>
	/// 待办的处理状态（MS_Message.IsDeal：0 未处理、1 已处理）；All 为不按状态筛选。
	/// </summary>
	public enum DenyDealStatus
	{
		NotDeal = 0,
		Deal = 1,
		All = 2
	}
}
