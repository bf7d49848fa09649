using System;
using System.Collections;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class Objective
    {
        /// <summary>
        /// 员工本人或其所任职位为考核对象的全部方案（Solution 的 ArrayList），按方案顺序；即 SolutionPerformer.GetSolutions。
        /// </summary>
        public static ArrayList GetSolutionsListAll(Guid employeeId)
        {
            return SolutionPerformer.GetSolutions(employeeId);
        }
    }
}
