using System;

namespace Kingdee.ERP.HRMS.Human
{
    /// <summary>
    /// 内置及外部处理程序（Service.HandleId 小于等于 0）的业务流程结束时的处理：记下流程实例的结果。
    /// </summary>
    public class WorkflowWebUtils
    {
        /// <summary>
        /// 流程通过：业务对象（流程实例）记为完成
        /// </summary>
        public static void OnServiceProcessComplete(string serviceId, Guid bizObjId, Guid initiatorId, string operatorAccount)
        {
            ProcessInstance.UpdateState(bizObjId, BizInfoHandler.StateCompleted);
        }

        /// <summary>
        /// 流程不通过或终止：业务对象（流程实例）记为终止
        /// </summary>
        public static void OnServiceProcessBreak(string serviceId, Guid bizObjId)
        {
            ProcessInstance.UpdateState(bizObjId, BizInfoHandler.StateTerminated);
        }
    }
}
