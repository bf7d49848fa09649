using System;

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 性别代码(HM_Employees.Sex)
    /// </summary>
    public enum SexCode
    {
        Unknow = 0,
        Unknown = 0,
        Male = 1,
        Female = 2,
        /// <summary>没有值(库中为空)</summary>
        空 = 9
    }

    /// <summary>
    /// 民族(身份证上的民族代码)
    /// </summary>
    public enum Nation
    {
        Unknown = 0,
        Han = 1
    }

    /// <summary>
    /// K3代码状态
    /// </summary>
    public enum K3CodeStatus
    {
        Normal,
        Exist,
        Notexist,
        /// <summary>上级代码不存在（同 Notexist：EmployeeProvider.CheckK3code 的名称）</summary>
        ParentNotExist = Notexist,
        /// <summary>可用（同 Normal：EmployeeProvider.CheckK3code 的名称）</summary>
        Null = Normal
    }

    /// <summary>
    /// 职员操作类型
    /// </summary>
    public enum EmployeeOperationType
    {
        Add,
        Update,
        Delete
    }

    /// <summary>
    /// 职员
    /// </summary>
    [Serializable]
    public class Employee
    {
        public Employee()
        {
        }

        /// <summary>
        /// 按登录账号构造(登录用户)
        /// </summary>
        public Employee(string userAccount, bool isAdmin)
        {
            UserAccount = userAccount;
            IsAdmin = isAdmin;
        }

        public int UserID { get; set; }
        public bool IsAdmin { get; set; }
        public string UnitCode { get; set; }
        /// <summary>用户有权限的组织编码</summary>
        public string[] PermissionUnitCodes { get; set; }
        /// <summary>用户有权限的组织编码(合成的条件串)</summary>
        public string PermissionUnitCode { get; set; }
        public Guid EM_ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public SexCode Gender { get; set; }
        public DateTime Birthday { get; set; }
        public string Email { get; set; }
        public string IDCardID { get; set; }
        public string PassportNum { get; set; }
        public int UniqueCertificateClass { get; set; }
        public string K3Number { get; set; }
        public Guid UnitID { get; set; }
        public string UnitName { get; set; }
        public string FullUnitName { get; set; }
        public Guid PositionID { get; set; }
        public string PositionName { get; set; }
        public Guid HRUserID { get; set; }
        public string UserAccount { get; set; }
        public string PassWord { get; set; }
        public bool IsUserRelatedEmpIsNull { get; set; }
        public Guid InterViewID { get; set; }
        public int ProcessStatus { get; set; }
        /// <summary>任职信息（EmployeeProvider 新增、修改时带上）</summary>
        public EmployeeWorkInfo EmpWorkInfo { get; set; }
        /// <summary>来自 K/3 的职员（已在 K/3 中，只设为人事职员）</summary>
        public bool IsFromK3 { get; set; }
        /// <summary>本次修改带有出生日期、身份证号、护照号（只有带上的才检查）</summary>
        public bool IsEditBirthday { get; set; }
        public bool IsEditIDCard { get; set; }
        public bool IsEditPassportNum { get; set; }
        /// <summary>金蝶版本（与 ERP 用户关联）</summary>
        public bool IsKingdeeVersion { get; set; }
        /// <summary>入职类型（HR_Base_PublicCode 的 FID）</summary>
        public Guid EnterType { get; set; }
    }

    /// <summary>
    /// 职员任职信息
    /// </summary>
    [Serializable]
    public class EmployeeWorkInfo
    {
        public Guid EmpID { get; set; }
        public int EmpType { get; set; }
        public DateTime EnterDate { get; set; }
        public DateTime EnterDeptDate { get; set; }
        public DateTime EnterGroupDate { get; set; }
        public DateTime ReJoinGroupDate { get; set; }
        public DateTime InPositionDate { get; set; }
        public DateTime InJobDate { get; set; }
        public DateTime InJobLevelDate { get; set; }
        public DateTime IndueDate { get; set; }
        public DateTime PaEffectiveDate { get; set; }
        public DateTime ReviewStartDate { get; set; }
        public DateTime ReviewEndDate { get; set; }
        public Guid GradeID { get; set; }
        public Guid SLStandardType { get; set; }
        public int ProbationTerm { get; set; }
        public int IsReview { get; set; }
        public int IsReserved { get; set; }
        public int DisposeState { get; set; }
        public Guid EmploymentUnitID { get; set; }
        public string EmploymentUnitName { get; set; }
    }
}
