using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 过程管理记录（HM_EM_ProcessManage，列名如过程管理页面的 SQL 所读）：执行人在一个过程管理期间
    /// （StartTime..StopTime）的计划、完成情况、上级意见与评分。评分 Mark 为 -1 时尚未评分；
    /// 删除只置 DeletedFlag = 1。
    /// </summary>
    public class ProcessRecord
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        internal ProcessRecord(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按记录 ID 取未删除的记录；没有时为 null。
        /// </summary>
        internal static ProcessRecord Find(Guid recordId)
        {
            EntityRow entity = EntityRow.Find(ProcessRecordDB.Instance, recordId);
            if (entity == null || DbUtils.GetInt32Value(entity.Row["DeletedFlag"], 0) != 0)
            {
                return null;
            }
            return new ProcessRecord(entity);
        }

        internal static ProcessRecord First(DataTable table)
        {
            return table.Rows.Count == 0 ? null : Find(DbUtils.GetGuidValue(table.Rows[0]["RecordID"]));
        }

        #endregion

        #region 属性

        public Guid RecordID
        {
            get { return DbUtils.GetGuidValue(Row["RecordID"]); }
        }

        public Guid ExecutorID
        {
            get { return DbUtils.GetGuidValue(Row["ExecutorID"]); }
        }

        /// <summary>
        /// 过程管理期间（HM_EM_PlanPeriod.FID）。
        /// </summary>
        public Guid MyPeriodID
        {
            get { return DbUtils.GetGuidValue(Row["MyPeriodID"]); }
        }

        /// <summary>
        /// 开始日期（yyyy-MM-dd）。
        /// </summary>
        public string StartTime
        {
            get { return DateText(Row["StartTime"]); }
        }

        /// <summary>
        /// 结束日期（yyyy-MM-dd）。
        /// </summary>
        public string StopTime
        {
            get { return DateText(Row["StopTime"]); }
        }

        /// <summary>
        /// 过程管理频度（EachDay、EachWeek、EachMonth、EachSeason）。
        /// </summary>
        public string Frequency
        {
            get { return DbUtils.GetStringValue(Row["Frequency"]); }
        }

        /// <summary>
        /// 工作计划（上级下达）。
        /// </summary>
        public string TaskContent
        {
            get { return DbUtils.GetStringValue(Row["TaskContent"]); }
            set { Row["TaskContent"] = value; }
        }

        /// <summary>
        /// 实际完成情况（执行人填写）。
        /// </summary>
        public string Report
        {
            get { return DbUtils.GetStringValue(Row["Report"]); }
            set { Row["Report"] = value; }
        }

        /// <summary>
        /// 上级意见。
        /// </summary>
        public string Remark
        {
            get { return DbUtils.GetStringValue(Row["Remark"]); }
            set { Row["Remark"] = value; }
        }

        /// <summary>
        /// 上级评分；-1 为未评分。
        /// </summary>
        public decimal Mark
        {
            get { return (decimal)DbUtils.GetFloatValue(Row["Mark"], -1); }
            set { Row["Mark"] = (float)value; }
        }

        /// <summary>
        /// 评分分制（满分，如 "100"）。
        /// </summary>
        public string MarkType
        {
            get { return DbUtils.GetStringValue(Row["MarkType"]); }
        }

        /// <summary>
        /// 执行人签名；改动时记下签名日期。
        /// </summary>
        public string FSelfSign
        {
            get { return DbUtils.GetStringValue(Row["FSelfSign"]); }
            set { Sign("FSelfSign", "FSelfSignDate", value); }
        }

        public string FSelfSignDate
        {
            get { return DateText(Row["FSelfSignDate"]); }
        }

        /// <summary>
        /// 上级签名；改动时记下签名日期。
        /// </summary>
        public string FSeniorSign
        {
            get { return DbUtils.GetStringValue(Row["FSeniorSign"]); }
            set { Sign("FSeniorSign", "FSeniorSignDate", value); }
        }

        public string FSeniorSignDate
        {
            get { return DateText(Row["FSeniorSignDate"]); }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 是否已评分（评分后不可删除）。
        /// </summary>
        public bool IsClosed()
        {
            return Mark >= 0;
        }

        /// <summary>
        /// 保存改动；成功时为 true。
        /// </summary>
        public bool Update()
        {
            _entity.Save();
            return true;
        }

        private void Sign(string signColumn, string dateColumn, string value)
        {
            if (DbUtils.GetStringValue(Row[signColumn]) != (value ?? ""))
            {
                Row[signColumn] = value;
                Row[dateColumn] = string.IsNullOrEmpty(value) ? (object)DBNull.Value : DateTime.Today;
            }
        }

        private static string DateText(object value)
        {
            return value == DBNull.Value || value == null ? "" : ((DateTime)value).ToString("yyyy-MM-dd");
        }

        #endregion
    }
}
