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

        /// <summary>
        /// 修改一条考核结果（AP_Gather：考核结果修改页由 v_Report_Appraisal 列出的 ID）的目标得分、360 度得分、总分和考核等级。
        /// </summary>
        public static void UpdateHistoryResult(Guid id, decimal objectiveScore, decimal surveyScore, decimal totalScore, string convertResult)
        {
            DbUtils.RunCommand("UPDATE AP_Gather SET ObjectiveScore = ?, SurveyScore = ?, TotalScore = ?, AppraiseLevel = ? WHERE ID = ?",
                DbUtils.MakeDecimalInParam("ObjectiveScore", objectiveScore),
                DbUtils.MakeDecimalInParam("SurveyScore", surveyScore),
                DbUtils.MakeDecimalInParam("TotalScore", totalScore),
                DbUtils.MakeNVarCharInParam("AppraiseLevel", convertResult, 50),
                DbUtils.MakeGuidInParam("ID", id));
        }
    }
}
