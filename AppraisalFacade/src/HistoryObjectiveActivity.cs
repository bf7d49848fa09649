using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 历史考核记录中的一项评估活动：评估人、评估人权重、点评及其对各目标的评分
    /// （ObjectiveAppraisalHistoryForm / Modify；ClientGetData 按“分数 × 评估人权重 × 目标权重”汇总目标得分）。
    /// </summary>
    public class HistoryObjectiveActivity
    {
        #region 字段

        private DataRow _row;

        #endregion

        #region 构造

        private HistoryObjectiveActivity(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 考核对象在历史周期内的评估活动（HistoryObjectiveActivity 的 ArrayList，按顺序）。
        /// </summary>
        public static ArrayList GetHistoryObjectiveActivityList(Guid performerId, Guid periodId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in HistoryObjectiveActivityDB.GetActivities(performerId, periodId).Rows)
            {
                list.Add(new HistoryObjectiveActivity(row));
            }
            return list;
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["ID"]); }
        }

        public string ActivityName
        {
            get { return DbUtils.GetStringValue(_row["ActivityName"]); }
        }

        public string AppraiserName
        {
            get { return DbUtils.GetStringValue(_row["AppraiserName"]); }
        }

        public string AppraiserPosition
        {
            get { return DbUtils.GetStringValue(_row["AppraiserPosition"]); }
        }

        /// <summary>
        /// 评估人权重（小数，各活动合计为 1）。
        /// </summary>
        public decimal AppraiserWeight
        {
            get { return DbUtils.GetDecimalValue(_row["AppraiserWeight"], 0); }
        }

        /// <summary>
        /// 点评；赋值即保存。
        /// </summary>
        public string Comment
        {
            get { return DbUtils.GetStringValue(_row["Comment"]); }
            set
            {
                _row["Comment"] = value;
                DbUtils.RunCommand("UPDATE APD_ObjectiveActivities SET Comment = ? WHERE ID = ?",
                    DbUtils.MakeNVarCharInParam("Comment", value, 2000),
                    DbUtils.MakeGuidInParam("ID", Id));
            }
        }

        /// <summary>
        /// 对各目标的评分：ObjectiveID、Point、LevelScoreID、FCompetencyLevelId。
        /// </summary>
        public DataTable DetailData
        {
            get { return HistoryObjectiveActivityDB.GetDetail(Id); }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 记下活动对目标的分数。
        /// </summary>
        public static void UpdateObjectiveActivityScore(Guid activityId, Guid objectiveId, decimal score)
        {
            HistoryObjectiveActivityDB.SetDetail(activityId, objectiveId,
                DbUtils.MakeDecimalInParam("Point", score), DbUtils.MakeGuidInParam("LevelScoreID"));
        }

        /// <summary>
        /// 记下活动对目标评的等级（分数不记）。
        /// </summary>
        public static void UpdateObjectiveActivityLevelScore(Guid activityId, Guid objectiveId, Guid levelScoreId)
        {
            HistoryObjectiveActivityDB.SetDetail(activityId, objectiveId,
                DbUtils.MakeDecimalInParam("Point"), DbUtils.MakeGuidInParam("LevelScoreID", levelScoreId));
        }

        /// <summary>
        /// 考核对象在历史周期内目标的权重合计。
        /// </summary>
        public static decimal GetTotailWeight(Guid performerId, Guid periodId)
        {
            return HistoryObjectiveDB.GetTotalWeight(performerId, periodId);
        }

        #endregion
    }

    /// <summary>
    /// 历史考核记录中的一项目标：权重与得分。
    /// </summary>
    public class HistoryObjective
    {
        private DataRow _row;

        private HistoryObjective(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 考核对象在历史周期内的目标（HistoryObjective 的 ArrayList，按编码）。
        /// </summary>
        public static ArrayList GetHistoryObjectiveList(Guid performerId, Guid periodId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in HistoryObjectiveDB.GetObjectives(performerId, periodId).Rows)
            {
                list.Add(new HistoryObjective(row));
            }
            return list;
        }

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["ID"]); }
        }

        public decimal Weight
        {
            get { return DbUtils.GetDecimalValue(_row["Weight"], 0); }
        }

        /// <summary>
        /// 目标得分；赋值即保存。
        /// </summary>
        public decimal Point
        {
            get { return DbUtils.GetDecimalValue(_row["Point"], 0); }
            set
            {
                _row["Point"] = value;
                DbUtils.RunCommand("UPDATE APD_Objective SET Point = ? WHERE ID = ?",
                    DbUtils.MakeDecimalInParam("Point", value),
                    DbUtils.MakeGuidInParam("ID", Id));
            }
        }
    }
}
