using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 目标考核节点的处理人（AP_Objective_ActivitiesActor）：批量评估时，一个处理人在一个节点（活动定义）
    /// 上对各考核对象的流程实例各有一行，记着工作流活动实例和所发的消息。
    /// </summary>
    public class ObjectiveActivityInstsActor
    {
        /// <summary>
        /// 员工在节点（活动定义 activityId）上已提交评分的考核对象（列 PerformerId），限于考核方式 examType。
        /// </summary>
        public static DataTable GetAllSubmitPerformersAtOneNode(Guid activityId, Guid empId, ExamTypeEnum examType)
        {
            return ObjectiveActivityInstsActorDB.GetSubmitPerformers(activityId, empId, (int)examType, (int)ObjectiveActivityType.Submitted);
        }
    }
}
