namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// CheckTargetCollection 的摘要说明
	/// </summary>
	public class CheckTargetCollection
	{
		/// <summary>
		/// The class holds no state or members.
		/// </summary>
		public CheckTargetCollection()
		{
		}
	}
}
