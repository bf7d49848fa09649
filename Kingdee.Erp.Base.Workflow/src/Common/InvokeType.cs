namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>
	/// Invoke 的调用方式
	/// </summary>
    public enum InvokeType
    {
        /// <summary>
        /// 远程的程序集调用方式
        /// </summary>
        Assembly,
        
        /// <summary>
        /// Web Service 调用方式
        /// </summary>
        WebService,
        
        /// <summary>
        /// .Net Remoting 调用方式
        /// </summary>
        Remoting
    }
}
