/*
 * Formula kinds with explicit codes 0 and 70 only.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.Library
{
    /// <summary>
    /// 公式类型
    /// </summary>
    public enum FormulaType
    {
        ActualDetail = 0,
        AttendanceRule = 70
    }
}
