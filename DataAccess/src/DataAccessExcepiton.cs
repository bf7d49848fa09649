using System;

namespace Kingdee.ERP.HRMS.DataAccess
{
	/// <summary>
	/// 数据访问层发现数据不合要求（如编号重复）时抛出的异常。
	/// </summary>
	[Serializable]
	public class DataAccessExcepiton : Exception
	{
		public DataAccessExcepiton(string message) : base(message)
		{
		}
	}
}
