using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核方案的申诉流程设置：方案（FSolutionID）的绩效申诉走哪个流程（FProcessID）。
    /// </summary>
    public class AppealSolution
    {
        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        /// <summary>
        /// 新的设置（设好 FId 等属性后 Save）。
        /// </summary>
        public AppealSolution()
        {
            _entity = EntityRow.New(AppealSolutionDB.Instance);
        }

        /// <summary>
        /// 取已有的设置；不存在时抛出异常。
        /// </summary>
        public AppealSolution(Guid id)
        {
            _entity = EntityRow.Load(AppealSolutionDB.Instance, id);
        }

        public Guid FId
        {
            get { return DbUtils.GetGuidValue(Row["FId"]); }
            set { Row["FId"] = value; }
        }

        public Guid FSolutionID
        {
            get { return DbUtils.GetGuidValue(Row["FSolutionID"]); }
            set { Row["FSolutionID"] = value; }
        }

        public Guid FProcessID
        {
            get { return DbUtils.GetGuidValue(Row["FProcessID"]); }
            set { Row["FProcessID"] = value; }
        }

        public void Save()
        {
            _entity.Save();
        }

        public void Delete()
        {
            AppealSolutionDB.Instance.Delete(FId.ToString());
        }

        /// <summary>
        /// 方案的申诉流程设置 ID；方案未设申诉流程时为 Guid.Empty。
        /// </summary>
        public static Guid GetAppealID(Guid solutionId)
        {
            return AppealSolutionDB.GetIdBy("FSolutionID", solutionId);
        }

        /// <summary>
        /// 使用某申诉流程的设置 ID；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetAppealIdByProcessId(string processId)
        {
            return AppealSolutionDB.GetIdBy("FProcessID", new Guid(processId));
        }
    }

    /// <summary>
    /// 绩效申诉：考核对象对某周期考核结果的申诉（事件、理由、建议），保存后可提交申诉流程。
    /// </summary>
    public class Appeal
    {
        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        /// <summary>
        /// 新的申诉（设好 FId 等属性后 Save）。
        /// </summary>
        public Appeal()
        {
            _entity = EntityRow.New(AppealDB.Instance);
        }

        /// <summary>
        /// 取已有的申诉；不存在时抛出异常。
        /// </summary>
        public Appeal(Guid id)
        {
            _entity = EntityRow.Load(AppealDB.Instance, id);
        }

        /// <summary>
        /// 考核对象在方案的某周期内的申诉；没有时为 null。
        /// </summary>
        public static Appeal GetAppeal(Guid solutionId, Guid performerId, Guid periodId)
        {
            DataTable table = AppealDB.GetAppeal(solutionId, performerId, periodId);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            return new Appeal(DbUtils.GetGuidValue(table.Rows[0]["FId"]));
        }

        /// <summary>
        /// 删除周期内的全部申诉（周期重置时）。
        /// </summary>
        public static void DeleteAppealInPeriod(Guid periodId)
        {
            DbUtils.RunCommand("DELETE FROM AP_Appeal WHERE FPeriodID = ?", DbUtils.MakeGuidInParam("FPeriodID", periodId));
        }

        public Guid FId
        {
            get { return DbUtils.GetGuidValue(Row["FId"]); }
            set { Row["FId"] = value; }
        }

        public Guid ID
        {
            get { return FId; }
        }

        /// <summary>
        /// 方案的申诉流程设置（AppealSolution.FId）。
        /// </summary>
        public Guid FAppealID
        {
            get { return DbUtils.GetGuidValue(Row["FAppealID"]); }
            set { Row["FAppealID"] = value; }
        }

        public Guid FPerformerID
        {
            get { return DbUtils.GetGuidValue(Row["FPerformerID"]); }
            set { Row["FPerformerID"] = value; }
        }

        public Guid FPeriodID
        {
            get { return DbUtils.GetGuidValue(Row["FPeriodID"]); }
            set { Row["FPeriodID"] = value; }
        }

        public int FExamType
        {
            get { return DbUtils.GetInt32Value(Row["FExamType"], 0); }
            set { Row["FExamType"] = value; }
        }

        public Guid FSubmiterID
        {
            get { return DbUtils.GetGuidValue(Row["FSubmiterID"]); }
            set { Row["FSubmiterID"] = value; }
        }

        public DateTime FSubmitDate
        {
            get { return DbUtils.GetDateTimeValue(Row["FSubmitDate"], DateTime.MinValue); }
            set { Row["FSubmitDate"] = value; }
        }

        public string FEvent
        {
            get { return DbUtils.GetStringValue(Row["FEvent"]); }
            set { Row["FEvent"] = value; }
        }

        public string FReason
        {
            get { return DbUtils.GetStringValue(Row["FReason"]); }
            set { Row["FReason"] = value; }
        }

        public string FAdvice
        {
            get { return DbUtils.GetStringValue(Row["FAdvice"]); }
            set { Row["FAdvice"] = value; }
        }

        /// <summary>
        /// 是否已提交申诉流程。
        /// </summary>
        public bool FIsSubmitProcess
        {
            get { return DbUtils.GetBooleanValue(Row["FIsSubmitProcess"], false); }
            set { Row["FIsSubmitProcess"] = value; }
        }

        public void Save()
        {
            _entity.Save();
        }
    }
}
