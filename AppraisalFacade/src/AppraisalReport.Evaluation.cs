using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class AppraisalReport
    {
        /// <summary>
        /// 周期内各考核对象的考核结果（AppraisalResultManage 的 ArrayList：对象、职位、周期、目标得分、360 度得分、总分）。
        /// </summary>
        public static ArrayList GetEvaluationOfPeriod(Guid periodId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in AppraiseGatherDB.GetGathersOfPeriod(periodId).Rows)
            {
                list.Add(new AppraisalResultManage(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }
    }
}
