namespace Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem
{
    /// <summary>
    /// 日志输出类型
    /// </summary>
	public enum EventLogEntryType
	{
		/// <summary>
		/// 系统不可恢复的错误
		/// </summary>
		Fatal    =     3,
		/// <summary>
		/// 可恢复错误
		/// </summary>
		Error    =     1,
		/// <summary>
		/// 外界可能影响存存取但不危及数据安全的错误
		/// </summary>
		Warning  =     2,
		/// <summary>
		/// 应用程序提示信息
		/// </summary>
		Information    =    4,
		/// <summary>
		/// 程序跟踪信息
		/// </summary>
		Debug = 5,
		/// <summary>
		/// 关闭日志
		/// </summary>
		Off = 6,
		/// <summary>
		/// Not in sequence with the levels above. 8 and 16 are separate bits, so they should keep
		/// power-of-two values if audit types are ever combined.
		/// </summary>
		SucessAudit  =     8,
		/// <summary>
		/// FailureAudit takes the next bit after SucessAudit. A new audit value would need 32 so
		/// that it does not collide with them.
		/// </summary>
		FailureAudit  =   16,
		/// <summary>
		/// Information 的其他名称，系统管理页面用它们（推断：写的都是操作提示）
		/// </summary>
		INFORMATION = Information,
		UserModify = Information,
		SystemConfig = Information,
		Settings = Information,
		OperationalEvent = Information,
		/// <summary>
		/// SucessAudit 的其他名称（推断：成功的操作审计）
		/// </summary>
		Success = SucessAudit,
		pass = SucessAudit
	}

    /// <summary>
    /// 日志数据流输出类型
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// 指定SECURITY日志数据流
        /// </summary>
        Security = 1,
        /// <summary>
        /// 指定SYSTEM日志数据流
        /// </summary>
        System = 2,
        /// <summary>
        /// 指定Application日志数据流
        /// </summary>
        Application = 3,

        /// <summary>
        /// 权限模块日志 
        /// </summary>
        Permission = 4,
        /// <summary>
        /// 考核模块日志 
        /// </summary>
        EvateManage = 3,
        /// <summary> 
        /// 人事模块日志
        /// </summary>
        HumanManage = 3,
        /// <summary>
        /// 招聘模块日志 
        /// </summary>
        RecruitManage = 3,
        /// <summary> 
        /// 培训模块日志
        /// </summary>
        TrainingManage = 3,
        /// <summary> 
        /// 工资模块日志
        /// </summary>
        HrPay = 3,
        /// <summary>
        /// 报表模块日志 
        /// </summary>
        Report = 3,
        /// <summary>
        /// 员工自助模块日志 
        /// </summary>
        EmpHelp = 3,
        /// <summary>
        /// 系统管理模块日志 
        /// </summary>
        SysManage = 3,
        /// <summary>
        /// 登陆失败记录
        /// </summary>
        LoginErrorLog = 5,
        /// <summary>
        /// 系统管理页面用的其他名称（推断，按名称与所记操作归入上面的日志数据流）：
        /// 用户帐号的新建、修改、改密码记入 Security（新建用户页面即写 Security）
        /// </summary>
        SecurityLog = Security,
        Write = Security,
        UserOperate = Security,
        UserModify = Security,
        /// <summary>
        /// 用户组、管理员与授权的操作记入 Permission
        /// </summary>
        UserManage = Permission,
        Admin = Permission,
        User = Permission,
        About = Permission,
        /// <summary>
        /// 系统设置记入 System
        /// </summary>
        SYSTEM = System,
        SystemLog = System,
        SystemConfig = System,
        Settings = System,
        /// <summary>
        /// 其他提示记入 Application；人事操作记入人事模块日志
        /// </summary>
        Info = Application,
        hrm = HumanManage,
        /// <summary>
        /// 薪酬版本的保存、复制、删除记入工资模块日志（推断）
        /// </summary>
        Edit = HrPay

    }
}
