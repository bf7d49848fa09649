namespace Kingdee.ERP.HRMS.ExceptionManagement
{
    /// <summary>
    /// The available formats for <see cref="Publisher"/> to publish.
    /// </summary>
    public enum PublisherFormat
    {
        /// <summary>
        /// Publish to the classic exception format.
        /// </summary>
        Exception,
       
        /// <summary>
        /// Publish to the newer Xml format.
        /// </summary>
        Xml
    }
}
