/*
 * Signature of a method with no arguments returning a string.
 */
namespace Kingdee.ERP.HRMS.Common.Schedule
{
    public delegate string RunInTransactionReturnString();

}
