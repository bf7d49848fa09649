using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 上级总结考核对象的目标时考核对象当时的组织、岗位、入职日期和直接上级（AP_RecordHereInfoOfObjSummarize），
    /// 每个汇总周期、方案和考核对象一条。
    /// </summary>
    public class RecordHereInfoOfObjSummarize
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
        public RecordHereInfoOfObjSummarize()
        {
            _entity = EntityRow.New(RecordHereInfoOfObjSummarizeDB.Instance);
        }

        private RecordHereInfoOfObjSummarize(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 汇总周期、方案中考核对象的记录；没有时为 null。
        /// </summary>
        public static RecordHereInfoOfObjSummarize GetHereInfo(Guid gatherPeriodId, Guid solutionId, Guid performerId)
        {
            Guid id = RecordHereInfoOfObjSummarizeDB.GetId(gatherPeriodId, solutionId, performerId);
            return id == Guid.Empty ? null : new RecordHereInfoOfObjSummarize(EntityRow.Load(RecordHereInfoOfObjSummarizeDB.Instance, id));
        }

        /// <summary>
        /// 是否已有各列 columns 等于 values 的记录（列为 FGatherPeriodId、FSolutionId、FPerformerId）。
        /// </summary>
        public static bool Exist(string[] columns, string[] values)
        {
            object[] keys = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                keys[i] = new Guid(values[i]);
            }
            return RecordHereInfoOfObjSummarizeDB.Instance.Exist(columns, keys);
        }

        #endregion

        #region 属性

        public Guid FID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public Guid FGatherPeriodId
        {
            get { return DbUtils.GetGuidValue(Row["FGatherPeriodId"]); }
            set { Row["FGatherPeriodId"] = value; }
        }

        public Guid FSolutionId
        {
            get { return DbUtils.GetGuidValue(Row["FSolutionId"]); }
            set { Row["FSolutionId"] = value; }
        }

        public Guid FPerformerId
        {
            get { return DbUtils.GetGuidValue(Row["FPerformerId"]); }
            set { Row["FPerformerId"] = value; }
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
