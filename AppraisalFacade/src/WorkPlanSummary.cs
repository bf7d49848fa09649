using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 个人绩效总结（AP_WorkPlanSummary）：考核对象在一个汇总周期的总结；考核结果汇总（AP_Gather.FWorkPlanSummaryID）指向它。
    /// </summary>
    public class WorkPlanSummary
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 新的总结（设好 ID 与属性后 Save）。
        /// </summary>
        public WorkPlanSummary()
        {
            _entity = EntityRow.New(WorkPlanSummaryDB.Instance);
        }

        /// <summary>
        /// 按 ID 取；不存在时抛出异常。
        /// </summary>
        public WorkPlanSummary(Guid id)
        {
            _entity = EntityRow.Load(WorkPlanSummaryDB.Instance, id);
        }

        /// <summary>
        /// 考核对象在汇总周期的总结；没有时为 null。
        /// </summary>
        public static WorkPlanSummary GetWorkPlanSummary(Guid gatherPeriodId, Guid performerId)
        {
            Guid id = WorkPlanSummaryDB.GetId(gatherPeriodId, performerId);
            return id == Guid.Empty ? null : new WorkPlanSummary(id);
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
            set { Row["FID"] = value; }
        }

        public string FContents
        {
            get { return DbUtils.GetStringValue(Row["FContents"]); }
            set { Row["FContents"] = value; }
        }

        public Guid FPerformerID
        {
            get { return DbUtils.GetGuidValue(Row["FPerformerID"]); }
            set { Row["FPerformerID"] = value; }
        }

        public Guid GatherPeriodId
        {
            get { return DbUtils.GetGuidValue(Row["FGatherPeriodID"]); }
            set { Row["FGatherPeriodID"] = value; }
        }

        public DateTime SaveTime
        {
            get { return DbUtils.GetDateTimeValue(Row["FSaveTime"], DateTime.MinValue); }
            set { Row["FSaveTime"] = value; }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 在事务中保存（总结只有一行，一次写入）。
        /// </summary>
        public void SaveWithTrans()
        {
            _entity.Save();
        }

        /// <summary>
        /// 考核对象在该汇总周期是否已有总结（每人每个汇总周期一篇）。
        /// </summary>
        public static bool IsExistSummaryInGatherPeriod(Guid gatherPeriodId, Guid performerId)
        {
            return WorkPlanSummaryDB.GetId(gatherPeriodId, performerId) != Guid.Empty;
        }

        /// <summary>
        /// 考核对象的总结及其汇总周期，最近的周期在前：FID、FGatherPeriodID、FName、FStartDate、FEndDate、FContents、FSaveTime。
        /// </summary>
        public static DataTable GetWorkPlanSummaryInfo(Guid performerId)
        {
            return WorkPlanSummaryInfoDB.GetByPerformer(performerId);
        }

        /// <summary>
        /// 考核周期的个人绩效总结页面（周期属于一个汇总周期时才有总结）；周期不属于汇总周期时为空串。
        /// </summary>
        public static string GetSummaryURL(Guid periodId)
        {
            return WorkPlanSummaryDB.GetGatherPeriodOfPeriod(periodId) == Guid.Empty ? "" : "PersonalSummaryView.aspx?periodId=" + periodId;
        }

        public static bool IsExitSummaryPlan(Guid id)
        {
            return id != Guid.Empty && WorkPlanSummaryDB.Instance.Exist("FID", id);
        }

        /// <summary>
        /// 考核对象在考核周期（所属汇总周期）的总结（FID、FContents、…）。
        /// </summary>
        public static DataTable GetSummary(Guid periodId, Guid employeeId)
        {
            return WorkPlanSummaryDB.GetByPeriod(periodId, employeeId);
        }

        public static DataTable GetSummaryByPeriod(Guid periodId, Guid employeeId)
        {
            return WorkPlanSummaryDB.GetByPeriod(periodId, employeeId);
        }

        /// <summary>
        /// 写总结的考核对象、方案与周期（考核结果汇总 gatherId 的）：PeriodID、empName（姓名,组织单元,主职位，PersonalSummary 按逗号拆分）、solutionName、valid_from、valid_to、
        /// FWorkPlanSummaryID、GatherID、SolutionID。
        /// </summary>
        public static DataTable GetEmployeeInfo(Guid gatherId, Guid employeeId)
        {
            return WorkPlanSummaryDB.GetGatherInfo(gatherId, employeeId);
        }

        /// <summary>
        /// 填写个人绩效总结：已有总结（summaryId）时改写其内容，否则新建一篇并挂到考核结果汇总 gatherId 上。
        /// </summary>
        public static void FillPersonalSummary(bool hasSummary, Guid summaryId, Guid gatherId, string contents)
        {
            if (summaryId != Guid.Empty)
            {
                WorkPlanSummary summary = new WorkPlanSummary(summaryId);
                summary.FContents = contents;
                summary.SaveTime = DateTime.Now;
                summary.Save();
                return;
            }
            DataTable gather = AppraiseGatherDB.Instance.GetEntityData(gatherId.ToString());
            WorkPlanSummary created = new WorkPlanSummary();
            created.ID = Guid.NewGuid();
            created.FContents = contents;
            created.SaveTime = DateTime.Now;
            created.FPerformerID = DbUtils.GetGuidValue(gather.Rows[0]["EmpID"]);
            created.GatherPeriodId = WorkPlanSummaryDB.GetGatherPeriodOfPeriod(DbUtils.GetGuidValue(gather.Rows[0]["PeriodID"]));
            created.Save();
            WorkPlanSummaryDB.LinkToGather(gatherId, created.ID);
        }

        /// <summary>
        /// 评价者在该项调查中可否查看被评人的个人总结。
        /// </summary>
        public static bool IsViewSummary(Guid solutionId, Guid surveyId)
        {
            Survey survey = Survey.GetSurvey(surveyId);
            return survey != null && survey.IsViewSummarize;
        }

        #endregion
    }
}
