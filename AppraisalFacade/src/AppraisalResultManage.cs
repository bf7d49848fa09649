using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核结果管理：一条考核结果汇总（AP_Gather）连同其周期、方案的修订规则；
    /// 可修订总分与考核等级（EditScore），审核（Audit）与反审核（AntiAudit）。
    /// </summary>
    public class AppraisalResultManage
    {
        #region 字段

        private readonly EntityRow _entity;
        private readonly Period _period;
        private readonly Solution _solution;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 按汇总 ID 取考核结果；不存在时抛出异常。
        /// </summary>
        public AppraisalResultManage(Guid gatherId)
        {
            _entity = EntityRow.Load(AppraiseGatherDB.Instance, gatherId);
            _period = Period.GetPeriod(DbUtils.GetGuidValue(Row["PeriodID"]));
            _solution = _period.Solution;
        }

        public AppraisalResultManage(string gatherId)
            : this(new Guid(gatherId))
        {
        }

        /// <summary>
        /// 考核对象在周期内的考核结果；尚未汇总时为 null。
        /// </summary>
        public static AppraisalResultManage GetAppraisalResultManage(Guid periodId, Guid performerId)
        {
            string gatherId = AppraiseGather.GetGatherId(performerId, periodId);
            return gatherId == string.Empty ? null : new AppraisalResultManage(new Guid(gatherId));
        }

        /// <summary>
        /// 考核对象在周期内的考核结果是否已审核（1 已审核）。
        /// </summary>
        public static int GetIsAuditing(Guid periodId, Guid performerId)
        {
            AppraisalResultManage result = GetAppraisalResultManage(periodId, performerId);
            return result == null ? 0 : result.IsAuditing;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 考核对象的 ID。
        /// </summary>
        public Guid EM_ID
        {
            get { return DbUtils.GetGuidValue(Row["EmpID"]); }
        }

        public string PeriodName
        {
            get { return _period.Name; }
        }

        /// <summary>
        /// 考核对象为员工时的姓名；员工不存在时为空串。
        /// </summary>
        public string EmployeeName
        {
            get
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee employee = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(EM_ID);
                return employee == null ? string.Empty : employee.Name;
            }
        }

        /// <summary>
        /// 考核对象为员工时其主职位的名称；没有主职位时为空串。
        /// </summary>
        public string PositionName
        {
            get
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee employee = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(EM_ID);
                return employee == null || employee.PrimaryPosition == null ? string.Empty : employee.PrimaryPosition.Name;
            }
        }

        /// <summary>
        /// 考核对象为组织单元时，方案为该单元指定的组织单元负责人（AP_Solution_Employee.FType 0）；未指定时为 Guid.Empty。
        /// </summary>
        public Guid UnitManagerId
        {
            get { return SolutionPerformerDB.GetNamedEmployee(_solution.Id, EM_ID, 0); }
        }

        /// <summary>
        /// 考核结果汇总（AP_Gather）的 ID。
        /// </summary>
        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
        }

        /// <summary>
        /// 目标考核得分。
        /// </summary>
        public decimal ObjectiveScore
        {
            get { return DbUtils.GetDecimalValue(Row["ObjectiveScore"], 0); }
        }

        /// <summary>
        /// 360 度（调查）考核得分。
        /// </summary>
        public decimal SurveyScore
        {
            get { return DbUtils.GetDecimalValue(Row["SurveyScore"], 0); }
        }

        /// <summary>
        /// 考核对象为组织单元时的名称；单元不存在时为空串。
        /// </summary>
        public string UnitName
        {
            get
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit unit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(EM_ID);
                return unit == null ? string.Empty : unit.Name;
            }
        }

        public string SolutionName
        {
            get { return _solution.Name; }
        }

        public decimal TotalScore
        {
            get { return DbUtils.GetDecimalValue(Row["TotalScore"], 0); }
        }

        /// <summary>
        /// 修订后的总分；未修订时为 0。
        /// </summary>
        public decimal TotalEditScore
        {
            get { return DbUtils.GetDecimalValue(Row["TotalEditScore"], 0); }
        }

        public string EditReason
        {
            get { return DbUtils.GetStringValue(Row["EditReason"]); }
        }

        /// <summary>
        /// 考核等级（换算结果）。
        /// </summary>
        public string ConvertResult
        {
            get { return DbUtils.GetStringValue(Row["AppraiseLevel"]); }
        }

        /// <summary>
        /// 考核等级的 ID（字符串）；未选等级时为空串。
        /// </summary>
        public string levelSourceID
        {
            get { return Row["AppraiseLevelId"] == DBNull.Value ? string.Empty : Row["AppraiseLevelId"].ToString(); }
        }

        /// <summary>
        /// 修订人姓名；未修订时为空串。
        /// </summary>
        public string Editor
        {
            get { return DbUtils.GetStringValue(Row["Editor"]); }
        }

        /// <summary>
        /// 修订日期（短日期字符串）；未修订时为空串。
        /// </summary>
        public string EditDate
        {
            get { return Row["EditDate"] == DBNull.Value ? string.Empty : DbUtils.GetDateTimeValue(Row["EditDate"]).ToShortDateString(); }
        }

        /// <summary>
        /// 1 为已审核。
        /// </summary>
        public int IsAuditing
        {
            get { return DbUtils.GetInt32Value(Row["IsAuditing"], 0); }
        }

        public decimal MaxScore
        {
            get { return _solution.MaxScore; }
        }

        public bool IsEditTotalScore
        {
            get { return _solution.IsEditTotalScore; }
        }

        public EditPeriodScoreType EditTotalScoreType
        {
            get { return _solution.EditTotalScoreType; }
        }

        public decimal EditMin
        {
            get { return _solution.EditMin; }
        }

        public decimal EditMax
        {
            get { return _solution.EditMax; }
        }

        public decimal EditRange
        {
            get { return _solution.EditRange; }
        }

        public AppraiseLevelInputModeEnum AppraiseLevelInputMode
        {
            get { return _solution.AppraiseLevelInputMode; }
        }

        public Guid AppraiseLevelGroupId
        {
            get { return _solution.AppraiseLevelGroupId; }
        }

        /// <summary>
        /// 是否引用了结果排序的排序结果（引用后不能反审核考核结果）。
        /// </summary>
        public bool IsReference
        {
            get { return Row["FSortResultID"] != DBNull.Value; }
        }

        /// <summary>
        /// 考核对象类型（方案的考核对象类型）。
        /// </summary>
        public ExamTypeEnum ExamType
        {
            get { return _solution.ExamType; }
        }

        /// <summary>
        /// 考核对象的个人绩效总结（AP_WorkPlanSummary）；没有时为 Guid.Empty。
        /// </summary>
        public Guid WorkPlanSummaryID
        {
            get { return DbUtils.GetGuidValue(Row["FWorkPlanSummaryID"]); }
        }

        /// <summary>
        /// 评定结果区的本人确认意见。
        /// </summary>
        public string SelfConfirm
        {
            get { return DbUtils.GetStringValue(Row["FSelfAffirm"]); }
        }

        /// <summary>
        /// 评定结果区的上级确认意见。
        /// </summary>
        public string SuperiorConfirm
        {
            get { return DbUtils.GetStringValue(Row["FSuperiorAffirm"]); }
        }

        /// <summary>
        /// 评定结果区的确认日期（如录入时的文字）。
        /// </summary>
        public string ConfirmDate
        {
            get { return DbUtils.GetStringValue(Row["FConfirmDate"]); }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 所选考核结果（ids 为 AP_Gather.ID）中未审核、且方案允许修订周期总分的，供批量修订：ID、EmpName、PositionName、
        /// SolutionName、PeriodName、MaxScore、TotalScore、EditTotalScoreType、EditRange、TotalEditScore、ConvertResult、Editor、
        /// EditDate、EditReason、FAppraiseLevelInputMode、FAppraiseLevelGroupId。
        /// </summary>
        public static DataTable GetAppraisalResult(string[] ids)
        {
            return AppraiseGatherDB.GetEditableResults(PerformerSql.ParseIds(string.Join(",", ids)));
        }

        /// <summary>
        /// 汇总周期内方案各考核周期有考核结果的考核对象（ID、PerformerName、PositionName、UnitName），供引用结果分数时选择。
        /// </summary>
        public static DataTable GetAppraisalResultPerformers(Guid gatherPeriodId, Guid solutionId, ExamTypeEnum examType)
        {
            return AppraiseGatherDB.GetResultPerformers(gatherPeriodId, solutionId);
        }

        /// <summary>
        /// 与考核结果 gatherId 同在一个排序（其引用的排序结果所在的排序方案）中的其他考核对象（PerformerName），
        /// 校正该结果时一并受影响；examType 1 为组织单元。
        /// </summary>
        public static DataTable GetPerformers(Guid gatherId, int examType)
        {
            return RefSortResultDB.GetAffectedPerformers(gatherId);
        }

        /// <summary>
        /// 考核结果引用排序方案 schemeId 的排序结果（校正）：isAllChange 为 1 时周期内全部考核结果，否则只有 gatherId；
        /// 考核对象须在权限范围 orgRanges（组织单元编码前缀，空为不限）内、未审核、在该排序中有结果；
        /// isAccompanyChange 时绩效等级一并改为排序结果的等级。editor 记为修订人。
        /// </summary>
        public static void SaveRefSortResult(Guid gatherId, Guid schemeId, Guid editor, int isAllChange, string[] orgRanges, bool isAccompanyChange)
        {
            RefSortResultDB.SaveRefSortResult(gatherId, schemeId, editor, isAllChange == 1, orgRanges, isAccompanyChange);
        }

        /// <summary>
        /// 周期内是否有已审核的考核结果。
        /// </summary>
        public static bool IsAudited(Guid periodId)
        {
            return AppraiseGatherDB.CountInPeriod(periodId, false) > 0;
        }

        /// <summary>
        /// 周期内是否有引用了排序结果的考核结果。
        /// </summary>
        public static bool IsExistRefSortResult(Guid periodId)
        {
            return AppraiseGatherDB.CountInPeriod(periodId, true) > 0;
        }

        /// <summary>
        /// 取消周期内考核结果对排序结果的引用。
        /// </summary>
        public static void CancelRefSortreSult(Guid periodId)
        {
            AppraiseGatherDB.ClearSortResults(periodId);
        }

        /// <summary>
        /// 修订总分并记下考核等级（手工录入的等级）、原因、修订人与日期。
        /// </summary>
        public void EditScore(decimal totalEditScore, string reason, string convertResult, Guid editorId, string editorName,
            string editorPosition, string editorOrgUnit, DateTime editDate)
        {
            EditScore(totalEditScore, reason, convertResult, editorId, editorName, editorPosition, editorOrgUnit, editDate, Guid.Empty);
        }

        /// <summary>
        /// 修订总分并记下所选的考核等级（convertId 为等级 ID）、原因、修订人与日期。
        /// </summary>
        public void EditScore(decimal totalEditScore, string reason, string convertResult, Guid editorId, string editorName,
            string editorPosition, string editorOrgUnit, DateTime editDate, Guid convertId)
        {
            Row["TotalEditScore"] = totalEditScore;
            Row["EditReason"] = reason;
            Row["AppraiseLevel"] = convertResult;
            Row["AppraiseLevelId"] = convertId == Guid.Empty ? (object)DBNull.Value : convertId;
            Row["EditorID"] = editorId;
            Row["Editor"] = editorName;
            Row["EditorPosition"] = editorPosition;
            Row["EditorOrgUnit"] = editorOrgUnit;
            Row["EditDate"] = editDate;
            _entity.Save();
        }

        /// <summary>
        /// 审核考核结果，记下审核人与日期。
        /// </summary>
        public void Audit(string auditorName, string auditorPosition, string auditorOrgUnit)
        {
            Row["IsAuditing"] = 1;
            Row["Auditor"] = auditorName;
            Row["AuditorPosition"] = auditorPosition;
            Row["AuditorOrgUnit"] = auditorOrgUnit;
            Row["AuditDate"] = DateTime.Now;
            _entity.Save();
        }

        /// <summary>
        /// 反审核考核结果。
        /// </summary>
        public void AntiAudit()
        {
            Row["IsAuditing"] = 0;
            Row["Auditor"] = DBNull.Value;
            Row["AuditorPosition"] = DBNull.Value;
            Row["AuditorOrgUnit"] = DBNull.Value;
            Row["AuditDate"] = DBNull.Value;
            _entity.Save();
        }

        #endregion
    }
}
