/*
 * Pairs a left and a right TableField into one join condition; the constructor sets both, and
 * either can be replaced later through its read-write property.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	public class JoinCondition
	{
		private TableField m_leftfield;
		private TableField m_rightfield;
		
		public JoinCondition(TableField leftfield,TableField rightfield)
		{
			m_leftfield=leftfield;
			m_rightfield=rightfield;
		}
		
		public TableField LeftField
		{
			get
			{
				return m_leftfield;
			}
			set
			{
				m_leftfield=value;
			}
		}
		
		public TableField RightField
		{
			get
			{
				return m_rightfield;
			}
			set
			{
				m_rightfield=value;
			}
		}
		
	}
}
