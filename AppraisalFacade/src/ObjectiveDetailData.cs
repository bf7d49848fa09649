using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 评分节点对每个目标的评分明细（分数 Point；等级考核时的等级分 LevelScore 与节点配置）。
    /// </summary>
    public class ObjectiveDetailData
    {
        /// <summary>
        /// 打开评分节点时为目标建一条空明细。
        /// </summary>
        public static void CreateObjectiveDetailData(Guid activityInstId, Guid objectiveId)
        {
            Create(activityInstId, objectiveId, DBNull.Value);
        }

        /// <summary>
        /// 打开评分节点时为有计算公式的目标建明细，分数为公式的结果。
        /// </summary>
        public static void CreateObjectiveDetailData(Guid activityInstId, Guid objectiveId, decimal point)
        {
            Create(activityInstId, objectiveId, point);
        }

        /// <summary>
        /// 只记下评分节点对目标的说明（没有明细时新建，分数不动）。
        /// </summary>
        public static void UpdateObjectiveDetailData(Guid activityInstId, Guid objectiveId, string remark)
        {
            DataTable table = ObjectiveDetailDataDB.GetDetail(activityInstId, objectiveId);
            if (table.Rows.Count == 0)
            {
                Create(activityInstId, objectiveId, DBNull.Value);
                table = ObjectiveDetailDataDB.GetDetail(activityInstId, objectiveId);
            }
            table.TableName = "AP_Objective_DetailData";
            table.Rows[0]["Remark"] = remark;
            ObjectiveDetailDataDB.Instance.Save(table);
        }

        /// <summary>
        /// 记下评分节点对目标的分数和说明（没有明细时新建）。
        /// </summary>
        public static void UpdateObjectiveDetailData(Guid activityInstId, Guid objectiveId, string remark, decimal score)
        {
            UpdateObjectiveDetailData(activityInstId, objectiveId, remark, score, Guid.Empty, Guid.Empty);
        }

        /// <summary>
        /// 按等级（nodeConfigId：考核流程服务所传的所选等级的 ID，记在 LevelScoreID）或按指标类别（kpiCategoryId，分组下达时）
        /// 记下评分：分数同时作为等级分。
        /// </summary>
        public static void UpdateObjectiveDetailData(Guid activityInstId, Guid objectiveId, string remark, decimal score,
            Guid nodeConfigId, Guid kpiCategoryId)
        {
            DataTable table = ObjectiveDetailDataDB.GetDetail(activityInstId, objectiveId);
            table.TableName = "AP_Objective_DetailData";
            if (table.Rows.Count == 0)
            {
                Create(activityInstId, objectiveId, DBNull.Value);
                table = ObjectiveDetailDataDB.GetDetail(activityInstId, objectiveId);
                table.TableName = "AP_Objective_DetailData";
            }
            DataRow row = table.Rows[0];
            row["Remark"] = remark;
            row["Point"] = score;
            if (nodeConfigId != Guid.Empty || kpiCategoryId != Guid.Empty)
            {
                row["LevelScore"] = score;
                row["LevelScoreID"] = nodeConfigId == Guid.Empty ? (object)DBNull.Value : nodeConfigId;
                row["KPICategoryID"] = kpiCategoryId;
            }
            ObjectiveDetailDataDB.Instance.Save(table);
        }

        /// <summary>
        /// 评分节点对各目标的评分，列同历史评分（ObjectiveAppraisalHistoryForm 的过程控制）：ObjectiveID、Score、LevelScoreFValue、
        /// FCompetencyLevelId、Remark。
        /// </summary>
        public static DataTable GetObjectiveDetail(Guid activityInstId)
        {
            return ObjectiveListDB.GetDetailAsHistory(activityInstId);
        }

        /// <summary>
        /// 批量评分的评分明细（BatchAppraiseIFrame）：这些考核对象的流程实例（empdt 的 Procinstid 列）中各节点对目标的评分：
        /// ProcInstID、ActivityInstID、ObjectiveID、Point、LevelScoreID、LevelScoreName。
        /// </summary>
        public static DataTable GetDetailDataByEmps(DataTable employees)
        {
            return ObjectiveListDB.GetDetailsOfProcInsts(Objective.GuidsOf(employees, "Procinstid"));
        }

        private static void Create(Guid activityInstId, Guid objectiveId, object point)
        {
            Objective objective = Objective.GetObjective(objectiveId);
            DataTable table = ObjectiveDetailDataDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            row["ID"] = Guid.NewGuid();
            row["ActivityInstID"] = activityInstId;
            row["ObjectiveID"] = objectiveId;
            row["Point"] = point;
            if (objective != null && objective.FormulaID != Guid.Empty)
            {
                row["FormulaID"] = objective.FormulaID;
            }
            table.Rows.Add(row);
            ObjectiveDetailDataDB.Instance.Save(table);
        }
    }
}
