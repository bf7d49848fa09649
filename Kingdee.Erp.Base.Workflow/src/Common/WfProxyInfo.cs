/*
 * Holds one workflow delegation: the employee ids of the agent and the principal, plus the
 * assignment id. Each user id is looked up only when first read. The lookup selects ID from
 * HR_Base_User where FEmpID equals the matching employee id, and the result string is stored in
 * the backing field. Later reads return that stored value without querying again.
 */
using System;
using System.Data;
using Kingdee.Erp.Base.Workflow;

namespace Kingdee.Erp.Base.Workflow.Common
{
    /// <summary>
    /// 工作流代理信息数据实体
    /// </summary>
    public class WfProxyInfo: IWfProxy
    {
        private String agentID;
        private String principalID;
        /// <summary>
        /// Filled only by the AgentUserID getter, since that property has no setter;
        /// principalUserID works the same way.
        /// </summary>
        private String agentUserID;
        private String principalUserID;
        private String assignmentID;

        /// <summary>
        /// 代理人的员工ID
        /// </summary>
        public string AgentID
        {
            get { return agentID; }
            set { agentID = value; }
        }

        /// <summary>
        /// 被代理人的员工ID
        /// </summary>
        public string PrincipalID
        {
            get { return principalID; }
            set { principalID = value; }
        }

        /// <summary>
        /// 工作流代理权限ID
        /// </summary>
        public string AssignmentID
        {
            get { return assignmentID; }
            set { assignmentID = value; }
        }

        /// <summary>
        /// 代理人的用户Id
        /// </summary>
        public string AgentUserID
        {
            get 
            {
                // The query runs only while no user id has been stored and an employee id is set.
                // A null or empty AgentID therefore returns the stored value, which may be null.
                if (string.IsNullOrEmpty(agentUserID) && !string.IsNullOrEmpty(agentID))
                {
                    String strSql = "SELECT ID FROM HR_Base_User WHERE FEmpID = ?";
                    // AgentID must be in Guid format, because new Guid throws a FormatException on
                    // anything else before the query runs.
                    Object agentUserId = DbUtils.RunScalarCommand(strSql, new IDbDataParameter[]{
                            DbUtils.MakeGuidInParam(String.Empty,new Guid(this.AgentID))});
                    this.agentUserID = DbUtils.GetGuidValue(agentUserId).ToString();
                }
                return this.agentUserID; 
            }
        }

        /// <summary>
        /// 被代理人的用户Id
        /// </summary>
        public string PrincipalUserID
        {
            get 
            {
                if (string.IsNullOrEmpty(principalUserID) && !string.IsNullOrEmpty(principalID))
                {
                    String strSql = "SELECT ID FROM HR_Base_User WHERE FEmpID = ?";
                    Object principalUserId = DbUtils.RunScalarCommand(strSql, new IDbDataParameter[]{
                            DbUtils.MakeGuidInParam(String.Empty,new Guid(this.PrincipalID))});
                    this.principalUserID = DbUtils.GetGuidValue(principalUserId).ToString();
                }
                return this.principalUserID; 
            }
        }
    }
}
