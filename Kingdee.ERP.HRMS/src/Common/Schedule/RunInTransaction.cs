/*
 * Signature of a method with no arguments and no result.
 */
namespace Kingdee.ERP.HRMS.Common.Schedule
{
    public delegate void RunInTransaction();
    
}
