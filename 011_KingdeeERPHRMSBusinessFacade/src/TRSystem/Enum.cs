namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
    /// <summary>
    /// 原因来源未定义
    /// </summary>
    public enum ClassParticipatorOrigin
    {
        /// <summary>
        /// 培训系统
        /// </summary>
        TrainSystem,
        /// <summary>
        /// 需求申请
        /// </summary>
        Requirement,
        /// <summary>
        /// 方案
        /// </summary>
        TrainPlan,
        /// <summary>
        /// Added last, so existing values keep their numbers.
        /// </summary>
        TrainActivity
    }

    /// <summary>
    /// 类型未定义
    /// </summary>
    public enum ClassParticipatorType
    {
        /// <summary>
        /// 职员
        /// </summary>
        Employee,
        /// <summary>
        /// 岗位
        /// </summary>
        Position
    }


    /// <summary>
    /// 原因来源未定义
    /// </summary>
    public enum ContentedRequirementOrigin
    {
        /// <summary>
        /// 方案
        /// </summary>
        TrainPlan,
        /// <summary>
        /// 课程安排
        /// </summary>
        TrainActivity
    }

    /// <summary>
    /// 培训单据执行状态未定义
    /// </summary>
    public enum PlanClassExecuteStatus
    {
        /// <summary>
        /// Zero is NotExecuted, so a default value reads as not executed.
        /// </summary>
        NotExecuted,
        Executed
    }

    /// <summary>
    /// 供调查问卷查询应用未定义
    /// </summary>
    public enum QuestionnaireSurveyType
    {
        /// <summary>
        /// Picks what a questionnaire query is about: the organization, a teacher or a class.
        /// </summary>
        Organization,
        Teacher,
        Class
    }
    /// <summary>
    /// 【枚举】需求申请类型
    /// </summary>
    public enum RequirementClassType
    {
        /// <summary>
        /// 个人申请
        /// </summary>
        PersonalApplication,
        /// <summary>
        /// 部门申请
        /// </summary>
        DeptApplication
    }

    /// <summary>
    /// 培训管理审批状态
    /// </summary>
    public enum WfApproveStatus
    {
        /// <summary>
        /// 未提交审批
        /// </summary>
        NotSubmit,
        /// <summary>
        /// 审批中
        /// </summary>
        Approving,
        /// <summary>
        /// 已审批
        /// </summary>
        Approved,
        /// <summary>
        /// 审批未通过
        /// </summary>
        NotApproved,

        /// <summary>
        /// 合同未启动
        /// </summary>
        NotStart,
        /// <summary>
        /// 合同已经启动
        /// </summary>
        Started
    }

    /// <summary>
    /// 课程活动中讲师、渠道记录的来源状态：开班时设置的为 Opened，课程总结（关闭）时征集到的为 Closed
    /// </summary>
    public enum ActivityClassState
    {
        /// <summary>
        /// 开班设置
        /// </summary>
        Opened = 1,
        /// <summary>
        /// 已关闭（总结）
        /// </summary>
        Closed = 2
    }

    /// <summary>
    /// 在线考试的评阅人类型（OnLineExam.AppriaserType）
    /// </summary>
    public enum ExamAppriaserType
    {
        /// <summary>
        /// 直接上级
        /// </summary>
        DirectSuperior = 0,
        /// <summary>
        /// 间接上级
        /// </summary>
        IndirectSuperior = 1,
        /// <summary>
        /// 指定评阅人（OnLineExam.AppriaserID）
        /// </summary>
        Special = 2
    }
}
