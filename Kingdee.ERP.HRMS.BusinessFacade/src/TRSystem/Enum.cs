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

    /// <summary>
    /// 参训人来源类型（ClassParticipator.SourceType）：培训需求、方案课程、方案活动。
    /// 取值按 ClassParticipatorOrigin（推断：方案课程未保存参训对象时显示课程本身的参训人，课程为 0）
    /// </summary>
    public enum ClassSourceType
    {
        Requirement = ClassParticipatorOrigin.Requirement,
        PlanClass = ClassParticipatorOrigin.TrainSystem,
        PlanActivity = ClassParticipatorOrigin.TrainPlan
    }

    /// <summary>
    /// 参训人类型（ClassParticipator.ParticipatorType），即 ClassParticipatorType
    /// </summary>
    public enum PartType
    {
        Employee = ClassParticipatorType.Employee,
        Position = ClassParticipatorType.Position
    }

    /// <summary>
    /// 培训活动运行状态（TrainActivity.RunStatus）中按名称使用的值，其余见 TrainActivity.RunStatusEnum。
    /// 推断：调整 = 反审核退回（6）后再次下发的活动
    /// </summary>
    public enum TrainActivityRunState
    {
        Adjuste = TrainActivity.RunStatusEnum.RunBack
    }

    /// <summary>
    /// 按状态列出培训活动时的状态（TrainActivity.RunStatus）。
    /// 推断：考核 = 活动开始（4），培训调查发送页同样列出状态 4 的活动
    /// </summary>
    public enum TrainActivityStatus
    {
        Assess = 4
    }

    /// <summary>
    /// 在线考试状态（OnLineExam.Status）：0 未考试（PaperSend 发送试卷时同样置 0）
    /// </summary>
    public enum ExamStatus
    {
        NotExam = 0
    }

    /// <summary>
    /// 是否标志（IsActivity、IsUsed 等 0/1 字段）
    /// </summary>
    public enum YesOrNo
    {
        Yes = 1
    }
}
