using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 被调查者：过程监控、问卷报表与重新发送问卷所用的查询和操作。
    /// </summary>
    public partial class SurveyEmployee
    {
        /// <summary>
        /// 考核报表一行（AP_Gather 的 ID）所考核的组织单元：OrgUnitID、Name、PeriodID。
        /// </summary>
        public static DataTable GetSurveyUnit(Guid id)
        {
            // 推断：报表行的 ID 为考核结果汇总 AP_Gather.ID，组织单元考核时其 EmpID 为单元。
            return SurveyEmployeeDB.GetGatherUnit(id);
        }

        /// <summary>
        /// 考核对象（员工或组织单元）在周期中的被调查记录（SurveyEmployee 的 ArrayList）。
        /// </summary>
        public static ArrayList ListByEmployee(Guid periodId, Guid employeeId, int examType)
        {
            ArrayList list = new ArrayList();
            SurveyEmployee survey = GetSurveyEmployee(employeeId, periodId, examType);
            if (survey != null)
            {
                list.Add(survey);
            }
            return list;
        }

        /// <summary>
        /// 被调查者 mainId 的各项调查（ID 明细、SurveyID、CheckType、Sequence、Description、Description_CHT、Description_EN、
        /// TotalCount、SubmitCount）。
        /// </summary>
        public static DataTable GetSurveyByMainID(Guid mainId)
        {
            return SurveyEmployeeDB.GetDetails(mainId);
        }

        /// <summary>
        /// 各评价类别的评价人数与已提交人数（列同 GetSurveyByMainID）。
        /// </summary>
        public DataTable GetCompletedStatusTable(int examType)
        {
            return SurveyEmployeeDB.GetDetails(Id);
        }

        /// <summary>
        /// 重新发送问卷：items 为“评价者 ID/调查明细 ID”；评价者已有待评记录的改回未处理（其评分不再计入），
        /// 没有的新建；然后重算调查得分。
        /// </summary>
        public void SendQuestionaryAgain(string[] items)
        {
            foreach (string item in items)
            {
                string[] parts = item.Trim().Split('/');
                if (parts.Length != 2)
                {
                    continue;
                }
                Guid checkerId = new Guid(parts[0]);
                Guid detailId = new Guid(parts[1]);
                if (!SurveyEmployeeDB.IsDetailOf(Id, detailId))
                {
                    continue;
                }
                Guid checkMainId = SurveyEmployeeDB.GetCheckMainId(detailId, checkerId);
                if (checkMainId == Guid.Empty)
                {
                    SurveyEmployeeDB.CreateCheckMain(detailId, checkerId);
                }
                else
                {
                    SurveyEmployeeDB.SetCheckStatus(checkMainId, CheckStatusUntreated);
                }
            }
            Gather();
        }

        #region 考核结果列表

        /// <summary>
        /// 考核对象在方案 solutionId 的周期 periodId 的考核结果（列见 GetEmployeeEvaluationList）。
        /// </summary>
        public static DataView GetEvaluationList(Guid performerId, Guid solutionId, Guid periodId, int examType)
        {
            return EvaluationListDB.GetResults(performerId, examType, solutionId, periodId, -1).DefaultView;
        }

        /// <summary>
        /// 考核对象（examType 0 员工、1 组织单元）各周期的考核结果，新周期在前：PeriodID、EmpID、SolutionID、SolutionStatus、IsAuditStatus、
        /// PeriodFrom、DoState、UnitManagerId、IsUseKPICategory、SolutionName、PeriodName、PrincipalName、ObjectiveScore、QuestionaryScore、
        /// TotalScore、TotalEditScore、ConvertResult、FSortSequence、IsAuditing、AuditorName、AuditingDate、IsReference。
        /// allPeriods 为假时只取已完成（状态不低于“完成”）的周期。
        /// </summary>
        public static DataTable GetEmployeeEvaluationList(Guid employeeId, bool allPeriods, int examType)
        {
            return EvaluationListDB.GetResults(employeeId, examType, Guid.Empty, Guid.Empty, allPeriods ? -1 : (int)PeriodStatus.Completed);
        }

        #endregion

        #region 评价关系

        /// <summary>
        /// 添加评价关系：评价人 checkerId 以评价类别 checkType、本人所用评价方案中序号为 sequence 的调查评价本被调查者。
        /// 返回 "0" 添加成功，"1" 评价方案中没有该调查，"2" 该评价关系已存在。sendMessage：是否通知评价人（这里不发消息）。
        /// </summary>
        public string AddSurveyType(int checkType, int sequence, Guid checkerId, bool sendMessage)
        {
            Survey survey = GetSurveyOfSequence(sequence);
            if (survey == null)
            {
                return "1";
            }
            Guid detailId = GetOrCreateDetail(survey.Id, checkType);
            if (SurveyEmployeeDB.GetCheckMainId(detailId, checkerId) != Guid.Empty)
            {
                return "2";
            }
            SurveyEmployeeDB.CreateCheckMain(detailId, checkerId);
            return "0";
        }

        /// <summary>
        /// 修改评价关系：把评价人 checkerId 的待评记录 checkMainId 从序号 oldSequence 的调查移到序号 newSequence 的调查。
        /// 返回 "0" 修改成功，"1" 没有新的调查，"2" 新的评价关系已存在，"3" 修改成功但所用问卷不同（评分清除，须按新问卷重新评价）。
        /// </summary>
        public string ModifyEmpSurveyType(int newSequence, int oldSequence, Guid checkerId, Guid checkMainId)
        {
            if (newSequence == oldSequence)
            {
                return "0";
            }
            Survey newSurvey = GetSurveyOfSequence(newSequence);
            if (newSurvey == null)
            {
                return "1";
            }
            Guid detailId = GetOrCreateDetail(newSurvey.Id, Survey.AssignerCheckType);
            if (SurveyEmployeeDB.GetCheckMainId(detailId, checkerId) != Guid.Empty)
            {
                return "2";
            }
            Survey oldSurvey = GetSurveyOfSequence(oldSequence);
            bool changed = oldSurvey == null || QuestionaryId(oldSurvey) != QuestionaryId(newSurvey);
            SurveyEmployeeDB.MoveCheckMain(checkMainId, detailId, changed);
            Gather();
            return changed ? "3" : "0";
        }

        /// <summary>
        /// 待评记录的评价人（ID 评价人、EName、ECode、PName、UName、FullName、CheckMainID、Sequence、SurveyName）。
        /// </summary>
        public static DataTable GetCheckerByEmpCheckMainID(Guid checkMainId)
        {
            return SurveyEmployeeDB.GetCheckerOfCheckMain(checkMainId);
        }

        /// <summary>
        /// 评价人在周期中可选的被评价人（EM_ID、EName、ECode、PName、UName、FullName、IsSelected），姓名含 name。
        /// </summary>
        public static DataTable GetPerformerByChecker(Guid checkerId, Guid periodId, string name)
        {
            return SurveyEmployeeDB.GetPerformersForChecker(checkerId, periodId, name);
        }

        /// <summary>
        /// 评价人在周期中已选的被评价人及评价关系（EMPCHECKMAINID、PERFORMERID、EmpName、CheckerSequenceName、STATUSID、Status …）。
        /// </summary>
        public static DataTable GetSelectedPerformerByChecker(Guid checkerId, Guid periodId)
        {
            return SurveyEmployeeDB.GetCheckMainsOfChecker(checkerId, periodId);
        }

        /// <summary>
        /// 被调查者所用评价方案（分到的，否则方案的默认评价方案）中序号为 sequence 的调查；没有时为 null。
        /// </summary>
        private Survey GetSurveyOfSequence(int sequence)
        {
            Guid solutionId = Period.Solution.Id;
            Guid groupId = SurveyGroupEmployeeDB.GetGroupOfEmployee(solutionId, EmployeeId);
            if (groupId == Guid.Empty)
            {
                return null;
            }
            Guid surveyId = SurveyDB.GetIdBySequence(groupId, sequence);
            return surveyId == Guid.Empty ? null : Survey.GetSurvey(surveyId);
        }

        private static Guid QuestionaryId(Survey survey)
        {
            return survey.Questionary == null ? Guid.Empty : survey.Questionary.Id;
        }

        private Guid GetOrCreateDetail(Guid surveyId, int checkType)
        {
            Guid detailId = SurveyEmployeeDB.GetDetailId(Id, surveyId);
            return detailId != Guid.Empty ? detailId : SurveyEmployeeDB.CreateDetail(Id, surveyId, checkType);
        }

        #endregion
    }
}
