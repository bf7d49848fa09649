namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 报表的分类（HRMS_WebReport.Category）
    /// </summary>
    public enum FilterReportTypeEnum
    {
        /// <summary>
        /// 我的报表（推断：报表预览与培训页面都以 Category = 1 取已发布的报表）
        /// </summary>
        MyReportsType = 1
    }

    /// <summary>
    /// 报表的语言（HRMS_WebReport.LanguageType），与报表预览页面按语言标识所取的值相同：
    /// 简体中文（默认）1、英文 2、繁体中文 3
    /// </summary>
    public enum LanguageEnum
    {
        Default = 1,
        English = 2,
        ChineseTraditional = 3
    }
}
