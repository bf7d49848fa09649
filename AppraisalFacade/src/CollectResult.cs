using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 绩效结果所属期间（BasePeriod：汇总方案或归档的考核周期）的结果，绩效等级转换按它计算。
    /// </summary>
    public class CollectResult
    {
        private CollectResult()
        {
        }

        /// <summary>
        /// 期间的结果：ID、EmpID、Name、PositionName、UnitName、ObjectiveScore、SurveyScore、TotalScore、AppraiseLevel、
        /// IsAuditing（1 已审核，不参与等级转换）、IsCollect（1 汇总方案的汇总对象）。汇总方案的三项得分为汇总计算的结果。
        /// </summary>
        public static DataTable List(Guid periodId)
        {
            return CollectResultDB.List(periodId, CollectFormula.ItemIds);
        }
    }
}
