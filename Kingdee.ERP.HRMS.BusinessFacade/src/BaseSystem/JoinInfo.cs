/*
 * Holds the two settings of one join, the table to join to and the join type, with no behaviour
 * beyond storing them.
 */
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
    /// <summary>
    /// Join条件, 可关联一个或多个属性对属性所结合成的条件, 以在ExtendInfoSchema定义JoinInfoCollection
    /// </summary>
    /// <remarks>
    /// 对于当前region表的createAccessRegionId域, 加入join象关键字用来关联对应的行
    /// </remarks>
    public class JoinInfo
	{
        #region constructors, 构造函数
        /// <summary>
        /// Leaves Table null and JoinType at its enum's default value until the caller sets both.
        /// </summary>
        public JoinInfo()
        {
        }
        #endregion

        #region Properties, 属性
        /// <summary>
        /// join到那张表
        /// </summary>
        public Table Table
        {
            get { return m_table; }
            set { m_table = value; }
        }
        /// <summary>
        /// Join 类型(Inner, Left, Right)
        /// </summary>
        public JoinType JoinType
        {
            get { return m_jointype; }
            set { m_jointype = value; }
        }
        #endregion

        #region Fields, 字段
        private Table m_table;
        private JoinType m_jointype;
        #endregion
    }
}
