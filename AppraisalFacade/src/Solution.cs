using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核方案：分值范围、目标权重方式、考核方式及其权重；下设考核周期。
    /// </summary>
    public partial class Solution
    {
        #region 字段

        private DataRow _row;

        #endregion

        #region 构造

        private Solution(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 按方案 ID 取方案；不存在时为 null。
        /// </summary>
        public static Solution GetSolution(Guid solutionId)
        {
            DataTable table = SolutionDB.Instance.GetEntityData(solutionId.ToString());
            if (table.Rows.Count == 0)
            {
                return null;
            }
            return new Solution(table.Rows[0]);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["ID"]); }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(_row["Name"]); }
            set { _row["Name"] = value; }
        }

        public string Description
        {
            get { return DbUtils.GetStringValue(_row["Description"]); }
            set { _row["Description"] = value; }
        }

        public int Sequence
        {
            get { return DbUtils.GetInt32Value(_row["Sequence"], 0); }
            set { _row["Sequence"] = value; }
        }

        public SolutionStatus Status
        {
            get { return (SolutionStatus)DbUtils.GetInt32Value(_row["Status"], 0); }
            set { _row["Status"] = (int)value; }
        }

        public AppraiseMethod AppraiseMethod
        {
            get { return (AppraiseMethod)DbUtils.GetInt32Value(_row["AppraiseMethod"], 0); }
            set { _row["AppraiseMethod"] = (int)value; }
        }

        /// <summary>
        /// 考核对象类型（0 员工，1 组织单元，2 职位）。
        /// </summary>
        public ExamTypeEnum ExamType
        {
            get { return (ExamTypeEnum)DbUtils.GetInt32Value(_row["ExamType"], 0); }
            set { _row["ExamType"] = (int)value; }
        }

        /// <summary>
        /// 目标权重方式：按百分比权重或按分值。
        /// </summary>
        public ObjectiveWeightEnum ObjectiveWeightType
        {
            get { return (ObjectiveWeightEnum)DbUtils.GetInt32Value(_row["ObjectiveWeightType"], 0); }
            set { _row["ObjectiveWeightType"] = (int)value; }
        }

        /// <summary>
        /// 得分是否允许超出目标分值。
        /// </summary>
        public ScoreOverrunEnum ScoreOverrun
        {
            get { return (ScoreOverrunEnum)DbUtils.GetInt32Value(_row["ScoreOverrun"], 0); }
            set { _row["ScoreOverrun"] = (int)value; }
        }

        /// <summary>
        /// 是否允许目标权重合计超过 100（1 允许）。
        /// </summary>
        public int WeightOver
        {
            get { return DbUtils.GetInt32Value(_row["WeightOver"], 0); }
            set { _row["WeightOver"] = value; }
        }

        public decimal MiniScore
        {
            get { return DbUtils.GetDecimalValue(_row["MiniScore"], 0); }
            set { _row["MiniScore"] = value; }
        }

        /// <summary>
        /// 方案满分；按分值设权重时即目标分值合计的上限。
        /// </summary>
        public decimal MaxScore
        {
            get { return DbUtils.GetDecimalValue(_row["MaxScore"], 0); }
            set { _row["MaxScore"] = value; }
        }

        public DateTime ValidFrom
        {
            get { return DbUtils.GetDateTimeValue(_row["ValidFrom"], DateTime.MinValue); }
            set { _row["ValidFrom"] = value; }
        }

        public DateTime ValidTo
        {
            get { return DbUtils.GetDateTimeValue(_row["ValidTo"], DateTime.MinValue); }
            set { _row["ValidTo"] = value == DateTime.MinValue ? (object)DBNull.Value : value; }
        }

        public bool IsUseEssentiality
        {
            get { return DbUtils.GetBooleanValue(_row["IsUseEssentiality"], false); }
            set { _row["IsUseEssentiality"] = value; }
        }

        public Guid EssentialityGroupId
        {
            get { return DbUtils.GetGuidValue(_row["EssentialityGroupId"]); }
            set { _row["EssentialityGroupId"] = value; }
        }

        public TypeAndSendEnum KPICategoryAndSendType
        {
            get { return (TypeAndSendEnum)DbUtils.GetInt32Value(_row["KPICategoryAndSendType"], 0); }
            set { _row["KPICategoryAndSendType"] = (int)value; }
        }

        public LevelScoreTypeEnum LevelScoreType
        {
            get { return (LevelScoreTypeEnum)DbUtils.GetInt32Value(_row["LevelScoreType"], 0); }
            set { _row["LevelScoreType"] = (int)value; }
        }

        public Guid LevelScoreGroupId
        {
            get { return DbUtils.GetGuidValue(_row["LevelScoreGroupId"]); }
            set { _row["LevelScoreGroupId"] = value; }
        }

        public WorkflowControlEnum WorkflowControlType
        {
            get { return (WorkflowControlEnum)DbUtils.GetInt32Value(_row["WorkflowControlType"], 0); }
            set { _row["WorkflowControlType"] = (int)value; }
        }

        public SubmitMode SubmitMode
        {
            get { return (SubmitMode)DbUtils.GetInt32Value(_row["SubmitMode"], 0); }
            set { _row["SubmitMode"] = (int)value; }
        }

        /// <summary>
        /// 是否允许修订考核总分。
        /// </summary>
        public bool IsEditTotalScore
        {
            get { return DbUtils.GetBooleanValue(_row["IsEditTotalScore"], false); }
            set { _row["IsEditTotalScore"] = value; }
        }

        /// <summary>
        /// 修订考核总分的方式。
        /// </summary>
        public EditPeriodScoreType EditTotalScoreType
        {
            get { return (EditPeriodScoreType)DbUtils.GetInt32Value(_row["EditTotalScoreType"], 0); }
            set { _row["EditTotalScoreType"] = (int)value; }
        }

        public decimal EditMin
        {
            get { return DbUtils.GetDecimalValue(_row["EditMin"], 0); }
            set { _row["EditMin"] = value; }
        }

        public decimal EditMax
        {
            get { return DbUtils.GetDecimalValue(_row["EditMax"], 0); }
            set { _row["EditMax"] = value; }
        }

        /// <summary>
        /// 按比例修订时，修订分可偏离总分的比例（0.1 即满分的 10%）。
        /// </summary>
        public decimal EditRange
        {
            get { return DbUtils.GetDecimalValue(_row["EditRange"], 0); }
            set { _row["EditRange"] = value; }
        }

        public AppraiseLevelInputModeEnum AppraiseLevelInputMode
        {
            get { return (AppraiseLevelInputModeEnum)DbUtils.GetInt32Value(_row["AppraiseLevelInputMode"], 0); }
            set { _row["AppraiseLevelInputMode"] = (int)value; }
        }

        public AppraiseLevelConfirmModeEnum AppraiseLevelConfirmMode
        {
            get { return (AppraiseLevelConfirmModeEnum)DbUtils.GetInt32Value(_row["AppraiseLevelConfirmMode"], 0); }
            set { _row["AppraiseLevelConfirmMode"] = (int)value; }
        }

        /// <summary>
        /// 考核等级所用的等级分组。
        /// </summary>
        public Guid AppraiseLevelGroupId
        {
            get { return DbUtils.GetGuidValue(_row["AppraiseLevelGroupId"]); }
            set { _row["AppraiseLevelGroupId"] = value; }
        }

        /// <summary>
        /// 方案下的考核周期（Period 的 ArrayList）。
        /// </summary>
        public ArrayList Periods
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (DataRow row in PeriodDB.GetPeriodsBySolution(Id).Rows)
                {
                    list.Add(new Period(row));
                }
                return list;
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 在方案下新建考核周期（SolutionCreate_Step4）：周期名取所属的汇总周期名，状态为未激活。
        /// </summary>
        public Period CreatePeriod(string gatherPeriodName, Guid gatherPeriodId, string description,
            DateTime validFrom, DateTime validTo, DateTime operationFrom, DateTime operationTo,
            string title, string taskTitleName, int objectiveFormMode, int isAllowScore, Guid configureItemSchemeId,
            PeriodStartMode startMode, DateTime startTime)
        {
            DataTable table = PeriodDB.Instance.EmptyTable;
            DataRow row = table.NewRow();
            row["ID"] = Guid.NewGuid();
            row["SolutionID"] = Id;
            row["Name"] = gatherPeriodName;
            row["Description"] = description;
            row["Sequence"] = PeriodDB.GetPeriodsBySolution(Id).Rows.Count + 1;
            row["ValidFrom"] = validFrom;
            row["ValidTo"] = validTo;
            row["operate_from"] = operationFrom;
            row["operate_to"] = operationTo;
            row["Status"] = (int)PeriodStatus.Inactive;
            row["FGatherPeriodID"] = gatherPeriodId;
            row["FTitle"] = title;
            row["TaskTitleName"] = taskTitleName;
            row["ObjectiveFormMode"] = objectiveFormMode;
            row["FIsAllowScore"] = isAllowScore;
            row["FConfigureItemSchemeID"] = configureItemSchemeId;
            row["StartMode"] = (int)startMode;
            row["StartTime"] = startTime == DateTime.MinValue ? (object)DBNull.Value : startTime;
            row["SendDownType"] = (int)PeriodSendDownType.UnSendDown;
            table.Rows.Add(row);
            PeriodDB.Instance.Save(table);
            return Period.GetPeriod((Guid)row["ID"]);
        }

        /// <summary>
        /// 考核方式的权重（小数，0.6 即 60%）：Objective 为目标考核所占权重，Survey 为调查考核所占权重。
        /// </summary>
        public decimal GetAppraiseMethodWeight(AppraiseMethod method)
        {
            return DbUtils.GetDecimalValue(_row[MethodWeightColumn(method)], 0);
        }

        public void SetAppraiseMethodWeight(AppraiseMethod method, decimal weight)
        {
            _row[MethodWeightColumn(method)] = weight;
        }

        private static string MethodWeightColumn(AppraiseMethod method)
        {
            switch (method)
            {
                case AppraiseMethod.Objective:
                    return "ObjectiveWeight";
                case AppraiseMethod.Survey:
                    return "SurveyWeight";
                default:
                    throw new ArgumentException("AppraiseMethod " + method + " has no weight of its own", "method");
            }
        }

        /// <summary>
        /// 关闭方案（不再使用）。
        /// </summary>
        public void Close()
        {
            Status = SolutionStatus.Closed;
            SaveChanges();
        }

        /// <summary>
        /// 删除方案下的一个周期，连同其评价分组（成员、指标类别）和目标；已启动的周期有考核数据，删除失败。
        /// </summary>
        public void DeletePeriod(Guid periodId)
        {
            PeriodDB.Drop(periodId);
        }

        /// <summary>
        /// 删除方案及其全部周期、考核对象和评价方案。
        /// </summary>
        public void Delete()
        {
            foreach (DataRow row in PeriodDB.GetPeriodsBySolution(Id).Rows)
            {
                PeriodDB.Drop(DbUtils.GetGuidValue(row["ID"]));
            }
            SolutionPerformerDB.DropBySolution(Id);
            SurveyGroupDB.DropBySolution(Id);
            SolutionDB.Instance.Delete(Id.ToString());
        }

        /// <summary>
        /// 保存对属性的修改。
        /// </summary>
        public void SaveChanges()
        {
            SolutionDB.Instance.Save(_row.Table);
        }

        #endregion
    }
}
