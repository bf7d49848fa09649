using System;

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 与工资系统同步的类型（推断：事务同步为 1；2、3 同 HumanSystem.SalarySyncType 的部门、人员同步）
    /// </summary>
    public enum SalarySyncType
    {
        Affair = 1,
        DepartmentSync = 2,
        EmployeeSync = 3,
        /// <summary>人员同步（HRFormProvider 的名称）</summary>
        Employee = EmployeeSync
    }

    /// <summary>
    /// 人事事务的操作（推断：取 HumanSystem.AffairOperationType 的入职 1、异动 2、离职删除 3）
    /// </summary>
    public enum AffairOperationType
    {
        Add = 1,
        Update = 2,
        Delete = 3,
        /// <summary>新增、修改、删除职员（HRFormProvider 的名称）</summary>
        AddEmployID = Add,
        ModifyEmployeeID = Update,
        DelEmployeeID = Delete
    }

    /// <summary>
    /// 薪资同步任务（同 HumanSystem.SalarySyncJob）：后台作业的参数串由 ToString 给出
    /// </summary>
    [Serializable]
    public class SalarySyncJob
    {
        public SalarySyncType SyncType { get; set; }
        public AffairOperationType OpType { get; set; }
        public DateTime StartTime { get; set; }
        public string Language { get; set; }
        public Guid AffairID { get; set; }
        public Guid SynObjID { get; set; }

        public override string ToString()
        {
            return "Language~" + this.Language
                + "|ImpType~" + (int)this.SyncType
                + "|ImpID~" + this.SynObjID.ToString()
                + "|OperationType~" + (int)this.OpType
                + "|AffairID~" + this.AffairID.ToString();
        }
    }
}
