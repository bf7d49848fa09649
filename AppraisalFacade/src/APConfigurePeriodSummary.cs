using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 评估表方案的小结构造（AP_ConfigurePeriodSummary）：一个方案每种类别（ConfigInfoType：0 总结，1 查看确认）
    /// 一份 XML（FPeriodSummaryStruct），评估表按它画出绩效总结 / 确认小结。
    /// </summary>
    public class APConfigurePeriodSummary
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
        /// 新的小结构造（设好 ID、SchemeID、Type、PeriodSummaryStruct 后 Save）。
        /// </summary>
        public APConfigurePeriodSummary()
        {
            _entity = EntityRow.New(ConfigurePeriodSummaryDB.Instance);
        }

        private APConfigurePeriodSummary(EntityRow entity)
        {
            _entity = entity;
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public Guid SchemeID
        {
            get { return DbUtils.GetGuidValue(Row["FSchemeID"]); }
            set { Row["FSchemeID"] = value; }
        }

        public ConfigInfoType Type
        {
            get { return (ConfigInfoType)DbUtils.GetInt32Value(Row["FType"], 0); }
            set { Row["FType"] = (int)value; }
        }

        /// <summary>
        /// 小结的 XML 构造。
        /// </summary>
        public string PeriodSummaryStruct
        {
            get { return DbUtils.GetStringValue(Row["FPeriodSummaryStruct"]); }
            set { Row["FPeriodSummaryStruct"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 方案某类别的小结构造；方案尚无此类别时为一份空的新构造（Save 时写入）。
        /// </summary>
        public static APConfigurePeriodSummary GetConfigurePeriodSummary(Guid schemeId, int type)
        {
            DataTable table = ConfigurePeriodSummaryDB.GetByScheme(schemeId, type);
            if (table.Rows.Count > 0)
            {
                return new APConfigurePeriodSummary(EntityRow.Load(ConfigurePeriodSummaryDB.Instance, DbUtils.GetGuidValue(table.Rows[0]["FID"])));
            }
            APConfigurePeriodSummary summary = new APConfigurePeriodSummary();
            summary.ID = Guid.NewGuid();
            summary.SchemeID = schemeId;
            summary.Row["FType"] = type;
            summary.PeriodSummaryStruct = string.Empty;
            return summary;
        }

        public static APConfigurePeriodSummary GetConfigurePeriodSummary(Guid schemeId, ConfigInfoType type)
        {
            return GetConfigurePeriodSummary(schemeId, (int)type);
        }

        /// <summary>
        /// 方案中类别为 type 的小结构造有几份。
        /// </summary>
        public static int GetCountOfSummary(Guid schemeId, int type)
        {
            return ConfigurePeriodSummaryDB.GetByScheme(schemeId, type).Rows.Count;
        }

        /// <summary>
        /// 方案中类别为 type 的小结构造（FID、FSchemeID、FType、FPeriodSummaryStruct）。
        /// </summary>
        public DataTable GetSummaryInfoBySchemeID(Guid schemeId, int type)
        {
            return ConfigurePeriodSummaryDB.GetByScheme(schemeId, type);
        }

        #endregion
    }
}
