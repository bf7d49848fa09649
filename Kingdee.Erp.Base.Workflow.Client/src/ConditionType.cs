/*
 * Condition kinds with fixed codes 0 to 3; zero is Condition.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    public enum ConditionType
    {
        Condition = 0,
        DefaultException = 3,
        Exception = 2,
        Otherwise = 1
    }
}
