/*
 * Declares a class with no state whose two constructors, one taking a DataTable, do nothing with
 * their input.
 */
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.Library
{
	/// <summary>
	/// MyK3FunctionCollection 的摘要说明。
	/// </summary>
	public class MyK3FunctionCollection
	{
		public MyK3FunctionCollection()
		{
			
		}

		public MyK3FunctionCollection(DataTable dt)
		{

		}
	}
}
