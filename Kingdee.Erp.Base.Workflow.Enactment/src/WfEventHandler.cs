/*
 * Sender-and-arguments handler signature whose WfEventArgs carries one audit record.
 */
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	public delegate void WfEventHandler(object sender, WfEventArgs e);
}
