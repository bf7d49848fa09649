/*
 * Wraps a single Guid, fixed once by the constructor and exposed read-only through ID; the class
 * does nothing else and does no data access itself.
 */
using System;

using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.DataAccess.DataAccessHelper;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.AddHistory;


namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
    /// <summary>
    /// 视图字段类
    /// </summary>
    public class ViewField
    {
        #region Properties
        private Guid m_id;
        /// <summary>
        /// 标识,主健
        /// </summary>
        /// 
        public Guid ID
        {
            get { return m_id; }
        }
        #endregion

        #region public method

        /// <summary>
        /// 初始化类时给ID赋值
        /// </summary>
        /// <param name="viewid"></param>
        public ViewField(Guid viewid)
        {
            // The argument is stored as given, so Guid.Empty is accepted without a check.
            this.m_id = viewid;

        }       

        #endregion
    }
}
