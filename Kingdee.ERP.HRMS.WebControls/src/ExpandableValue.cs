namespace Kingdee.ERP.HRMS.WebControls
{
	/// <summary>
	/// 表示是否自动展开
	/// </summary>
    public enum ExpandableValue
	{
		/// <summary>
        /// 始终展开
		/// </summary>
        Always = 0,
		/// <summary>
		/// 自动展开
		/// </summary>
        Auto = 1,
		/// <summary>
		/// 默认展开一次
		/// </summary>
        CheckOnce = 2
	}

}
