namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
    /// <summary>
    /// 字段引用类型
    /// </summary>
    public enum DataRefEnum
    {
        /// <summary>
        /// 显示
        /// </summary>
        Display = 1,
        /// <summary>
        /// 条件
        /// </summary>
        Condition = 2,
        /// <summary>
        /// 排序
        /// </summary>
        Sort = 4,
        /// <summary>
        /// 统计
        /// </summary>
        Statistic = 8
    }

    /// <summary>
    /// 字段替换方式
    /// </summary>
    public enum FieldReplaceMode
    {
        /// <summary>
        /// 忽略
        /// </summary>
        Ignore = 0,
        /// <summary>
        /// 覆盖
        /// </summary>
        Override = 1
    }

    /// <summary>
    /// 过滤方案类型
    /// </summary>
    public enum FilterSchemeType
    {
        /// <summary>
        /// 系统默认方案
        /// </summary>
        SystemDefaultScheme = 1,
        /// <summary>
        /// 个人默认方案
        /// </summary>
        PersonalDefaultScheme = 2,
        /// <summary>
        /// 个人方案
        /// </summary>
        PersonalScheme = 0,
        /// <summary>
        /// 个人直接方案
        /// </summary>
        PersonalStraightScheme = 3,
        /// <summary>
        /// 个人默认方案的其他名称，过滤页面用它们取用户选定重用的方案（推断）
        /// </summary>
        Default = PersonalDefaultScheme,
        SELECT = PersonalDefaultScheme,
        CustomType = PersonalDefaultScheme,
        重用个人 = PersonalDefaultScheme,
        OwnDefine = PersonalDefaultScheme,
        SchemaTypeH = PersonalDefaultScheme,
        Advance = PersonalDefaultScheme,
        Type_MYHT_LAP = PersonalDefaultScheme,
        /// <summary>
        /// 最近一次（直接查询）方案的其他名称（推断：页面不从它取保存的条件）
        /// </summary>
        LAST = PersonalStraightScheme,
        SummaryType = PersonalStraightScheme,
        /// <summary>
        /// 个人方案的另一名称
        /// </summary>
        个人 = PersonalScheme
    }

    /// <summary>
    /// 方案所有者类型
    /// </summary>
    public enum SchemaOwnerEnum
    {
        /// <summary>
        /// 职员
        /// </summary>
        Employee = 0,
        /// <summary>
        /// 职位
        /// </summary>
        Position = 1,
        /// <summary>
        /// 组织单元
        /// </summary>
        OrgUnit = 2,
        /// <summary>
        /// 负责人职位
        /// </summary>
        PrincipalPosition = 3
    }
    /// <summary>
    /// 台帐表的类型(HRMS_Tables.TableType)
    /// </summary>
    public enum HRMSTableType
    {
        /// <summary>
        /// 单行表
        /// </summary>
        FillTable = 1,
        /// <summary>
        /// 多行表
        /// </summary>
        MultiTable = 2
    }

    /// <summary>
    /// 报表字段成员的用途(PUB_ReportFieldMembers.Status)
    /// </summary>
    public enum PubReportFieldStatus
    {
        /// <summary>
        /// 显示项目
        /// </summary>
        Project = 1,
        /// <summary>
        /// 过滤条件
        /// </summary>
        Condition = 2,
        /// <summary>
        /// 排序字段
        /// </summary>
        Sort = 4
    }

    /// <summary>
    /// 报表字段成员中作为过滤条件使用的字段(PUB_ReportFieldMembers.Status)
    /// </summary>
    public enum MetaDataStatus
    {
        Used = 2
    }

    /// <summary>
    /// 公用枚举
    /// </summary>
    public class PublicEnumeration
    {
        public class ReportFieldMember
        {
            /// <summary>
            /// 报表字段成员的用途(PUB_ReportFieldMembers.Status)
            /// </summary>
            public enum Status
            {
                InField = 1,
                Condition = 2,
                Sort = 4
            }
        }
    }
}
