/*
 * Numeric assignment states; an unset value reads as Assigned (0).
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    public enum AssignmentStatus
    {
        Accepted = 1,
        Assigned = 0,
        Canceled = 4,
        Completed = 2,
        Delegated = 3,
        Rejected = 5
    }
}
