/*
 * Static message entry points: Get throws an Exception for any user, and Send accepts a message
 * and returns without using it.
 */
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using System;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.DataAccess.DataFacade;
using Kingdee.ERP.HRMS.BusinessFacade.QueryDataSource;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// Messenger 的摘要说明。
	/// </summary>
	public class Messenger
	{
		public Messenger()
		{
		}

		public static MessageCollection Get(User user)
		{
			throw new Exception("To be suplied");
		}

		public static void Send(Message message)
		{
			
		}

	}
}
