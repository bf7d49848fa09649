extern alias workflow;
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using workflow::Kingdee.Erp.Base.Workflow;
using BaseDB = workflow::Kingdee.ERP.HRMS.Data.BaseDB;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 人事业务单据（异动、辞退、辞职）：单据为其表（019 的 RedeployDB、FireDB、DimissionDB）中的一行，ID 即其流程实例（业务对象）ID；
    /// IsValidStatus 0 待生效、1 已生效、2 已撤消（推断，同职级调整的 FIsValidStatus），撤消原因记在 UndoReason。
    /// </summary>
    public abstract class PersonnelBill
    {
        private readonly DataRow m_row;

        protected PersonnelBill(BaseDB db, Guid id)
        {
            DataTable dt;
            DbUtils.RunSelectCommand("SELECT * FROM " + db.TableName + " WHERE " + db.PrimaryKeyName + " = ?", out dt, DbUtils.MakeGuidInParam("ID", id));
            if (dt.Rows.Count == 0)
            {
                throw new ArgumentException("单据不存在：" + id);
            }
            m_row = dt.Rows[0];
        }

        public Guid ID { get { return GetGuid("ID"); } }
        public Guid EM_ID { get { return GetGuid("EM_ID"); } }
        public string EmployeeName { get { return GetString("EmployeeName"); } }
        public int IsValidStatus { get { return DbUtils.GetInt32Value(m_row["IsValidStatus"], 0); } }

        protected Guid GetGuid(string column) { return DbUtils.GetGuidValue(m_row[column]); }
        protected string GetString(string column) { return DbUtils.GetStringValue(m_row[column]); }
        protected DateTime GetDate(string column) { return DbUtils.GetDateTimeValue(m_row[column]); }

        /// <summary>
        /// 职员是否已从该职位离岗（职位或组织撤消时进入人才库 HM_EmployeePool）：离岗职员的单据撤消不受生效日期限制
        /// （推断：人才库不记日期，date 不参与判断）
        /// </summary>
        public static bool IsLost(Guid emId, Guid positionId, DateTime date)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HM_EmployeePool WHERE EM_ID = ? AND PositionID = ?",
                DbUtils.MakeGuidInParam("EM_ID", emId), DbUtils.MakeGuidInParam("PositionID", positionId)), 0) > 0;
        }
    }

    /// <summary>
    /// 异动单（Wf_biz_RedployInfo）：B_ 为异动前、A_ 为异动后的组织单元、职位、职级（JobLevel）与职称（JobTitle）。
    /// </summary>
    public class Redeploy : PersonnelBill
    {
        public Redeploy(Guid id) : base(RedeployDB.Instance, id) { }

        public DateTime RedeployDate { get { return GetDate("RedployDate"); } }
        public Guid B_PositionID { get { return GetGuid("B_PositionID"); } }
        public Guid B_OrgUnitID { get { return GetGuid("B_OrgUnitID"); } }
        public string B_PositionName { get { return GetString("B_PositionName"); } }
        public string B_OrgUnitName { get { return GetString("B_OrgUnitName"); } }
        public Guid B_JobLevelID { get { return GetGuid("B_JobLevelID"); } }
        public Guid B_JobTitleID { get { return GetGuid("B_JobTitleID"); } }
        public Guid A_PositionID { get { return GetGuid("A_PositionID"); } }
        public Guid A_JobLevelID { get { return GetGuid("A_JobLevelID"); } }
        public Guid A_JobTitleID { get { return GetGuid("A_JobTitleID"); } }
    }

    /// <summary>
    /// 辞退单（Wf_biz_FireInfo）：辞退前的组织单元（UnitID、Unit）与职位（PositionID、Position）。
    /// </summary>
    public class Fire : PersonnelBill
    {
        public Fire(Guid id) : base(FireDB.Instance, id) { }

        public DateTime FireDate { get { return GetDate("FireDate"); } }
        public Guid PositionID { get { return GetGuid("PositionID"); } }
        public Guid UnitID { get { return GetGuid("UnitID"); } }
        public string Position { get { return GetString("Position"); } }
        public string Unit { get { return GetString("Unit"); } }
    }

    /// <summary>
    /// 辞职单（Wf_biz_DimissionInfo）：辞职前的部门（DepartmentID、DeptName）与职位（PositionID、PositionName）。
    /// </summary>
    public class Dimission : PersonnelBill
    {
        public Dimission(Guid id) : base(DimissionDB.Instance, id) { }

        public DateTime DimissionDate { get { return GetDate("DimissionDate"); } }
        public Guid PositionID { get { return GetGuid("PositionID"); } }
        public Guid DepartmentID { get { return GetGuid("DepartmentID"); } }
        public string PositionName { get { return GetString("PositionName"); } }
        public string DeptName { get { return GetString("DeptName"); } }
    }
}
