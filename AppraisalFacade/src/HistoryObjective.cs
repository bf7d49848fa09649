using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 历史考核目标（APD_Objective）：页面的查询。
    /// </summary>
    public partial class HistoryObjective
    {
        /// <summary>
        /// 方案在汇总周期内已归档的周期中有目标的考核对象（PerformerList 的“引用目标”）：examType 为 Performers 时为组织单元
        /// （ID、Name、PerformerName、FullName、UnitName），否则为员工（ID、Name、PerformerName、PositionName、UnitName）。
        /// </summary>
        public static DataTable GetObjectivePerformers(Guid gatherPeriodId, Guid solutionId, ExamTypeEnum examType)
        {
            return ObjectiveListDB.GetHistoryPerformers(gatherPeriodId, solutionId, examType == ExamTypeEnum.Performers);
        }

        /// <summary>
        /// 考核对象在历史周期内的目标（APD_Objective 的行），按编码（ObjectiveAppraisalHistoryCustomForm 的评分表数据）。
        /// </summary>
        public static DataTable GetHistoryObjectsList(Guid performerId, Guid periodId)
        {
            return HistoryObjectiveDB.GetObjectives(performerId, periodId);
        }

        /// <summary>
        /// 考核对象在历史周期内的目标（APD_Objective 的行）及 IsHaveFormula（有计算公式为 1，否则 0），按编码。
        /// </summary>
        public static DataTable GetHistoryObjectiveListAndIsHaveFormula(Guid performerId, Guid periodId)
        {
            DataTable table = HistoryObjectiveDB.GetObjectives(performerId, periodId);
            table.Columns.Add("IsHaveFormula", typeof(int));
            foreach (DataRow row in table.Rows)
            {
                row["IsHaveFormula"] = Kingdee.ERP.HRMS.Data.DbUtils.GetGuidValue(row["FormulaID"]) == Guid.Empty ? 0 : 1;
            }
            return table;
        }

        /// <summary>
        /// 进行中的考核按历史目标显示（ObjectiveAppraisalHistoryForm 的“过程控制”）：考核对象在周期内的目标，
        /// 权重同历史记录为小数（按权重考核时 20% 为 0.2），得分为最后一个评分节点的分数。
        /// </summary>
        internal static ArrayList FromObjectives(Guid performerId, Guid periodId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ObjectiveListDB.GetAsHistory(performerId, periodId).Rows)
            {
                list.Add(new HistoryObjective(row));
            }
            return list;
        }
    }

    public partial class HistoryObjectiveActivity
    {
        /// <summary>
        /// 进行中的考核的评分节点按历史评估活动显示：评估人姓名、职位，评估人权重为小数（节点权重 10 为全部）。
        /// </summary>
        internal static ArrayList FromActivities(Guid performerId, Guid periodId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in ObjectiveListDB.GetActivitiesAsHistory(performerId, periodId).Rows)
            {
                list.Add(new HistoryObjectiveActivity(row));
            }
            return list;
        }
    }
}
