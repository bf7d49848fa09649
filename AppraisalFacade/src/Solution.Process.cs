using System;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class Solution
    {
        /// <summary>
        /// 方案级审批流程的 ID（AP_SolutionProcess 中 FProcessType 1 的一行）；没有时为 Guid.Empty。
        /// </summary>
        public Guid ProcessID
        {
            get { return DbUtils.GetGuidValue(ProcessActivityDB.GetSolutionProcessId(Id)); }
        }

        /// <summary>
        /// 方案级审批流程的定义（t_Wf_DefProcess）；方案没有流程时为 null。
        /// </summary>
        public Kingdee.Erp.Base.Workflow.Process Process
        {
            get
            {
                Guid processId = ProcessID;
                if (processId == Guid.Empty)
                {
                    return null;
                }
                KDConnectionInfo connInfo = new KDConnectionInfo();
                connInfo.ConnectionString = DbUtils.ConnectionString;
                return new Kingdee.Erp.Base.Workflow.Process(connInfo, processId.ToString());
            }
        }
    }
}
