using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 人事和薪资的业务类型(和薪资比人事多)
    /// </summary>
    public enum AffairOperationType
    {
        /// <summary>
        /// 同步入职
        /// </summary>
        SynchronizeEmployeeAddToPay = 1,
        /// <summary>
        /// 同步异动
        /// </summary>
        SynchronizeEmployeeModifyToPay=2,
        /// <summary>
        /// 同步离职(离职是删除人员，不是状态)
        /// </summary>
        SynchronizeEmployeeDeleteToPay=3,

        /// <summary>
        /// 同步入职
        /// </summary>
        SynEmployeeSignUpToPay = 32,
        /// <summary>
        /// 同步试用入职
        /// </summary>
        SynEmployeeChangingToPay = 33,
        /// <summary>
        /// 同步实习入职
        /// </summary>
        SynEmployeeInvokedToPay = 34,
        /// <summary>
        /// 同步离职
        /// </summary>
        SynEmployeeDemissionToPay = 35,
        /// <summary>
        /// 同步退休
        /// </summary>
        SynEmployeeRetireToPay = 36,
        /// <summary>
        /// 同步停职
        /// </summary>
        SynEmployeeOnRestToPay = 37,
        /// <summary>
        /// 同步返聘
        /// </summary>
        SynEmployeeReenterToPay = 38,
        /// <summary>
        /// 同步特聘
        /// </summary>
        SynEmployeeReEngageToPay = 39,
        /// <summary>
        /// 同步特聘解除
        /// </summary>
        SynEmployeeEndOfReToPay = 40,
        /// <summary>
        /// 同步职级变更
        /// </summary>
        SynEmployeeRankChangeToPay = 41,
        /// <summary>
        /// 同步单据审核
        /// </summary>
        SynEmployeeDocumentAuditToPay = 43,
		
		/// <summary>
		/// 同步兼职转正式
		/// </summary>
        SynEmployeeUnToInToPay = 44,

        /// <summary>
		/// 同步正式转兼职
		/// </summary>
        SynEmployeeInToUnToPay = 45,
    }

    /// <summary>
    /// 人员类型
    /// </summary>
    public enum EmployeeType
    {
        /// <summary>
        /// 试用人员
        /// </summary>
        InDue = 1,
        /// <summary>
        /// 临时人员
        /// </summary>
        Jackaroo = 3,
        /// <summary>
        /// 实习人员
        /// </summary>
        Probation = 2
    }

    /// <summary>
    /// 与外部系统交互类型
    /// </summary>
    public enum SalarySyncType
    {
        /// <summary>
        /// 部门同步
        /// </summary>
        DepartmentSync = 2,
        /// <summary>
        /// 人员同步
        /// </summary>
        EmployeeSync = 3
    }

    /// <summary>
    /// 状态
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// 在职
        /// </summary>
        Accession = 1,
        /// <summary>
        /// 离职
        /// </summary>
        Dimission = 2,
        /// <summary>
        /// 退休
        /// </summary>
        Retirement = 3,
        /// <summary>
        /// 停职
        /// </summary>
        OutOfPosition = 4,
    }

    /// <summary>
    /// 职务体系类型
    /// </summary>
    public enum JobSystemType
    {
        /// <summary>
        /// 集中管理
        /// </summary>
        Centralized = 0,
        /// <summary>
        /// 分布管理
        /// </summary>
        Distributed = 1,
        /// <summary>
        /// 集中管理（职务体系设置页面的名称：页面值 "0"）
        /// </summary>
        Certificate = Centralized,
        /// <summary>
        /// 分布管理（职务体系设置页面的名称）
        /// </summary>
        NoCertificate = Distributed,
        /// <summary>
        /// 集中管理：公司引用集团的职务体系（推断：职务列表页面在此模式下把公司的体系显示为引用根单元的体系）
        /// </summary>
        OneCmpOneJSystem = Centralized,
        /// <summary>
        /// 集中管理：默认职务体系（推断：职级设置页面在此模式下同样只引用根单元的体系）
        /// </summary>
        GridManage = Centralized
    }

    /// <summary>
    /// K3代码状态
    /// </summary>
    public enum K3CodeStatus
    {	
        /// <summary>
        /// Zero means the code is valid. Any other value is a failure reason.
        /// </summary>
        Right=0,
        IsExitError=1,
        ParentError=2
    }
    /// <summary>
    /// 工作类别枚举
    /// </summary>
    public enum WorkTypeEnum
    {
        /// <summary>
        /// 试用人员
        /// </summary>
        Probation = 2,
        
        /// <summary>
        /// Shares the numbers 1 to 3 with EmployeeType, so values can be passed between the two
        /// enums. The names do not line up, though: here Probation is 2 and is documented as trial
        /// staff, while in EmployeeType 2 is Probation documented as interns.
        /// </summary>
        Due = 1,
        /// <summary>
        /// 临时人员
        /// </summary>
        Jackaroo = 3,
    }

    /// <summary>
    /// 自动修改人员字段依据
    /// </summary>
    public enum UpdatePAEmpInfoReason
    {
        /// <summary>
        /// 新员工入职
        /// </summary>
        AddNew = 0,
        /// <summary>
        /// 人员离职
        /// </summary>
        Delete = 1,
        /// <summary>
        /// 职级异动
        /// </summary>
        JobLevelChange = 2,
        /// <summary>
        /// 职位异动
        /// </summary>
        PositionModifyWithinUnit = 3,
        /// <summary>
        /// 单据审核
        /// </summary>
        DocumentAudit = 4,
        /// <summary>
        /// 个人信息修改
        /// </summary>
        CommonInfoModify = 5,
        /// <summary>
        /// 被借调
        /// </summary>
        BeSignedUp = 6,
        /// <summary>
        /// 调入调出
        /// </summary>
        Transfer = 7,
        /// <summary>
        /// 临时调入调出
        /// </summary>
        TemporarilyTransfer = 8,
        /// <summary>
        /// 离职
        /// </summary>
        Demission = 9,
        /// <summary>
        /// 辞退
        /// </summary>
        Dismiss = 10,
        /// <summary>
        /// 退休
        /// </summary>
        Retire = 11,
        /// <summary>
        /// 返聘
        /// </summary>
        Reenter = 12,
        /// <summary>
        /// 特聘
        /// </summary>
        ReEngage = 13,
        /// <summary>
        /// 特聘解除
        /// </summary>
        EndReEngage = 14,
        /// <summary>
        /// 兼职转正式
        /// </summary>
        EmpUnToIn =15,
        /// <summary>
        /// 正式转兼职
        /// </summary>
        EmpInToUn =16
    }

    /// <summary>
    /// These delegates let listeners follow changes to the organization tree: adding, moving,
    /// reparenting, deleting and renaming a unit.
    /// </summary>
    public delegate void AddOrgDelegate(OrganizationalUnit orgUnit);
    public delegate void MoveOrgDelegate(OrganizationalUnit toBeMoved, OrganizationalUnit parent);
    public delegate void ChangeParentDelegate(OrganizationalUnit toBeChanged, OrganizationalUnit parent);
    public delegate void DeleteOrgDelegate(OrganizationalUnit orgUnit);
    /// <summary>
    /// Passes both the old and the new name, so a handler can find records still stored under the
    /// old name.
    /// </summary>
    public delegate void UpdateNameOrgDelegate(OrganizationalUnit orgUnit, string olderName, string newName);

}
