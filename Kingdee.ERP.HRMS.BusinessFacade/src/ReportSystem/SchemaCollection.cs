/*
 * Declares a report view class whose only member is a parameterless constructor.
 */
using MPC = Kingdee.ERP.HRMS.Common.MethodParamsChecker;
using Kingdee.ERP.HRMS.Data;
namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 报表视图
    /// </summary>
    public class SchemaCollection
    {
        public SchemaCollection()
        {
        }
    }
}
