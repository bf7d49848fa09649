extern alias workflow;
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using workflow::Kingdee.Erp.Base.Workflow;
using BaseDB = workflow::Kingdee.ERP.HRMS.Data.BaseDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 人事业务单据的撤消（异动、辞退、辞职撤消页面）：撤消的单据记为已撤消（IsValidStatus 2）并记下撤消原因；
    /// 已生效的单据先把职员恢复到单据之前。业务类型同页面的业务名称：1 辞职、2 辞退、3 在职转不在职、4 异动、5 离退休、
    /// 6 借调调回、7 借调调出、8 职级变动、9 不在职转在职、10 返聘。
    /// </summary>
    public abstract class PersonnelWithdraw
    {
        private readonly Guid m_id;
        private readonly int m_status;
        private readonly string m_reason;

        protected PersonnelWithdraw()
        {
        }

        protected PersonnelWithdraw(Guid id, int status, string reason)
        {
            m_id = id;
            m_status = status;
            m_reason = reason;
        }

        /// <summary>单据表（019 的数据访问类）</summary>
        protected abstract BaseDB BillDB { get; }
        /// <summary>单据的生效日期列</summary>
        protected abstract string DateColumn { get; }
        /// <summary>本业务的类型</summary>
        protected abstract string Type { get; }
        /// <summary>已生效的单据撤消时，把职员恢复到单据之前</summary>
        protected abstract void UndoEffect(Guid id);
        /// <summary>撤消记入操作日志时的操作类型（HistoryControl 中本业务的类型，推断）</summary>
        protected abstract Guid LogType { get; }

        /// <summary>
        /// 职员最近一张未撤消的单据（单据的各列，及职员代码 Code、状态名称 StatusName）；没有时为空表
        /// </summary>
        public DataTable GetEmpLastRecord(Guid emId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT TOP 1 B.*, E.Code, CASE B.IsValidStatus WHEN 1 THEN '已生效' ELSE '未生效' END AS StatusName FROM "
                + BillDB.TableName + " B LEFT JOIN HM_Employees E ON E.EM_ID = B.EM_ID WHERE B.EM_ID = ? AND B.IsValidStatus IN (0, 1) ORDER BY B."
                + DateColumn + " DESC", out dt, DbUtils.MakeGuidInParam("EM_ID", emId));
            return dt;
        }

        /// <summary>
        /// 职员仍在流程中的其他业务（Employee.GetStatusOfWorkflowByEmpId 中本业务以外的）：ID, IsValidStatus, Type, EmployeeName
        /// </summary>
        public DataTable GetOtherStatusOfWorkflowByEmpId(Guid emId)
        {
            DataTable dt = Employee.GetStatusOfWorkflowByEmpId(emId);
            dt.Columns.Add("EmployeeName", typeof(string));
            foreach (DataRow row in dt.Select("Type = '" + Type + "'"))
            {
                dt.Rows.Remove(row);
            }
            string name = dt.Rows.Count == 0 ? "" : new Employee(emId).Name;
            foreach (DataRow row in dt.Rows)
            {
                row["EmployeeName"] = name;
            }
            return dt;
        }

        /// <summary>
        /// 职员在某日期之后生效的业务（须先依次撤消）：EmployeeName, Type, ApproveDate（生效日期）
        /// </summary>
        public DataTable GetEmpOperationAfterTime(Guid emId, DateTime date)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(@"SELECT E.Name AS EmployeeName, T.Type, T.ApproveDate FROM (
                    SELECT EM_ID, '1' AS Type, DimissionDate AS ApproveDate, IsValidStatus FROM Wf_biz_DimissionInfo
                    UNION ALL SELECT EM_ID, '2', FireDate, IsValidStatus FROM Wf_biz_FireInfo
                    UNION ALL SELECT EM_ID, '3', InUnActivatedServiceDate, IsValidStatus FROM Wf_biz_InUnActivatedServiceInfo
                    UNION ALL SELECT EM_ID, '4', RedployDate, IsValidStatus FROM Wf_biz_RedployInfo
                    UNION ALL SELECT EM_ID, '5', RetireDate, IsValidStatus FROM Wf_biz_RetireInfo
                    UNION ALL SELECT EM_ID, '6', TransferInDate, IsValidStatus FROM Wf_biz_TransferInInfo
                    UNION ALL SELECT EM_ID, '7', TransferOutDate, IsValidStatus FROM Wf_biz_TransferOutInfo
                    UNION ALL SELECT EM_ID, '8', FValidDate, FIsValidStatus FROM HR_Wf_biz_RankChangeInfo
                    UNION ALL SELECT EM_ID, '9', InActiveServiceDate, IsValidStatus FROM Wf_biz_InActiveServiceInfo
                    UNION ALL SELECT EM_ID, '10', ReEngageBeginDate, IsValidStatus FROM Wf_biz_ReEngageInfo) T
                INNER JOIN HM_Employees E ON E.EM_ID = T.EM_ID
                WHERE T.EM_ID = ? AND T.IsValidStatus = 1 AND T.ApproveDate > ? ORDER BY T.ApproveDate", out dt,
                DbUtils.MakeGuidInParam("EM_ID", emId), DbUtils.MakeDateTimeInParam("ApproveDate", date));
            return dt;
        }

        /// <summary>
        /// 属于该组织单元的该职位：IsDelete（"true"/"false"）, StatusID（组织单元状态，1 使用中）；不属于时为空表
        /// </summary>
        public DataTable getPositionInUnitInfo(Guid positionId, Guid unitId)
        {
            DataTable dt;
            DbUtils.RunSelectCommand(@"SELECT CASE WHEN P.IsDelete = 1 THEN 'true' ELSE 'false' END AS IsDelete, U.StatusID
                FROM ORG_Position P INNER JOIN ORG_Unit U ON U.ID = P.UnitID WHERE P.ID = ? AND P.UnitID = ?", out dt,
                DbUtils.MakeGuidInParam("ID", positionId), DbUtils.MakeGuidInParam("UnitID", unitId));
            return dt;
        }

        /// <summary>
        /// 撤消单据：已生效的先恢复职员，再把单据记为已撤消并记下撤消原因，并由当前用户记入操作日志（HistoryControl.RecordWithdrawLog）
        /// </summary>
        public void SaveWithTrans()
        {
            if (m_status == 1)
            {
                UndoEffect(m_id);
            }
            DbUtils.RunCommand("UPDATE " + BillDB.TableName + " SET IsValidStatus = 2, UndoReason = ? WHERE " + BillDB.PrimaryKeyName + " = ?",
                DbUtils.MakeNVarCharInParam("UndoReason", m_reason, 500), DbUtils.MakeGuidInParam("ID", m_id));
            new HistoryControl().RecordWithdrawLog(m_id, LogType, m_reason, Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser.ID);
        }

        /// <summary>
        /// 辞退、辞职撤消：职员回到在职（DimissionWithdrawDB），没有主职位时回到离职前的职位
        /// </summary>
        protected static void UndoLeave(Guid id, Guid emId, Guid positionId, DateTime date)
        {
            new DimissionWithdrawDB().UpdateEmployeeInfo(date, new Employee().getAccountByEmid(emId), id, emId);
            if (DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM ORG_Position_Employee WHERE EmID = ? AND IsPrimary = 1",
                DbUtils.MakeGuidInParam("EmID", emId)), 0) == 0)
            {
                Position.AddOwner(positionId, emId);
            }
        }
    }

    /// <summary>
    /// 异动撤消：已生效的异动由 RedeployWithdrawDB 恢复异动前的职位、职级与职称
    /// </summary>
    public class RedeployWithdraw : PersonnelWithdraw
    {
        public RedeployWithdraw() { }
        public RedeployWithdraw(Guid id, int status, string reason) : base(id, status, reason) { }

        protected override BaseDB BillDB { get { return RedeployDB.Instance; } }
        protected override string DateColumn { get { return "RedployDate"; } }
        protected override string Type { get { return "4"; } }
        protected override Guid LogType { get { return HistoryControl.RedeployType; } }

        protected override void UndoEffect(Guid id)
        {
            Redeploy bill = new Redeploy(id);
            new RedeployWithdrawDB().UpdateEmployeeInfo(bill.B_JobLevelID == Guid.Empty ? "" : bill.B_JobLevelID.ToString(), bill.B_PositionID,
                bill.RedeployDate, bill.B_JobTitleID == Guid.Empty ? "" : bill.B_JobTitleID.ToString(), bill.EM_ID);
        }
    }

    /// <summary>
    /// 辞退撤消
    /// </summary>
    public class FireWithdraw : PersonnelWithdraw
    {
        public FireWithdraw() { }
        public FireWithdraw(Guid id, int status, string reason) : base(id, status, reason) { }

        protected override BaseDB BillDB { get { return FireDB.Instance; } }
        protected override string DateColumn { get { return "FireDate"; } }
        protected override string Type { get { return "2"; } }
        protected override Guid LogType { get { return HistoryControl.FireType; } }

        protected override void UndoEffect(Guid id)
        {
            Fire bill = new Fire(id);
            UndoLeave(id, bill.EM_ID, bill.PositionID, bill.FireDate);
        }
    }

    /// <summary>
    /// 辞职撤消
    /// </summary>
    public class DimissionWithdraw : PersonnelWithdraw
    {
        public DimissionWithdraw() { }
        public DimissionWithdraw(Guid id, int status, string reason) : base(id, status, reason) { }

        protected override BaseDB BillDB { get { return DimissionDB.Instance; } }
        protected override string DateColumn { get { return "DimissionDate"; } }
        protected override string Type { get { return "1"; } }
        protected override Guid LogType { get { return HistoryControl.DimissionType; } }

        protected override void UndoEffect(Guid id)
        {
            Dimission bill = new Dimission(id);
            UndoLeave(id, bill.EM_ID, bill.PositionID, bill.DimissionDate);
        }
    }
}
