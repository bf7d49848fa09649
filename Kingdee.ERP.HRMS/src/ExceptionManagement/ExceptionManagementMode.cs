namespace Kingdee.ERP.HRMS.ExceptionManagement
{
    /// <summary>
    /// Operation mode of the <see cref="Publisher"/> class, <see cref="HttpModule"/> class and <see cref="Serializer"/> class.
    /// </summary>
    /// <remarks>
    /// If mode is <see cref="Off"/> these methods and classes take no actions, otherwise they
    /// publish/reroute exceptions through the relevant components.
    /// </remarks>
    public enum ExceptionManagementMode
    {
        /// <summary>
        /// Off mode, exceptions are simply disregarded.
        /// </summary>
        Off,

        /// <summary>
        /// On mode, exceptions are published or sent to the next workflow stage.
        /// </summary>
        On
    }
}
