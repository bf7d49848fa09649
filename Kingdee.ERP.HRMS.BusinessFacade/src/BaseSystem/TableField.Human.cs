namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;

	/// <summary>
	/// 字段所参照的字段与参照时显示的字段（人事查询 HumanSystem.Query、SearchSelect 用）。
	/// </summary>
	public partial class TableField
	{
		/// <summary>
		/// 参照的字段；不参照时为 null
		/// </summary>
		public TableField RefField
		{
			get { return m_reffieldid == Guid.Empty ? null : GetTableField(m_reffieldid); }
		}

		/// <summary>
		/// 参照时显示的字段；没有时为 null
		/// </summary>
		public TableField RefDisplayField
		{
			get { return m_ref_display_field_id == Guid.Empty ? null : GetTableField(m_ref_display_field_id); }
		}
	}
}
