namespace Kingdee.ERP.HRMS.ExceptionManagement
{
    /// <summary>
    /// 异常发布器的配置项，由 ExceptionManagementSettings.AddPublisher 收集
    /// </summary>
    public class PublisherSettings
    {
    }
}
