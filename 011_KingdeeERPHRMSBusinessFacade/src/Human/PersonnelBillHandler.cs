extern alias workflow;
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Human;
using workflow::Kingdee.Erp.Base.Workflow;
using BaseDB = workflow::Kingdee.ERP.HRMS.Data.BaseDB;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 人事业务单据（异动、辞退、辞职、职级变动）的数据处理程序：提交时以页面所填的关键数据另存单据（单据ID即业务对象ID，IsValidStatus 0
    /// 待生效），流程通过时单据生效（1）并作用于职员（推断：通过即生效，不另按生效日期排定时任务），不通过或终止时删除单据。
    /// Columns 每项为“列=关键数据名”，取关键数据的ID时为“列=关键数据名#ID”；不是关键数据的取同名附加值（如“申请日期”）。
    /// </summary>
    public abstract class PersonnelBillHandler : BizInfoHandler
    {
        protected PersonnelBillHandler(Service service)
            : base(service)
        {
        }

        /// <summary>单据表（019 的数据访问类）</summary>
        protected virtual BaseDB BillDB { get { return null; } }
        /// <summary>单据表名及其状态列（职级变动单没有 019 的数据访问类，状态列为 FIsValidStatus）</summary>
        protected virtual string TableName { get { return BillDB.TableName; } }
        protected virtual string StatusColumn { get { return "IsValidStatus"; } }
        /// <summary>流程对象（职员）的关键数据名</summary>
        protected abstract string EmployeeKey { get; }
        protected abstract string[] Columns { get; }
        /// <summary>单据生效时作用于职员</summary>
        protected abstract void TakeEffect(Guid id);

        public override Guid GetProcessEmpID(Guid processId, IProcessData data)
        {
            return data.GetID(GetKeyData(processId.ToString(), EmployeeKey));
        }

        public override void TempSaveData(ProcessInstance instance, IProcessData data, Guid bizObjId)
        {
            string names = "ID, EM_ID, " + StatusColumn, marks = "?, ?, 0";
            ArrayList prams = new ArrayList();
            prams.Add(DbUtils.MakeGuidInParam("ID", bizObjId));
            prams.Add(DbUtils.MakeGuidInParam("EM_ID", GetProcessEmpID(new Guid(data.ProcessId), data)));
            foreach (string column in Columns)
            {
                string[] parts = column.Split('=', '#');
                ProcessFormKeyData key = GetKeyData(data.ProcessId, parts[1]);
                string value = key == null ? data.GetTempValue(parts[1]) : parts.Length > 2 ? data.GetID(key).ToString() : data.GetValue(key);
                if (value != null && value.Length > 0 && value != Guid.Empty.ToString())
                {
                    names += ", " + parts[0];
                    marks += ", ?";
                    prams.Add(DbUtils.MakeNVarCharInParam(parts[0], value, 500));
                }
            }
            DbUtils.RunCommand("INSERT INTO " + TableName + " (" + names + ") VALUES (" + marks + ")",
                (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
        }

        public override void Handle(ProcessInstance instance, IProcessData data, Guid bizObjId)
        {
            Effect(bizObjId);
            base.Handle(instance, data, bizObjId);
        }

        public override void Handle(ProcessInstance instance, IProcessData data, string operatorAccount)
        {
            Effect(instance.Id);
            base.Handle(instance, data, operatorAccount);
        }

        private void Effect(Guid id)
        {
            DbUtils.RunCommand("UPDATE " + TableName + " SET " + StatusColumn + " = 1 WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
            TakeEffect(id);
        }

        public override void DeleteBusinissData(Guid bizObjId)
        {
            DeleteBusinissData(TableName, bizObjId);
        }

        /// <summary>
        /// 辞退、辞职生效：职员不在职（Status 2），离职日期记入职员及其现职记录，用户停用，离开职位（DimissionWithdrawDB 撤消时恢复）
        /// </summary>
        protected static void Leave(Guid emId, DateTime date)
        {
            DbUtils.RunCommand("UPDATE HM_Employees SET Status = 2, DimissionTime = ? WHERE EM_ID = ?",
                DbUtils.MakeDateTimeInParam("Date", date), DbUtils.MakeGuidInParam("EM_ID", emId));
            DbUtils.RunCommand("UPDATE Wf_biz_InPositionInfo SET DimissionDate = ? WHERE EM_ID = ? AND IsCurStatus = 1 AND IsPrimary = 1",
                DbUtils.MakeDateTimeInParam("Date", date), DbUtils.MakeGuidInParam("EM_ID", emId));
            DbUtils.RunCommand("UPDATE HRMS_Users SET isstop = 1 WHERE FEmpID = ?", DbUtils.MakeGuidInParam("FEmpID", emId));
            DbUtils.RunCommand("DELETE FROM ORG_Position_Employee WHERE EmID = ?", DbUtils.MakeGuidInParam("EmID", emId));
        }
    }

    /// <summary>
    /// 异动业务（处理程序 4，推断同撤消页面的业务类型）的数据处理程序：生效时职员到异动后的职位（现职记录另起一行，原职记录记下离职日期）、
    /// 职级与职称（RedeployWithdrawDB 撤消时恢复）
    /// </summary>
    public class RedeployHandler : PersonnelBillHandler
    {
        public RedeployHandler(Service service) : base(service) { }

        protected override BaseDB BillDB { get { return RedeployDB.Instance; } }
        protected override string EmployeeKey { get { return "异动对象"; } }
        protected override string[] Columns
        {
            get
            {
                return new string[] { "EmployeeName=异动对象", "RedployType=异动类型", "B_PositionID=异动对象异动前的职位#ID",
                    "B_PositionName=异动对象异动前的职位", "A_PositionID=异动对象异动后的职位#ID", "A_PositionName=异动对象异动后的职位",
                    "B_JobLevelID=异动对象异动前的职级#ID", "B_JobLevelName=异动对象异动前的职级", "A_JobLevelID=异动对象异动后的职级#ID",
                    "A_JobLevelName=异动对象异动后的职级", "B_JobTitleID=异动对象异动前的职称#ID", "B_JobTitleName=异动对象异动前的职称",
                    "A_JobTitleID=异动对象异动后的职称#ID", "A_JobTitleName=异动对象异动后的职称", "B_Salary=异动对象异动前的薪资",
                    "A_Salary=异动对象异动后的薪资", "ApplicationDate=申请日期", "RedployDate=拟生效日期", "EnterCompanyDate=入司日期",
                    "EnterDeptDate=入部门日期", "Reason=具体原因" };
            }
        }

        public override void TempSaveData(ProcessInstance instance, IProcessData data, Guid bizObjId)
        {
            base.TempSaveData(instance, data, bizObjId);
            DbUtils.RunCommand(@"UPDATE Wf_biz_RedployInfo SET B_OrgUnitID = (SELECT UnitID FROM ORG_Position WHERE ID = B_PositionID),
                    A_OrgUnitID = (SELECT UnitID FROM ORG_Position WHERE ID = A_PositionID) WHERE ID = ?", DbUtils.MakeGuidInParam("ID", bizObjId));
        }

        protected override void TakeEffect(Guid id)
        {
            Redeploy bill = new Redeploy(id);
            DbUtils.RunCommand("UPDATE Wf_biz_InPositionInfo SET IsCurStatus = 0, DimissionDate = ? WHERE EM_ID = ? AND IsCurStatus = 1 AND IsPrimary = 1",
                DbUtils.MakeDateTimeInParam("DimissionDate", bill.RedeployDate), DbUtils.MakeGuidInParam("EM_ID", bill.EM_ID));
            DbUtils.RunCommand("UPDATE ORG_Position_Employee SET PositionID = ? WHERE EmID = ? AND IsPrimary = 1",
                DbUtils.MakeGuidInParam("PositionID", bill.A_PositionID), DbUtils.MakeGuidInParam("EmID", bill.EM_ID));
            DbUtils.RunCommand("UPDATE HM_Em_WorkInfo SET InPositionDate = ?, GradeID = COALESCE(?, GradeID) WHERE EM_ID = ?",
                DbUtils.MakeDateTimeInParam("InPositionDate", bill.RedeployDate), DbUtils.MakeGuidInParam("GradeID", bill.A_JobLevelID),
                DbUtils.MakeGuidInParam("EM_ID", bill.EM_ID));
            if (bill.A_JobTitleID != Guid.Empty)
            {
                DbUtils.RunCommand("UPDATE HM_EM_Speciality_Employee SET SpecialityID = ? WHERE EM_ID = ?",
                    DbUtils.MakeGuidInParam("SpecialityID", bill.A_JobTitleID), DbUtils.MakeGuidInParam("EM_ID", bill.EM_ID));
            }
            DbUtils.RunStoredProcedure("SP_HR_InPositionhistoryInfo", DbUtils.MakeInt32InParam("@OptType", 11), DbUtils.MakeGuidInParam("@EmpID", bill.EM_ID),
                DbUtils.MakeDateTimeInParam("@AppDate", bill.RedeployDate), DbUtils.MakeGuidInParam("@EnterType", Guid.Empty));
        }
    }

    /// <summary>
    /// 辞退业务（处理程序 2，推断同撤消页面的业务类型）的数据处理程序
    /// </summary>
    public class FireHandler : PersonnelBillHandler
    {
        public FireHandler(Service service) : base(service) { }

        protected override BaseDB BillDB { get { return FireDB.Instance; } }
        protected override string EmployeeKey { get { return "辞退对象"; } }
        protected override string[] Columns
        {
            get
            {
                return new string[] { "EmployeeName=辞退对象", "PositionID=职位#ID", "Position=职位", "UnitID=部门#ID", "Unit=部门", "JobTitle=职称",
                    "FireDate=辞退日期", "FireType=辞退类别", "Reason=辞退原因", "ManageUnit=辞退后管理部门" };
            }
        }

        protected override void TakeEffect(Guid id)
        {
            Fire bill = new Fire(id);
            Leave(bill.EM_ID, bill.FireDate);
        }
    }

    /// <summary>
    /// 辞职业务（处理程序 1，推断同撤消页面的业务类型）的数据处理程序
    /// </summary>
    public class DimissionHandler : PersonnelBillHandler
    {
        public DimissionHandler(Service service) : base(service) { }

        protected override BaseDB BillDB { get { return DimissionDB.Instance; } }
        protected override string EmployeeKey { get { return "姓名"; } }
        protected override string[] Columns
        {
            get
            {
                return new string[] { "EmployeeName=姓名", "PositionID=职位#ID", "PositionName=职位", "DepartmentID=部门#ID", "DeptName=部门",
                    "JobTitle=职称", "DimissionDate=拟离职日期", "DimissionType=辞职类别", "Reason=离职原因", "ManageUnit=辞职后管理部门" };
            }
        }

        protected override void TakeEffect(Guid id)
        {
            Dimission bill = new Dimission(id);
            Leave(bill.EM_ID, bill.DimissionDate);
        }
    }
}
