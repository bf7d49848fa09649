/*
 * Event arguments that hand one state-change audit record to handlers. The record is set once by
 * the constructor and then only read.
 */
using System;
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	/// <summary>
	/// ÊµÏÖÄÚ²¿ÊÂ¼þ»úÖÆ£»
	/// </summary>
	public class WfStateEventArgs : EventArgs
	{
		private WfStateEventAudit _evt;

		public WfStateEventArgs(WfStateEventAudit evt)
		{
			_evt = evt;
		}

		public WfStateEventAudit EventAudit
		{
			get { return _evt; }
		}
	}
}
