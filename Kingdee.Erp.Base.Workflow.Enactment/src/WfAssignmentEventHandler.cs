/*
 * Handler signature for assignment events, receiving a sender and WfAssignmentEventArgs.
 */
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	public delegate void WfAssignmentEventHandler(object sender, WfAssignmentEventArgs e);
}
