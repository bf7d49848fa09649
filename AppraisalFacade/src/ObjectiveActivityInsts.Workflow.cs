using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.Erp.Base.Workflow.Client;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 评分节点与工作流：节点对应的工作流活动实例（Nodeid），以及该活动定义在考核流程中的设置
    /// （ActivityAttributes：PriorActivity、AllowPoint、AllowRemark）。
    /// </summary>
    public partial class ObjectiveActivityInsts
    {
        #region 字段

        private ActivityInstance _wfActivityInstance;

        /// <summary>
        /// 取节点列表时，查看人若是该节点分派的处理人之一，记为节点的参与人。
        /// </summary>
        private Guid _participantEmId;

        #endregion

        #region 属性

        /// <summary>
        /// 节点对应的工作流活动实例；赋值即把节点改指到该活动实例（驳回后节点重新打开时）。
        /// </summary>
        public ActivityInstance WfActivityInstance
        {
            get
            {
                if (_wfActivityInstance == null)
                {
                    _wfActivityInstance = new WfClientManager().Client.GetActivityInstance(DbUtils.GetGuidValue(_row["Nodeid"]).ToString());
                }
                return _wfActivityInstance;
            }
            set
            {
                _wfActivityInstance = value;
                _row["Nodeid"] = new Guid(value.Id);
                ObjectiveActivityInstsDB.UpdateField(Id, "Nodeid", DbUtils.MakeGuidInParam("Nodeid", new Guid(value.Id)));
            }
        }

        /// <summary>
        /// 节点的前一位评分节点（活动定义的 PriorActivity 设置）；没有设置时为 Guid.Empty。
        /// 前一节点相同的几个节点是同一位经理的并列评分。
        /// </summary>
        public Guid PriorActivityId
        {
            get
            {
                string value = GetAttribute("PriorActivity");
                return value.Length == 0 ? Guid.Empty : new Guid(value);
            }
        }

        /// <summary>
        /// 节点是否允许打分（活动定义的 AllowPoint 设置）。
        /// </summary>
        public bool ActivityAllowPoint
        {
            get { return GetAttribute("AllowPoint") == "true"; }
        }

        /// <summary>
        /// 节点是否允许填写评语（活动定义的 AllowRemark 设置）。
        /// </summary>
        public bool ActivityAllowRemark
        {
            get { return GetAttribute("AllowRemark") == "true"; }
        }

        /// <summary>
        /// 节点的参与人（员工）：取列表的查看人若是节点分派的处理人之一则为查看人，否则为评分人（ActorId）。
        /// </summary>
        public Guid ActivityParticipantEmId
        {
            get { return _participantEmId != Guid.Empty ? _participantEmId : ActorId; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 流程实例的评分节点（ObjectiveActivityInsts 的 ArrayList，按先后），以员工 employeeId 查看。
        /// </summary>
        public static ArrayList GetObjectiveActivityList(ObjectiveProcInsts procInsts, Guid employeeId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ObjectiveActivityInstsDB.GetByProcInst(procInsts.Id).Rows)
            {
                ObjectiveActivityInsts activity = new ObjectiveActivityInsts(row);
                if (ObjectiveActivityInstsDB.IsAssigned(DbUtils.GetGuidValue(row["Nodeid"]), employeeId))
                {
                    activity._participantEmId = employeeId;
                }
                list.Add(activity);
            }
            return list;
        }

        /// <summary>
        /// 员工 employeeId 是否为被考核人 performerId 在期间 periodId 的考核流程中某一评分节点的参与人（其考核人）。
        /// </summary>
        public static bool IsParticipant(Guid performerId, Guid periodId, Guid employeeId)
        {
            ObjectiveProcInsts procInsts = ObjectiveProcInsts.GetObjectiveProcInsts(performerId, periodId);
            if (procInsts != null)
            {
                foreach (ObjectiveActivityInsts activity in GetObjectiveActivityList(procInsts, employeeId))
                {
                    if (activity.ActivityParticipantEmId == employeeId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 员工 employeeId 是否为被考核人 performerId 在阶段组 gatherPeriodId 内某一期间的考核人。
        /// </summary>
        public static bool IsParticipantInGather(Guid performerId, Guid gatherPeriodId, Guid employeeId)
        {
            foreach (DataRow row in Period.GetPeriodInfoByGatherAndPerformer(gatherPeriodId, performerId).Rows)
            {
                if (IsParticipant(performerId, new Guid(row["ID"].ToString()), employeeId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 自定义考核表（ObjectiveAppraisalCustomForm）各评分节点的显示项：方案的节点显示项设置
        /// （ProcessActivitySet.GetFinalActivitySet）按节点的活动定义分给流程实例的每个评分节点；
        /// FActivityID 为评分节点的 ID，FActivityDefID 为其活动定义，其余列同节点显示项设置。
        /// </summary>
        public static DataTable GetObjectiveActivitySetting(ObjectiveProcInsts procInsts)
        {
            DataTable settings = new ProcessActivitySet().GetFinalActivitySet(procInsts.Period.Solution.Id);
            DataTable result = settings.Clone();
            result.Columns.Add("FActivityDefID", typeof(string));
            foreach (ObjectiveActivityInsts activity in procInsts.ObjectiveActivityInstsCollection)
            {
                ActivityInstance instance = activity.WfActivityInstance;
                if (instance == null || string.IsNullOrEmpty(instance.ActivityDefinitionId))
                {
                    continue;
                }
                string definitionId = new Guid(instance.ActivityDefinitionId).ToString();
                foreach (DataRow setting in settings.Select("FActivityID = '" + definitionId + "'"))
                {
                    DataRow row = result.NewRow();
                    row.ItemArray = setting.ItemArray;
                    row["FActivityID"] = activity.Id.ToString();
                    row["FActivityDefID"] = definitionId;
                    result.Rows.Add(row);
                }
            }
            return result;
        }

        /// <summary>
        /// 记下评分节点的点评与反馈（批量评估时，不改状态）。
        /// </summary>
        public static void UpdateRemarkInfo(Guid procInstId, Guid wfActivityInstId, string remark, string feedback)
        {
            ObjectiveActivityInstsDB.UpdateRemark(procInstId, wfActivityInstId, remark, feedback);
        }

        /// <summary>
        /// 本节点活动定义的一项设置；没有工作流活动实例时为空串。
        /// </summary>
        private string GetAttribute(string key)
        {
            ActivityInstance instance = WfActivityInstance;
            if (instance == null || string.IsNullOrEmpty(instance.ActivityDefinitionId))
            {
                return "";
            }
            return ActivityAttributes.GetActivityAttributeValue(new Guid(instance.ActivityDefinitionId), key);
        }

        #endregion
    }
}
