/*
 * Two modes, Automatic (0) and Manual (1); an unset value reads Automatic.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    public enum AutomationMode
    {
        Automatic = 0,
        Manual = 1
    }
}
