/*
 * Amount with its unit, e.g. Value 3 with Unit Day; Unit defaults to Year.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    public class Duration
    {
        public int Value;
        public DurationUnit Unit;
    }
}
