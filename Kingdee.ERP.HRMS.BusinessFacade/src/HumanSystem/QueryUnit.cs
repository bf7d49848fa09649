namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 组织查询条件类
    /// </summary>
    public class QueryUnit
    {
        /// <summary>
        /// Holds no fields; the constructor sets nothing.
        /// </summary>
        public QueryUnit()
        { 
        
        }
    }
}
