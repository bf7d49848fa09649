using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 目标考核活动实例：目标考核流程中的一个评分节点（对应工作流的一个活动实例），
    /// 记着该节点的评分人、总分、点评和对各目标的评分明细（ObjectiveDetailData）。
    /// </summary>
    public partial class ObjectiveActivityInsts
    {
        #region 字段

        /// <summary>
        /// 节点权重以 10 为满（AppraiseProcessFormControl 以 weight / 10 计节点的份额）。
        /// </summary>
        private const decimal FullActivityWeight = 10;

        private DataRow _row;

        #endregion

        #region 构造

        internal ObjectiveActivityInsts(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 为流程实例打开一个评分节点（工作流活动实例 wfActivityInstId，评分人 actorId），状态为进行中。
        /// </summary>
        public static ObjectiveActivityInsts CreateActivityInsts(Guid procInstId, Guid wfActivityInstId, Guid actorId)
        {
            DataTable table = ObjectiveActivityInstsDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            row["ID"] = Guid.NewGuid();
            row["ProcInstID"] = procInstId;
            row["Nodeid"] = wfActivityInstId;
            row["ActorID"] = actorId;
            row["Status"] = (int)ObjectiveActivityType.Running;
            string activityDefId = ObjectiveActivityInstsDB.GetActivityDefinitionId(wfActivityInstId);
            string weight = activityDefId.Length == 0 ? "" : ActivityAttributes.GetActivityAttributeValue(new Guid(activityDefId), "Weight"); // 节点的权重（流程向导所存，以 10 为满）
            row["ActivityWeight"] = weight.Length == 0 ? FullActivityWeight : decimal.Parse(weight, System.Globalization.CultureInfo.InvariantCulture);
            row["LocationIndex"] = ObjectiveActivityInstsDB.GetCount(procInstId) + 1;
            table.Rows.Add(row);
            ObjectiveActivityInstsDB.Instance.Save(table);
            return new ObjectiveActivityInsts(ObjectiveActivityInstsDB.Instance.GetEntityData(row["ID"].ToString()).Rows[0]);
        }

        /// <summary>
        /// 取流程实例中对应工作流活动实例的评分节点；没有时为 null。
        /// </summary>
        public static ObjectiveActivityInsts GetObjectiveActivityInsts(ObjectiveProcInsts procInsts,
            Kingdee.Erp.Base.Workflow.Client.ActivityInstance activityInstance)
        {
            DataTable table = ObjectiveActivityInstsDB.GetByNode(procInsts.Id, new Guid(activityInstance.Id));
            return table.Rows.Count == 0 ? null : new ObjectiveActivityInsts(table.Rows[0]);
        }

        /// <summary>
        /// 按流程实例 ID 和工作流活动实例 ID 取评分节点；没有时为 null。
        /// </summary>
        public static ObjectiveActivityInsts GetObjectiveActivityInsts(Guid procInstId, Guid wfActivityInstId)
        {
            DataTable table = ObjectiveActivityInstsDB.GetByNode(procInstId, wfActivityInstId);
            return table.Rows.Count == 0 ? null : new ObjectiveActivityInsts(table.Rows[0]);
        }

        /// <summary>
        /// 流程实例中处于某状态的最后一个评分节点；没有时为 null。
        /// </summary>
        public static ObjectiveActivityInsts GetObjectiveActivityInsts(Guid procInstId, ObjectiveActivityType status)
        {
            ObjectiveActivityInsts found = null;
            foreach (DataRow row in ObjectiveActivityInstsDB.GetByProcInst(procInstId).Rows)
            {
                if (DbUtils.GetInt32Value(row["Status"], 0) == (int)status)
                {
                    found = new ObjectiveActivityInsts(row);
                }
            }
            return found;
        }

        /// <summary>
        /// 考核表第 index 列（从 0 起，按节点先后）的评分节点；没有时为 null。
        /// </summary>
        public static ObjectiveActivityInsts GetObjectiveActivityInsts(ObjectiveProcInsts procInsts, int index)
        {
            DataTable table = ObjectiveActivityInstsDB.GetByProcInst(procInsts.Id);
            return index < 0 || index >= table.Rows.Count ? null : new ObjectiveActivityInsts(table.Rows[index]);
        }

        /// <summary>
        /// 保存评分节点的结果：总分、点评、反馈；提交（flag 1）后为已提交，打回（flag 0）后为已打回。
        /// </summary>
        public static void UpdateActivityInsts(Guid procInstId, Guid wfActivityInstId, decimal totalPoint,
            string remark, string feedback, int flag, bool isBatch)
        {
            DataTable table = ObjectiveActivityInstsDB.GetByNode(procInstId, wfActivityInstId);
            if (table.Rows.Count == 0)
            {
                throw new ArgumentException("No appraisal activity for workflow activity " + wfActivityInstId, "wfActivityInstId");
            }
            table.TableName = "AP_Objective_Activities";
            DataRow row = table.Rows[0];
            row["Score"] = totalPoint;
            row["Comment"] = remark;
            row["Feedback"] = feedback;
            if (flag == (int)ObjectiveProcInstsType.OK)
            {
                row["Status"] = (int)ObjectiveActivityType.Submitted;
            }
            else if (flag == (int)ObjectiveProcInstsType.BACK)
            {
                row["Status"] = (int)ObjectiveActivityType.Reject;
            }
            row["IsBatch"] = isBatch;
            ObjectiveActivityInstsDB.Instance.Save(table);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["ID"]); }
        }

        /// <summary>
        /// 评分人（员工）的 ID；赋值即保存（提交时记下提交人）。
        /// </summary>
        public Guid ActorId
        {
            get { return DbUtils.GetGuidValue(_row["ActorID"]); }
            set
            {
                _row["ActorID"] = value;
                ObjectiveActivityInstsDB.UpdateField(Id, "ActorID", DbUtils.MakeGuidInParam("ActorID", value));
            }
        }

        /// <summary>
        /// 状态；赋值即保存（打回、重新打开节点时）。
        /// </summary>
        public ObjectiveActivityType Status
        {
            get { return (ObjectiveActivityType)DbUtils.GetInt32Value(_row["Status"], 0); }
            set
            {
                _row["Status"] = (int)value;
                ObjectiveActivityInstsDB.UpdateField(Id, "Status", DbUtils.MakeInt32InParam("Status", (int)value));
            }
        }

        /// <summary>
        /// 节点权重（以 10 为满）。
        /// </summary>
        public decimal ActivityWeight
        {
            get { return DbUtils.GetDecimalValue(_row["ActivityWeight"], FullActivityWeight); }
        }

        /// <summary>
        /// 点评。
        /// </summary>
        public string Comment
        {
            get { return DbUtils.GetStringValue(_row["Comment"]); }
        }

        /// <summary>
        /// 节点在流程中的先后（从 1 起）。
        /// </summary>
        public int LocationIndex
        {
            get { return DbUtils.GetInt32Value(_row["LocationIndex"], 0); }
        }

        /// <summary>
        /// 对各目标的评分明细：ObjectiveID、Point、LevelScore、FormulaID 等。
        /// </summary>
        public DataTable DetailData
        {
            get { return ObjectiveDetailDataDB.GetByActivity(Id); }
        }

        #endregion
    }
}
