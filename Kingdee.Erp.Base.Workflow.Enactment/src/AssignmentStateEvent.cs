/*
 * Declares a callback that takes one workflow assignment and no sender.
 */
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	public delegate void AssignmentDelegate(WfAssignment assignment);
}
