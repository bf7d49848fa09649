using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 过程管理的执行设置（HM_EM_ProcessManageExecutor）：一名员工的过程管理频度（由哪个职位在何时改过）
    /// 和给他下达过程管理任务的人（SenderID，下达人所在职位 GrantPositionID）。
    /// </summary>
    public class ProcessManageExecutor
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        private ProcessManageExecutor(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 员工的执行设置；没有时为 null。
        /// </summary>
        public static ProcessManageExecutor GetProcessManageExecutor(Guid employeeId)
        {
            EntityRow entity = EntityRow.Find(ProcessManageExecutorDB.Instance, employeeId);
            return entity == null ? null : new ProcessManageExecutor(entity);
        }

        #endregion

        #region 属性

        /// <summary>
        /// 频度的类别（FWeekPlanInterval）。
        /// </summary>
        public int WeekPlanInterval
        {
            get { return DbUtils.GetInt32Value(Row["FWeekPlanInterval"], 0); }
        }

        /// <summary>
        /// 过程管理频度（HM_EM_PlanInterval 的 ID，未设时为空串）。
        /// </summary>
        public string FWeekPlanIntervalID
        {
            get { return Row["FWeekPlanIntervalID"] == DBNull.Value ? string.Empty : Row["FWeekPlanIntervalID"].ToString(); }
        }

        public Guid ModifyPositionID
        {
            get { return DbUtils.GetGuidValue(Row["FModifyPositionID"]); }
        }

        public DateTime ModifyDate
        {
            get { return DbUtils.GetDateTimeValue(Row["FModifyDate"], DateTime.MinValue); }
        }

        public Guid SenderID
        {
            get { return DbUtils.GetGuidValue(Row["FSenderID"]); }
        }

        public Guid GrantPositionID
        {
            get { return DbUtils.GetGuidValue(Row["FGrantPositionID"]); }
        }

        #endregion

        #region 方法

        public void Update(int weekPlanInterval, Guid weekPlanIntervalId, Guid modifyPositionId, DateTime modifyDate, Guid senderId, Guid grantPositionId)
        {
            Fill(Row, weekPlanInterval, weekPlanIntervalId, modifyPositionId, modifyDate, senderId, grantPositionId);
            _entity.Save();
        }

        public static void Insert(Guid employeeId, int weekPlanInterval, Guid weekPlanIntervalId, Guid modifyPositionId, DateTime modifyDate,
            Guid senderId, Guid grantPositionId)
        {
            EntityRow entity = EntityRow.New(ProcessManageExecutorDB.Instance);
            entity.Row["FEmployeeID"] = employeeId;
            Fill(entity.Row, weekPlanInterval, weekPlanIntervalId, modifyPositionId, modifyDate, senderId, grantPositionId);
            entity.Save();
        }

        private static void Fill(DataRow row, int weekPlanInterval, Guid weekPlanIntervalId, Guid modifyPositionId, DateTime modifyDate,
            Guid senderId, Guid grantPositionId)
        {
            row["FWeekPlanInterval"] = weekPlanInterval;
            row["FWeekPlanIntervalID"] = weekPlanIntervalId == Guid.Empty ? (object)DBNull.Value : weekPlanIntervalId;
            row["FModifyPositionID"] = modifyPositionId == Guid.Empty ? (object)DBNull.Value : modifyPositionId;
            row["FModifyDate"] = modifyDate == DateTime.MinValue ? (object)DBNull.Value : modifyDate;
            row["FSenderID"] = senderId == Guid.Empty ? (object)DBNull.Value : senderId;
            row["FGrantPositionID"] = grantPositionId == Guid.Empty ? (object)DBNull.Value : grantPositionId;
        }

        /// <summary>
        /// issuerId 是否为 receiverId 的过程管理下达人；未指定下达人时，多层上级即默认下达人（SetSenddown）。
        /// </summary>
        public static bool CanIssure(Guid receiverId, Guid issuerId)
        {
            ProcessManageExecutor executor = GetProcessManageExecutor(receiverId);
            if (executor == null || executor.SenderID == Guid.Empty)
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee issuer = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(issuerId);
                return issuer != null && ProcessManager.GetUnderlings(issuer).Exists(delegate(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee e) { return e.ID == receiverId; });
            }
            return executor.SenderID == issuerId;
        }

        /// <summary>
        /// 下达人 employee 的多层下属及各自的下达人：EM_ID、Name、PName（所任职位），
        /// IsSender（已设下达人时为“是”，否则“否”）、SenderID、SenderName。
        /// </summary>
        public static DataTable GetAllUnder(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee employee)
        {
            DataTable table = ProcessManager.GetUnderling(employee);
            table.Columns.Add("IsSender", typeof(string));
            table.Columns.Add("SenderID", typeof(string));
            table.Columns.Add("SenderName", typeof(string));
            foreach (DataRow row in table.Rows)
            {
                ProcessManageExecutor executor = GetProcessManageExecutor((Guid)row["EM_ID"]);
                bool hasSender = executor != null && executor.SenderID != Guid.Empty;
                row["IsSender"] = hasSender
                    ? Kingdee.ERP.HRMS.Common.HRResource.GetResource("是", "009036039565")
                    : Kingdee.ERP.HRMS.Common.HRResource.GetResource("否", "009036039564");
                if (hasSender)
                {
                    row["SenderID"] = executor.SenderID.ToString();
                    row["SenderName"] = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(executor.SenderID).Name;
                }
            }
            return table;
        }

        #endregion
    }
}
