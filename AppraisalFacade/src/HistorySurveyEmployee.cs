using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 问卷题目的评分方式（AP_Questions.InputType）。
    /// </summary>
    public enum QuestionInputType
    {
        /// <summary>等级评分：从题目的等级组中单选一个等级（问卷页面以 InputType 1 列出等级）。</summary>
        单选硬评分 = 1 // 推断：QuestionarySurvey、QuestionaryView 以 1 为等级评分
    }

    /// <summary>
    /// 归档周期中的被调查者（APD_360Questions：每位评价者逐题的评分、总分和意见）。
    /// </summary>
    public class HistorySurveyEmployee
    {
        private readonly DataRow _row;

        private HistorySurveyEmployee(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 考核对象在归档周期中的调查；没有归档的调查时为 null。
        /// </summary>
        public static HistorySurveyEmployee GetHistorySurveyEmployee(Guid periodId, Guid employeeId)
        {
            DataTable table = HistorySurveyEmployeeDB.GetSurveyEmployee(periodId, employeeId);
            return table.Rows.Count == 0 ? null : new HistorySurveyEmployee(table.Rows[0]);
        }

        #region 属性

        public Guid EmployeeId
        {
            get { return DbUtils.GetGuidValue(_row["EM_ID"]); }
        }

        public Guid PeriodId
        {
            get { return DbUtils.GetGuidValue(_row["PeriodID"]); }
        }

        public string EmployeeName
        {
            get { return DbUtils.GetStringValue(_row["EmpName"]); }
        }

        /// <summary>
        /// 调查得分（APD_Gather.SurveyScore）。
        /// </summary>
        public decimal TotalScore
        {
            get { return DbUtils.GetDecimalValue(_row["TotalScore"], 0); }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 某评价类别的评价者及其得分（ID 待评记录、CheckerID、CheckerName、Score、Description、QuestionaryID、Sequence、Weight）；
        /// 指定人的子类别（SurveyType 9～18）取指定人中对应序号的调查。
        /// </summary>
        public DataTable GetDetailScoreForChecker(int checkType)
        {
            int sequence = SurveyType.GetAssignerSequence(checkType);
            return sequence < 0
                ? HistorySurveyEmployeeDB.GetCheckers(PeriodId, EmployeeId, checkType, -1)
                : HistorySurveyEmployeeDB.GetCheckers(PeriodId, EmployeeId, Survey.AssignerCheckType, sequence);
        }

        /// <summary>
        /// 某评价类别中调查序号为 sequence 的评价者及其得分。
        /// </summary>
        public DataTable GetDetailScoreForChecker(int checkType, int sequence)
        {
            return HistorySurveyEmployeeDB.GetCheckers(PeriodId, EmployeeId, checkType, sequence);
        }

        /// <summary>
        /// 问卷的评分范围（ScoreFrom、ScoreTo）；问卷已不存在时无行。
        /// </summary>
        public static DataTable GetQuestionaries(Guid questionaryId)
        {
            return HistorySurveyEmployeeDB.GetQuestionaryScore(questionaryId);
        }

        /// <summary>
        /// 评价者 appraiserId 以评价类别 appraiserType 用问卷 questionaryId 对考核对象的归档逐题评分（QuestionariesName、EmpName、
        /// QuestionID、QuestionNumber、QuestionContent、QuestionDesc、QuestionScore、Remark …），按题号；
        /// checkMainId 不为 Guid.Empty 时只取该待评记录的。
        /// </summary>
        public static DataTable GetQuestionariesDetail(Guid employeeId, Guid periodId, int appraiserType, Guid questionaryId, Guid appraiserId, Guid checkMainId)
        {
            return HistorySurveyEmployeeDB.GetAnswers(employeeId, periodId, appraiserType, questionaryId, appraiserId, checkMainId);
        }

        #endregion
    }
}
