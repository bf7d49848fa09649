
namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>
	/// IWfProxy 工作流代理接口
	/// </summary>
	public interface IWfProxy
	{
		/// <summary>
		/// 代理人的ID
		/// </summary>
		string AgentID
		{
			get;
			set;
		}

		/// <summary>
		/// 被代理人
		/// </summary>
		string PrincipalID
		{
			get;
			set;
		}

		/// <summary>
		/// 分配的ID
		/// </summary>
		string AssignmentID
		{
			get;
			set;
		}

		/// <summary>
		/// 代理人对应的用户的ID号
		/// </summary>
		string AgentUserID
		{
			// Read-only: the user ID belongs to the agent, so it follows AgentID and is not set on
			// its own.
			get;
		}

		/// <summary>
		/// 被代理人对应的用户的ID
		/// </summary>
		string PrincipalUserID
		{
			// Read-only for the same reason; it follows PrincipalID.
			get;
		}
	}
}
