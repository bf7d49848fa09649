/*
 * Signature of a method taking any number of objects, returning a string.
 */
namespace Kingdee.ERP.HRMS.Common.Schedule
{
    public delegate string RunInTransactionWithParamsReturnString(params object[] list);
}
