using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class SolutionProcess
    {
        /// <summary>
        /// 流程定义中的人工节点，按定义中的先后：FActivityDefId、FActivityName。
        /// </summary>
        public static DataTable GetActivityByProcessId(Guid processId)
        {
            return ProcessActivitySet.GetProcessActivities(processId);
        }

        /// <summary>
        /// 方案的绩效申诉流程（AP_AppealSolution）：FProcessID、流程编码 FCode、名称 FName、说明 FDescription、
        /// 状态 FPublishStatus，以及已走该流程的申诉数 AppealRecordCount。
        /// </summary>
        public static DataTable GetAppealProcessList(string solutionId)
        {
            return ProcessActivityDB.GetAppealProcesses(new Guid(solutionId));
        }
    }
}
