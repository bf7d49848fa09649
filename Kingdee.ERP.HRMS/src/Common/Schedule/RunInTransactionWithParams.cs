/*
 * Signature of a method taking any number of objects, returning nothing.
 */
namespace Kingdee.ERP.HRMS.Common.Schedule
{
    public delegate void RunInTransactionWithParams(params object[] list);
}
