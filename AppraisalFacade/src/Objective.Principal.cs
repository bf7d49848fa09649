using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class Objective
    {
        /// <summary>
        /// 组织单元考核对象的负责人姓名：周期所属方案为该单元指定的组织单元负责人（以逗号连接；未指定时为空串）。
        /// </summary>
        public static string GetPrincipalName(Guid periodId, Guid performerId)
        {
            return Solution.GetUnitManagerNames(Period.GetPeriod(periodId).Solution.Id, performerId);
        }
    }
}
