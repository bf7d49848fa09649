/*
 * Declares a class with no fields or behavior. Its one public constructor is empty, so a new
 * instance holds no state, and creating one has no other effect.
 */
using Kingdee.ERP.HRMS.Common.Utils;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Organization;
using Kingdee.ERP.HRMS.BusinessRules.EvateSystem;
using System.EnterpriseServices;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    /// <summary>
    /// 绩效汇总
    /// </summary>
    public class EvaluationGatherCollection
    {
     
        public EvaluationGatherCollection()
        {
            
        }
    }
}
