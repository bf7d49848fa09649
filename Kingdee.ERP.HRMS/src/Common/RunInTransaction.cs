using System.Data;
using System.EnterpriseServices;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 用于辅助实现开户计划中的事务。
    /// </summary>
    /// <remarks>
    /// COM+的事务管理是通过Attribute来实现的。当用到COM+事务时，该类可用于辅助事务的执行。
    /// </remarks>
    [Transaction(TransactionOption.Required)]
    public class RunInTransaction : ServicedComponent
    {
        /// <summary>
        /// COM+事务
        /// </summary>
        /// <param name="run">事务委托</param>
        [AutoComplete]
        public void Run(RunInTransactionDelegate run)
        {
            run();
        }

        /// <summary>
        /// COM+事务
        /// </summary>
        /// <param name="run">事务委托</param>
        /// <param name="list">可变参数</param>
        [AutoComplete]
        public void Run(RunInTransactionWithParamsDelegate run, params object[] list)
        {
            run(list);
        }

        /// <summary>
        /// COM+事务
        /// </summary>
        /// <param name="run">事务委托</param>
        /// <param name="list">可变参数</param>
        /// <returns>委托的返回值</returns>
        [AutoComplete]
        public int Run(RunInTransactionReturnValueDelegate run, params object[] list)
        {
            return run(list);
        }

        /// <summary>
        /// COM+事务
        /// </summary>
        /// <param name="run">事务委托</param>
        /// <param name="connection">指定了事务的数据库连接</param>
        [AutoComplete]
        public void Run(RunInTransactionWithConnDelegate run, IDbConnection connection)
        {
            run(connection);
        }

        /// <summary>
        /// COM+事务
        /// </summary>
        /// <param name="run">事务委托</param>
        /// <param name="connection">指定了事务的数据库连接</param>
        /// <param name="list">可变参数</param>
        [AutoComplete]
        public void Run(RunInTransactionWithConnAndParamsDelegate run, IDbConnection connection, params object[] list)
        {
            run(connection, list);
        }
    }
}
