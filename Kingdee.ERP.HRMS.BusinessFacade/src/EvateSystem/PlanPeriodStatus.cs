namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    /// <summary>
    /// 计划周期状态：前三项与 Status 的取值相同；ProcessOnly 为只处理、到期后不再复制出下一周期的周期（Plan.GetRealPeriod）。
    /// </summary>
    public enum PlanPeriodStatus
    {
        Deactivate,

        Running,

        Completed,

        ProcessOnly
    }
}
