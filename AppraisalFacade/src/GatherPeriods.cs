using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 汇总周期（如“2026 年上半年”）：有开始、结束日期和时间跨度；考核周期按它归并。
    /// </summary>
    public partial class GatherPeriods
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
        /// 新的汇总周期（设好 FID 等属性后 Save）；也用来取列表。
        /// </summary>
        public GatherPeriods()
        {
            _entity = EntityRow.New(GatherPeriodsDB.Instance);
        }

        /// <summary>
        /// 取已有的汇总周期；不存在时抛出异常。
        /// </summary>
        public GatherPeriods(Guid id)
        {
            _entity = EntityRow.Load(GatherPeriodsDB.Instance, id);
        }

        #endregion

        #region 属性

        public Guid FID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public string FName
        {
            get { return DbUtils.GetStringValue(Row["FName"]); }
            set { Row["FName"] = value; }
        }

        public string FCode
        {
            get { return DbUtils.GetStringValue(Row["FCode"]); }
            set { Row["FCode"] = value; }
        }

        public string FDescription
        {
            get { return DbUtils.GetStringValue(Row["FDescription"]); }
            set { Row["FDescription"] = value; }
        }

        public DateTime FStartDate
        {
            get { return DbUtils.GetDateTimeValue(Row["FStartDate"], DateTime.MinValue); }
            set { Row["FStartDate"] = value; }
        }

        public DateTime FEndDate
        {
            get { return DbUtils.GetDateTimeValue(Row["FEndDate"], DateTime.MinValue); }
            set { Row["FEndDate"] = value; }
        }

        /// <summary>
        /// 时间跨度（AP_GatherPeriodTimeSpan.FID）。
        /// </summary>
        public Guid FTimeSpan
        {
            get { return DbUtils.GetGuidValue(Row["FTimeSpan"]); }
            set { Row["FTimeSpan"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        public void Delete()
        {
            GatherPeriodsDB.Instance.Delete(FID.ToString());
        }

        /// <summary>
        /// 全部汇总周期，带时间跨度名称 GatherPeriodTimeSpanName（_CHT、_EN）。
        /// </summary>
        public DataTable GetAllPeriods()
        {
            return GatherPeriodsDB.GetAll();
        }

        /// <summary>
        /// 按选择页的一项条件（字段 field、比较 operate、值 key）查汇总周期，列同 GetAllPeriods。
        /// </summary>
        public DataTable GetPeriodsWithPosition(string field, string operate, string key)
        {
            return GatherPeriodsDB.Search(field, operate, key);
        }

        /// <summary>
        /// 可选的时间跨度：FID、FName、FName_CHT、FName_EN。
        /// </summary>
        public static DataTable GetAllTimeSpan()
        {
            return GatherPeriodsDB.GetAllTimeSpan();
        }

        /// <summary>
        /// 是否已有开始、结束日期都相同的汇总周期（新增时）。
        /// </summary>
        public static bool IsExistSameStartEndDate(DateTime startDate, DateTime endDate)
        {
            return GatherPeriodsDB.ExistSameDates(startDate, endDate, Guid.Empty);
        }

        /// <summary>
        /// 是否已有另一个开始、结束日期都相同的汇总周期（修改 id 时）。
        /// </summary>
        public static bool IsExistSameStartEndDate(DateTime startDate, DateTime endDate, Guid id)
        {
            return GatherPeriodsDB.ExistSameDates(startDate, endDate, id);
        }

        /// <summary>
        /// 汇总周期中的方案（GatherPeriodSolutions 的列表，键 ItemID）：PeriodID、PeriodName、ValidFrom、ValidTo、
        /// SolutionID、SolutionName、UnitName 和 Category（1 考核方案的周期，2 流程考核方案，3 汇总方案）。
        /// </summary>
        public DataTable GetPeriodSolutions(string gatherPeriodId)
        {
            return PeriodDB.GetSolutionsInGatherPeriod(new Guid(gatherPeriodId));
        }

        /// <summary>
        /// 汇总周期是否已被考核周期引用（引用后不能删除，只能改编码）。
        /// </summary>
        public static bool GatherPeriodIsReference(string id)
        {
            return GatherPeriodsDB.IsReferenced(new Guid(id));
        }

        #endregion
    }
}
