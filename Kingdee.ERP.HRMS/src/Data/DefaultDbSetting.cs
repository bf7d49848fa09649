using Kingdee.ERP.HRMS.Common ;

namespace Kingdee.ERP.HRMS.Data
{
	/// <summary>
	/// Summary description for DefaultDbSetting.
	/// </summary>
	public class DefaultDbSetting
	{
		/// <summary>
		/// Holds no members and does not implement IDbSetting.
		/// </summary>
		public DefaultDbSetting()
		{
		}
	}
}
