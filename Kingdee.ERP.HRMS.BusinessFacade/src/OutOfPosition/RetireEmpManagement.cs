/*
 * Configures the retired-employee management variant of BaseOutOfPosition. The parameterless
 * constructor does nothing. The Initial override assigns the base-declared report name, advanced
 * and detail page paths, menu ID and inPosition code, and these values are all that set this
 * subclass apart.
 */
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.OrgSystem;
using Kingdee.ERP.HRMS.BusinessFacade.StaffingSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SecuritySystem;
using Kingdee.ERP.HRMS.BusinessRules.AccessControl;

namespace Kingdee.ERP.HRMS.BusinessFacade.OutOfPosition
{
    /// <summary>
    /// 离退职员管理
    /// </summary>
    public class RetireEmpManagement : BaseOutOfPosition
    {
        public RetireEmpManagement() 
        {
        }

        protected override void Initial() 
        {
            reportID = "离退职员管理报表";
            advPath = "RetireEmployeeManagement_Advance.aspx";
            detailPath = "RetireEmployeeManagement.aspx";
            menuId = "4B4EF567-B65B-4C24-8AD9-D8755DC05558";
            inPosition = "3";
        }
    }
}
