using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 结果排序方案（AP_SortSolution）：某组织单元（FUnitID）在某汇总周期（FPeriodID）内按 FOrderBy 排列考核结果，
    /// FSortType 为排序方式，ExamType 为考核对象类型。
    /// </summary>
    public class SortSolution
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
        /// 新的排序方案（设好 FID 与属性后 Save）。
        /// </summary>
        public SortSolution()
        {
            _entity = EntityRow.New(SortSolutionDB.Instance);
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public SortSolution(Guid id)
        {
            _entity = EntityRow.Load(SortSolutionDB.Instance, id);
        }

        #endregion

        #region 属性

        public Guid FID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public string Code
        {
            get { return DbUtils.GetStringValue(Row["Code"]); }
            set { Row["Code"] = value; }
        }

        public int ExamType
        {
            get { return DbUtils.GetInt32Value(Row["ExamType"], 0); }
            set { Row["ExamType"] = value; }
        }

        public string FOrderBy
        {
            get { return DbUtils.GetStringValue(Row["FOrderBy"]); }
            set { Row["FOrderBy"] = value; }
        }

        public string FSortName
        {
            get { return DbUtils.GetStringValue(Row["FSortName"]); }
            set { Row["FSortName"] = value; }
        }

        public int FSortType
        {
            get { return DbUtils.GetInt32Value(Row["FSortType"], 0); }
            set { Row["FSortType"] = value; }
        }

        public Guid FUnitID
        {
            get { return DbUtils.GetGuidValue(Row["FUnitID"]); }
            set { Row["FUnitID"] = value == Guid.Empty ? (object)DBNull.Value : value; }
        }

        /// <summary>
        /// 汇总周期（AP_GatherPeriods）。
        /// </summary>
        public Guid FPeriodID
        {
            get { return DbUtils.GetGuidValue(Row["FPeriodID"]); }
            set { Row["FPeriodID"] = value == Guid.Empty ? (object)DBNull.Value : value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        public void Delete()
        {
            SortSolutionDB.Instance.Delete(FID.ToString());
        }

        /// <summary>
        /// 某考核对象类型的全部排序方案（FID、FSortName、FSortType、FOrderBy、ExamType、FUnitID、UnitName、FPeriodID、PeriodName）。
        /// </summary>
        public static DataTable GetAllList(int examType)
        {
            return SortSolutionDB.GetList(examType, null, Guid.Empty, null);
        }

        /// <summary>
        /// 所属单元编码以 rangeCodes 之一开头（或未指定单元）的排序方案。
        /// </summary>
        public static DataTable GetAllList(int examType, string[] rangeCodes)
        {
            return SortSolutionDB.GetList(examType, rangeCodes, Guid.Empty, null);
        }

        /// <summary>
        /// 同上，并按名称中含 filter 的筛选（filter 为空不筛）。
        /// </summary>
        public static DataTable GetAllList(int examType, string[] rangeCodes, string filter)
        {
            return SortSolutionDB.GetList(examType, rangeCodes, Guid.Empty, filter);
        }

        /// <summary>
        /// 同上，rangeCodes 为以逗号分隔的单元编码。
        /// </summary>
        public static DataTable GetAllList(int examType, string rangeCodes)
        {
            return GetAllList(examType, SplitCodes(rangeCodes));
        }

        public static DataTable GetAllList(int examType, string rangeCodes, string filter)
        {
            return GetAllList(examType, SplitCodes(rangeCodes), filter);
        }

        private static string[] SplitCodes(string rangeCodes)
        {
            return (rangeCodes ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 某汇总周期的排序方案。
        /// </summary>
        public static DataTable GetAllList(Guid gatherPeriodId, int examType)
        {
            return SortSolutionDB.GetList(examType, null, gatherPeriodId, null);
        }

        /// <summary>
        /// 考核周期所属汇总周期中、在权限范围内的排序方案。
        /// </summary>
        public static DataTable GetList(Guid periodId, int examType, string[] rangeCodes)
        {
            return SortSolutionDB.GetList(examType, rangeCodes, Period.GetPeriod(periodId).GatherPeriodID, null);
        }

        #endregion
    }
}
