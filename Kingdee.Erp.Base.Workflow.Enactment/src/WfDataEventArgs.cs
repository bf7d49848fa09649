namespace Kingdee.Erp.Base.Workflow.Enactment
{
	using System;

	/// <summary>
	/// 表示数据改变事件参数，此类型是一个简单的封装。
	/// </summary>
	public class WfDataEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the audit record that was passed in, unchanged, so handlers see the same instance.
		/// </summary>
		private WfDataEventAudit _evt;

		/// <summary>
		/// 根据数据改变事件审计，构造WfDataEventArgs。
		/// </summary>
		/// <param name="evt">数据改变事件审计。</param>
		public WfDataEventArgs(WfDataEventAudit evt)
		{
			_evt = evt;
		}

		/// <summary>
		/// 获得数据改变审计信息。
		/// </summary>
		public WfDataEventAudit EventAudit
		{
			get { return _evt; }
		}
	}
}
