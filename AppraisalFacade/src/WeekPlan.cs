using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 周计划（HM_EM_Plan）：执行人一周（周一至周日，以该周的周日 SundayInWeek 标识）的计划。
    /// 执行人填写自定计划与完成情况，直接上级填写下达的计划、意见和评分；一周过后计划即告完成，只可评分。
    /// </summary>
    public partial class WeekPlan
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 执行人在 date 所在那一周的计划；尚未填写时为一份新的计划（Save 时写入）。
        /// </summary>
        public WeekPlan(Guid executorId, DateTime date)
        {
            DateTime sunday = SundayOf(date);
            DataTable table = WeekPlanDB.GetByExecutor(executorId, sunday);
            if (table.Rows.Count > 0)
            {
                _entity = EntityRow.Load(WeekPlanDB.Instance, DbUtils.GetGuidValue(table.Rows[0]["PlanID"]));
            }
            else
            {
                _entity = EntityRow.New(WeekPlanDB.Instance);
                Row["PlanID"] = Guid.NewGuid();
                Row["ExecutorID"] = executorId;
                Row["SundayInWeek"] = sunday;
                Row["Mark"] = 0m;
            }
        }

        #endregion

        #region 属性

        public Guid PlanID
        {
            get { return DbUtils.GetGuidValue(Row["PlanID"]); }
        }

        public Guid ExecutorID
        {
            get { return DbUtils.GetGuidValue(Row["ExecutorID"]); }
        }

        /// <summary>
        /// 该周的周日。
        /// </summary>
        public DateTime SundayInWeek
        {
            get { return DbUtils.GetDateTimeValue(Row["SundayInWeek"], DateTime.MinValue); }
        }

        /// <summary>
        /// 执行人自定的计划。
        /// </summary>
        public string PlanSelfContent
        {
            get { return DbUtils.GetStringValue(Row["PlanSelfContent"]); }
            set { Row["PlanSelfContent"] = value; }
        }

        /// <summary>
        /// 上级下达的计划。
        /// </summary>
        public string PlanContent
        {
            get { return DbUtils.GetStringValue(Row["PlanContent"]); }
            set { Row["PlanContent"] = value; }
        }

        /// <summary>
        /// 执行人填写的完成情况。
        /// </summary>
        public string SelfRemark
        {
            get { return DbUtils.GetStringValue(Row["SelfRemark"]); }
            set { Row["SelfRemark"] = value; }
        }

        /// <summary>
        /// 上级的意见。
        /// </summary>
        public string SuperiorRemark
        {
            get { return DbUtils.GetStringValue(Row["SuperiorRemark"]); }
            set { Row["SuperiorRemark"] = value; }
        }

        /// <summary>
        /// 上级的评分。
        /// </summary>
        public decimal Mark
        {
            get { return DbUtils.GetDecimalValue(Row["Mark"], 0); }
            set { Row["Mark"] = value; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 计划所在的一周是否已过（过后只可评分）。
        /// </summary>
        public bool PlanIsFinished()
        {
            return SundayInWeek < DateTime.Today;
        }

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// date 所在一周（周一至周日）的周日。
        /// </summary>
        internal static DateTime SundayOf(DateTime date)
        {
            DateTime day = date.Date;
            return day.AddDays((7 - (int)day.DayOfWeek) % 7);
        }

        #endregion
    }
}
