/*
 * Two operation kinds with fixed values: Insert 0, Update 1.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.HistorySystem
{
    public enum OperationTypeEnum
    {
        Insert = 0,
        Update = 1,
    }
}
