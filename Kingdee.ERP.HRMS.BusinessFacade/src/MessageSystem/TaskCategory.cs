using System;

using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
	/// 任务类型
	/// </summary>
	public class TaskCategory
    {
        #region 私有成员变量
        /// <summary>
        /// 任务类型ID
        /// </summary>
        private Guid m_id;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id"></param>
        public TaskCategory(Guid id)
        {
            // The id is set once here and exposed only through a getter, so it cannot change after
            // construction.
            m_id = id;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 获取任务类型ID
        /// </summary>
        public System.Guid ID
        {
            // Returns the Guid given to the constructor.
            get { return m_id; }
        }

        #endregion
    }
}
