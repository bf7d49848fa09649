namespace Kingdee.HR.Base
{
	/// <summary>
	/// 代理模式页面基类：代理人代委托人处理工作流任务时打开的页面，地址带 ProxyID
	/// </summary>
	public class KDPoxyPage : KDBasePage
	{
		/// <summary>
		/// 代理设置的 ID（请求参数 ProxyID）；不是代理模式时为 null
		/// </summary>
		public string ProxyID
		{
			get { return this.Request["ProxyID"]; }
		}

		/// <summary>
		/// 是否代理模式
		/// </summary>
		public bool IsProxyMode
		{
			get { return this.ProxyID != null && this.ProxyID.Length > 0; }
		}

		/// <summary>
		/// 代理设置（ProxyID 的代理，其委托人为 PrincipalID）；不是代理模式时为 null
		/// </summary>
		public Kingdee.ERP.HRMS.Base.Workflow.ProxyInfo CurrentProxyInfo
		{
			get { return this.IsProxyMode ? new Kingdee.ERP.HRMS.Base.Workflow.Proxy().GetProxyInfo(new System.Guid(this.ProxyID)) : null; }
		}
	}
}
