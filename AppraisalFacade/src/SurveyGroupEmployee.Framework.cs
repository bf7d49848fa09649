using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class SurveyGroupEmployee
    {
        /// <summary>
        /// 参评人员：主职位所在组织单元属于组织架构 frameworkId、且单元编码以 permissionCodes（逗号分隔的权限单元编码）之一开头的员工（EM_ID、Code、Name），按编码。
        /// </summary>
        public static DataTable GetEmployeeByFrameworkID(Guid frameworkId, string permissionCodes)
        {
            return SurveyGroupEmployeeDB.GetEmployeesInFramework(frameworkId,
                permissionCodes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
