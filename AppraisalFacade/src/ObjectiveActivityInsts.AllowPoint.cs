using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class ObjectiveActivityInsts
    {
        /// <summary>
        /// 流程节点是否允许打总分：节点设置 AllowPoint 为 "true"（与考核服务读的是同一项设置）。
        /// </summary>
        public static bool GetActivityIsAllowPoint(Guid activityDefinitionId)
        {
            return ActivityAttributes.GetActivityAttributeValue(activityDefinitionId, "AllowPoint") == "true";
        }
    }
}
