using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 被调查者（AP_Survey_EmpMain）：考核对象（员工或组织单元）在一个周期中的调查；
    /// 每项调查一条明细（AP_Survey_EmpDetail，CheckType 为评价类别：1 上级、2 同级、3 下级、4 指定、5 间接上级、
    /// 6 全部下级、7 部门上级），每位评价者一条待评记录（AP_Survey_EmpCheckMain，Status 0 未处理、2 进行中、1 已完成）。
    /// 调查得分（TotalScore）= Σ 各项调查已完成评价者得分的平均 × 该调查的权重；补录的得分（PatchedType）不再重算。
    /// </summary>
    public partial class SurveyEmployee
    {
        /// <summary>
        /// 评价者待评记录的状态。
        /// </summary>
        public const int CheckStatusUntreated = 0;
        public const int CheckStatusCompleted = 1;
        public const int CheckStatusDoing = 2;

        #region 字段

        private readonly EntityRow _entity;
        private readonly int _examType;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        private SurveyEmployee(EntityRow entity, int examType)
        {
            _entity = entity;
            _examType = examType;
        }

        /// <summary>
        /// 按 ID 取被调查者（考核类型取其记录）；不存在时为 null。
        /// </summary>
        public static SurveyEmployee GetSurveyEmployee(Guid id)
        {
            EntityRow entity = EntityRow.Find(SurveyEmployeeDB.Instance, id);
            return entity == null ? null : new SurveyEmployee(entity, DbUtils.GetInt32Value(entity.Row["ExamType"], 0));
        }

        /// <summary>
        /// 按 ID 取被调查者，examType 为 1 时考核对象是组织单元。
        /// </summary>
        public static SurveyEmployee GetSurveyEmployee(Guid id, int examType)
        {
            EntityRow entity = EntityRow.Find(SurveyEmployeeDB.Instance, id);
            return entity == null ? null : new SurveyEmployee(entity, examType);
        }

        /// <summary>
        /// 考核对象在周期中的被调查记录；没有时为 null。
        /// </summary>
        public static SurveyEmployee GetSurveyEmployee(Guid employeeId, Guid periodId, int examType)
        {
            Guid id = SurveyEmployeeDB.GetMainId(periodId, employeeId);
            return id == Guid.Empty ? null : GetSurveyEmployee(id, examType);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
        }

        public Guid EmployeeId
        {
            get { return DbUtils.GetGuidValue(Row["EmpID"]); }
        }

        public Period Period
        {
            get { return Period.GetPeriod(DbUtils.GetGuidValue(Row["PeriodID"])); }
        }

        /// <summary>
        /// 考核对象的名称（组织单元考核时为单元名）。
        /// </summary>
        public string EmployeeName
        {
            get
            {
                if (_examType == (int)ExamTypeEnum.OrgExam)
                {
                    OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(EmployeeId);
                    return unit == null ? string.Empty : unit.Name;
                }
                Employee employee = Employee.GetEmployee(EmployeeId);
                return employee == null ? string.Empty : employee.Name;
            }
        }

        /// <summary>
        /// 员工的主职位名称（组织单元考核时为空）。
        /// </summary>
        public string EmployeePosition
        {
            get
            {
                if (_examType == (int)ExamTypeEnum.OrgExam)
                {
                    return string.Empty;
                }
                Employee employee = Employee.GetEmployee(EmployeeId);
                Position position = employee == null ? null : employee.PrimaryPosition;
                return position == null ? string.Empty : position.Name;
            }
        }

        public decimal TotalScore
        {
            get { return DbUtils.GetDecimalValue(Row["TotalScore"], 0); }
        }

        /// <summary>
        /// 调查得分是否为补录。
        /// </summary>
        public bool PatchedType
        {
            get { return DbUtils.GetBooleanValue(Row["PatchedType"], false); }
        }

        #endregion

        #region 评分与汇总

        /// <summary>
        /// 记下评价者的得分和意见；submit 为真时待评记录完成，并重算调查得分。
        /// </summary>
        public void SetResultForChecker(Guid checkMainId, decimal score, string summary, bool submit)
        {
            SurveyEmployeeDB.SetCheckResult(checkMainId, score, summary, submit ? CheckStatusCompleted : CheckStatusDoing);
            if (submit)
            {
                Gather();
            }
        }

        /// <summary>
        /// 补录调查得分（不经评价者）。
        /// </summary>
        public void SetScoreOfPathed(decimal score)
        {
            Row["TotalScore"] = score;
            Row["PatchedType"] = true;
            _entity.Save();
            AppraiseGatherDB.UpdateSurveyScore(DbUtils.GetGuidValue(Row["PeriodID"]), EmployeeId, score);
        }

        /// <summary>
        /// 按已完成的评价重算调查得分，写入本记录和考核结果汇总（AP_Gather 的调查得分与总分）。
        /// 补录过的得分不重算。
        /// </summary>
        public void Gather()
        {
            if (PatchedType)
            {
                return;
            }
            DataTable details = SurveyEmployeeDB.GetDetailAverages(Id);
            decimal[] averages = new decimal[details.Rows.Count];
            decimal[] weights = new decimal[details.Rows.Count];
            for (int i = 0; i < details.Rows.Count; i++)
            {
                averages[i] = DbUtils.GetDecimalValue(details.Rows[i]["AvgScore"], 0);
                weights[i] = DbUtils.GetDecimalValue(details.Rows[i]["Weight"], 0);
            }
            decimal total = GatherScore(averages, weights);
            Row["TotalScore"] = total;
            _entity.Save();
            AppraiseGatherDB.UpdateSurveyScore(DbUtils.GetGuidValue(Row["PeriodID"]), EmployeeId, total);
        }

        /// <summary>
        /// 调查得分：各项调查的平均得分乘以其权重（小数）之和，保留四位小数。
        /// </summary>
        public static decimal GatherScore(decimal[] averages, decimal[] weights)
        {
            decimal total = 0;
            for (int i = 0; i < averages.Length; i++)
            {
                total += averages[i] * weights[i];
            }
            return Math.Round(total, 4);
        }

        #endregion

        #region 评价者

        /// <summary>
        /// 某评价类别的评价者及其得分（ID 待评记录、CheckerID、CheckerName、CheckerPosition、Score、Status、Description、
        /// QuestionaryID、Sequence），已完成的在前。
        /// </summary>
        public DataTable GetDetailScoreForChecker(int checkType, int examType)
        {
            return Checkers(checkType);
        }

        /// <summary>
        /// 某评价类别中调查序号为 sequence 的评价者及其得分。
        /// </summary>
        public DataTable GetDetailScoreForChecker(int checkType, int sequence, int examType)
        {
            return SurveyEmployeeDB.GetCheckers(Id, checkType, sequence);
        }

        public DataTable GetDetailScoreForChecker(int checkType)
        {
            return Checkers(checkType);
        }

        /// <summary>
        /// 某评价类别的评价者及其处理状态（列同 GetDetailScoreForChecker）。
        /// </summary>
        public DataTable GetDetailStatusForChecker(int checkType, int examType)
        {
            return Checkers(checkType);
        }

        /// <summary>
        /// 某评价类别中调查序号为 sequence 的评价者及其处理状态。
        /// </summary>
        public DataTable GetDetailStatusForChecker(int checkType, int sequence, int examType)
        {
            return SurveyEmployeeDB.GetCheckers(Id, checkType, sequence);
        }

        /// <summary>
        /// 评价类别的评价者；指定人的子类别（SurveyType 9～18）取指定人中该序号的调查。
        /// </summary>
        private DataTable Checkers(int checkType)
        {
            int sequence = SurveyType.GetAssignerSequence(checkType);
            return sequence < 0 ? SurveyEmployeeDB.GetCheckers(Id, checkType, -1) : SurveyEmployeeDB.GetCheckers(Id, Survey.AssignerCheckType, sequence);
        }

        /// <summary>
        /// 撤销评价者的评价权限（ids 为待评记录的 ID）：删去其待评记录和逐题得分，并重算调查得分。
        /// </summary>
        public void CancelRight(int checkType, string[] ids)
        {
            foreach (string id in ids)
            {
                if (id != null && id.Trim().Length > 0)
                {
                    SurveyEmployeeDB.DropCheckMain(Id, checkType, new Guid(id.Trim()));
                }
            }
            Gather();
        }

        /// <summary>
        /// 周期中的被调查者（SurveyEmployee 的 ArrayList）。
        /// </summary>
        public static ArrayList List(Guid periodId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in SurveyEmployeeDB.GetByPeriod(periodId).Rows)
            {
                list.Add(GetSurveyEmployee(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }

        /// <summary>
        /// 改待评记录的状态（QuestionarySurvey 打开问卷时置为进行中）；已提交的不改回，页面随后按它显示“已提交”。
        /// </summary>
        public static void ModifyCheckMainStatus(Guid checkMainId, int status)
        {
            SurveyEmployeeDB.SetCheckStatus(checkMainId, status, CheckStatusCompleted);
        }

        /// <summary>
        /// 待评记录的被调查者、问卷和周期：ID（被调查者）、PeriodID、solutionId、QuestionaryID、periodName、ExamType、
        /// IsViewPlanProcess、PeriodStartDate、FWeekPlanIntervalID、PeriodStatus、EmpName、UnitUName，员工的 EmpID、EmpUName、EmpPName，
        /// 组织单元负责人 UnitEName、UnitPName，方案的 FSendSurveyMode，明细的 CheckType、surveyID，待评记录的 Status（1 已提交）。
        /// </summary>
        public static DataTable GetEmpNameAndQuestionaryId(Guid checkMainId)
        {
            return SurveyEmployeeDB.GetCheckMainInfo(checkMainId);
        }

        /// <summary>
        /// 周期中被调查的员工（ID 为员工 ID、Code、Name、PositionName、UnitName），限于主职位单元编码以 rangeCodes 之一开头的。
        /// </summary>
        public static DataTable EmpFromPeriod(Guid periodId, string[] rangeCodes)
        {
            return SurveyEmployeeDB.GetEmployeesOfPeriod(periodId, rangeCodes);
        }

        /// <summary>
        /// 评价者写下的意见。
        /// </summary>
        public static string GetMeanOfChecker(Guid checkMainId)
        {
            return DbUtils.GetStringValue(SurveyEmployeeDB.GetCheckMainDescription(checkMainId));
        }

        #endregion
    }
}
