using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核方案的建立与考核对象（员工、职位、组织单元；AP_Solution_Performers）。
    /// </summary>
    public partial class Solution
    {
        #region 考核对象类型

        /// <summary>
        /// 考核对象类型（AP_Solution_Performers.FObjectType）：页面的 SQL 以 2 关联组织单元，
        /// 选择考核对象的页面默认 1（职位）；0 为员工。
        /// </summary>
        public enum PerformerTypeEnum
        {
            Employee = 0,
            Position = 1,
            Unit = 2
        }

        /// <summary>
        /// 页面在取考核对象列表前所设的考核类型标记（1 按组织单元）。
        /// </summary>
        public static int ExamFalg;

        #endregion

        #region 建立方案

        /// <summary>
        /// 新建考核方案（SolutionCreate_Step4）。objectiveWeight、surveyWeight 为目标考核、调查考核所占比例（0.6 即 60%）；
        /// isPercentWeight 为真时目标按百分比设权重（合计 weightTotal），否则按分值。
        /// </summary>
        public static Solution CreateSolution(int sequence, string name, string description, AppraiseMethod appraiseMethod,
            ObjectiveCreateMode objectiveCreateMode, OrganizationalUnit organizationalUnit, Guid weekPlanIntervalId,
            decimal miniScore, decimal maxScore, decimal objectiveWeight, decimal surveyWeight,
            bool isEditTotalScore, decimal editRange, DateTime validFrom, DateTime validTo,
            Guid levelScoreGroupId, bool isPercentWeight, int weightTotal, int editTotalScoreType, decimal editMin, decimal editMax,
            int examType, int appraiseLevelInputMode, int appraiseLevelConfirmMode, Guid appraiseLevelGroupId)
        {
            DataTable table = SolutionDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            table.Rows.Add(row);
            Solution solution = new Solution(row);
            row["ID"] = Guid.NewGuid();
            solution.Sequence = sequence;
            solution.Name = name;
            solution.Description = description;
            solution.Status = SolutionStatus.UnUsed;
            solution.AppraiseMethod = appraiseMethod;
            solution.ObjectiveCreateMode = objectiveCreateMode;
            row["OrgUnitID"] = organizationalUnit == null ? (object)DBNull.Value : organizationalUnit.ID;
            row["FWeekPlanIntervalID"] = weekPlanIntervalId == Guid.Empty ? (object)DBNull.Value : weekPlanIntervalId;
            solution.MiniScore = miniScore;
            solution.MaxScore = maxScore;
            solution.SetAppraiseMethodWeight(AppraiseMethod.Objective, objectiveWeight);
            solution.SetAppraiseMethodWeight(AppraiseMethod.Survey, surveyWeight);
            solution.IsEditTotalScore = isEditTotalScore;
            solution.EditRange = editRange;
            solution.ValidFrom = validFrom;
            solution.ValidTo = validTo;
            solution.LevelScoreGroupId = levelScoreGroupId;
            solution.ObjectiveWeightType = isPercentWeight ? ObjectiveWeightEnum.Weight : ObjectiveWeightEnum.Score;
            solution.WeightOver = weightTotal > 100 ? 1 : 0;
            solution.EditTotalScoreType = (EditPeriodScoreType)editTotalScoreType;
            solution.EditMin = editMin;
            solution.EditMax = editMax;
            solution.ExamType = (ExamTypeEnum)examType;
            solution.AppraiseLevelInputMode = (AppraiseLevelInputModeEnum)appraiseLevelInputMode;
            solution.AppraiseLevelConfirmMode = (AppraiseLevelConfirmModeEnum)appraiseLevelConfirmMode;
            solution.AppraiseLevelGroupId = appraiseLevelGroupId;
            solution.SaveChanges();
            return GetSolution(solution.Id);
        }

        #endregion

        #region 属性

        /// <summary>
        /// 目标的制定方式。
        /// </summary>
        public ObjectiveCreateMode ObjectiveCreateMode
        {
            get { return (ObjectiveCreateMode)DbUtils.GetInt32Value(_row["ObjectiveCreateMode"], 0); }
            set { _row["ObjectiveCreateMode"] = (int)value; }
        }

        /// <summary>
        /// 调查问卷的发送方式。
        /// </summary>
        public SendSurveyModeEnum FSendSurveyMode
        {
            get { return (SendSurveyModeEnum)DbUtils.GetInt32Value(_row["FSendSurveyMode"], 0); }
            set { _row["FSendSurveyMode"] = (int)value; SaveIfImmediately(); }
        }

        public SendSurveyModeEnum SendSurveyMode
        {
            get { return FSendSurveyMode; }
            set { FSendSurveyMode = value; }
        }

        /// <summary>
        /// 调查问卷是否必须逐题评分。
        /// </summary>
        public SurveyMustMarkMode SurveyMustMark
        {
            get { return (SurveyMustMarkMode)DbUtils.GetInt32Value(_row["SurveyMustMark"], 0); }
            set { _row["SurveyMustMark"] = (int)value; SaveIfImmediately(); }
        }

        /// <summary>
        /// 是否使用自定义的评价者类别（1 使用；页面的 SQL 读 FCustomSequence = 1）。
        /// </summary>
        public int CustomSequence
        {
            get { return DbUtils.GetInt32Value(_row["FCustomSequence"], 0); }
            set { _row["FCustomSequence"] = value; SaveIfImmediately(); }
        }

        /// <summary>
        /// 方案的总分满分（目标的分值范围另见 MiniScore、MaxScore）。
        /// </summary>
        public decimal SolutionMaxScore
        {
            get { return DbUtils.GetDecimalValue(_row["SolutionScoreMax"], 100); }
            set { _row["SolutionScoreMax"] = value; }
        }

        /// <summary>
        /// 方案所属的组织单元；未指定时为 null。
        /// </summary>
        public OrganizationalUnit OrganizationalUnit
        {
            get
            {
                Guid id = DbUtils.GetGuidValue(_row["OrgUnitID"]);
                return id == Guid.Empty ? null : OrganizationalUnit.GetOrganizationalUnit(id);
            }
            set { _row["OrgUnitID"] = value == null ? (object)DBNull.Value : value.ID; }
        }

        /// <summary>
        /// 过程管理所用的频度（HM_EM_PlanInterval 的 ID，页面以字符串读写；未设时为空串）。
        /// </summary>
        public string FWeekPlanIntervalID
        {
            get { return _row["FWeekPlanIntervalID"] == DBNull.Value ? string.Empty : _row["FWeekPlanIntervalID"].ToString(); }
            set { _row["FWeekPlanIntervalID"] = string.IsNullOrEmpty(value) ? (object)DBNull.Value : new Guid(value); }
        }

        /// <summary>
        /// 考核对象（MyTriplet：First 对象 ID，Second 员工/职位/组织单元，Four 类型 PerformerTypeEnum，
        /// Five 名称，Six 考核对象记录的 ID），按类型、名称。
        /// </summary>
        public ArrayList PerformersList
        {
            get { return PerformerTriplets(SolutionPerformerDB.GetPerformers(Id)); }
        }

        /// <summary>
        /// 考核对象记录（AP_Solution_Performers 的行）对应的 MyTriplet（见 PerformersList）。
        /// </summary>
        internal static ArrayList PerformerTriplets(DataTable performers)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in performers.Rows)
            {
                Guid objectId = DbUtils.GetGuidValue(row["position_id"]);
                int type = DbUtils.GetInt32Value(row["FObjectType"], 0);
                object performer;
                string name;
                switch ((PerformerTypeEnum)type)
                {
                    case PerformerTypeEnum.Employee:
                        Employee employee = Employee.GetEmployee(objectId);
                        performer = employee;
                        name = employee == null ? string.Empty : employee.Name;
                        break;
                    case PerformerTypeEnum.Position:
                        Position position = Position.GetPosition(objectId);
                        performer = position;
                        name = position == null ? string.Empty : position.Name;
                        break;
                    default:
                        OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(objectId);
                        performer = unit;
                        name = unit == null ? string.Empty : unit.Name;
                        break;
                }
                MyTriplet triplet = new MyTriplet();
                triplet.First = objectId;
                triplet.Second = performer;
                triplet.Four = type;
                triplet.Five = name;
                triplet.Six = DbUtils.GetGuidValue(row["id"]);
                list.Add(triplet);
            }
            return list;
        }

        /// <summary>
        /// 以职位为考核对象的职位。
        /// </summary>
        public PositionCollection Performes
        {
            get { return new PositionCollection(SolutionPerformerDB.GetPerformers(Id, (int)PerformerTypeEnum.Position, "position_id AS ID")); }
        }

        #endregion

        #region 周期与列表

        /// <summary>
        /// 方案的最后一个周期（按序号、开始日期）；没有周期时为 null。
        /// </summary>
        public Period GetLastPeriod()
        {
            ArrayList periods = Periods;
            return periods.Count == 0 ? null : (Period)periods[periods.Count - 1];
        }

        /// <summary>
        /// 考核类型为 examType、未指定组织单元或单元编码以 rangeCodes 之一开头的方案（Solution 的 ArrayList）。
        /// </summary>
        public static ArrayList GetSolutionList(string[] rangeCodes, int examType)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in HistorySolutionDB.GetCurrentSolutions(rangeCodes).Rows)
            {
                if (DbUtils.GetInt32Value(row["ExamType"], 0) == examType)
                {
                    list.Add(new Solution(row));
                }
            }
            return list;
        }

        /// <summary>
        /// 当前的考核方案（AP_Solutions 的列）：未指定组织单元的，和所属单元编码以 rangeCodes 之一开头的。
        /// </summary>
        public static DataTable SolutionList(string[] rangeCodes)
        {
            return HistorySolutionDB.GetCurrentSolutions(rangeCodes);
        }

        #endregion

        #region 考核对象

        public void AddPerformer(Employee employee)
        {
            AddPerformer(employee.ID, PerformerTypeEnum.Employee);
        }

        public void AddPerformer(Position position)
        {
            AddPerformer(position.ID, PerformerTypeEnum.Position);
        }

        public void AddPerformer(OrganizationalUnit unit)
        {
            AddPerformer(unit.ID, PerformerTypeEnum.Unit);
        }

        private void AddPerformer(Guid objectId, PerformerTypeEnum type)
        {
            DataTable table = SolutionPerformerDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            row["id"] = Guid.NewGuid();
            row["solution_id"] = Id;
            row["position_id"] = objectId;
            row["FObjectType"] = (int)type;
            table.Rows.Add(row);
            SolutionPerformerDB.Instance.Save(table);
        }

        public bool ExistsPerformer(Employee employee)
        {
            return ExistsPerformer(Id, employee.ID, (int)PerformerTypeEnum.Employee);
        }

        public bool ExistsPerformer(Position position)
        {
            return ExistsPerformer(Id, position.ID, (int)PerformerTypeEnum.Position);
        }

        public bool ExistsPerformer(OrganizationalUnit unit)
        {
            return ExistsPerformer(Id, unit.ID, (int)PerformerTypeEnum.Unit);
        }

        /// <summary>
        /// 方案是否已有该考核对象（type 为 PerformerTypeEnum 的值）。
        /// </summary>
        public static bool ExistsPerformer(Guid solutionId, Guid objectId, int type)
        {
            return SolutionPerformerDB.Instance.Exist(new string[] { "solution_id", "position_id", "FObjectType" },
                new object[] { solutionId, objectId, type });
        }

        public void RemoveEmpPerformer(Guid employeeId)
        {
            SolutionPerformerDB.Remove(Id, employeeId, (int)PerformerTypeEnum.Employee);
        }

        public void RemovePositionPerformer(Guid positionId)
        {
            SolutionPerformerDB.Remove(Id, positionId, (int)PerformerTypeEnum.Position);
        }

        public void RemoveUnitPerformer(Guid unitId)
        {
            SolutionPerformerDB.Remove(Id, unitId, (int)PerformerTypeEnum.Unit);
        }

        #endregion

        #region 员工所在的方案

        /// <summary>
        /// 员工在 date 时所在的考核方案：员工本人或其所任职位为考核对象、有效期含 date 的方案（按方案顺序取第一个）；没有时为 null。
        /// </summary>
        public static Solution GetSolution(Employee employee, DateTime date)
        {
            DataTable table = WeekPlanDB.GetSolutionsOfEmployee(employee.ID, date);
            return table.Rows.Count == 0 ? null : GetSolution(DbUtils.GetGuidValue(table.Rows[0]["ID"]));
        }

        #endregion
    }

    /// <summary>
    /// 考核对象与其所在的考核方案。
    /// </summary>
    public partial class SolutionPerformer
    {
        /// <summary>
        /// 员工本人或其所任职位为考核对象的方案（Solution 的 ArrayList），按方案顺序。
        /// </summary>
        public static ArrayList GetSolutions(Guid employeeId)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in WeekPlanDB.GetSolutionsOfEmployee(employeeId, null).Rows)
            {
                list.Add(Solution.GetSolution(DbUtils.GetGuidValue(row["ID"])));
            }
            return list;
        }
    }
}
