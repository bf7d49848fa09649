using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 历史考核周期（APD_SolutionPeriod）：归档时记下的周期及其考核方案的设置，供查看、修改历史考核记录。
    /// </summary>
    public class HistoryPeriod
    {
        #region 字段

        private DataRow _row;

        #endregion

        #region 构造

        private HistoryPeriod(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 按周期 ID 取历史周期；未归档时为 null。
        /// </summary>
        public static HistoryPeriod GetHistoryPeriod(Guid periodId)
        {
            DataTable table = HistoryPeriodDB.Instance.GetEntityData(periodId.ToString());
            return table.Rows.Count == 0 ? null : new HistoryPeriod(table.Rows[0]);
        }

        /// <summary>
        /// 权限范围（单元编码）内的历史周期（PeriodID、PeriodName、PeriodFrom、PeriodTo、SolutionName …）：
        /// periodType 为考核对象类型，gatherPeriodIds 为汇总周期（首项为空不筛），isShowDropUnitPeriod 含所属单元已删除的周期。
        /// </summary>
        public static DataTable List(string[] rangeCodes, bool isShowDropUnitPeriod, int periodType, string[] gatherPeriodIds)
        {
            return HistoryPeriodDB.List(rangeCodes, isShowDropUnitPeriod, periodType, gatherPeriodIds);
        }

        /// <summary>
        /// 同上；solutionType 由调用页的参数传入，没有页面说明它筛选什么，故不参与筛选。
        /// </summary>
        public static DataTable List(string[] rangeCodes, bool isShowDropUnitPeriod, int periodType, string[] gatherPeriodIds, string solutionType)
        {
            return List(rangeCodes, isShowDropUnitPeriod, periodType, gatherPeriodIds);
        }

        /// <summary>
        /// 权限范围内已归档的周期，isShowExaming 时加上正在考核的周期。
        /// </summary>
        public static DataTable GetExamingList(string[] rangeCodes, bool isShowExaming)
        {
            DataTable table = HistoryPeriodDB.List(rangeCodes, false, -1, null);
            if (isShowExaming)
            {
                table.Merge(HistoryPeriodDB.ListExaming(rangeCodes));
            }
            return table;
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["PeriodID"]); }
        }

        public Guid SolutionId
        {
            get { return DbUtils.GetGuidValue(_row["SolutionID"]); }
        }

        public string SolutionName
        {
            get { return DbUtils.GetStringValue(_row["SolutionName"]); }
        }

        public Guid GatherPeriodId
        {
            get { return DbUtils.GetGuidValue(_row["FGatherPeriodId"]); }
        }

        public DateTime ValidFrom
        {
            get { return DbUtils.GetDateTimeValue(_row["PeriodFrom"], DateTime.MinValue); }
        }

        public DateTime ValidTo
        {
            get { return DbUtils.GetDateTimeValue(_row["PeriodTo"], DateTime.MinValue); }
        }

        /// <summary>
        /// 考核对象类型（ExamTypeEnum 的值）。
        /// </summary>
        public int ExamType
        {
            get { return DbUtils.GetInt32Value(_row["ExamType"], 0); }
        }

        public ObjectiveWeightEnum ObjectiveWeightType
        {
            get { return (ObjectiveWeightEnum)DbUtils.GetInt32Value(_row["ObjectiveWeightType"], 0); }
        }

        public ScoreOverrunEnum ScoreOverrun
        {
            get { return (ScoreOverrunEnum)DbUtils.GetInt32Value(_row["ScoreOverrun"], 0); }
        }

        public bool IsUseEssentiality
        {
            get { return DbUtils.GetBooleanValue(_row["IsUseEssentiality"], false); }
        }

        public TypeAndSendEnum KPICategoryAndSendType
        {
            get { return (TypeAndSendEnum)DbUtils.GetInt32Value(_row["KPICategoryAndSendType"], 0); }
        }

        public LevelScoreTypeEnum LevelScoreType
        {
            get { return (LevelScoreTypeEnum)DbUtils.GetInt32Value(_row["LevelScoreType"], 0); }
        }

        public Guid LevelScoreGroupId
        {
            get { return DbUtils.GetGuidValue(_row["LevelScoreGroupId"]); }
        }

        /// <summary>
        /// 方案的最低分。
        /// </summary>
        public decimal ObjectiveMinScore
        {
            get { return DbUtils.GetDecimalValue(_row["MiniScore"], 0); }
        }

        /// <summary>
        /// 方案的最高分。
        /// </summary>
        public decimal ObjectiveMaxScore
        {
            get { return DbUtils.GetDecimalValue(_row["MaxScore"], 0); }
        }

        /// <summary>
        /// 总分的分制（考核表把加权总分换算到这个分制）。
        /// </summary>
        public decimal Solution_score_max
        {
            get { return DbUtils.GetDecimalValue(_row["SolutionScoreMax"], 0); }
        }

        public int ObjectiveFormMode
        {
            get { return DbUtils.GetInt32Value(_row["ObjectiveFormMode"], 0); }
        }

        public Guid ConfigureItemSchemeID
        {
            get { return DbUtils.GetGuidValue(_row["FConfigureItemSchemeID"]); }
        }

        public string AppraiseGuide
        {
            get { return DbUtils.GetStringValue(_row["AppraiseGuide"]); }
        }

        /// <summary>
        /// 周期归档时所属的方案（取自归档的周期）。
        /// </summary>
        public HistorySolution CurrentHistorySolution
        {
            get { return HistorySolution.GetHistorySolution(SolutionId); }
        }

        #endregion
    }
}
