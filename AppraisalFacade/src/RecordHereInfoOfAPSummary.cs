using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 保存小结时考核对象当时的组织、岗位、入职日期和直接上级（AP_RecordHereInfoOfAPSummary），
    /// 一份小结（FWorkPlanSummaryId：周期小结、个人绩效总结或基本职责的 ID）一条，之后按它显示。
    /// </summary>
    public class RecordHereInfoOfAPSummary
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
        /// 新的记录（设好 FID 与属性后 Save）。
        /// </summary>
        public RecordHereInfoOfAPSummary()
        {
            _entity = EntityRow.New(RecordHereInfoOfAPSummaryDB.Instance);
        }

        private RecordHereInfoOfAPSummary(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 小结的记录；没有时为 null。
        /// </summary>
        public static RecordHereInfoOfAPSummary GetHereInfo(Guid summaryId)
        {
            Guid id = RecordHereInfoOfAPSummaryDB.GetIdBySummary(summaryId);
            return id == Guid.Empty ? null : new RecordHereInfoOfAPSummary(EntityRow.Load(RecordHereInfoOfAPSummaryDB.Instance, id));
        }

        #endregion

        #region 属性

        public Guid FID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public Guid FWorkPlanSummaryId
        {
            get { return DbUtils.GetGuidValue(Row["FWorkPlanSummaryId"]); }
            set { Row["FWorkPlanSummaryId"] = value; }
        }

        public Guid FSelfOrgUnitId
        {
            get { return DbUtils.GetGuidValue(Row["FSelfOrgUnitId"]); }
            set { Row["FSelfOrgUnitId"] = value; }
        }

        public string FSelfOrgUnitName
        {
            get { return DbUtils.GetStringValue(Row["FSelfOrgUnitName"]); }
            set { Row["FSelfOrgUnitName"] = value == null ? (object)DBNull.Value : value; }
        }

        public Guid FSelfPositionId
        {
            get { return DbUtils.GetGuidValue(Row["FSelfPositionId"]); }
            set { Row["FSelfPositionId"] = value; }
        }

        public string FSelfPositionName
        {
            get { return DbUtils.GetStringValue(Row["FSelfPositionName"]); }
            set { Row["FSelfPositionName"] = value == null ? (object)DBNull.Value : value; }
        }

        public DateTime FSelfEnterDate
        {
            get { return DbUtils.GetDateTimeValue(Row["FSelfEnterDate"], DateTime.MinValue); }
            set { Row["FSelfEnterDate"] = value == DateTime.MinValue ? (object)DBNull.Value : value; }
        }

        /// <summary>
        /// 直接上级（上级岗位上的人）的 ID，逗号分隔。
        /// </summary>
        public string FDirectSuperiorEM_ID
        {
            get { return DbUtils.GetStringValue(Row["FDirectSuperiorEM_ID"]); }
            set { Row["FDirectSuperiorEM_ID"] = value == null ? (object)DBNull.Value : value; }
        }

        public string FDirectSuperiorName
        {
            get { return DbUtils.GetStringValue(Row["FDirectSuperiorName"]); }
            set { Row["FDirectSuperiorName"] = value == null ? (object)DBNull.Value : value; }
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
