namespace Kingdee.ERP.HRMS.ExceptionManagement
{
    /// <summary>
    /// Enum defining a Publisher neutered or not. Off mode simply does not publish.
    /// Other modes support sending to specific formats identified in the enum.
    /// </summary>
    public enum PublisherMode
    {
        /// <summary>
		/// Publisher in off mode, behaves as a noop
		/// </summary>
        Off,

        /// <summary>
		/// Publisher in on mode, publishes to specific Publish format
		/// </summary>
        On
    }
}
