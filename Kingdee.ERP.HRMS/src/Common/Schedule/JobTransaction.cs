/*
 * Runs caller-supplied delegates inside a COM+ transaction, which the class requires. Each
 * overload invokes its delegate, passing any table or argument list, and returns the delegate's
 * string where it has one.
 */
using System.Data;
using System.EnterpriseServices;

namespace Kingdee.ERP.HRMS.Common.Schedule
{
    [Transaction(TransactionOption.Required)]
    public class JobTransaction : ServicedComponent
    {
        public JobTransaction(){}

        /// <summary>
        /// AutoComplete commits the transaction when the delegate returns normally and aborts it if
        /// an exception escapes.
        /// </summary>
        [AutoComplete]
        public void RunInTransaction(RunInTransaction run)
        {
            run();
        }

        [AutoComplete]
        public string RunInTransaction(RunInTransactionReturnString run)
        {
            return run();
        }

        [AutoComplete]
        public void RunInTransaction(RunInTransactionWithDataTable run,DataTable table)
        {
            run(table);
        }

        [AutoComplete]
        public void RunInTransaction(RunInTransactionWithParams run,params object[] list)
        {
            run(list);
        }

        [AutoComplete]
        public string RunInTransaction(RunInTransactionWithParamsReturnString run, params object[] list)
        {
            return run(list);
        }
    }
}
