/*
 * Declares a class that has only an empty constructor and no other members.
 */
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// JoinInfoCollection 的摘要说明。
	/// </summary>
	public class JoinInfoCollection
	{
		public JoinInfoCollection()
		{
		}
	}
}
