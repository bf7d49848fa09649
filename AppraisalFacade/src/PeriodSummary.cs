using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核对象在考核周期内填写的小结（AP_PeriodSummary）：按评估表方案的小结构造（APConfigurePeriodSummary）
    /// 填好的 XML，每人每周期每种类别（ConfigInfoType：0 绩效总结，1 面谈确认）一份。
    /// </summary>
    public class PeriodSummary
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
        /// 新的小结（设好 ID 与属性后 Save）。
        /// </summary>
        public PeriodSummary()
        {
            _entity = EntityRow.New(PeriodSummaryDB.Instance);
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public PeriodSummary(Guid id)
        {
            _entity = EntityRow.Load(PeriodSummaryDB.Instance, id);
        }

        private PeriodSummary(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 考核对象在周期内某类别的小结；没有时为 null。
        /// </summary>
        public static PeriodSummary GetPeriodSummary(Guid performerId, Guid periodId, int type)
        {
            Guid id = PeriodSummaryDB.GetId(performerId, periodId, type);
            return id == Guid.Empty ? null : new PeriodSummary(EntityRow.Load(PeriodSummaryDB.Instance, id));
        }

        public static PeriodSummary GetPeriodSummary(Guid performerId, Guid periodId, ConfigInfoType type)
        {
            return GetPeriodSummary(performerId, periodId, (int)type);
        }

        /// <summary>
        /// 删除小结。
        /// </summary>
        public void Delete()
        {
            PeriodSummaryDB.Instance.Delete(ID.ToString());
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

        public Guid PeriodID
        {
            get { return DbUtils.GetGuidValue(Row["FPeriodID"]); }
            set { Row["FPeriodID"] = value; }
        }

        public ConfigInfoType Type
        {
            get { return (ConfigInfoType)DbUtils.GetInt32Value(Row["FType"], 0); }
            set { Row["FType"] = (int)value; }
        }

        /// <summary>
        /// 填好的小结 XML。
        /// </summary>
        public string Summary
        {
            get { return DbUtils.GetStringValue(Row["FSummary"]); }
            set { Row["FSummary"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 删除周期内某类别的全部小结（周期换了评估表方案时，PeriodModify）。
        /// </summary>
        public static void DeleteSummaryByPeriodId(Guid periodId, int type)
        {
            PeriodSummaryDB.DeleteByPeriod(periodId, type);
        }

        #endregion
    }
}
