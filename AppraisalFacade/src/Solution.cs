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

        /// <summary>
        /// 设置即保存（IsSaveImmediately）的属性在设置时保存（SolutionModify 的 360 度设置逐项设置后不再 SaveChanges）。
        /// </summary>
        private void SaveIfImmediately()
        {
            if (IsSaveImmediately)
            {
                SaveChanges();
            }
        }

        #endregion
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.WebUI;

    /// <summary>
    /// 方案维护页（SolutionModify）的其余设置：查看等级与过程数据的限制、预警、调查自评、过程管理。
    /// </summary>
    public partial class Solution
    {
        #region 设置

        private bool _isSaveImmediately = true;

        /// <summary>
        /// 为真（缺省）时，设置即保存的属性（RestricTo）在设置时保存；页面成批修改时先置为假，最后 SaveChanges。
        /// </summary>
        public bool IsSaveImmediately
        {
            get { return _isSaveImmediately; }
            set { _isSaveImmediately = value; }
        }

        /// <summary>
        /// 1：被考核人本人不可查看自己的考核等级。
        /// </summary>
        public int ViewLevelSelf
        {
            get { return DbUtils.GetInt32Value(_row["ViewLevelSelf"], 0); }
            set { _row["ViewLevelSelf"] = value; }
        }

        /// <summary>
        /// 1：评估人不可查看被考核人的考核等级（指定了评估人时只限于他们，见 SetNotViewAssigners）。
        /// </summary>
        public int ViewLevelAssigner
        {
            get { return DbUtils.GetInt32Value(_row["ViewLevelAssigner"], 0); }
            set { _row["ViewLevelAssigner"] = value; }
        }

        /// <summary>
        /// 1：被考核人本人不可查看考核过程的数据（评估人的评分与点评）。
        /// </summary>
        public int IsNotViewProcessData
        {
            get { return DbUtils.GetInt32Value(_row["IsNotViewProcessData"], 0); }
            set { _row["IsNotViewProcessData"] = value; }
        }

        /// <summary>
        /// 1：上级可查看下级的考核数据（011 的 F7 查询以 SubordinateView = 1 取方案）。
        /// </summary>
        public int SubordinateView
        {
            get { return DbUtils.GetInt32Value(_row["SubordinateView"], 0); }
            set { _row["SubordinateView"] = value; }
        }

        /// <summary>
        /// 周期结束前预警的天数。
        /// </summary>
        public int Forewarn
        {
            get { return DbUtils.GetInt32Value(_row["Forewarn"], 0); }
            set { _row["Forewarn"] = value; }
        }

        /// <summary>
        /// 被考核人是否参加对自己的调查评价。
        /// </summary>
        public SurveySelfMarkMode SurveySelfMark
        {
            get { return (SurveySelfMarkMode)DbUtils.GetInt32Value(_row["SurveySelfMark"], 0); }
            set { _row["SurveySelfMark"] = (int)value; SaveIfImmediately(); }
        }

        /// <summary>
        /// 是否做过程管理：设了过程管理频度（FWeekPlanIntervalID）即是；置为假时清除频度。
        /// </summary>
        public bool IsNeedProcessManage
        {
            get
            {
                string intervalId = FWeekPlanIntervalID;
                return intervalId.Length != 0 && new Guid(intervalId) != Guid.Empty;
            }
            set
            {
                if (!value)
                {
                    FWeekPlanIntervalID = string.Empty;
                }
            }
        }

        /// <summary>
        /// 方案是否已有考核对象。
        /// </summary>
        public bool IsExistPerformer
        {
            get { return SolutionPerformerDB.Instance.Exist("solution_id", Id); }
        }

        /// <summary>
        /// 正在进行的周期（已就绪或已启动的第一个）；没有时为 null。
        /// </summary>
        public Period ActivePeriod
        {
            get
            {
                foreach (Period period in Periods)
                {
                    // 推断：已就绪（目标已下达）与已启动的周期都算正在进行。
                    if (period.Status == PeriodStatus.Ready || period.Status == PeriodStatus.Started)
                    {
                        return period;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 方案的周期列表（AP_Periods 的列，另有 FObjectiveFormMode、FStartMode），按序号、开始日期。
        /// </summary>
        public DataTable getPeriodList()
        {
            DataTable table = PeriodDB.GetPeriodsBySolution(Id);
            table.Columns.Add("FObjectiveFormMode", typeof(int), "ObjectiveFormMode");
            table.Columns.Add("FStartMode", typeof(int), "StartMode");
            return table;
        }

        /// <summary>
        /// 是否有尚未考核的周期采用了“可配置评估表模式”（ObjectiveFormMode 1）。
        /// </summary>
        public bool ExistsPeriodsUseChangedForm()
        {
            return SolutionDB.ExistsPeriodsUseChangedForm(Id);
        }

        public bool IsExistDefaultSueveyGroup()
        {
            return IsExistDefaultSurveyGroup();
        }

        /// <summary>
        /// 方案的评价方案（id、Name、DefaultFlag）。
        /// </summary>
        public DataTable GetSurveyGroupList()
        {
            return SolutionDB.GetSurveyGroups(Id, Guid.Empty);
        }

        /// <summary>
        /// 分给考核对象 performerId 的评价方案（没有分配的用默认评价方案）；performerId 不是本方案的考核对象（或其职位的任职者）时为 null。
        /// </summary>
        public DataTable GetSurveyGroupList(string performerId)
        {
            if (string.IsNullOrEmpty(performerId))
            {
                return null;
            }
            Guid id = new Guid(performerId);
            if (!SolutionPerformerDB.IsInSolution(Id, id))
            {
                return null;
            }
            DataTable table = SolutionDB.GetSurveyGroups(Id, id);
            if (table.Rows.Count == 0)
            {
                table = SolutionDB.GetSurveyGroups(Id, Guid.Empty);
                foreach (DataRow row in table.Select("DefaultFlag <> 1"))
                {
                    table.Rows.Remove(row);
                }
            }
            return table;
        }

        public static bool GetIsUseEssentiality(Guid solutionId)
        {
            Solution solution = GetSolution(solutionId);
            return solution != null && solution.IsUseEssentiality;
        }

        /// <summary>
        /// 考核对象在周期内的考核结果汇总的 ID；还没有时为空串。
        /// </summary>
        public static string GetGatherId(Guid performerId, Guid periodId)
        {
            return AppraiseGather.GetGatherId(performerId, periodId);
        }

        /// <summary>
        /// 周期所属方案的总分修订设置（IsEditTotalScore、EditTotalScoreType、EditMin、EditMax、EditRange）。
        /// </summary>
        public static DataTable GetAPDEditScoreInfo(Guid periodId)
        {
            return SolutionDB.GetEditScoreInfo(periodId);
        }

        /// <summary>
        /// 周期所属方案的总分满分（已归档的周期取归档时的值）。
        /// </summary>
        public static decimal GetAPDSolutionMetricByPeriodID(Guid periodId)
        {
            return SolutionDB.GetSolutionScoreMax(periodId);
        }

        /// <summary>
        /// 权限范围内考核类型为 examType 的方案（列见 SolutionDB.GetList），filter 为名称的一部分。
        /// </summary>
        public static DataTable GetSolutionDataTable(string[] rangeCodes, string filter, int examType)
        {
            return SolutionDB.GetList(rangeCodes, filter, examType);
        }

        #endregion

        #region 查看等级的限制

        /// <summary>
        /// 不可查看等级的评估人（FAssignerID、AssignerName）。
        /// </summary>
        public DataTable GetNotViewAssignerTable()
        {
            return SolutionDB.GetNotViewAssigners(Id);
        }

        /// <summary>
        /// 指定不可查看等级的评估人（员工 ID；null 为不指定，即全部评估人）。
        /// </summary>
        public void SetNotViewAssigners(string[] assignerIds)
        {
            ArrayList ids = new ArrayList();
            if (assignerIds != null)
            {
                foreach (string id in assignerIds)
                {
                    if (id.Trim().Length != 0 && !ids.Contains(new Guid(id)))
                    {
                        ids.Add(new Guid(id));
                    }
                }
            }
            SolutionDB.SetNotViewAssigners(Id, (Guid[])ids.ToArray(typeof(Guid)));
        }

        /// <summary>
        /// 当前用户在考核类型为 examType 的方案中不可查看等级的范围（SolutionID、PerformerID）：
        /// PerformerID 为当前员工时，是方案不许本人查看自己的等级；为空时，是当前员工作为评估人不可查看该方案任何人的等级。
        /// </summary>
        public static DataTable GetSolutionLevelRight(int examType)
        {
            UserSystem.User user = UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            Employee current = user == null ? null : user.Owner;
            return GetSolutionLevelRight(examType, current == null ? Guid.Empty : current.ID);
        }

        private static DataTable GetSolutionLevelRight(int examType, Guid employeeId)
        {
            DataTable result = new DataTable();
            result.Columns.Add("SolutionID", typeof(Guid));
            result.Columns.Add("PerformerID", typeof(Guid));
            foreach (DataRow row in SolutionDB.GetLevelViewSettings(examType, employeeId).Rows)
            {
                Guid solutionId = DbUtils.GetGuidValue(row["ID"]);
                // 推断：指定了评估人时只限于他们，未指定时限于全部评估人。
                if (DbUtils.GetInt32Value(row["ViewLevelAssigner"], 0) == 1
                    && (DbUtils.GetInt32Value(row["AssignerCount"], 0) == 0 || DbUtils.GetInt32Value(row["IsAssigner"], 0) > 0))
                {
                    result.Rows.Add(solutionId, DBNull.Value);
                }
                else if (DbUtils.GetInt32Value(row["ViewLevelSelf"], 0) == 1 && employeeId != Guid.Empty)
                {
                    result.Rows.Add(solutionId, employeeId);
                }
            }
            return result;
        }

        #endregion
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.Common;

    /// <summary>
    /// 为考核对象指定的人员（AP_Solution_Employee；FType 0 组织单元负责人，1 目标下达人，2 等级确定人）
    /// 与方案维护页的考核对象列表。考核对象以其记录 ID（AP_Solution_Performers.id）或对象本身的 ID 给出。
    /// </summary>
    public partial class Solution
    {
        #region 指定的人员

        private static Guid[] ToGuids(string ids)
        {
            ArrayList list = new ArrayList();
            foreach (string id in ids.Split(','))
            {
                if (id.Trim().Length != 0)
                {
                    list.Add(new Guid(id.Trim()));
                }
            }
            return (Guid[])list.ToArray(typeof(Guid));
        }

        private Guid GetPerformerRecordId(Guid performerId)
        {
            DataTable table = SolutionPerformerDB.GetPerformerRecord(Id, performerId);
            return table.Rows.Count == 0 ? Guid.Empty : DbUtils.GetGuidValue(table.Rows[0]["id"]);
        }

        /// <summary>
        /// 考核对象（记录 ID 或对象 ID）所指的员工、职位或组织单元的 ID；不是本方案的考核对象时为 Guid.Empty。
        /// </summary>
        public Guid GetPerformerId(Guid performerId)
        {
            DataTable table = SolutionPerformerDB.GetPerformerRecord(Id, performerId);
            return table.Rows.Count == 0 ? Guid.Empty : DbUtils.GetGuidValue(table.Rows[0]["position_id"]);
        }

        /// <summary>
        /// 为考核对象指定 type 类人员：employeeIds 为以逗号分隔的员工 ID，positionIds 为与之一一对应的所在职位（可缺）。
        /// </summary>
        public void AddSender(Guid performerId, string positionIds, string employeeIds, int type)
        {
            Guid recordId = GetPerformerRecordId(performerId);
            if (recordId == Guid.Empty)
            {
                return;
            }
            string[] employees = employeeIds.Split(',');
            string[] positions = (positionIds ?? string.Empty).Split(',');
            for (int i = 0; i < employees.Length; i++)
            {
                if (employees[i].Trim().Length == 0)
                {
                    continue;
                }
                Guid positionId = i < positions.Length && positions[i].Trim().Length != 0 ? new Guid(positions[i].Trim()) : Guid.Empty;
                SolutionPerformerDB.AddNamedEmployee(recordId, new Guid(employees[i].Trim()), positionId, type);
            }
        }

        /// <summary>
        /// 考核对象已指定的 type 类人员数。
        /// </summary>
        public int GetSenderCount(Guid performerId, int type)
        {
            Guid recordId = GetPerformerRecordId(performerId);
            return recordId == Guid.Empty ? 0 : SolutionPerformerDB.GetNamedCount(recordId, type);
        }

        /// <summary>
        /// 取消考核对象的组织单元负责人。
        /// </summary>
        public void DeleteUnitManager(string performerId)
        {
            Guid recordId = GetPerformerRecordId(new Guid(performerId));
            if (recordId != Guid.Empty)
            {
                SolutionPerformerDB.DeleteNamed(recordId, 0);
            }
        }

        /// <summary>
        /// 删除指定的人员（以逗号分隔的 FID）。
        /// </summary>
        public void DeleteSender(string fids)
        {
            SolutionPerformerDB.DeleteNamedByFID(ToGuids(fids));
        }

        /// <summary>
        /// 从多个考核对象（以逗号分隔的记录 ID）的目标下达人中删除员工 employeeIds（以逗号分隔）。
        /// </summary>
        public void DeleteSender(string performerIds, string employeeIds)
        {
            SolutionPerformerDB.DeleteNamed(ToGuids(performerIds), ToGuids(employeeIds), 1);
        }

        /// <summary>
        /// 考核对象记录的组织单元负责人（FID、FPerformerID、EM_ID、FType、EmpName、FPositionID、PositionName）。
        /// </summary>
        public static DataTable GetUnitManagerList(Guid performerId)
        {
            return SolutionPerformerDB.GetNamedEmployees(new Guid[] { performerId }, 0);
        }

        /// <summary>
        /// 考核对象记录的目标下达人，列同上。
        /// </summary>
        public static DataTable GetSenderList(Guid performerId)
        {
            return SolutionPerformerDB.GetNamedEmployees(new Guid[] { performerId }, 1);
        }

        /// <summary>
        /// 多个考核对象记录（以逗号分隔）的目标下达人，每人一行（EM_ID、EmpName、PositionName）。
        /// </summary>
        public static DataTable GetSenderList(string performerIds)
        {
            DataTable table = SolutionPerformerDB.GetNamedEmployees(ToGuids(performerIds), 1);
            return table.DefaultView.ToTable(true, "EM_ID", "EmpName", "PositionName");
        }

        /// <summary>
        /// 考核对象记录的等级确定人，列同 GetUnitManagerList。
        /// </summary>
        public static DataTable GetConfirmManList(Guid performerId)
        {
            return SolutionPerformerDB.GetNamedEmployees(new Guid[] { performerId }, 2);
        }

        /// <summary>
        /// 方案中组织单元考核对象 unitId 的负责人（EM_ID、FPositionID、EName）；未指定时没有行。
        /// </summary>
        public static DataTable GetUnitManagerInfo(Guid solutionId, Guid unitId)
        {
            DataTable table = SolutionPerformerDB.GetNamedEmployeesOf(solutionId, unitId, 0);
            table.Columns["EmpName"].ColumnName = "EName";
            return table;
        }

        /// <summary>
        /// 方案中的组织单元考核对象（position_id）及其负责人（EM_ID、FPositionID；未指定时为空）。
        /// </summary>
        public static DataTable GetAllUnitManagesInfo(Guid solutionId)
        {
            return SolutionPerformerDB.GetUnitManagers(solutionId);
        }

        private static string JoinEmpNames(DataTable table)
        {
            ArrayList names = new ArrayList();
            foreach (DataRow row in table.Rows)
            {
                string name = DbUtils.GetStringValue(row["EmpName"]);
                if (!names.Contains(name))
                {
                    names.Add(name);
                }
            }
            return string.Join(",", (string[])names.ToArray(typeof(string)));
        }

        /// <summary>
        /// 考核对象（记录 ID 或对象 ID）的目标下达人姓名，以逗号连接；未指定时为空串。
        /// </summary>
        public static string GetSenderNames(Guid performerId)
        {
            return JoinEmpNames(SolutionPerformerDB.GetNamedEmployeesOf(performerId, 1));
        }

        /// <summary>
        /// 考核对象（记录 ID 或对象 ID）的等级确定人姓名，以逗号连接；未指定时为空串。
        /// </summary>
        public static string GetConfirmManNames(Guid performerId)
        {
            return JoinEmpNames(SolutionPerformerDB.GetNamedEmployeesOf(performerId, 2));
        }

        /// <summary>
        /// 方案中组织单元 unitId 的负责人姓名；未指定负责人时为其目标下达人姓名。以逗号连接。
        /// </summary>
        public static string GetUnitManagerOrSenderNames(Guid solutionId, Guid unitId)
        {
            string names = JoinEmpNames(SolutionPerformerDB.GetNamedEmployeesOf(solutionId, unitId, 0));
            return names.Length != 0 ? names : JoinEmpNames(SolutionPerformerDB.GetNamedEmployeesOf(solutionId, unitId, 1));
        }

        #endregion

        #region 考核对象的增减

        /// <summary>
        /// 方案中由员工 employeeIds（以逗号分隔）任职的职位类考核对象的名称，以逗号连接（加入这些员工时可移去这些职位）。
        /// </summary>
        public static string GetEmpPerformerNames(Guid solutionId, string employeeIds)
        {
            ArrayList names = new ArrayList();
            foreach (DataRow row in SolutionPerformerDB.GetPerformerPositionsOfEmployees(solutionId, ToGuids(employeeIds)).Rows)
            {
                names.Add(DbUtils.GetStringValue(row["PositionName"]));
            }
            return string.Join(",", (string[])names.ToArray(typeof(string)));
        }

        /// <summary>
        /// 职位 positionIds（以逗号分隔）的任职者（EmID、EmpName；无人任职的职位 EmID 为空）。
        /// </summary>
        public static DataTable GetPositionPerformerDt(Guid solutionId, string positionIds)
        {
            return SolutionPerformerDB.GetPositionOwners(ToGuids(positionIds));
        }

        /// <summary>
        /// 职位 positionIds（以逗号分隔）中已是方案考核对象的职位（ID、PositionName）。
        /// </summary>
        public static DataTable GetPositionDt(Guid solutionId, string positionIds)
        {
            return SolutionPerformerDB.GetPerformerPositions(solutionId, ToGuids(positionIds));
        }

        /// <summary>
        /// 移去由员工 employeeIds（以逗号分隔）任职的职位类考核对象。
        /// </summary>
        public void MRemovePositionPerformer(string employeeIds)
        {
            foreach (DataRow row in SolutionPerformerDB.GetPerformerPositionsOfEmployees(Id, ToGuids(employeeIds)).Rows)
            {
                RemovePositionPerformer(DbUtils.GetGuidValue(row["ID"]));
            }
        }

        /// <summary>
        /// 移去任职于职位 positionIds（以逗号分隔）的员工类考核对象。
        /// </summary>
        public void MRemoveEmpPerformer(string positionIds)
        {
            foreach (DataRow row in SolutionPerformerDB.GetPerformerEmployeesOfPositions(Id, ToGuids(positionIds)).Rows)
            {
                RemoveEmpPerformer(DbUtils.GetGuidValue(row["ID"]));
            }
        }

        #endregion

        #region 考核对象列表

        /// <summary>
        /// 员工与职位类考核对象的列表：ID（记录）、FObjectType、ObjectID、PositionName、EmpName、ObjectType、SenderName、
        /// ConfirmName、Status。correlationIds（以逗号包围的对象 ID）中没有目标下达人的对象，其名称以逗号连接放入 escapeText。
        /// </summary>
        public DataTable GetPerformersList(out string escapeText, string correlationIds)
        {
            return PerformerTable(false, correlationIds, out escapeText);
        }

        public DataTable GetPerformersList(Guid solutionId)
        {
            string escapeText;
            return GetSolution(solutionId).PerformerTable(false, string.Empty, out escapeText);
        }

        /// <summary>
        /// 组织单元类考核对象的列表，列同 GetPerformersList：PositionName 为单元名，EmpName 为单元全名，ObjectType 为负责人。
        /// </summary>
        public DataTable GetUnitPerformersList(out string escapeText, string correlationIds)
        {
            return PerformerTable(true, correlationIds, out escapeText);
        }

        public DataTable GetUnitPerformersList(Guid solutionId)
        {
            string escapeText;
            return GetSolution(solutionId).PerformerTable(true, string.Empty, out escapeText);
        }

        private DataTable PerformerTable(bool units, string correlationIds, out string escapeText)
        {
            DataTable table = new DataTable();
            foreach (string column in new string[] { "ID", "FObjectType", "ObjectID", "PositionName", "EmpName", "ObjectType", "SenderName", "ConfirmName", "Status" })
            {
                table.Columns.Add(column, column == "FObjectType" ? typeof(int) : typeof(string));
            }
            escapeText = string.Empty;
            Period period = ActivePeriod;
            foreach (MyTriplet triplet in PerformersList)
            {
                int type = (int)triplet.Four;
                if (triplet.Second == null || (type == (int)PerformerTypeEnum.Unit) != units)
                {
                    continue;
                }
                Guid recordId = (Guid)triplet.Six;
                Guid objectId = (Guid)triplet.First;
                DataRow row = table.NewRow();
                row["ID"] = recordId;
                row["FObjectType"] = type;
                row["ObjectID"] = objectId;
                EmployeeCollection defaultSenders;
                Guid appraisedId = objectId;
                if (type == (int)PerformerTypeEnum.Employee)
                {
                    Employee employee = (Employee)triplet.Second;
                    Position position = employee.PrimaryPosition;
                    row["PositionName"] = position == null ? string.Empty : position.Name;
                    row["EmpName"] = employee.Name;
                    row["ObjectType"] = HRResource.GetResource("员工", "009036039569");
                    defaultSenders = position == null || position.HigherUp == null ? null : position.HigherUp.Owners;
                }
                else if (type == (int)PerformerTypeEnum.Position)
                {
                    Position position = (Position)triplet.Second;
                    EmployeeCollection owners = position.Owners;
                    row["PositionName"] = position.Name;
                    row["EmpName"] = JoinNames(owners);
                    row["ObjectType"] = HRResource.GetResource("职位", "009036039567");
                    defaultSenders = position.HigherUp == null ? null : position.HigherUp.Owners;
                    appraisedId = owners.Count == 0 ? Guid.Empty : owners[0].ID;
                }
                else
                {
                    OrganizationalUnit unit = (OrganizationalUnit)triplet.Second;
                    row["PositionName"] = unit.Name;
                    row["EmpName"] = unit.FullName;
                    row["ObjectType"] = GetUnitManagerNames(recordId);
                    Position principal = unit.PrincipalPosition;
                    defaultSenders = principal == null || principal.HigherUp == null ? null : principal.HigherUp.Owners;
                }
                string senders = GetSenderNames(recordId);
                if (senders.Length == 0)
                {
                    // 未指定目标下达人时，默认为上级职位的任职者。
                    senders = JoinNames(defaultSenders);
                    if (senders.Length != 0)
                    {
                        senders += HRResource.GetResource("(默认)", "009036040170");
                    }
                    else
                    {
                        senders = HRResource.GetResource("(无默认目标下达人)", "009036042834");
                        if (correlationIds != null && correlationIds.ToLower().IndexOf(objectId.ToString().ToLower()) >= 0)
                        {
                            escapeText += (escapeText.Length == 0 ? string.Empty : ",") + (string)triplet.Five;
                        }
                    }
                }
                row["SenderName"] = senders;
                row["ConfirmName"] = GetConfirmManNames(recordId);
                row["Status"] = period != null && appraisedId != Guid.Empty && AppraiseGather.GetGatherId(appraisedId, period.Id).Length != 0
                    ? HRResource.GetResource("考核中", "009036044021")
                    : HRResource.GetResource("未考核", "009036044020");
                table.Rows.Add(row);
            }
            return table;
        }

        private static string JoinNames(EmployeeCollection employees)
        {
            string names = string.Empty;
            if (employees != null)
            {
                foreach (Employee employee in employees)
                {
                    names += (names.Length == 0 ? string.Empty : ",") + employee.Name;
                }
            }
            return names;
        }

        #endregion
    }
}
