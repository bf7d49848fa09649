using System;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// 代理模式：代理人代委托人提交工作项时，在 using 块内持有代理设置（Proxy），并把代理人记为该工作项的代理人
	/// （T_WF_RunAssignment.FAgentID，参与人列表与审批记录按它显示）。代理不存在或未启用时抛出异常。
	/// </summary>
	public class ProxyModeLocker : IDisposable
	{
		private readonly ProxyInfo m_proxy;

		public ProxyModeLocker(string proxyId, string assignmentId)
		{
			m_proxy = new Kingdee.ERP.HRMS.Base.Workflow.Proxy().GetProxyInfo(new Guid(proxyId));
			if (m_proxy == null || m_proxy.Status != ProxyStatus.Enabled)
			{
				throw new InvalidOperationException("Proxy " + proxyId + " is not enabled.");
			}
			DbUtils.RunCommand("UPDATE T_WF_RunAssignment SET FAgentID = ? WHERE FID = ?",
				DbUtils.MakeVarCharInParam("FAgentID", m_proxy.AgentID.ToString(), 36),
				DbUtils.MakeVarCharInParam("FID", assignmentId, 36));
		}

		/// <summary>
		/// 代理设置（委托人 PrincipalID、代理人 AgentID）。
		/// </summary>
		public ProxyInfo Proxy
		{
			get { return m_proxy; }
		}

		public void Dispose()
		{
		}
	}
}
