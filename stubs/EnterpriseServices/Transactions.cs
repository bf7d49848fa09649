// Stand-in for System.Web.Util.Transactions, whose InvokeTransacted Mono does not run ("Not
// supported on mono"): the callback runs in the caller's context, as the serviced components do
// here (no COM+ transaction: each command commits on its own).
using System.EnterpriseServices;
using System.Web.Util;

namespace Stubs.EnterpriseServices
{
    public class Transactions
    {
        public static void InvokeTransacted(TransactedCallback callback, TransactionOption mode)
        {
            callback();
        }
    }
}
