using System;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.Base.Workflow;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// 代理模式：代理人代委托人提交工作项时，在 using 块内持有代理设置（Proxy），并交给工作流运行时（WorkflowRuntime.WfProxy）：
	/// 代理人接收该工作项时，适配器把他记为该工作项的代理人（T_WF_RunAssignment.FAgentID，参与人列表与审批记录按它显示）。
	/// 代理不存在或未启用时抛出异常。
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
			WfProxyInfo wfProxy = new WfProxyInfo();
			wfProxy.AgentID = m_proxy.AgentID.ToString();
			wfProxy.PrincipalID = m_proxy.PrincipalID.ToString();
			wfProxy.AssignmentID = assignmentId;
			WorkflowRuntime.WfProxy = wfProxy;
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
			WorkflowRuntime.WfProxy = null;
		}
	}
}
