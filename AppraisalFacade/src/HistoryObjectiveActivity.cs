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
    public partial class HistoryObjectiveActivity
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
        /// 自定义考核表（ObjectiveAppraisalHistoryCustomForm）的评估活动：ID、ActivityName、AppraiserName、
        /// AppraiserPosition、Comment、ActivityWeight、LocationIndex；没有活动时为一行空值（表单只显示一列成绩）。
        /// </summary>
        public static DataTable GetActivitiesInfo(Guid performerId, Guid periodId)
        {
            return HistoryActivityRecordDB.GetActivitiesInfo(periodId, performerId);
        }

        /// <summary>
        /// 各评估活动保存的表单显示项：FObjectiveActivitieId、FSequence、FKey、FIsShow、FCustomName、LocationIndex；
        /// 没保存的项由表单取默认。
        /// </summary>
        public static DataTable GetHistoryActivitySet(Guid performerId, Guid periodId)
        {
            return HistoryActivityRecordDB.GetActivitySet(periodId, performerId);
        }

        /// <summary>
        /// 各评估活动对各目标的评分：ObjectiveID、ActivityID、LocationIndex、Score、FSummarize、LevelScoreID、
        /// LevelScoreName、FCompetencyLevelId。
        /// </summary>
        public static DataTable GetObjectiveDetail(Guid performerId, Guid periodId)
        {
            return HistoryActivityRecordDB.GetObjectiveDetail(periodId, performerId);
        }

        /// <summary>
        /// 考核记录的评估活动是否由角色方案生成（此后才可录入分数）。
        /// </summary>
        public static bool IsExistRoleScheme(Guid periodId, Guid performerId)
        {
            return HistoryActivityRecordDB.CountRoleActivities(periodId, performerId) > 0;
        }

        /// <summary>
        /// 考核记录所用的角色方案：[0] 方案 ID，[1] 方案名称；没有（或方案已删除）时为空表。
        /// </summary>
        public static ArrayList GetObjectRoleScheme(Guid periodId, Guid performerId)
        {
            ArrayList list = new ArrayList();
            DataTable table = HistoryActivityRecordDB.GetSchemeOfRecord(periodId, performerId);
            if (table.Rows.Count > 0)
            {
                list.Add(DbUtils.GetGuidValue(table.Rows[0]["FID"]));
                list.Add(DbUtils.GetStringValue(table.Rows[0]["FName"]));
            }
            return list;
        }

        /// <summary>
        /// 按角色方案重建考核记录的评估活动：原有活动及其评分删去，方案的每个角色（按顺序）成一项活动，
        /// 评估人权重为角色权重（百分数）/ 100。
        /// </summary>
        public static void UpdateObjectiveActivitiesByScheme(Guid periodId, Guid performerId, Guid schemeId)
        {
            HistoryActivityRecordDB.DeleteActivities(periodId, performerId);
            foreach (DataRow role in HistoryActivityRecordDB.GetRoles(schemeId).Rows)
            {
                HistoryActivityRecordDB.InsertActivity(periodId, performerId, DbUtils.GetInt32Value(role["FNumber"], 0),
                    DbUtils.GetStringValue(role["FName"]), DbUtils.GetDecimalValue(role["FWeight"], 0) / 100,
                    DbUtils.GetGuidValue(role["FID"]));
            }
        }

        /// <summary>
        /// 是否已有另一个同名的角色方案（schemeId 为正在编辑的方案，新方案为空串）。
        /// </summary>
        public static bool IsExistRoleSchemeByName(string schemeId, string name)
        {
            Guid id = string.IsNullOrEmpty(schemeId) ? Guid.Empty : new Guid(schemeId);
            return HistoryActivityRecordDB.ExistName(id, name);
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
    public partial class HistoryObjective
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
