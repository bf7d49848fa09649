/*
 * Event arguments that hand one assignment event audit record to handlers. The record is set once
 * by the constructor and then only read.
 */
using System;
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// ÊµÏÖÄÚ²¿ÊÂ¼þ»úÖÆ£»
	/// </summary>
	public class WfAssignmentEventArgs : EventArgs
	{
		private WfAssignmentEventAudit _evt;

		public WfAssignmentEventArgs(WfAssignmentEventAudit evt)
		{
			_evt = evt;
		}

		public WfAssignmentEventAudit EventAudit
		{
			get { return _evt; }
		}
	}
}
