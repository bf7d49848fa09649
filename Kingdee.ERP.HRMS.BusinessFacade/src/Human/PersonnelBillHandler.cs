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
    /// 人事业务单据（异动、辞退、辞职、职级变动、离退休、借调调出与调回、不在职转在职、返聘）的数据处理程序：提交时以页面所填的关键数据另存单据（单据ID即业务对象ID，IsValidStatus 0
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

        /// <summary>单据某列的值</summary>
        protected object BillValue(Guid id, string column)
        {
            return DbUtils.RunScalarCommand("SELECT " + column + " FROM " + TableName + " WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
        }

        /// <summary>
        /// 不在职转在职、返聘生效：职员在职（Status 1），主职为单据 positionColumn 列的职位；返回职员ID
        /// </summary>
        protected Guid Enter(Guid id, string positionColumn)
        {
            Guid emId = DbUtils.GetGuidValue(BillValue(id, "EM_ID"));
            DbUtils.RunCommand("UPDATE HM_Employees SET Status = 1 WHERE EM_ID = ?", DbUtils.MakeGuidInParam("EM_ID", emId));
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.UpdateEmployeesPrimaryPosition(new ArrayList(new Guid[] { emId }),
                DbUtils.GetGuidValue(BillValue(id, positionColumn)));
            return emId;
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

    /// <summary>
    /// 离退休业务（处理程序 5，推断同撤消页面的业务类型）的数据处理程序：生效时职员离退休（Status 3，返聘页面与离退休人员列表如此读），
    /// 仍记着原职位（返聘页面取其离退休前的职位；推断）
    /// </summary>
    public class RetireHandler : PersonnelBillHandler
    {
        public RetireHandler(Service service) : base(service) { }

        protected override BaseDB BillDB { get { return RetireDB.Instance; } }
        protected override string EmployeeKey { get { return "离退休人员"; } }
        protected override string[] Columns
        {
            get { return new string[] { "RetireDate=离退日期", "typeid=离退类别#ID", "RetireReason=离退原因#ID", "Unit=部门" }; }
        }

        protected override void TakeEffect(Guid id)
        {
            DbUtils.RunCommand("UPDATE HM_Employees SET Status = 3 WHERE EM_ID = ?", DbUtils.MakeGuidInParam("EM_ID", DbUtils.GetGuidValue(BillValue(id, "EM_ID"))));
        }
    }

    /// <summary>
    /// 借调调出业务（处理程序 7，推断同撤消页面的业务类型）的数据处理程序：调出单的 A_ 为借调前、B_ 为借调后（借调调回页面如此读）。
    /// 生效时职员的主职记为借调调出（TempTransferType 0），借调后的职位另记为借调调入（1）（推断，如职员选择框所显示）
    /// </summary>
    public class TransferOutHandler : PersonnelBillHandler
    {
        public TransferOutHandler(Service service) : base(service) { }

        protected override BaseDB BillDB { get { return TransferOutDB.Instance; } }
        protected override string EmployeeKey { get { return "借调对象"; } }
        protected override string[] Columns
        {
            get
            {
                return new string[] { "EmployeeName=借调对象", "TransferOutType=借调类型#ID", "A_PositionID=借调前的职位#ID", "A_PositionName=借调前的职位",
                    "B_PositionID=借调后的职位#ID", "B_PositionName=借调后的职位", "A_JobLevelID=借调前的职级#ID", "A_JobLevelName=借调前的职级",
                    "B_JobLevelID=借调后的职级#ID", "B_JobLevelName=借调后的职级", "A_JobTitleID=借调前的职称#ID", "A_JobTitleName=借调前的职称",
                    "B_JobTitleID=借调后的职称#ID", "B_JobTitleName=借调后的职称", "A_Salary=借调前的薪资", "B_Salary=借调后的薪资",
                    "ApplicationDate=申请日期", "TransferOutDate=拟生效日期", "LeaveDate=拟借调结束日期" };
            }
        }

        public override void TempSaveData(ProcessInstance instance, IProcessData data, Guid bizObjId)
        {
            base.TempSaveData(instance, data, bizObjId);
            DbUtils.RunCommand(@"UPDATE Wf_biz_TransferOutInfo SET A_UnitID = (SELECT UnitID FROM ORG_Position WHERE ID = A_PositionID),
                    B_UnitID = (SELECT UnitID FROM ORG_Position WHERE ID = B_PositionID) WHERE ID = ?", DbUtils.MakeGuidInParam("ID", bizObjId));
            DbUtils.RunCommand(@"UPDATE Wf_biz_TransferOutInfo SET A_UnitName = (SELECT Name FROM ORG_Unit WHERE ID = A_UnitID),
                    B_UnitName = (SELECT Name FROM ORG_Unit WHERE ID = B_UnitID) WHERE ID = ?", DbUtils.MakeGuidInParam("ID", bizObjId));
        }

        protected override void TakeEffect(Guid id)
        {
            Guid emId = DbUtils.GetGuidValue(BillValue(id, "EM_ID"));
            DbUtils.RunCommand("UPDATE ORG_Position_Employee SET TempTransferType = 0 WHERE EmID = ? AND IsPrimary = 1", DbUtils.MakeGuidInParam("EmID", emId));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (ID, EmID, PositionID, IsPrimary, TempTransferType) VALUES (?, ?, ?, 0, 1)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EmID", emId),
                DbUtils.MakeGuidInParam("PositionID", DbUtils.GetGuidValue(BillValue(id, "B_PositionID"))));
        }
    }

    /// <summary>
    /// 不在职转在职业务（处理程序 9，推断同撤消页面的业务类型）的数据处理程序：B_ 为转在职前、A_ 为转在职后的职位（推断，同异动单）
    /// </summary>
    public class UnToInHandler : PersonnelBillHandler
    {
        public UnToInHandler(Service service) : base(service) { }

        protected override BaseDB BillDB { get { return UnToInDB.Instance; } }
        protected override string EmployeeKey { get { return "不在职转在职对象"; } }
        protected override string[] Columns
        {
            get
            {
                return new string[] { "EmployeeName=不在职转在职对象", "B_PositionID=不在职转在职前的职位#ID", "A_PositionID=不在职转在职后的职位#ID",
                    "ApplicationDate=申请日期", "InActiveServiceDate=拟生效日期" };
            }
        }

        protected override void TakeEffect(Guid id)
        {
            Enter(id, "A_PositionID");
        }
    }

    /// <summary>
    /// 返聘业务（处理程序 10，推断同撤消页面的业务类型）的数据处理程序：B_PositionID 为返聘后的职位（推断：撤消职位的页面查它看职位是否仍在流程中）；
    /// 生效时职员在职、聘用类型为返聘（EngagerType 2，返聘页面以此列出可再续聘的职员）
    /// </summary>
    public class ReEngageHandler : PersonnelBillHandler
    {
        public ReEngageHandler(Service service) : base(service) { }

        protected override BaseDB BillDB { get { return ReEngageDB.Instance; } }
        protected override string EmployeeKey { get { return "返聘对象"; } }
        protected override string[] Columns
        {
            get { return new string[] { "EmployeeName=返聘对象", "B_PositionID=返聘后的职位#ID", "ApplicationDate=申请日期", "ReEngageBeginDate=返聘开始日期" }; }
        }

        protected override void TakeEffect(Guid id)
        {
            DbUtils.RunCommand("UPDATE HM_Employees SET EngagerType = 2 WHERE EM_ID = ?", DbUtils.MakeGuidInParam("EM_ID", Enter(id, "B_PositionID")));
        }
    }
}
