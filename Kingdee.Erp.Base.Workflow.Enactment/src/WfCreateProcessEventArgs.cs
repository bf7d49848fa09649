/*
 * Event arguments that hand one process-creation audit record to handlers. The record is set once
 * by the constructor and then only read.
 */
using System;
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// 实现内部事件机制；
	/// </summary>
	public class WfCreateProcessEventArgs : EventArgs
	{
		private WfCreateProcessEventAudit _evt;

		public WfCreateProcessEventArgs(WfCreateProcessEventAudit evt)
		{
			_evt = evt;
		}

		public WfCreateProcessEventAudit EventAudit
		{
			get { return _evt; }
		}
	}
}
