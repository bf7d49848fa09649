namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核周期的考核表单模式（Period.ObjectiveFormMode 的整数值）：0 无表头的一般表单，1 自定义表单。
    /// </summary>
    public static class ObjectiveFormMode
    {
        /// <summary>一般表单（无表头模式）</summary>
        public const int General = 0; // 推断：CopyKPIDetail 以 0 为“无表头模式”，1 为自定义表单
    }
}
