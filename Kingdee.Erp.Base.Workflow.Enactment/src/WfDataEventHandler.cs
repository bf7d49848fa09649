/*
 * Handler signature for data events, receiving a sender and WfDataEventArgs.
 */
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	public delegate void WfDataEventHandler(object sender, WfDataEventArgs e);
}
