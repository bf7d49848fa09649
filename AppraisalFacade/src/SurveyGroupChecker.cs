using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 评价方案（AP_SurveyGroup）的评价人（AP_SurveyGroupChecker）：为其考核对象选择评价人时的候选人员。
    /// 列：ID（评价人的员工 ID）、EName、ECode、PName、UName、FullName。
    /// </summary>
    public class SurveyGroupChecker
    {
        /// <summary>
        /// 评价方案的评价人，按姓名。
        /// </summary>
        public static DataTable GetCheckerBySolutionSurveyGroup(Guid groupId)
        {
            return SurveyGroupCheckerDB.GetCheckers(groupId, Guid.Empty);
        }

        /// <summary>
        /// 为周期中的被评价人 employeeId 添加评价人时的候选：评价方案的评价人，除去被评价人本人。
        /// </summary>
        public static DataTable GetCheckerBySolutionSurveyGroup(Guid periodId, Guid groupId, Guid employeeId)
        {
            return SurveyGroupCheckerDB.GetCheckers(groupId, employeeId);
        }

        public static bool IsExistCheckerInSurveyGroup(Guid groupId, Guid checkerId)
        {
            return SurveyGroupCheckerDB.Exist(groupId, checkerId);
        }

        /// <summary>
        /// 把员工加为评价方案的评价人（type 为页面所给的类型，存于 FType）。
        /// </summary>
        public static void AddSurveyGroupChecker(Guid groupId, Guid checkerId, int type)
        {
            SurveyGroupCheckerDB.Add(groupId, checkerId, type);
        }

        public static void DelSurveyGroupChecker(Guid groupId, Guid checkerId)
        {
            SurveyGroupCheckerDB.Remove(groupId, checkerId);
        }
    }
}
