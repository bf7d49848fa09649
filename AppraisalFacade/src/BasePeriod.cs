using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 绩效结果所属的期间：归档的考核周期（APD_SolutionPeriod）或汇总方案（AP_CollectSolution），
    /// 绩效报表和绩效等级转换（CollectResultConvert）按它取结果；带等级转换所用的公式（AP_PeriodConvertFormula）。
    /// </summary>
    public class BasePeriod
    {
        #region 字段

        private readonly DataRow _row;

        #endregion

        #region 构造

        private BasePeriod(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 按 ID 取归档的考核周期或汇总方案；都没有时为 null。
        /// </summary>
        public static BasePeriod GetBasePeriod(Guid id)
        {
            DataTable table = BasePeriodDB.GetPeriod(id);
            return table.Rows.Count == 0 ? null : new BasePeriod(table.Rows[0]);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["ID"]); }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(_row["Name"]); }
        }

        public DateTime ValidFrom
        {
            get { return DbUtils.GetDateTimeValue(_row["ValidFrom"], DateTime.MinValue); }
        }

        public DateTime ValidTo
        {
            get { return DbUtils.GetDateTimeValue(_row["ValidTo"], DateTime.MinValue); }
        }

        /// <summary>
        /// 是汇总方案（否则为归档的考核周期）。
        /// </summary>
        public bool IsCollectSolution
        {
            get { return DbUtils.GetInt32Value(_row["IsCollect"], 0) == 1; }
        }

        /// <summary>
        /// 绩效等级转换的公式；未设时为 Guid.Empty。
        /// </summary>
        public Guid FormulaId
        {
            get { return DbUtils.GetGuidValue(_row["FormulaID"]); }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 设绩效等级转换的公式（AppraisalReport 新建公式后）。
        /// </summary>
        public void UpdateFormula(Guid formulaId)
        {
            BasePeriodDB.SetFormula(Id, formulaId);
            _row["FormulaID"] = formulaId;
        }

        /// <summary>
        /// 去掉绩效等级转换的公式。
        /// </summary>
        public void DropFormula()
        {
            BasePeriodDB.DropFormula(Id);
            _row["FormulaID"] = DBNull.Value;
        }

        #endregion
    }
}
