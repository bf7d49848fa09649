/*
 * Handler signature for state events, receiving a sender and WfStateEventArgs.
 */
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	public delegate void WfStateEventHandler(object sender, WfStateEventArgs e);
}
