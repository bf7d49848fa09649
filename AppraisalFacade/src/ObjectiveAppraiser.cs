using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 评估人的一次目标总结（AP_ObjectiveAppraiser）：哪位员工（EM_ID）何时在哪个方案、汇总周期下写的总结；
    /// 各目标的总结（ObjectiveSummarize）以 FAppraiserId 指向它。
    /// </summary>
    public class ObjectiveAppraiser
    {
        private readonly EntityRow _entity = EntityRow.New(ObjectiveAppraiserDB.Instance);

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        public Guid FID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public Guid FGatherPeriodId
        {
            get { return DbUtils.GetGuidValue(Row["FGatherPeriodId"]); }
            set { Row["FGatherPeriodId"] = value; }
        }

        public Guid FSolutionId
        {
            get { return DbUtils.GetGuidValue(Row["FSolutionId"]); }
            set { Row["FSolutionId"] = value; }
        }

        /// <summary>
        /// 评估人（员工）。
        /// </summary>
        public Guid EM_ID
        {
            get { return DbUtils.GetGuidValue(Row["EM_ID"]); }
            set { Row["EM_ID"] = value; }
        }

        public DateTime FSummarizeDate
        {
            get { return DbUtils.GetDateTimeValue(Row["FSummarizeDate"]); }
            set { Row["FSummarizeDate"] = value; }
        }

        public void Save()
        {
            _entity.Save();
        }
    }
}
