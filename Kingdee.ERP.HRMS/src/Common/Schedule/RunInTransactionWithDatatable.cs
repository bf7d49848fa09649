/*
 * Signature of a method that takes one DataTable and returns nothing.
 */
using System.Data;

namespace Kingdee.ERP.HRMS.Common.Schedule
{
    public delegate void RunInTransactionWithDataTable(DataTable table);
}
