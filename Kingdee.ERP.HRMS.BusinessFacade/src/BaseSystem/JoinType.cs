namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// Join 类型(Inner, Left, Right), JoinInfo 用
	/// </summary>
	public enum JoinType
	{
		Inner,
		Left,
		Right
	}
}
