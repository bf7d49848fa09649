using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 目标考核流程实例：一个考核对象在一个考核周期内的目标考核（周期启动时建立），
    /// 其下各评分节点为 ObjectiveActivityInsts。
    /// </summary>
    public class ObjectiveProcInsts
    {
        #region 字段

        private DataRow _row;

        #endregion

        #region 构造

        private ObjectiveProcInsts(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 按流程实例 ID 取；不存在时为 null。
        /// </summary>
        public static ObjectiveProcInsts GetObjectiveProcInsts(Guid id)
        {
            DataTable table = ObjectiveProcInstsDB.Instance.GetEntityData(id.ToString());
            return table.Rows.Count == 0 ? null : new ObjectiveProcInsts(table.Rows[0]);
        }

        /// <summary>
        /// 按考核对象和周期取；不存在时为 null。
        /// </summary>
        public static ObjectiveProcInsts GetObjectiveProcInsts(Guid performerId, Guid periodId)
        {
            DataTable table = ObjectiveProcInstsDB.GetByPerformer(performerId, periodId);
            return table.Rows.Count == 0 ? null : new ObjectiveProcInsts(table.Rows[0]);
        }

        /// <summary>
        /// 周期中的目标考核流程实例（ObjectiveProcInsts 的 ArrayList）。
        /// </summary>
        public static ArrayList GetObjectiveProcInstsList(Guid periodId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ObjectiveProcInstsDB.GetByPeriod(periodId).Rows)
            {
                list.Add(new ObjectiveProcInsts(row));
            }
            return list;
        }

        /// <summary>
        /// 查看指标明细（ReadKPICategoryDetail）：指标及其各级下级指标（AP_KPI 各列，含自定义字段，
        /// 连同类别名 CategoryName），每项后面跟着它的下级、同级按编码。
        /// </summary>
        public static DataTable GetKPIUserField(string kpiId)
        {
            DataTable table = KPIDB.GetWithCategory(new Guid(kpiId));
            if (table.Rows.Count > 0)
            {
                AddChildKPIs(table, DbUtils.GetGuidValue(table.Rows[0]["ID"]));
            }
            return table;
        }

        private static void AddChildKPIs(DataTable table, Guid parentId)
        {
            foreach (DataRow child in KPIDB.GetChildren(parentId).Rows)
            {
                table.ImportRow(child);
                AddChildKPIs(table, DbUtils.GetGuidValue(child["ID"]));
            }
        }

        /// <summary>
        /// 批量评估（BatchAppraiseIFrame）：员工 empId 在节点（活动定义 definedId）上、一条批量评估消息 msgId 下
        /// 要评估的考核对象（考核方式 examType：0 员工，1 组织单元；限于评价分组 periodGroupId）：ID、Name、FullName、
        /// FActivityInstID、Procinstid、AssignmentId、WfProcInstID、SolutionID、AppraiseLevel、AppraiseLevelID、
        /// Totalpoint、Comment、positionid、positionname、unitname。
        /// </summary>
        public static DataTable GetBatchEmployeeListOfAppraiser(Guid definedId, Guid empId, Guid periodId, Guid msgId,
            int examType, Guid periodGroupId)
        {
            return ObjectiveActivityInstsActorDB.GetBatchPerformers(definedId, empId, periodId, msgId, examType, periodGroupId);
        }

        /// <summary>
        /// 考核对象在方案中的流程管理信息：WfProcInstId（工作流流程实例）与 FProcessDefId（流程定义），最近的周期在前。
        /// </summary>
        public static DataTable GetProcessInfo(Guid solutionId, Guid performerId)
        {
            return ObjectiveProcInstsDB.GetProcessInfo(solutionId, performerId);
        }

        /// <summary>
        /// 设流程实例的状态。
        /// </summary>
        public static void SetStatus(ObjectiveProcInstsType status, Guid procInstId)
        {
            ObjectiveProcInstsDB.UpdateField(procInstId, "Status", DbUtils.MakeInt32InParam("Status", (int)status));
        }

        /// <summary>
        /// 删除流程实例的活动实例和目标明细（重启目标流程时；流程实例本身留下，重启后接上新的工作流实例）。
        /// </summary>
        public static void DropObjectiveProcInsts(Guid id)
        {
            ObjectiveProcInstsDB.Drop(id);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["ID"]); }
        }

        /// <summary>
        /// 考核对象的 ID。
        /// </summary>
        /// <summary>
        /// 考核对象（员工）；不存在时为 null。
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee Performer
        {
            get { return Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(PerformerId); }
        }

        public Guid PerformerId
        {
            get { return DbUtils.GetGuidValue(_row["EmpID"]); }
        }

        public Period Period
        {
            get { return Period.GetPeriod(DbUtils.GetGuidValue(_row["PeriodID"])); }
        }

        public ExamTypeEnum ExamineType
        {
            get { return (ExamTypeEnum)DbUtils.GetInt32Value(_row["ExamType"], 0); }
        }

        /// <summary>
        /// 工作流的流程实例 ID。
        /// </summary>
        public Guid WfProcInstID
        {
            get { return DbUtils.GetGuidValue(_row["WfProcInstID"]); }
        }

        /// <summary>
        /// 状态；赋值即保存。
        /// </summary>
        public ObjectiveProcInstsType Status
        {
            get { return (ObjectiveProcInstsType)DbUtils.GetInt32Value(_row["Status"], 0); }
            set
            {
                _row["Status"] = (int)value;
                ObjectiveProcInstsDB.UpdateField(Id, "Status", DbUtils.MakeInt32InParam("Status", (int)value));
            }
        }

        /// <summary>
        /// 目标考核得分；赋值即保存，并写入考核结果汇总的目标得分、重算总分。
        /// </summary>
        public decimal Score
        {
            get { return DbUtils.GetDecimalValue(_row["Score"], 0); }
            set
            {
                _row["Score"] = value;
                ObjectiveProcInstsDB.UpdateField(Id, "Score", DbUtils.MakeDecimalInParam("Score", value));
                AppraiseGatherDB.UpdateObjectiveScore(DbUtils.GetGuidValue(_row["PeriodID"]), PerformerId, value);
            }
        }

        /// <summary>
        /// 保存评估时选的绩效等级到考核结果汇总：levelInfo 为“等级名$等级 ID”（ID 可空，推断同表单等级块的首项）。
        /// </summary>
        public void SaveAppraiseLevel(string levelInfo, Guid modifierId)
        {
            string[] level = levelInfo.Split('$');
            string gatherId = AppraiseGather.GetGatherId(PerformerId, DbUtils.GetGuidValue(_row["PeriodID"]));
            if (gatherId != string.Empty)
            {
                AppraiseGather.SaveAppraiseLevel(gatherId, level[0], level.Length > 1 && level[1] != string.Empty ? level[1] : null, '#', modifierId);
            }
        }

        /// <summary>
        /// 考核对象在本周期的目标（Objective 的 ArrayList）。
        /// </summary>
        public ArrayList ObjectiveCollection
        {
            get { return Objective.GetObjectiveList(PerformerId, DbUtils.GetGuidValue(_row["PeriodID"])); }
        }

        /// <summary>
        /// 本流程实例的评分节点（ObjectiveActivityInsts 的 ArrayList，按先后）。
        /// </summary>
        public ArrayList ObjectiveActivityInstsCollection
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (DataRow row in ObjectiveActivityInstsDB.GetByProcInst(Id).Rows)
                {
                    list.Add(new ObjectiveActivityInsts(row));
                }
                return list;
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 自定义考核表（ObjectiveAppraisalCustomForm）的目标行：Objective.GetObjectiveListForCustom 的各列，
        /// 另以表单字段名（与 ObjectiveAppraisalCustomFormPreview 的空表相同）给出 ObjectiveCode、ObjectiveContent、
        /// ObjectiveComment、ObjectiveFinishDate、ObjectiveWeight、ObjectiveAppraiser、ProcessSummary、ProcessAppraise、ProcessGrade。
        /// </summary>
        public DataTable GetObjective()
        {
            DataTable table = Objective.GetObjectiveListForCustom(PerformerId, DbUtils.GetGuidValue(_row["PeriodID"]));
            string[,] fields = {
                { "ObjectiveCode", "Code" }, { "ObjectiveContent", "Content" }, { "ObjectiveComment", "Comment" },
                { "ObjectiveFinishDate", "ValidTo" }, { "ObjectiveWeight", "Weight" }, { "ObjectiveAppraiser", "Appraiser" },
                { "ProcessSummary", "FProcessSummary" }, { "ProcessAppraise", "FProcessAppraise" }, { "ProcessGrade", "FProcessGrade" } };
            for (int i = 0; i < fields.GetLength(0); i++)
            {
                if (!table.Columns.Contains(fields[i, 0]) && table.Columns.Contains(fields[i, 1]))
                {
                    table.Columns.Add(fields[i, 0], table.Columns[fields[i, 1]].DataType);
                    foreach (DataRow row in table.Rows)
                    {
                        row[fields[i, 0]] = row[fields[i, 1]];
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// 记下工作流的流程实例 ID。
        /// </summary>
        public void SetProcInstsId(Guid wfProcInstId)
        {
            _row["WfProcInstID"] = wfProcInstId;
            ObjectiveProcInstsDB.UpdateField(Id, "WfProcInstID", DbUtils.MakeGuidInParam("WfProcInstID", wfProcInstId));
        }

        /// <summary>
        /// 目标考核总分：各评分节点的目标得分之和乘节点权重 / 10 的合计（节点权重以 10 为满）。
        /// 节点的目标得分为各目标的分数（等级考核且无公式时为等级分）之和；按权重考核时每项乘目标权重 / 100。
        /// 打回的节点不计。
        /// </summary>
        public static decimal CalculateTotalScore(ObjectiveProcInsts procInsts)
        {
            Solution solution = procInsts.Period.Solution;
            ArrayList objectives = procInsts.ObjectiveCollection;
            decimal total = 0;
            foreach (ObjectiveActivityInsts activity in procInsts.ObjectiveActivityInstsCollection)
            {
                if (activity.Status == ObjectiveActivityType.Reject)
                {
                    continue;
                }
                total += ComputeActivityScore(activity.DetailData, objectives, solution.ObjectiveWeightType, solution.LevelScoreType)
                    * activity.ActivityWeight / 10;
            }
            return Math.Round(total, 2);
        }

        /// <summary>
        /// 一个评分节点的目标得分（明细中没有的目标不计）。
        /// </summary>
        internal static decimal ComputeActivityScore(DataTable detail, ArrayList objectives,
            ObjectiveWeightEnum weightType, LevelScoreTypeEnum levelScoreType)
        {
            decimal sum = 0;
            if (detail == null)
            {
                return sum;
            }
            foreach (Objective objective in objectives)
            {
                DataRow[] rows = detail.Select("ObjectiveID='" + objective.Id.ToString() + "'");
                if (rows.Length == 0)
                {
                    continue;
                }
                DataRow row = rows[0];
                object value = row["Point"];
                if (levelScoreType == LevelScoreTypeEnum.LevelScore && row["FormulaID"] == DBNull.Value)
                {
                    value = row["LevelScore"];
                }
                if (value == DBNull.Value)
                {
                    continue;
                }
                decimal point = Convert.ToDecimal(value);
                if (weightType == ObjectiveWeightEnum.Weight)
                {
                    point = point * objective.Weight / 100;
                }
                sum += point;
            }
            return sum;
        }

        #endregion
    }
}
