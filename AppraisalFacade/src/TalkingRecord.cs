using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 绩效面谈记录（AP_TalkingRecord）：考核对象在一个汇总周期中的一份，记不足、改进措施、所需帮助、备注和双方的签字；
    /// 未签的日期为 DateTime.MinValue（存为空）。
    /// </summary>
    public class TalkingRecord
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        public TalkingRecord()
        {
            _entity = EntityRow.New(TalkingRecordDB.Instance);
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public TalkingRecord(Guid id)
        {
            _entity = EntityRow.Load(TalkingRecordDB.Instance, id);
        }

        /// <summary>
        /// 考核对象在汇总周期中的面谈记录；没有时为 null。
        /// </summary>
        public static TalkingRecord GetTalkingRecord(Guid performerId, Guid gatherPeriodId)
        {
            Guid id = TalkingRecordDB.Find(performerId, gatherPeriodId);
            return id == Guid.Empty ? null : new TalkingRecord(id);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public Guid PerformerID
        {
            get { return DbUtils.GetGuidValue(Row["FPerformerID"]); }
            set { Row["FPerformerID"] = value; }
        }

        public Guid GatherPeriodId
        {
            get { return DbUtils.GetGuidValue(Row["FGatherPeriodID"]); }
            set { Row["FGatherPeriodID"] = value; }
        }

        public string Shortcoming
        {
            get { return DbUtils.GetStringValue(Row["FShortcoming"]); }
            set { Row["FShortcoming"] = value; }
        }

        public string Measure
        {
            get { return DbUtils.GetStringValue(Row["FMeasure"]); }
            set { Row["FMeasure"] = value; }
        }

        public string Support
        {
            get { return DbUtils.GetStringValue(Row["FSupport"]); }
            set { Row["FSupport"] = value; }
        }

        public string Remark
        {
            get { return DbUtils.GetStringValue(Row["FRemark"]); }
            set { Row["FRemark"] = value; }
        }

        public string SelfSign
        {
            get { return DbUtils.GetStringValue(Row["FSelfSign"]); }
            set { Row["FSelfSign"] = value; }
        }

        public DateTime SelfSignDate
        {
            get { return GetDate(Row["FSelfSignDate"]); }
            set { Row["FSelfSignDate"] = SetDate(value); }
        }

        public string SeniorSign
        {
            get { return DbUtils.GetStringValue(Row["FSeniorSign"]); }
            set { Row["FSeniorSign"] = value; }
        }

        public DateTime SeniorSignDate
        {
            get { return GetDate(Row["FSeniorSignDate"]); }
            set { Row["FSeniorSignDate"] = SetDate(value); }
        }

        public Guid Modifier
        {
            get { return DbUtils.GetGuidValue(Row["FModifier"]); }
            set { Row["FModifier"] = value; }
        }

        public DateTime ModifiedTime
        {
            get { return GetDate(Row["FModifiedTime"]); }
            set { Row["FModifiedTime"] = SetDate(value); }
        }

        private static DateTime GetDate(object value)
        {
            return value == null || value is DBNull ? DateTime.MinValue : Convert.ToDateTime(value);
        }

        private static object SetDate(DateTime value)
        {
            return value == DateTime.MinValue ? (object)DBNull.Value : value;
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        #endregion
    }
}
