namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// QueryEmployee 的摘要说明。
    /// </summary>
    public class QueryEmployee
    {
        /// <summary>
        /// Holds no state and has no members besides this constructor.
        /// </summary>
        public QueryEmployee()
        {
        }
    }
}
