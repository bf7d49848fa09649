/*
 * Declares an empty COM+ serviced component with no members, which joins the caller's transaction
 * when there is one and otherwise runs without one.
 */
using Kingdee.BOS;
using System.Reflection;
using Kingdee.ERP.HRMS.Data;
using System.EnterpriseServices;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
        ///<summary>
        ///方法类
        ///</summary>
        [Transaction(TransactionOption.Supported)]
	public class MethodInfo : ServicedComponent 
	{
		public MethodInfo ()
		{
		}
	}
}
