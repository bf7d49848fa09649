/*
 * Handler signature for process creation events, receiving a sender and WfCreateProcessEventArgs.
 */
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	public delegate void WfCreateProcessEventHandler(object sender, WfCreateProcessEventArgs e);
}
