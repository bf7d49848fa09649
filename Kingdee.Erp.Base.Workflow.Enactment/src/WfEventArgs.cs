/*
 * Event arguments that hold the WfEventAudit given at construction, null included, and return that
 * same reference.
 */
using System;

namespace Kingdee.Erp.Base.Workflow.Enactment
{

	public class WfEventArgs : EventArgs
	{
		private WfEventAudit _evt;


		public WfEventArgs(WfEventAudit evt)
		{
			this._evt = evt;
		}
		

		public WfEventAudit EventAudit
		{
			get
			{
				return this._evt;
			}
		}
	}
}
