/*
 * Defines a label type with no state and an empty constructor.
 */
namespace Kingdee.ERP.HRMS.WebControls
{
    public class ToolbarLabel
    {
        public ToolbarLabel()
        {
        }
    }
}
