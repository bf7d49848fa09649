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
        Normal = AccountPwd
    }

    /// <summary>
    /// Stored as numbers, so keep 0 to 2 fixed when adding a language.
    /// </summary>
    public enum HrLanguageEnum
    {
        ChineseSimplified = 0,
        ChineseTraditional = 1,
        English = 2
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
        Defined = 1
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
        Null=-1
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
        Common = EmployeeUser
    }
    #endregion
}
