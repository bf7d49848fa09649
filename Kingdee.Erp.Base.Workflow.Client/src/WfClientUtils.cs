/*
 * Wraps a BOS KDConnectionInfo in a DefaultDbSetting and returns it as an IDbSetting. The
 * WfClient.ConnectionInfo setter does the same wrapping, but this method returns the result
 * without installing it into WorkflowRuntime.DbSetting.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    using Enactment;
    using Model;
    using Common;
    using WfAdapter;

    /// <summary>
    /// 工作流客户端操作，为客户端服务的方法
    /// </summary>
    public class WfClientUtils
    {
        #region 维护连接信息
        /// <summary>
        /// 创建数据库连接信息
        /// <remarks>目前使用的DbSetting类型是KDConnectionInfo连接信息，此DbSetting的属性处于持续的不稳定阶段。</remarks>
        /// </summary>
        /// <param name="connectionInfo">物理连接信息</param>
        /// <returns>DbSetting类型</returns>
        public static IDbSetting CreateDbSetting(Kingdee.BOS.SystemFramework.KDConnectionInfo connectionInfo)
        {
            IDbSetting _dbSetting = new DefaultDbSetting(connectionInfo);
            return _dbSetting;
        }
        #endregion
    }
}
