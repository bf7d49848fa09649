/*
 * Declares an empty public class with no members.
 */
namespace Kingdee.ERP.HRMS.Common
{
    public class Pair
    {
        
    }
}
