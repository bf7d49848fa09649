using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    #region Enum
    /// <summary>
    /// 登录方式
    /// </summary>
    public enum EntryTypeEnum
    {
        /// <summary>
        /// PC端密码登录
        /// </summary>
        AccountPwd=0,
        /// <summary>
        /// 移动端密码登录
        /// </summary>
        MobilePwd=1,
        /// <summary>
        /// 普通（PC端密码）登录
        /// </summary>
        Normal = AccountPwd,
        /// <summary>
        /// 帐号密码（Web/K3 认证）登录：AccountPwd 的其他名称，系统管理页面用它们（推断：这些页面以它与手机查询登录相对）
        /// </summary>
        User = AccountPwd,
        Web = AccountPwd,
        etK3 = AccountPwd,
        /// <summary>
        /// 手机查询登录：MobilePwd 的另一名称（推断，同上）
        /// </summary>
        etMobileQuery = MobilePwd,
        /// <summary>
        /// 重置密码页面不给它发新密码邮件的登录方式（推断：手机查询用户没有帐号密码，即 MobilePwd）
        /// </summary>
        GeneralManager = MobilePwd
    }

    /// <summary>
    /// Stored as numbers, so keep 0 to 2 fixed when adding a language.
    /// </summary>
    public enum HrLanguageEnum
    {
        ChineseSimplified = 0,
        ChineseTraditional = 1,
        English = 2,
        // 页面按语言代码所用的名称（会话语言 zh-chs / zh-cht / en）
        ZH_CN = ChineseSimplified,
        ZH_TW = ChineseTraditional,
        EN_US = English,
        // 新增职员页面（NewEmployee）所用的名称
        Chinese = ChineseSimplified,
        Taiwanese = ChineseTraditional
    }

    public enum LoginModeEnum
    {
        /// <summary>
        /// 直接登录
        /// </summary>
        LoginDirect = 0,
        /// <summary>
        /// Stored as numbers. Add new modes after LoginRegion so that 0 to 3 keep their meaning.
        /// </summary>
        LoginStraight = 1,
        LoginPassPort = 2,
        /// <summary>
        /// 异地登录
        /// </summary>
        LoginRegion = 3
    }

    /// <summary>
    /// 登陆状态
    /// </summary>
    public enum LoginStatus
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 密码过期
        /// </summary>
        PasswordExpire = 3,
        /// <summary>
        /// 密码错误
        /// </summary>
        PasswordNotAdaptable = 1,
        /// <summary>
        /// 账户禁用
        /// </summary>
        AccountDisabled = 4,
        /// <summary>
        /// 账户名不存在
        /// </summary>
        AccountNotExist = 2,
        /// <summary>
        /// 登陆失败
        /// </summary>
        Failed = 5,
        /// <summary>
        /// 没有根节点License权限
        /// </summary>
        NotHasPermission = 6
    }

    /// <summary>
    /// HR系统特有，密码时效过期后的处理标识
    /// </summary>
    public enum PWDDeadEnum
    {
        /// <summary>
        /// 未过期
        /// </summary>
        PWDOK=0,
        /// <summary>
        /// 密码过期，并且不能登陆系统
        /// </summary>
        ExpiredAndNotAllowLogin=1,
        /// <summary>
        /// 密码过期，但能登陆系统
        /// </summary>
        ExpiredAndAllowLogin=2,
        /// <summary>
        /// 密码未过期，但接近好久过期
        /// </summary>
        PWDOKAndAlert=3
    }

    /// <summary>
    /// 被授权主体类型
    /// </summary>
    public enum PrincipleType                       //用户或用户组，adminUser就是一个特殊的用户
    {
        /// <summary>
        /// 用户
        /// </summary>
        User = 0,
        /// <summary>
        /// 用户组
        /// </summary>
        UserGroup = 1,
    }

    /// <summary>
    /// 员工身份认证模式
    /// </summary>
    public enum PwdCheckModeEnum
    {
        /// <summary>
        /// 用户名和密码模式
        /// </summary>
        SimplePassword = 0,
        /// <summary>
        /// 卡片密码模式
        /// </summary>
        ActiveCardPassword = 1,
        /// <summary>
        /// 以上两种都支持
        /// </summary>
        BothSimplyAndActive = 2,
        /// <summary>
        /// 仅验证用户名
        /// </summary>
        OnlyAccount = 3

    }

    /// <summary>
    /// 结果执行的情况
    /// </summary>
    public enum ResultEnum
    {
        /// <summary>
        /// 执行成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 执行失败
        /// </summary>
        SQLExecuteFailed = 1,
        /// <summary>
        /// 编码已存在
        /// </summary>
        NumberExist = 2,
        /// <summary>
        /// 名称已存在
        /// </summary>
        NameExist = 3

    }

    /// <summary>
    /// 权限组类型
    /// </summary>
    public enum RightGroupClass
    {
        /// <summary>
        /// Ordered by rank from 0 to 2. Some comparisons may use the numbers, so do not reorder
        /// them.
        /// </summary>
        OtherGroup = 0,
        ManagerGroup = 1,
        CEOGroup = 2
    }

    /// <summary>
    /// 权限组类型
    /// </summary>
    public enum RightGroupType
    {
        /// <summary>
        /// 预定义的组（高级模式，不能进行修改）
        /// </summary>
        Fixed = 0,
        /// <summary>
        /// 自定义的组（简单模式）
        /// </summary>
        Defined = 1,
        /// <summary>
        /// 预定义的组的另一名称，删除用户组页面不删它（推断）
        /// </summary>
        AllInteResource = Fixed
    }

    /// <summary>
    /// 权限类型，写权限与读权限
    /// </summary>
    public enum RightType
    {
        /// <summary>
        /// 写权限
        /// </summary>
        HR = 0,
        /// <summary>
        /// 读权限
        /// </summary>
        General = 1,
    }

    /// <summary>
    /// 管理员组类型
    /// </summary>
    public enum SysManagerType
    {
        /// <summary>
        /// CEO，最高管理员组
        /// </summary>
        Super = 0,
        /// <summary>
        /// 权限管理员组（一级权限管理员）
        /// </summary>
        Group = 1,
        /// <summary>
        /// 公司管理员（二级权限管理员）
        /// </summary>
        Company = 2,
        /// <summary>
        /// 部门管理员（三级权限管理员）
        /// </summary>
        Self = 3,
        /// <summary>
        /// 部门管理员（部门级以下权限管理员）
        /// </summary>
        Sub=4,
        /// <summary>
        /// 部门管理员（职级权限管理员）
        /// </summary>
        SubLower=5,
        /// <summary>
        /// 无权限组
        /// </summary>
        Null=-1,
        /// <summary>
        /// 不在任何管理员组（Null 的其他名称，控件与页面用它们；AdminType 等旧类型名在调用处以 using 别名指向本类型）
        /// </summary>
        None = Null,
        非管理员 = Null,
        Normal = Null,
        /// <summary>
        /// 批量项目页面（EmployeeBatchProject）按数据权限列字段的用户：不在管理员组（推断：同 InfoMain、EmployeeList，数据权限只约束非管理员）
        /// </summary>
        AccountAdmin = Null,
        UnAdmin = Null,
        M_CANNOT = Null,
        /// <summary>
        /// 超级管理员（administrator）：Super 的其他名称，系统管理页面用它们（推断：页面以它们指超级/系统管理员）
        /// </summary>
        SuperAdmin = Super,
        SuperManager = Super,
        SUPER = Super,
        SysManager = Super,
        SystemAdmin = Super,
        SystemManager = Super,
        SysAdminUser = Super,
        SUPER_MANAGER = Super,
        SYSTEM_ADMINISTRATOR_USER = Super,
        MainManager = Super,
        /// <summary>
        /// 一级权限管理员：Group 的其他名称（推断：与 Super 并列判断为管理员，管理范围为根单元）
        /// </summary>
        Manager = Group,
        RootAdmin = Group,
        /// <summary>
        /// 公司管理员：Company 的其他名称（推断：页面按其管理范围编码过滤）
        /// </summary>
        UnitAdmin = Company,
        Range = Company,
        TEAM_MANAGER = Company,
        RangeAdmin = Company,
        /// <summary>
        /// 当前登录管理员本人：Self 的其他名称（推断：页面以它禁止修改、删除自己）
        /// </summary>
        OWNER = Self,
        CurrentSysmanger = Self
    }


    /// <summary>
    /// 用户类型
    /// </summary>
    public enum UserTypeEnum
    {
        /// <summary>
        /// 员工用户
        /// </summary>
        EmployeeUser = 0,
        /// <summary>
        /// 管理员用户
        /// </summary>
        AdminUser = 1,
        /// <summary>
        /// 其他系统登录HR的用户类型
        /// </summary>
        Intergration = 2,
        /// <summary>
        /// 成本中心埋单
        /// </summary>
        CCUser = 3,
        /// <summary>
        /// 成本中心帐号（CCUser 的另一名称，成本中心帐号页面用它）
        /// </summary>
        cccenter = CCUser,
        /// <summary>
        /// 运维用户（管理范围固定为集团）
        /// </summary>
        Operation = 4,
        /// <summary>
        /// 普通用户（即员工用户）
        /// </summary>
        Common = EmployeeUser,
        /// <summary>
        /// 普通用户：EmployeeUser 的另一名称，修改密码页面用它（推断：与 AdminUser 相对）
        /// </summary>
        GeneralUser = EmployeeUser,
        Employee = EmployeeUser,
        /// <summary>
        /// 管理员用户：AdminUser 的另一名称（推断：控件以它与权限管理员并列，不按数据权限限制）
        /// </summary>
        SysAdmin = AdminUser,
        System_Administrator = AdminUser,
        ADMiniStrator = AdminUser,
        /// <summary>
        /// 原始管理员用户：AdminUser 的另一名称（推断：组织信息录入控件以它与权限管理员并列，不按数据权限限制）
        /// </summary>
        OriginalUser = AdminUser,
        /// <summary>
        /// 成本中心帐号：CCUser 的其他名称（组织图页面以它标记成本中心用户）
        /// </summary>
        ANONYMOUS = CCUser,
        Anonymous = CCUser,
        /// <summary>
        /// 用户组成员：AdminUser 的其他名称（推断：报表预览页面对它按用户本人所在用户组的权限取报表，
        /// 其他用户按关联职员取；管理员用户没有关联职员）
        /// </summary>
        GroupMember = AdminUser,
        /// <summary>
        /// 管理员用户：AdminUser 的其他名称（推断：培训页面对它们取管理员的权限范围或管理单元编码）
        /// </summary>
        KDUser = AdminUser,
        User = AdminUser,
        /// <summary>
        /// 其他系统登录HR的用户：Intergration 的另一名称（推断：培训课程类别树与 KDUser 一样按权限范围取编码）
        /// </summary>
        PartnerUser = Intergration,
        /// <summary>
        /// 经理用户（推断：培训课程列表与员工用户一样按本人的组织取编码；没有文件给出其值，取新值，库中没有这种用户）
        /// </summary>
        Manager = 5
    }
    #endregion
}
