/*
 * Declares an empty public class in the report-system namespace, with no members.
 */
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    public class DataImport
    {
    }
}
