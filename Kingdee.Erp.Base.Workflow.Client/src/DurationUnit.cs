/*
 * Time units from Year (0) down to Second (5); zero means Year.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    public enum DurationUnit
    {
        Year = 0,
        Month = 1,
        Day = 2,
        Hour = 3,
        Minute = 4,
        Second = 5
    }
}
