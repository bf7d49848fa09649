using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核周期：属于一个考核方案；启动后为每个有目标的考核对象建立目标考核流程实例和考核结果汇总，360 度考核的考核对象也有汇总。
    /// </summary>
    public partial class Period
    {
        #region 字段

        private DataRow _row;

        #endregion

        #region 构造

        internal Period(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 按周期 ID 取周期；不存在时为 null。
        /// </summary>
        public static Period GetPeriod(Guid periodId)
        {
            DataTable table = PeriodDB.Instance.GetEntityData(periodId.ToString());
            if (table.Rows.Count == 0)
            {
                return null;
            }
            return new Period(table.Rows[0]);
        }

        /// <summary>
        /// 周期所属方案的 ID（字符串）；周期不存在时为空串。
        /// </summary>
        public static string GetSolutionId(Guid periodId)
        {
            Period period = GetPeriod(periodId);
            return period == null ? string.Empty : period.SolutionId.ToString();
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(_row["ID"]); }
        }

        internal Guid SolutionId
        {
            get { return DbUtils.GetGuidValue(_row["SolutionID"]); }
        }

        public Solution Solution
        {
            get { return Solution.GetSolution(SolutionId); }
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

        public DateTime ValidFrom
        {
            get { return DbUtils.GetDateTimeValue(_row["ValidFrom"], DateTime.MinValue); }
            set { _row["ValidFrom"] = value; }
        }

        public DateTime ValidTo
        {
            get { return DbUtils.GetDateTimeValue(_row["ValidTo"], DateTime.MinValue); }
            set { _row["ValidTo"] = value; }
        }

        /// <summary>
        /// 起止日期，周期下拉列表（360 度过程管理、结果汇总）显示的文本，如“2026-01-01～2026-12-31”（推断）。
        /// </summary>
        public string ValidFrom_To
        {
            get { return ValidFrom.ToString("yyyy-MM-dd") + "～" + ValidTo.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// 考核操作期间的开始日期（operate_from）。
        /// </summary>
        public DateTime OperationFromDate
        {
            get { return DbUtils.GetDateTimeValue(_row["operate_from"], DateTime.MinValue); }
            set { _row["operate_from"] = value; }
        }

        /// <summary>
        /// 考核操作期间的截止日期（operate_to）。
        /// </summary>
        public DateTime OperationToDate
        {
            get { return DbUtils.GetDateTimeValue(_row["operate_to"], DateTime.MinValue); }
            set { _row["operate_to"] = value; }
        }

        public PeriodStatus Status
        {
            get { return (PeriodStatus)DbUtils.GetInt32Value(_row["Status"], 0); }
            set { _row["Status"] = (int)value; }
        }

        /// <summary>
        /// 所属汇总周期（FGatherPeriodID）。
        /// </summary>
        public Guid GatherPeriodID
        {
            get { return DbUtils.GetGuidValue(_row["FGatherPeriodID"]); }
            set { _row["FGatherPeriodID"] = value; }
        }

        public string FTitle
        {
            get { return DbUtils.GetStringValue(_row["FTitle"]); }
            set { _row["FTitle"] = value; }
        }

        public string TaskTitleName
        {
            get { return DbUtils.GetStringValue(_row["TaskTitleName"]); }
            set { _row["TaskTitleName"] = value; }
        }

        /// <summary>
        /// 考核表方式：0 标准表，1 自定义表（ObjectiveAppraisalCustomForm）。
        /// </summary>
        public int ObjectiveFormMode
        {
            get { return DbUtils.GetInt32Value(_row["ObjectiveFormMode"], 0); }
            set { _row["ObjectiveFormMode"] = value; }
        }

        public int FIsAllowScore
        {
            get { return DbUtils.GetInt32Value(_row["FIsAllowScore"], 0); }
            set { _row["FIsAllowScore"] = value; }
        }

        public PeriodStartMode StartMode
        {
            get { return (PeriodStartMode)DbUtils.GetInt32Value(_row["StartMode"], 0); }
            set { _row["StartMode"] = (int)value; }
        }

        public DateTime StartTime
        {
            get { return DbUtils.GetDateTimeValue(_row["StartTime"], DateTime.MinValue); }
            set { _row["StartTime"] = value == DateTime.MinValue ? (object)DBNull.Value : value; }
        }

        public PeriodSendDownType SendDownType
        {
            get { return (PeriodSendDownType)DbUtils.GetInt32Value(_row["SendDownType"], 0); }
            set { _row["SendDownType"] = (int)value; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 保存对属性的修改。
        /// </summary>
        public void Update()
        {
            PeriodDB.Instance.Save(_row.Table);
        }

        /// <summary>
        /// 修改周期的设置并保存（PeriodModify）。
        /// </summary>
        public void Update(string name, DateTime validFrom, DateTime validTo, DateTime operationFrom, DateTime operationTo,
            string title, Guid gatherPeriodId, string taskTitleName, int objectiveFormMode, int isAllowScore,
            Guid configureItemSchemeId, PeriodStartMode startMode, DateTime startTime)
        {
            Name = name;
            ValidFrom = validFrom;
            ValidTo = validTo;
            OperationFromDate = operationFrom;
            OperationToDate = operationTo;
            FTitle = title;
            GatherPeriodID = gatherPeriodId;
            TaskTitleName = taskTitleName;
            ObjectiveFormMode = objectiveFormMode;
            FIsAllowScore = isAllowScore;
            _row["FConfigureItemSchemeID"] = configureItemSchemeId;
            StartMode = startMode;
            StartTime = startTime;
            Update();
        }

        /// <summary>
        /// 周期能否启动；不能时 result 为原因。
        /// 周期须未启动、须有考核对象的目标（只做调查考核的方案除外）；按权重考核时每个考核对象第一级目标的权重合计须为 100
        /// （方案允许超过时不少于 100），按分值考核时须等于方案满分。
        /// </summary>
        public bool CanStart(ref string result)
        {
            if (Status != PeriodStatus.Inactive && Status != PeriodStatus.Ready)
            {
                result = "考核周期“" + Name + "”已启动或已结束，不能再启动！";
                return false;
            }
            DataTable performers = ObjectiveDB.GetPerformers(Id);
            Solution solution = Solution;
            if (performers.Rows.Count == 0 && solution.AppraiseMethod != AppraiseMethod.Survey)
            {
                result = "考核周期“" + Name + "”没有考核对象的目标，不能启动！";
                return false;
            }
            foreach (DataRow row in performers.Rows)
            {
                decimal total = ObjectiveDB.GetTopLevelWeight(DbUtils.GetGuidValue(row["PerformerID"]), Id);
                if (!Objective.IsTotalWeightValid(solution, total))
                {
                    result = "考核周期“" + Name + "”中有考核对象的目标权重（分值）合计为 " + total.ToString("0.00")
                        + "，不符合考核方案的要求，不能启动！";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 启动考核周期：状态改为已启动，为每个有目标的考核对象建立目标考核流程实例（进行中）
        /// 和考核结果汇总（目标、调查权重取自方案），有调查考核的方案为其考核对象员工也建立汇总。已有的不重建。
        /// </summary>
        public static void StartPeriod(Guid periodId)
        {
            Period period = GetPeriod(periodId);
            if (period == null)
            {
                throw new ArgumentException("Period " + periodId + " does not exist", "periodId");
            }
            string reason = string.Empty;
            if (!period.CanStart(ref reason))
            {
                throw new InvalidOperationException(reason);
            }
            Solution solution = period.Solution;
            foreach (DataRow row in ObjectiveDB.GetPerformers(periodId).Rows)
            {
                Guid performerId = DbUtils.GetGuidValue(row["PerformerID"]);
                if (ObjectiveProcInstsDB.GetByPerformer(performerId, periodId).Rows.Count == 0)
                {
                    DataTable procInsts = ObjectiveProcInstsDB.Instance.EmptyTable;
                    DataRow procInst = procInsts.NewRow();
                    procInst["ID"] = Guid.NewGuid();
                    procInst["EmpID"] = performerId;
                    procInst["PeriodID"] = periodId;
                    procInst["Status"] = (int)ObjectiveProcInstsType.Doing;
                    procInst["Score"] = 0m;
                    procInst["ExamType"] = DbUtils.GetInt32Value(row["ExamType"], 0);
                    procInsts.Rows.Add(procInst);
                    ObjectiveProcInstsDB.Instance.Save(procInsts);
                }
                AddGather(periodId, performerId, solution);
            }
            // 360 度考核的考核对象（方案中的员工及职位的任职者）没有目标时也有考核结果汇总，个人总结与调查得分记在其上。
            if (solution.AppraiseMethod != AppraiseMethod.Objective)
            {
                foreach (DataRow row in SurveyGroupEmployee.GetEmployeeBySolutionId(solution.Id).Rows)
                {
                    AddGather(periodId, DbUtils.GetGuidValue(row["First"]), solution);
                }
            }
            PeriodDB.UpdateStatus(periodId, (int)PeriodStatus.Started);
        }

        /// <summary>
        /// 建考核对象在周期的考核结果汇总（目标、调查权重取自方案）；已有的不重建。
        /// </summary>
        internal static void AddGather(Guid periodId, Guid performerId, Solution solution)
        {
            if (AppraiseGatherDB.GetGather(periodId, performerId).Rows.Count == 0)
            {
                DataTable gathers = AppraiseGatherDB.Instance.EmptyTable;
                DataRow gather = gathers.NewRow();
                gather["ID"] = Guid.NewGuid();
                gather["EmpID"] = performerId;
                gather["PeriodID"] = periodId;
                gather["ObjectiveWeight"] = solution.GetAppraiseMethodWeight(AppraiseMethod.Objective);
                gather["SurveyWeight"] = solution.GetAppraiseMethodWeight(AppraiseMethod.Survey);
                gather["ObjectiveScore"] = 0m;
                gather["SurveyScore"] = 0m;
                gather["TotalScore"] = 0m;
                gathers.Rows.Add(gather);
                AppraiseGatherDB.Instance.Save(gathers);
            }
        }

        /// <summary>
        /// 评价指南（考核人评价时看到的说明）。
        /// </summary>
        public string AppriaseGuide
        {
            get { return DbUtils.GetStringValue(_row["AppraiseGuide"]); }
        }

        /// <summary>
        /// 保存评价指南（drabero_AppraiseGuide）。
        /// </summary>
        public void UpdateAppraiseGuide(string guide)
        {
            PeriodDB.UpdateAppraiseGuide(Id, guide);
            _row["AppraiseGuide"] = guide;
        }

        /// <summary>
        /// 方案在汇总周期中是否已有考核周期（GatherPeriodSolutions 对应前检查）。
        /// </summary>
        public static bool CheckExistGatherPeriod(Guid gatherPeriodId, Guid solutionId)
        {
            return PeriodDB.CountInGatherPeriod(gatherPeriodId, solutionId) > 0;
        }

        /// <summary>
        /// 把周期对应到另一个汇总周期：周期取汇总周期的名称和起止日期（GatherPeriodSolutions）。
        /// </summary>
        public static void Update(string name, DateTime validFrom, DateTime validTo, Guid periodId, Guid gatherPeriodId)
        {
            PeriodDB.UpdateGatherPeriod(periodId, name, validFrom, validTo, gatherPeriodId);
        }

        /// <summary>
        /// 同一方案中排在本周期之前的周期（按 Sequence、ValidFrom）；本周期是第一个时为 null。
        /// </summary>
        public Period PreviousPeriod
        {
            get
            {
                DataRow previous = null;
                foreach (DataRow row in PeriodDB.GetPeriodsBySolution(SolutionId).Rows)
                {
                    if (DbUtils.GetGuidValue(row["ID"]) == Id)
                    {
                        return previous == null ? null : new Period(previous);
                    }
                    previous = row;
                }
                return null;
            }
        }

        /// <summary>
        /// 周期内是否已有考核对象设了目标。
        /// </summary>
        public bool CheckExistObjective()
        {
            return PeriodDB.CountObjectives(Id, false) > 0;
        }

        /// <summary>
        /// 周期内是否已有子目标（有上级目标的目标）。
        /// </summary>
        public bool CheckExistObjectiveChild()
        {
            return PeriodDB.CountObjectives(Id, true) > 0;
        }

        /// <summary>
        /// 周期内是否已有用户自己（“我的目标”）建立、不是下达的目标。
        /// </summary>
        public bool CheckExistObjectiveByUser()
        {
            return PeriodDB.CountObjectivesByUser(Id) > 0;
        }

        /// <summary>
        /// 设置目标的下达方式（PeriodSendDownType / SendDownTypeEnum 的值）。
        /// </summary>
        public void UpdateSendDownType(int sendDownType)
        {
            PeriodDB.UpdateField(Id, "SendDownType", sendDownType);
            _row["SendDownType"] = sendDownType;
        }

        /// <summary>
        /// 以逗号分隔的周期是否都属于同一个汇总周期。
        /// </summary>
        public static bool IsSameGatherPeriod(string periodIds)
        {
            Guid gatherPeriodId = Guid.Empty;
            bool first = true;
            foreach (string id in periodIds.Split(','))
            {
                if (id.Trim().Length == 0)
                {
                    continue;
                }
                Period period = GetPeriod(new Guid(id.Trim()));
                Guid current = period == null ? Guid.Empty : period.GatherPeriodID;
                if (!first && current != gatherPeriodId)
                {
                    return false;
                }
                gatherPeriodId = current;
                first = false;
            }
            return true;
        }

        /// <summary>
        /// 汇总周期中考核对象参加的考核周期（AppraiseSummarize）：ID、Name（方案名称）、Valid_From、Valid_To，按开始日期。
        /// </summary>
        public static DataTable GetPeriodInfoByGatherAndPerformer(Guid gatherPeriodId, Guid performerId)
        {
            return PeriodDB.GetByGatherAndPerformer(gatherPeriodId, performerId);
        }

        /// <summary>
        /// 重置考核周期（PeriodReset）：删除启动后产生的目标考核流程实例、各环节的评分和考核结果汇总，
        /// 周期回到未启动，操作期间改为新的起止日期；目标保留，可再次启动。
        /// </summary>
        public static void ResetPeriod(Guid periodId, DateTime operationFrom, DateTime operationTo)
        {
            PeriodDB.DropAppraisalData(periodId);
            PeriodDB.UpdateStatus(periodId, (int)PeriodStatus.Inactive); // 推断：重置后为未启动
            PeriodDB.UpdateField(periodId, "operate_from", operationFrom);
            PeriodDB.UpdateField(periodId, "operate_to", operationTo);
        }

        /// <summary>
        /// 结束考核周期。
        /// </summary>
        public static void StopPeriod(Guid periodId)
        {
            PeriodDB.UpdateStatus(periodId, (int)PeriodStatus.Completed);
        }

        #endregion
    }
}
