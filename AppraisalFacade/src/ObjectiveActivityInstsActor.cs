using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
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
        private readonly DataRow _row;

        private ObjectiveActivityInstsActor(DataRow row)
        {
            _row = row;
        }

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(_row["FID"]); }
        }

        /// <summary>
        /// 为该处理人在该节点所发的消息（MS_Message.ID）。
        /// </summary>
        public Guid MessageID
        {
            get { return DbUtils.GetGuidValue(_row["FMessageID"]); }
        }

        /// <summary>
        /// 记下处理人在节点上对一个流程实例的处理：工作流活动实例与所发的消息。
        /// </summary>
        public static void AddInfoToNodeActorTable(Guid id, Guid procInstId, Guid actorId, Guid nodeDefineId, Guid messageId, Guid activityInstId)
        {
            DataTable table = ObjectiveActivityInstsActorDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            row["FID"] = id;
            row["FProcInstID"] = procInstId;
            row["FActorID"] = actorId;
            row["FNodeDefineID"] = nodeDefineId;
            row["FMessageID"] = messageId;
            row["FActivityInstID"] = activityInstId;
            table.Rows.Add(row);
            ObjectiveActivityInstsActorDB.Instance.Save(table);
        }

        /// <summary>
        /// 已有的处理记录改到新的活动实例和消息（流程打回后再到该节点）。
        /// </summary>
        public static void UpdateActivityInstID(Guid id, Guid activityInstId, Guid messageId)
        {
            ObjectiveActivityInstsActorDB.UpdateActivity(id, activityInstId, messageId);
        }

        /// <summary>
        /// 处理人在节点（活动定义）上、周期内评价分组 groupId 的考核对象的处理记录：FID、FProcInstID、FMessageID、
        /// EM_ID（员工）或 OrgID（组织单元）、Name。
        /// </summary>
        public static DataTable GetPerformerListAtOneNode(Guid activityDefId, Guid actorId, Guid periodId, ExamTypeEnum examType, Guid groupId)
        {
            return ObjectiveActivityInstsActorDB.GetNodePerformers(activityDefId, actorId, periodId, (int)examType, groupId);
        }

        /// <summary>
        /// 一条批量消息下处理人在节点上各流程实例的工作项状态（列 Status：工作流 AssignmentStatus，推断）。
        /// </summary>
        public static DataTable GetActivityMsgStatus(Guid activityDefId, Guid periodId, Guid actorId, Guid messageId)
        {
            return ObjectiveActivityInstsActorDB.GetMessageStatus(activityDefId, periodId, actorId, messageId);
        }

        /// <summary>
        /// 删除消息 messageId 的处理记录。
        /// </summary>
        public static void DeleteByMessage(Guid messageId)
        {
            ObjectiveActivityInstsActorDB.DeleteByMessage(messageId);
        }

        /// <summary>
        /// 流程实例的处理记录所发的消息（列 Fmessageid）。
        /// </summary>
        public static DataTable GetMsgListByProc(Guid procInstId)
        {
            return ObjectiveActivityInstsActorDB.GetMessages(procInstId);
        }

        /// <summary>
        /// 同一条消息的处理记录（ObjectiveActivityInstsActor 的 ArrayList）。
        /// </summary>
        public static ArrayList GetListByMessage(Guid messageId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ObjectiveActivityInstsActorDB.GetByMessage(messageId).Rows)
            {
                list.Add(new ObjectiveActivityInstsActor(row));
            }
            return list;
        }

        /// <summary>
        /// 员工在节点（活动定义 activityId）上已提交评分的考核对象（列 PerformerId），限于考核方式 examType。
        /// </summary>
        public static DataTable GetAllSubmitPerformersAtOneNode(Guid activityId, Guid empId, ExamTypeEnum examType)
        {
            return ObjectiveActivityInstsActorDB.GetSubmitPerformers(activityId, empId, (int)examType, (int)ObjectiveActivityType.Submitted);
        }
    }
}
