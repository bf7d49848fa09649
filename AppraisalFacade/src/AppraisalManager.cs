using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核方案的职级：方案考核对象所在职位的职务下的职级（Org_JobClass），供按职级选择考核对象。
    /// </summary>
    public class AppraisalManager
    {
        /// <summary>
        /// 方案（solutionIds 以分号分隔）的考核对象的职位所属职务的职级（JobClassID、JobClassName），按名称、不重复。
        /// 考核对象为员工时取其主职位，为职位时即该职位。
        /// </summary>
        public static DataTable GetJobLevelsBySolutionIDs(string solutionIds)
        {
            return SolutionPerformerDB.GetJobLevels(solutionIds.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
