/*
 * Declares Report, an empty class with no members or behavior.
 */
namespace Kingdee.ERP.HRMS.WebControls
{
    public class Report
    {
    }
}
