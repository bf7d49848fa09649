using System;
using System.Threading;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.ERP.HRMS.Base.Workflow;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// 代理模式：在其生存期内工作流以代理（WorkflowRuntime.WfProxy）处理给定的任务，即代理人替被代理人处理，
	/// 引擎在任务上记下代理人（HR 适配器的 OnChangeAssignmentStatus）。工作流的代理设置为全进程共用，故同时只有一个代理模式，
	/// 结束（Dispose）时恢复原来的设置。
	/// </summary>
	public class ProxyModeLocker : IDisposable
	{
		private static readonly object s_lock = new object();
		private readonly ProxyInfo m_proxy;
		private readonly IWfProxy m_previous;
		private bool m_disposed;

		public ProxyModeLocker(string proxyId, string assignmentId)
		{
			m_proxy = new Proxy().GetProxyInfo(new Guid(proxyId));
			if (m_proxy == null)
			{
				throw new ArgumentException("proxyId");
			}
			Monitor.Enter(s_lock);
			m_previous = WorkflowRuntime.WfProxy;
			WfProxyInfo info = new WfProxyInfo();
			info.AgentID = m_proxy.AgentID.ToString();
			info.PrincipalID = m_proxy.PrincipalID.ToString();
			info.AssignmentID = assignmentId;
			WorkflowRuntime.WfProxy = info;
		}

		/// <summary>
		/// 所用的代理
		/// </summary>
		public ProxyInfo Proxy
		{
			get { return m_proxy; }
		}

		public void Dispose()
		{
			if (!m_disposed)
			{
				m_disposed = true;
				WorkflowRuntime.WfProxy = m_previous;
				Monitor.Exit(s_lock);
			}
		}
	}
}
