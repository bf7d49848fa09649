namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 职位查询条件类
    /// </summary>
    public class QueryPosition
    {
        /// <summary>
        /// Holds no fields; the constructor sets nothing.
        /// </summary>
        public QueryPosition()
        { 
        
        }
    }
}
