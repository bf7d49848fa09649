/*
 * Exposes the COM+ context of a serviced component that always runs inside a transaction, so
 * callers can read the current transaction and vote to commit or abort the work done in it.
 */
using Kingdee.BOS;
using Kingdee.ERP.HRMS.Data;
using System.EnterpriseServices;
using Kingdee.BOS.SystemFramework;

namespace Kingdee.Erp.Base.Workflow
{
    #region    COM+事物处理程序集

    [Transaction(TransactionOption.Required)]
	public class COMPlusTransaction : ServicedComponent
	{
        public System.EnterpriseServices.ITransaction Transaction
        {
            get { return (System.EnterpriseServices.ITransaction)ContextUtil.Transaction; }
        }
        public void SetComplete ()
		{
			ContextUtil.SetComplete () ;
		}

		public void SetAbort ()
		{
			ContextUtil.SetAbort () ;
		}
    }
    #endregion
}
